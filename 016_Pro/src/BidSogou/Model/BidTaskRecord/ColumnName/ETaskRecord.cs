namespace Pro.BidSogou.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// 表 TaskRecord 的列，成员名即列名（任务记录库）。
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
