namespace Pro.Model.ProConfig
{
    /// <summary>
    /// An ad account added to top-speed bidding, as kept (JSON, password encrypted) in the
    /// Description of a configuration detail.
    /// </summary>
    public class MBAcountAddOfJeson
    {
        public long AccountID { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
    }

    /// <summary>
    /// One added account of a configuration detail: the detail's id, on/off (ItemType) and the
    /// account.
    /// </summary>
    public class MBAccountAddItem
    {
        public string Itemuuid { get; set; }
        public int ItemType { get; set; }
        public MBAcountAddOfJeson AcountItem { get; set; }
    }

    /// <summary>
    /// A detail record of a configuration (its id).
    /// </summary>
    public class MConfigDetails
    {
        public string Itemuuid { get; set; }
    }
}
