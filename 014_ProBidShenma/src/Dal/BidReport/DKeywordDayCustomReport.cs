/*
 * Inherits custom keyword report access unchanged and triggers the shared setup for each new
 * instance.
 */
using System.Data.SQLite;
using System.Runtime;
using Pro.BidShenma.Dal.BidReport;
using Jwsem.MainSDK.V2;
using Pro.Common;

namespace Pro.BidShenma.Dal.BidReport
{
    /// <summary>
    /// 关键词自定义报表
    /// </summary>
    public class DKeywordDayCustomReport : DKeywordDayCustomReportBase
    {
        public DKeywordDayCustomReport()
        {
            // Runs only after the base constructor finishes.
            BidShenmaInitial.Instance.Init();
        }
    }
}
