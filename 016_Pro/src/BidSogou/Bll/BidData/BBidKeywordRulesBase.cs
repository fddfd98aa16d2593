using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MBidKeywordRules = Pro.BidSogou.Model.BidData.MBidKeywordRules;
using EBidKeywordRules = Pro.BidSogou.Model.BidData.ColumnName.EBidKeywordRules;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// m_BidKeywordRules 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BBidKeywordRulesBase
    {
        protected static DBidKeywordRules mDBidKeywordRules;

        public static List<MBidKeywordRules> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidKeywordRules[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDBidKeywordRules.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询BidKeywordRules失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MBidKeywordRules model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidKeywordRules.SynchroExec(conn, mDBidKeywordRules.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入BidKeywordRules失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MBidKeywordRules> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MBidKeywordRules model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDBidKeywordRules.GetInsertCommand(conn, model));
                }
                return mDBidKeywordRules.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入BidKeywordRules失败！", e);
            }
            return false;
        }

        public static void AsynInsert(DBKey dbKey, MBidKeywordRules model, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidKeywordRules.AsynchroExec(conn, mDBidKeywordRules.GetInsertCommand(conn, model), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入BidKeywordRules失败！", e);
            }
        }

        public static void AsynInsert(DBKey dbKey, List<MBidKeywordRules> models, DBNonQueryCallBack callback = null)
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
                foreach (MBidKeywordRules model in models)
                    commands.Add(mDBidKeywordRules.GetInsertCommand(conn, model));
                mDBidKeywordRules.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = models.Count });
                DBSqliteLog.BLL.Print.Error("插入BidKeywordRules失败！", e);
            }
        }

        public static bool Update(DBKey dbKey, MBidKeywordRules model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidKeywordRules.SynchroExec(conn, mDBidKeywordRules.GetUpdateCommand(conn, model, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("修改BidKeywordRules失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, List<MBidKeywordRules> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MBidKeywordRules model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDBidKeywordRules.GetUpdateCommand(conn, model, null));
                }
                return mDBidKeywordRules.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改BidKeywordRules失败！", e);
            }
            return false;
        }

        public static void AsynUpdate(DBKey dbKey, MBidKeywordRules model, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidKeywordRules.AsynchroExec(conn, mDBidKeywordRules.GetUpdateCommand(conn, model, null), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改BidKeywordRules失败！", e);
            }
        }

        public static void AsynUpdate(DBKey dbKey, MBidKeywordRules model, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidKeywordRules.AsynchroExec(conn, mDBidKeywordRules.GetUpdateCommand(conn, model, wheres), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改BidKeywordRules失败！", e);
            }
        }

        public static void AsynUpdate(DBKey dbKey, List<MBidKeywordRules> models, DBNonQueryCallBack callback = null)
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
                foreach (MBidKeywordRules model in models)
                    commands.Add(mDBidKeywordRules.GetUpdateCommand(conn, model, null));
                mDBidKeywordRules.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = models.Count });
                DBSqliteLog.BLL.Print.Error("修改BidKeywordRules失败！", e);
            }
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidKeywordRules.SynchroExec(conn, mDBidKeywordRules.GetDeleteCommand(conn, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除BidKeywordRules失败！", e);
            }
            return false;
        }

        static BBidKeywordRulesBase()
        {
            mDBidKeywordRules = new DBidKeywordRules();
        }
    }
}
