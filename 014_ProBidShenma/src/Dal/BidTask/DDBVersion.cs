using Pro.BidShenma.Dal.BidReport;
using Pro.BidSqlite;
using System.Data.SQLite;
using Pro.BidShenma.Model.BidTask;
using Pro.BidShenma.Dal.BidData;
namespace Pro.BidShenma.Dal.BidTask
{
    /// <summary>
    /// 表数据库版本 数据访问类。
    /// </summary>
    public class DDBVersion
        : DDBVersionBase
    {
    }
}
