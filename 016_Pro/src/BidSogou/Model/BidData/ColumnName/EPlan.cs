/*
 * Plan fields, PlanId 0 to CreateTime 16. IsAccountRegions (6) precedes Regions (7) and
 * DefaultRegion (8), and UpdateTime precedes CreateTime.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EPlan
    {
        PlanId,
        AccountID,
        PlanName,
        Budget,
        Pause,
        OnlineStatus,
        IsAccountRegions,
        Regions,
        DefaultRegion,
        Groupcount,
        Ideacount,
        Keywordcount,
        PriceRatioType,
        PriceRatio,
        Pinyin,
        UpdateTime,
        CreateTime
    }
}
