using Pro.BidSqlite;
using System.Data.SQLite;
using Pro.BidShenma.Model.BidTask;
namespace Pro.BidShenma.Dal.BidTask
{
    /// <summary>
    /// 表文件夹 数据访问类。
    /// </summary>
    public class DBidFolder
        : Pro.BidShenma.Dal.BidData.DBidFolderBase
    {
    }
}
