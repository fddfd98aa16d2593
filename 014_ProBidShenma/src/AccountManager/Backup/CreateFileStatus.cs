namespace Pro.BidShenma.AccountManager.Backup
{
    /// <summary>
    /// The stages of building a backup file, in the order they are reached.
    /// </summary>
    public enum CreateFileStatus
    {
        GetReady = 0,
        Createing = 1,
        Created = 2
    }
}
