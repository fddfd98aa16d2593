/*
 * Inherits daily keyword report access and runs the shared singleton setup whenever an instance is
 * created.
 */
using System.Data.SQLite;
using System.Runtime;
using Pro.BidShenma.Dal.BidReport;
using Jwsem.MainSDK.V2;
using Pro.Common;

namespace Pro.BidShenma.Dal.BidReport
{
    /// <summary>
    /// 关键词按天报表
    /// </summary>
    public class DKeywordDayReport : DKeywordDayReportBase
    {
        public DKeywordDayReport()
        {
            BidShenmaInitial.Instance.Init();
        }
    }
}
