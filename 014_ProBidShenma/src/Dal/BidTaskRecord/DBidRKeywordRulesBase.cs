using Pro.BidSqlite;

namespace Pro.BidShenma.Dal.BidTaskRecord
{
    /// <summary>
    /// Data access of the 竞价记录关键词规则 table, layered on the shared SQLite manager.
    /// </summary>
    public class DBidRKeywordRulesBase : DBSqliteManager
    {
    }
}
