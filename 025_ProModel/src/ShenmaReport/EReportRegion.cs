/*
 * Numbers region report fields from 0 to 13: region, group and plan, five metrics, then device
 * type.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportRegion
    {
        ReportUuid = 0,
        ReportDate,
        RegionID,
        RegionName,
        GroupID,
        GroupName,
        PlanID,
        PlanName,

        RCost,
        RCpc,
        RClick,
        RImpression,
        RCtr,
        DeviceType
    }
}
