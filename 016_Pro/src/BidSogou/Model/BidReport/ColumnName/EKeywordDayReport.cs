/*
 * Daily keyword report fields, AccountID 0 to AvgRank 12; RCost through RCtr take 6 to 10.
 */
namespace Pro.BidSogou.Model.BidReport.ColumnName
{
    public enum EKeywordDayReport
    {
        AccountID,
        RType,
        RDateTime,
        PlanID,
        GroupID,
        KeywordID,
        RCost,
        RCpc,
        RClick,
        RImpression,
        RCtr,
        DeviceType,
        AvgRank
    }
}
