namespace Pro.BidSogou.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// 表 KeywordAnalysis 的列，成员名即列名（任务记录库）。
    /// </summary>
    public enum EKeywordAnalysis
    {
        Analysisuuid,
        Keyword,
        AreaCode,
        Device,
        AdType,
        KeywordRepeatTag,
        CreateTime,
        UpdateTime
    }
}
