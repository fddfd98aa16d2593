using Pro.BidSqlite;

namespace Pro.BidSogou.Dal.BidTask
{
    /// <summary>
    /// 表：DBVersion（库版本）数据访问基类（目前没有调用方使用的查询）。
    /// </summary>
    public class DDBVersionBase : DBSqliteManager
    {
    }
}
