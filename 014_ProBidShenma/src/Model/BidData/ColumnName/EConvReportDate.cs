/*
 * Single column of the table recording each conversion report date.
 */
namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum EConvReportDate
    {
        ReportDate
    }
}
