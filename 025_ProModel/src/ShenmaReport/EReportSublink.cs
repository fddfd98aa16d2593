/*
 * Numbers sublink report fields from 0 to 14: sublink id, title and url, group and plan, five
 * metrics, then device type.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportSublink
    {
        ReportUuid = 0,
        ReportDate,
        SublinkID,
        SublinkTitle,
        SublinkUrl,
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
