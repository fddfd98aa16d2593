using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;
using EBidKeyword = Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// BidKeyword 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BBidKeywordBase
    {
        protected static DBidKeyword mDBidKeyword;

        public static List<MBidKeyword> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidKeyword[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDBidKeyword.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询BidKeyword失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MBidKeyword model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidKeyword.SynchroExec(conn, mDBidKeyword.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入BidKeyword失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MBidKeyword> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MBidKeyword model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDBidKeyword.GetInsertCommand(conn, model));
                }
                return mDBidKeyword.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入BidKeyword失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, MBidKeyword model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidKeyword.SynchroExec(conn, mDBidKeyword.GetUpdateCommand(conn, model, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("修改BidKeyword失败！", e);
            }
            return false;
        }

        public static bool Update(DBKey dbKey, List<MBidKeyword> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MBidKeyword model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDBidKeyword.GetUpdateCommand(conn, model, null));
                }
                return mDBidKeyword.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改BidKeyword失败！", e);
            }
            return false;
        }

        public static void AsynUpdate(DBKey dbKey, MBidKeyword model, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidKeyword.AsynchroExec(conn, mDBidKeyword.GetUpdateCommand(conn, model, null), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改BidKeyword失败！", e);
            }
        }

        public static void AsynUpdate(DBKey dbKey, MBidKeyword model, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidKeyword.AsynchroExec(conn, mDBidKeyword.GetUpdateCommand(conn, model, wheres), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改BidKeyword失败！", e);
            }
        }

        public static void AsynUpdate(DBKey dbKey, List<MBidKeyword> models, DBNonQueryCallBack callback = null)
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
                foreach (MBidKeyword model in models)
                    commands.Add(mDBidKeyword.GetUpdateCommand(conn, model, null));
                mDBidKeyword.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = models.Count });
                DBSqliteLog.BLL.Print.Error("修改BidKeyword失败！", e);
            }
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidKeyword.SynchroExec(conn, mDBidKeyword.GetDeleteCommand(conn, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除BidKeyword失败！", e);
            }
            return false;
        }

        static BBidKeywordBase()
        {
            mDBidKeyword = new DBidKeyword();
        }
    }
}
