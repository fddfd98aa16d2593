using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidShenma.Dal.BidTaskRecord;

namespace Pro.BidShenma.Model.BidTaskRecord
{
    /// <summary>
    /// 业务层 of the 竞价任务记录 (TaskRecord) table. Failures are logged and come back as false.
    /// </summary>
    public class BTaskRecordBase
    {
        protected static DTaskRecord mDTaskRecord = new DTaskRecord();

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDTaskRecord.SynchroExec(conn, mDTaskRecord.GetDeleteCommand(conn, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步删失败！", error);
                return false;
            }
        }
    }
}
