/*
 * Subclasses DKeywordDayConvReportBase and adds no members of its own.
 */
using Pro.Common;
using System.Data.SQLite;
using Pro.BidSogou;
using Pro.BidSogou.Dal.BidReport;

namespace Pro.BidSogou.Dal.BidReport
{
    public class DKeywordDayConvReport : DKeywordDayConvReportBase
    {

        

        /// <summary>
        /// The empty body means only the base parameterless constructor runs.
        /// </summary>
        public DKeywordDayConvReport()
        {

        }
    }
}
