using Pro.Common;
using System.Data.SQLite;
using Pro.BidSogou;
using Pro.Common.Wpf;
using Pro.Common.Wpf.Entity;
using Pro.DBSqlite;
using Pro.Common.Entity.BidReport;
using Pro.BidSogou.Dal.BidReport;

namespace Pro.BidSogou.Dal.BidReport
{
    /// <summary>
    /// Keyword daily conversion report access; every query and write comes from
    /// DKeywordDayConvReportBase with no override here.
    /// </summary>
    public class DKeywordDayConvReport : DKeywordDayConvReportBase
    {

        

        public DKeywordDayConvReport()
        {

        }
    }
}
