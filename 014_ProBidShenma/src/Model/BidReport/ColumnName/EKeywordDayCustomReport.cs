/*
 * Column names of a keyword's daily customer report, with conversation, customer and message
 * counts. Reserved1 to Reserved6 hold positions 12 to 17, before LastUpdateTime at 18.
 */
namespace Pro.BidShenma.Model.BidReport.ColumnName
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
