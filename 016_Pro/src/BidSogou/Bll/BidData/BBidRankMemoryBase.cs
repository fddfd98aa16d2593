using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MBidRankMemory = Pro.BidSogou.Model.BidData.MBidRankMemory;
using EBidRankMemory = Pro.BidSogou.Model.BidData.ColumnName.EBidRankMemory;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// BidRankMemory 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BBidRankMemoryBase
    {
        protected static DBidRankMemory mDBidRankMemory;

        public static List<MBidRankMemory> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidRankMemory[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDBidRankMemory.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询BidRankMemory失败！", e);
            }
            return null;
        }

        public static void AsynInsert(DBKey dbKey, MBidRankMemory model, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidRankMemory.AsynchroExec(conn, mDBidRankMemory.GetInsertCommand(conn, model), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入BidRankMemory失败！", e);
            }
        }

        public static void AsynInsert(DBKey dbKey, List<MBidRankMemory> models, DBNonQueryCallBack callback = null)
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
                foreach (MBidRankMemory model in models)
                    commands.Add(mDBidRankMemory.GetInsertCommand(conn, model));
                mDBidRankMemory.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = models.Count });
                DBSqliteLog.BLL.Print.Error("插入BidRankMemory失败！", e);
            }
        }

        public static bool Update(DBKey dbKey, MBidRankMemory model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidRankMemory.SynchroExec(conn, mDBidRankMemory.GetUpdateCommand(conn, model, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("修改BidRankMemory失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, List<MBidRankMemory> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MBidRankMemory model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDBidRankMemory.GetUpdateCommand(conn, model, null));
                }
                return mDBidRankMemory.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改BidRankMemory失败！", e);
            }
            return false;
        }

        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidRankMemory.AsynchroExec(conn, mDBidRankMemory.GetDeleteCommand(conn, wheres), callback);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除BidRankMemory失败！", e);
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
            }
        }

        static BBidRankMemoryBase()
        {
            mDBidRankMemory = new DBidRankMemory();
        }
    }
}
