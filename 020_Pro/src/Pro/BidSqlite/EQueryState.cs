namespace Pro.BidSqlite
{
    /// <summary>
    /// Outcome of a query; names are kept as spelled because callers match them.
    /// </summary>
    public enum EQueryState
    {
        None = 0,
        Proessing = 1,
        Sucessed = 2,
        Cancled = 3,
        Failed = 4,
        CheckErro = 5,
        AcquireErro = 6
    }
}
