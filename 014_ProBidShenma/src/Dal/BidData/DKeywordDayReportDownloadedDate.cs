/*
 * Declares DKeywordDayReportDownloadedDate, which adds no members and takes everything from its
 * base class.
 */
namespace Pro.BidShenma.Dal.BidData
{
    public class DKeywordDayReportDownloadedDate : DKeywordDayReportDownloadedDateBase
    {

    }
}
