namespace Pro.ServicesAPI.Model.Data
{
    /// <summary>
    /// An ad account of a contract: its ids at the service (AccountId) and at the platform
    /// (PlatformAccountID, OutId), its password (encrypted as the service sends it) and the access
    /// token of the platform.
    /// </summary>
    public class AccountViewModel
    {
        public int AccountId { get; set; }

        public long PlatformAccountID { get; set; }

        public string OutId { get; set; }

        public PlatEnum PlatformCode { get; set; }

        public string Password { get; set; }

        public string AccessToken { get; set; }

        public AccountStatus Status { get; set; }
    }

    /// <summary>
    /// The state of an ad account at the service.
    /// </summary>
    public enum AccountStatus
    {
        Normal = 1,
        Pause = 2,
        Delete = 3
    }
}
