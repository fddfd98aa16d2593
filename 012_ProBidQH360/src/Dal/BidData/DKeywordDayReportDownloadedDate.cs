
/*
 * A concrete subclass that adds no members, so its behaviour comes from
 * DKeywordDayReportDownloadedDateBase.
 */
namespace Pro.BidQH360.Dal.BidData
{
    public class DKeywordDayReportDownloadedDate : DKeywordDayReportDownloadedDateBase
    {
        public DKeywordDayReportDownloadedDate()
        {

        }
    }
}
