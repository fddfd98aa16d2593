using Pro.BidSqlite;

namespace Pro.BidShenma.Dal.BidTaskRecord
{
    /// <summary>
    /// Data access of the 竞价任务日志 table, layered on the shared SQLite manager.
    /// </summary>
    public class DTaskRecordLogBase : DBSqliteManager
    {
    }
}
