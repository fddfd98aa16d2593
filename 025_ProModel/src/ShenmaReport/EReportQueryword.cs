/*
 * Numbers query report fields from 0 to 15, linking query, keyword, idea, group and plan; its
 * metrics have no cost or cpc.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportQueryword
    {
        ReportUuid = 0,
        ReportDate,
        QuerywordName,
        KeywordName,
        IdeaID,
        IdeaTitle,
        IdeaDes1,
        IdeaDes2,
        GroupID,
        GroupName,
        PlanID,
        PlanName,
        RClick,
        RImpression,
        RCtr,
        DeviceType
    }
}
