namespace Pro.BidSogou.Model.BidTaskRecord.ColumnName
{
    /// <summary>
    /// 表 BidRKeyword 的列，成员名即列名（任务记录库）。
    /// </summary>
    public enum EBidRKeyword
    {
        UID,
        KeywordID,
        AccountID,
        PlanID,
        GroupID,
        Keyword,
        KRepeatTag,
        Pause,
        OnlineStatus,
        MobileQuality,
        PCQuality,
        MatchType,
        InitPCPrice,
        PCPrice,
        InitMobilePrice,
        MobilePrice,
        PriceChange,
        PriceRatioType,
        PriceRatio,
        RCost,
        RCpc,
        RClick,
        RImpression,
        RCtr,
        AccountName,
        PlanName,
        GroupName,
        Visiturl,
        Pinyin,
        CreateTime,
        UpdateTime
    }
}
