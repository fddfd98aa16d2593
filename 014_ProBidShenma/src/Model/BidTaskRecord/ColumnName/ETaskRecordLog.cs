namespace Pro.BidShenma.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// Columns of the TaskRecordLog table; each name is the column name.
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
