using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidTaskRecord;
using MTaskRecordLog = Pro.BidSogou.Model.BidTaskRecord.MTaskRecordLog;
using ETaskRecordLog = Pro.BidSogou.Model.BidTaskRecord.ColumnName.ETaskRecordLog;

namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// TaskRecordLog 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BTaskRecordLogBase
    {
        protected static DTaskRecordLog mDTaskRecordLog;

        public static List<MTaskRecordLog> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ETaskRecordLog[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDTaskRecordLog.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询TaskRecordLog失败！", e);
            }
            return null;
        }

        public static void AsynInsert(DBKey dbKey, MTaskRecordLog model, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDTaskRecordLog.AsynchroExec(conn, mDTaskRecordLog.GetInsertCommand(conn, model), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入TaskRecordLog失败！", e);
            }
        }

        public static void AsynInsert(DBKey dbKey, List<MTaskRecordLog> models, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MTaskRecordLog model in models)
                    commands.Add(mDTaskRecordLog.GetInsertCommand(conn, model));
                mDTaskRecordLog.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = models.Count });
                DBSqliteLog.BLL.Print.Error("插入TaskRecordLog失败！", e);
            }
        }

        static BTaskRecordLogBase()
        {
            mDTaskRecordLog = new DTaskRecordLog();
        }
    }
}
