using Pro.BidSqlite;

namespace Pro.BidShenma.Dal.BidTaskRecord
{
    /// <summary>
    /// Data access of the 关键词分析明细 table, layered on the shared SQLite manager.
    /// </summary>
    public class DKeywordAnalysisDetailsBase : DBSqliteManager
    {
    }
}
