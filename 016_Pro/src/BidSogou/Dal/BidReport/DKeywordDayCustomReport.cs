/*
 * Subclasses DKeywordDayCustomReportBase, adding nothing, so all behavior comes from the base.
 */
using Pro.Common;
using System.Data.SQLite;
using Pro.BidSogou;

namespace Pro.BidSogou.Dal.BidReport
{
    public class DKeywordDayCustomReport : DKeywordDayCustomReportBase
    {
        
        public DKeywordDayCustomReport()
        {
            
        }
    }
}
