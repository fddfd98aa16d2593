/*
 * Inherits all version-record access and only adds a call to the shared singleton setup when
 * constructed.
 */
using System.Data.SQLite;
using System.Runtime;
using Pro.BidShenma.Dal.BidReport;
using Jwsem.MainSDK.V2;
using Pro.Common;

namespace Pro.BidShenma.Dal.BidReport
{
    /// <summary>
    /// 每一次检测更新的版本信息记录
    /// </summary>
    public class DDBVersion:DDBVersionBase
    {
        public DDBVersion()
        {
            BidShenmaInitial.Instance.Init();
        }
    }
}
