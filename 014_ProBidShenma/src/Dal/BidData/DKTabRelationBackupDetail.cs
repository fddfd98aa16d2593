using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 备份标签和关键词的关系
    /// </summary>
    public class DKTabRelationBackupDetail : DKTabRelationBackupDetailBase
    {


    }
}
