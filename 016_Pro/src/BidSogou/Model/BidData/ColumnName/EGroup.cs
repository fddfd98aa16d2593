/*
 * Thirteen ad group fields, GroupID 0 to CreateTime 12; UpdateTime (11) comes before CreateTime
 * here.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EGroup
    {
        GroupID,
        PlanID,
        GroupName,
        Price,
        Pause,
        OnlineStatus,
        IdeaCount,
        KeywordCount,
        PriceRatioType,
        PriceRatio,
        Pinyin,
        UpdateTime,
        CreateTime
    }
}
