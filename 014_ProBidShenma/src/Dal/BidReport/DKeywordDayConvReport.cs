/*
 * Keyword conversion report access comes from the base class; construction here just runs the
 * shared singleton setup.
 */
using System.Data.SQLite;
using System.Runtime;
using Pro.BidShenma.Dal.BidReport;
using Jwsem.MainSDK.V2;
using Pro.Common;

namespace Pro.BidShenma.Dal.BidReport
{
    /// <summary>
    /// 关键词转换报表
    /// </summary>
    public class DKeywordDayConvReport : DKeywordDayConvReportBase
    {
        public DKeywordDayConvReport()
        {
            BidShenmaInitial.Instance.Init();
        }
    }
}
