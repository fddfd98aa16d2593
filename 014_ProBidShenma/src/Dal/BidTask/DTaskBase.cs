using Pro.BidSqlite;

namespace Pro.BidShenma.Dal.BidTask
{
    /// <summary>
    /// Data access of the 竞价任务 (Task) table, layered on the shared SQLite manager.
    /// </summary>
    public class DTaskBase : DBSqliteManager
    {
    }
}
