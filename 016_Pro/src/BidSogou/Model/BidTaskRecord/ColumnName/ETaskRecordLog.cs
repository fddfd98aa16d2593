namespace Pro.BidSogou.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// 表 TaskRecordLog 的列，成员名即列名（任务记录库）。
    /// </summary>
    public enum ETaskRecordLog
    {
        Loguuid,
        Taskuuid,
        Biddinguuid,
        AccountId,
        KeywordId,
        CurrentPrice,
        CurrentPostion,
        CurrentRank,
        HistoryPrice,
        HistoryPostion,
        HistoryRank,
        DValue,
        StatusKeyword,
        ServiceTaskId,
        CreateTime
    }
}
