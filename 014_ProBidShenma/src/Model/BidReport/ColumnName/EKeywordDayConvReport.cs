/*
 * Column names of a keyword's daily conversion report row, ending with LastUpdateTime.
 */
namespace Pro.BidShenma.Model.BidReport.ColumnName
{
    public enum EKeywordDayConvReport
    {
        KeywordID,
        PlanID,
        GroupID,
        IdeaID,
        ReportDate,
        DeviceType,
        Conv,
        LastUpdateTime
    }
}
