/*
 * Subclasses DKeywordDayReportBase, with no added members and an empty constructor.
 */
using Pro.Common;
using System.Data.SQLite;
using Pro.BidSogou;

namespace Pro.BidSogou.Dal.BidReport
{
    public class DKeywordDayReport : DKeywordDayReportBase
    {
        
        public DKeywordDayReport()
        {
            
        }
    }
}
