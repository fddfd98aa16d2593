/*
 * Inherits landing page report access; the constructor calls the shared module setup.
 */
using System.Data.SQLite;
using System.Runtime;
using Pro.BidShenma.Dal.BidReport;
using Jwsem.MainSDK.V2;
using Pro.Common;

namespace Pro.BidShenma.Dal.BidReport
{
    /// <summary>
    /// 落地页报表
    /// </summary>
    public class DKeywordDayLandingPageReport : DKeywordDayLandingPageReportBase
    {
        public DKeywordDayLandingPageReport()
        {
            // Every construction calls this again, and this class makes no once-only check.
            BidShenmaInitial.Instance.Init();
        }
    }
}
