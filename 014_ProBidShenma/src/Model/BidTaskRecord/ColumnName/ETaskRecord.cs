namespace Pro.BidShenma.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// Columns of the TaskRecord table; each name is the column name.
    /// </summary>
    public enum ETaskRecord
    {
        Taskuuid,
        KeywordId,
        Keyword,
        AccountId,
        Priority,
        BeginTime,
        EndTime,
        Status,
        Count
    }
}
