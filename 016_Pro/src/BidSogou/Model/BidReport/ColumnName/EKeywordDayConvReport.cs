/*
 * Daily conversion report fields, KeywordID 0 to LastUpdateTime 7, with DeviceType at 5.
 */
namespace Pro.BidSogou.Model.BidReport.ColumnName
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
