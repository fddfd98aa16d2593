using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidTaskRecord;
using MTaskRecord = Pro.BidSogou.Model.BidTaskRecord.MTaskRecord;
using ETaskRecord = Pro.BidSogou.Model.BidTaskRecord.ColumnName.ETaskRecord;

namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// TaskRecord 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BTaskRecordBase
    {
        protected static DTaskRecord mDTaskRecord;

        public static void AsynInsert(DBKey dbKey, MTaskRecord model, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDTaskRecord.AsynchroExec(conn, mDTaskRecord.GetInsertCommand(conn, model), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入TaskRecord失败！", e);
            }
        }

        public static void AsynInsert(DBKey dbKey, List<MTaskRecord> models, DBNonQueryCallBack callback = null)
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
                foreach (MTaskRecord model in models)
                    commands.Add(mDTaskRecord.GetInsertCommand(conn, model));
                mDTaskRecord.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = models.Count });
                DBSqliteLog.BLL.Print.Error("插入TaskRecord失败！", e);
            }
        }

        static BTaskRecordBase()
        {
            mDTaskRecord = new DTaskRecord();
        }
    }
}
