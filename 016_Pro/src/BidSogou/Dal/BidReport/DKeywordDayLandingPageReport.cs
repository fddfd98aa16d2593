/*
 * Subclasses DKeywordDayLandingPageReportBase and inherits everything, adding no members.
 */
using Pro.Common;
using System.Data.SQLite;

namespace Pro.BidSogou.Dal.BidReport
{
    public class DKeywordDayLandingPageReport : DKeywordDayLandingPageReportBase
    {


        /// <summary>
        /// Construction runs only the base parameterless constructor.
        /// </summary>
        public DKeywordDayLandingPageReport()
        {

        }
    }
}
