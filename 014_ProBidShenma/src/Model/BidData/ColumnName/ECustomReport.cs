/*
 * Column names of the custom report table. Members are turned into column name strings with
 * ToString when query filters are built.
 */
namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum ECustomReport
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
        LastUpdateTime,
    }
}
