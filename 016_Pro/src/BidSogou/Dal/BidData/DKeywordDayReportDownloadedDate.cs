/*
 * Concrete subclass that adds no members of its own; construction defers entirely to the base
 * parameterless constructor.
 */
using Pro.Common;

namespace Pro.BidSogou.Dal.BidData
{
    public class DKeywordDayReportDownloadedDate:DKeywordDayReportDownloadedDateBase
    {

        public DKeywordDayReportDownloadedDate() : base()
        {
        }
   
    }
}
