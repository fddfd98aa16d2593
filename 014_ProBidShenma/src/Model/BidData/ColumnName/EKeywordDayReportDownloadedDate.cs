/*
 * A single column name, ReportDate, with value 0, for downloaded report dates.
 */
namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum EKeywordDayReportDownloadedDate
    {
        ReportDate 
    }
}
