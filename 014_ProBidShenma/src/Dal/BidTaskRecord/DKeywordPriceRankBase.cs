using Pro.BidSqlite;

namespace Pro.BidShenma.Dal.BidTaskRecord
{
    /// <summary>
    /// Data access of the 关键词出价排名 table, layered on the shared SQLite manager.
    /// </summary>
    public class DKeywordPriceRankBase : DBSqliteManager
    {
    }
}
