/*
 * Column names of a keyword's daily report row, IDs first, then the R-prefixed metric columns,
 * DeviceType and AvgRank.
 */
namespace Pro.BidShenma.Model.BidReport.ColumnName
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
