using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using System.Data.Common;
using System.Data.SQLite;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 备份标签
    /// </summary>
    public class DKTabBackupDetail : DKTabBackupDetailBase
    {
     

    }
}
