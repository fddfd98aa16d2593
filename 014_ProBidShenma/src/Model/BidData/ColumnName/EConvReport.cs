/*
 * Column names of the conversion report table, turned into strings with ToString for query
 * filters.
 */
namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum EConvReport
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
