namespace Pro.BidSogou.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// 表 KeywordAnalysisDetails 的列，成员名即列名（任务记录库）。
    /// </summary>
    public enum EKeywordAnalysisDetails
    {
        Detailuuid,
        Analysisuuid,
        AccountId,
        GroupId,
        PlanId,
        SourceType,
        Domain,
        ChinaURL,
        DisplayURL,
        Title,
        Descript1,
        Descript2,
        IdeaRepeatTag,
        CreateTime
    }
}
