namespace Pro.BidSogou.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// 表 KeywordAnalysisPostion 的列，成员名即列名（任务记录库）。
    /// </summary>
    public enum EKeywordAnalysisPostion
    {
        Postionuuid,
        Analysisuuid,
        AnalysisDetailuuid,
        IdeaRepeatTag,
        KeywordRepeatTag,
        Position,
        Rank,
        CreateTime
    }
}
