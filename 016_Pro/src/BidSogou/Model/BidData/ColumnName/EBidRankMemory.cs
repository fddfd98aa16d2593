/*
 * Rank memory fields, KeywordId 0 to UpdateDate 11, listing keyword, device and region first.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EBidRankMemory
    {
        KeywordId,
        Device,
        Region,
        AccountId,
        Keyword,
        RuleFlag,
        Price,
        Postion,
        Rank,
        FinishTaskuuid,
        RankState,
        UpdateDate
    }
}
