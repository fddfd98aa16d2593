using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MTabs = Pro.BidSogou.Model.BidData.MTabs;
using ETabs = Pro.BidSogou.Model.BidData.ColumnName.ETabs;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// Tabs 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BTabsBase
    {
        protected static DTabs mDTabs;

        public static List<MTabs> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ETabs[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDTabs.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询Tabs失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MTabs model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDTabs.SynchroExec(conn, mDTabs.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入Tabs失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MTabs> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MTabs model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDTabs.GetInsertCommand(conn, model));
                }
                return mDTabs.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入Tabs失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, MTabs model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDTabs.SynchroExec(conn, mDTabs.GetUpdateCommand(conn, model, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("修改Tabs失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, List<MTabs> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MTabs model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDTabs.GetUpdateCommand(conn, model, null));
                }
                return mDTabs.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改Tabs失败！", e);
            }
            return false;
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDTabs.SynchroExec(conn, mDTabs.GetDeleteCommand(conn, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除Tabs失败！", e);
            }
            return false;
        }

        static BTabsBase()
        {
            mDTabs = new DTabs();
        }
    }
}
