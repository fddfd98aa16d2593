/*
 * Daily custom report fields, KeywordID 0 to LastUpdateTime 18. Each daily count is paired with a
 * Sum count, and six Reserved slots fill 12 to 17.
 */
namespace Pro.BidSogou.Model.BidReport.ColumnName
{
    public enum EKeywordDayCustomReport
    {
        KeywordID,
        PlanID,
        GroupID,
        IdeaID,
        ReportDate,
        DeviceType,
        UsefulConversation,
        SumConversation,
        UsefulCustomer,
        SumCustomer,
        Message,
        SumMessage,
        Reserved1,
        Reserved2,
        Reserved3,
        Reserved4,
        Reserved5,
        Reserved6,
        LastUpdateTime
    }
}
