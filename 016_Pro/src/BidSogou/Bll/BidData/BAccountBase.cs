using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MAccount = Pro.BidSogou.Model.BidData.MAccount;
using EAccount = Pro.BidSogou.Model.BidData.ColumnName.EAccount;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// Account 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BAccountBase
    {
        protected static DAccount mDAccount;

        public static List<MAccount> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EAccount[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDAccount.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询Account失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MAccount model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDAccount.SynchroExec(conn, mDAccount.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入Account失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MAccount> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MAccount model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDAccount.GetInsertCommand(conn, model));
                }
                return mDAccount.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入Account失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, MAccount model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDAccount.SynchroExec(conn, mDAccount.GetUpdateCommand(conn, model, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("修改Account失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, List<MAccount> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MAccount model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDAccount.GetUpdateCommand(conn, model, null));
                }
                return mDAccount.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改Account失败！", e);
            }
            return false;
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDAccount.SynchroExec(conn, mDAccount.GetDeleteCommand(conn, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除Account失败！", e);
            }
            return false;
        }

        static BAccountBase()
        {
            mDAccount = new DAccount();
        }
    }
}
