using System.Data.SQLite;
using System.Runtime;
using Pro.BidShenma.Dal.BidReport;
using Privonex.MainSDK.V2;
using Pro.Common;
using Prilarix.SDKV4.Ellanix;
using Pro.BidShenma.Dal.BidResultReport;

namespace Pro.BidShenma.Dal.BidReport
{
    /// <summary>
    /// 每一次检测更新的版本信息记录
    /// </summary>
    public class DDBVersion:DDBVersionBase
    {
        /// <summary>
        /// The base constructor runs before this body, so anything it does happens before the
        /// module startup below.
        /// </summary>
        public DDBVersion()
        {
            // Runs the shared module startup on every construction, so this record never needs a
            // separate setup call.
            BidShenmaInitial.Instance.Init();
        }
    }
}
