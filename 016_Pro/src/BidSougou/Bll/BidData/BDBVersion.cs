using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.Common;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// DBVersion写入数据库方法，可以被View层调用
    /// </summary> 
    public class BDBVersion : BDBVersionBase
    {
    }
}
