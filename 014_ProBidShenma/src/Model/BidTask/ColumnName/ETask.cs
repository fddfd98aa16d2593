namespace Pro.BidShenma.Model.BidTask.ColumnName
{
    /// <summary>
    /// Columns of the Task table; each name is the column name.
    /// </summary>
    public enum ETask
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
