/*
 * Numbers idea report fields from 0 to 15: idea text, its group and plan, five metrics, then
 * device type.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportIdea
    {
        ReportUuid = 0,
        ReportDate,
        IdeaID,
        IdeaTitle,
        IdeaDes1,
        IdeaDes2,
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
