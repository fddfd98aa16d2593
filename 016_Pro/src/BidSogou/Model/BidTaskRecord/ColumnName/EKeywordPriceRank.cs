namespace Pro.BidSogou.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// 表 KeywordPriceRank 的列，成员名即列名（任务记录库）。
    /// </summary>
    public enum EKeywordPriceRank
    {
        RankDetailuuid,
        AccountId,
        Taskuuid,
        KeywordId,
        SearchDate,
        KeywordName,
        GroupId,
        GroupName,
        PlanId,
        PlanName,
        AreaCode,
        AreaName,
        Device,
        PriceRatioType,
        PriceRatio,
        PCPrice,
        MBPrice,
        Postion,
        Rank,
        QualityScope,
        MatchType,
        CreateTime
    }
}
