namespace Pro.Model.QH360
{
    /// <summary>
    /// A 360 account row of the desktop program's local data: its key, name and domains (JSON
    /// array of the domains the platform lists for it).
    /// </summary>
    public class VAccount
    {
        public string Accountuuid { get; set; }
        public string AccountName { get; set; }
        public string domains { get; set; }
    }

    /// <summary>
    /// Column names of the desktop program's 360 account table, written into SQL by their names.
    /// </summary>
    public enum EAccount
    {
        /// <summary>
        /// The 360 account id.
        /// </summary>
        CAPTION_QH360_ACCOUNT
    }
}
