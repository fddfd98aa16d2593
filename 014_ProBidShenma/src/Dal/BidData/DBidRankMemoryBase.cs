using Pro.BidSqlite;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// Data access of the 排名数据内存表, layered on the shared SQLite manager.
    /// </summary>
    public class DBidRankMemoryBase : DBSqliteManager
    {
    }
}
