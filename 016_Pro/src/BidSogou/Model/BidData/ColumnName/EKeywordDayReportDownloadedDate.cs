/*
 * Holds one name, ReportDate, at 0, which is also the enum's default value.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EKeywordDayReportDownloadedDate
    {
        ReportDate
    }
}
