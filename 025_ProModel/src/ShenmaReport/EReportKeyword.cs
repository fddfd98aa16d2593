/*
 * Numbers keyword report fields from 0 to 14; unlike the idea report, its metrics include average
 * position.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportKeyword
    {
        ReportUuid = 0,
        ReportDate,
        KeywordID,
        KeywordName,
        GroupID,
        GroupName,
        PlanID,
        PlanName,

        RCost,
        RCpc,
        RAvgPosition,
        RClick,
        RImpression,
        RCtr,
        DeviceType
    }
}
