/*
 * Names the ReportDay columns. BReportDayBase.GetList takes these values as its columns argument
 * and passes them on to DReportDay.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EReportDay
    {
        /// <summary>
        /// Member order sets each underlying integer value, starting at 0 for ReportDayuuid, so
        /// inserting or reordering members changes those values.
        /// </summary>
        ReportDayuuid,
        AccountID,
        RType,
        RDateTime,
        PlanID,
        GroupID,
        KeywordID,
        IdeaID,
        RCost,
        RCpc,
        RClick,
        RImpression,
        RCtr,
        AccountName,
        PlanName,
        GroupName,
        KeywordName,
        IdeaTitle,
        IdeaDes1,
        IdeaDes2,
        IdeaVisitUrl,
        IdeaShowUrl,
        RCpm,
        RConversion,
        RPosition,
        CreateTime
    }
}
