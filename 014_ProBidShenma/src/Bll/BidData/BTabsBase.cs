/*
 * Exposes static read, insert, update and delete operations on MTabs rows in a SQLite database
 * selected by a DBKey, all routed through one shared DTabs instance. Each method gets a connection
 * from ManagerConnection, asks mDTabs to build a command (or a list of commands for batches), then
 * runs it either synchronously, returning a result, or asynchronously, reporting through an
 * optional callback. Every method catches its own exceptions and logs them via DBSqliteLog. It
 * then returns null or false, or, for methods that take a callback, also reports an Exception
 * state. Batch methods report EmptyData for a null or empty list without touching the database,
 * and only the synchronous batches check a cancel token while building commands.
 */
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Has only static members, so every caller in the process shares the single mDTabs below.
    /// </summary>
    public class BTabsBase
    {
        #region 字段
        /// <summary>
        /// This one data-access object builds every command and executes it on whichever connection
        /// each call passes in.
        /// </summary>
        protected static DTabs mDTabs = new DTabs();
        #endregion

        #region 塞数据库
        #region 发送指令到数据库--DBTabs
        /// <summary>
        /// 读到指定的集合
        /// </summary>
        /// <param name="key">数据库名</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">获取条数控制条件</param>
        /// <param name="columns">指定返回的列</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MTabs> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null,
            SqlGroup group = null, SqlLimit limit = null,  params ColumnName.ETabs[] columns)
        {
            try
            {
                // The connection is looked up from the key on every call; a failure here is
                // handled by the same catch as a failed query.
                var conn = ManagerConnection.GetSQLiteConnection(key);
                // When the caller names no columns, C# passes an empty array for the params
                // argument, not null; mDTabs decides what an empty column list returns.
                var resualt = mDTabs.GetList(conn, wheres, sorts, group, limit, columns);
                return resualt;
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("读到指定的集合失败！",error);
                // Null, not an empty list, signals failure, so callers must check for null before
                // using the result.
                return null;
            }
        }
        /// <summary>
        /// 其他方法
        /// </summary>
        /// <param name="searchvalue">列名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(key);
                // searchvalue is passed through unchanged to ExecuteScalar along with the filter,
                // sort, group and limit.
                return mDTabs.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("其他方法！", error);
                // Null here marks a failure, so a caller cannot tell a failed call from a null
                // scalar by the return value alone.
                return null;
            }
        }
        #endregion

        #region 发送指令到数据库--增
        /// <summary>
        /// 同步增
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MTabs mTabs)
        {
            try
            {
                // A null row is thrown so it goes through the catch, is logged and returns false
                // like a database error.
                if (mTabs == null) throw new Exception("异常数据！");

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmd = mDTabs.GetInsertCommand(conn, mTabs);
                // The result of SynchroExec is passed back unchanged.
                if (mDTabs.SynchroExec(conn, cmd)) return true;
                else return false;
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步增失败！", error);
                return false;
            }
        }
        /// <summary>
        /// 同步增
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MTabs> mTabss, DBNonQueryCallBack callback = null,MDBTaskCancle cancle = null)
        {
            try
            {
                // Null or empty input counts as success: the callback gets EmptyData with AllCount
                // 0 and true is returned, without any connection lookup.
                if (mTabss == null || mTabss.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return true;
                }

                // All commands are built first and only executed together at the end, so nothing
                // is written while the list is being prepared.
                List<ICommand> cmds = new List<ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mTabss)
                {
                    // Cancellation is checked before each command is built; if set, nothing has
                    // run yet, and the callback gets Cancle with the full list size. For example,
                    // cancelling before item 3 of 10 reports AllCount 10 and returns false.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mTabss.Count });
                        return false;
                    }

                    var cmd = mDTabs.GetInsertCommand(conn, item);
                    cmds.Add(cmd);
                }

                // The callback and cancel token go on to execution, which reports progress,
                // completion or cancellation itself.
                return mDTabs.SynchroExec(conn, cmds, callback, cancle);
            }
            catch (Exception error)
            {
                // AllCount is 0 here even when the list had items.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("同步增失败！", error);
                return false;
            }
        }

        /// <summary>
        /// 异步增
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MTabs mTabs, DBNonQueryCallBack callback = null)
        {
            try
            {
                // As in the synchronous insert, a null row is routed to the catch, which here also
                // sends Exception to the callback.
                if (mTabs == null) throw new Exception("异常数据！");

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmd = mDTabs.GetInsertCommand(conn, mTabs);
                // Returns as soon as the command is handed off; the outcome is only seen through
                // the callback, if one was given.
                mDTabs.AsynchroExec(conn, cmd, callback);
            }
            catch (Exception error)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("异步增失败！", error);
            }
        }
        /// <summary>
        /// 异步增
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MTabs> mTabss, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Empty or null input gets EmptyData and returns without a connection lookup, as
                // in the synchronous batch.
                if (mTabss == null || mTabss.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return;
                }

                List<ICommand> cmds = new List<ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Unlike the synchronous batch, there is no cancel check while building the
                // commands.
                foreach (var item in mTabss)
                {
                    var cmd = mDTabs.GetInsertCommand(conn, item);
                    cmds.Add(cmd);
                }

                mDTabs.AsynchroExec(conn, cmds,callback);
            }
            catch (Exception error)
            {
                // mTabss cannot be null here, because null input returned earlier, so AllCount
                // carries the real list size.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = mTabss.Count });
                DBSqliteLog.BLL.Print.Error("异步增失败！", error);
            }
        }
        #endregion

        #region 发送指令到数据库--改
        /// <summary>
        /// 同步改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MTabs mTabs, List<SqlWhere> wheres)
        {
            try
            {
                // A null row is rejected the same way as in Insert.
                if (mTabs == null) throw new Exception("异常数据！");

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // wheres is passed as the row filter for this update.
                var cmd = mDTabs.GetUpdateCommand(conn, mTabs, wheres);
                if (mDTabs.SynchroExec(conn, cmd)) return true;
                else return false;
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步改失败！", error);
                return false;
            }
        }
        /// <summary>
        /// 同步改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MTabs> mTabss, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Same empty-input rule as the batch Insert: EmptyData, AllCount 0, and true.
                if (mTabss == null || mTabss.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return true;
                }

                List<ICommand> cmds = new List<ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mTabss)
                {
                    // Cancellation works as in the batch Insert: checked per item, reported as
                    // Cancle with the full count before anything runs.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mTabss.Count });
                        return false;
                    }

                    // Each row's command gets a null filter, so the rows it updates depend on how
                    // GetUpdateCommand treats null wheres.
                    var cmd = mDTabs.GetUpdateCommand(conn, item, null);
                    cmds.Add(cmd);
                }

                // As with the batch Insert, the callback and cancel token are passed to
                // execution here, so progress, completion and cancellation are reported by it.
                return mDTabs.SynchroExec(conn, cmds, callback, cancle);
            }
            catch (Exception error)
            {
                // As in the batch Insert, AllCount is 0 on exception.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("同步改失败！", error);
                return false;
            }
        }

        /// <summary>
        /// 异步改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MTabs mTabs, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mTabs == null) throw new Exception("异常数据！");

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // This overload passes no filter, unlike the overload below that takes wheres.
                var cmd = mDTabs.GetUpdateCommand(conn, mTabs, null);
                mDTabs.AsynchroExec(conn, cmd, callback);
            }
            catch (Exception error)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("异步改失败！", error);
            }
        }
        /// <summary>
        /// 异步改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MTabs mTabs, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mTabs == null) throw new Exception("异常数据！");

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Same as the overload above except that the caller's wheres is used as the
                // filter.
                var cmd = mDTabs.GetUpdateCommand(conn, mTabs, wheres);
                mDTabs.AsynchroExec(conn, cmd, callback);
            }
            catch (Exception error)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("异步改失败！", error);
            }
        }
        /// <summary>
        /// 异步改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MTabs> mTabss, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Empty or null input reports EmptyData and returns without a connection lookup.
                if (mTabss == null || mTabss.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return;
                }

                List<ICommand> cmds = new List<ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mTabss)
                {
                    // Every command is built with a null filter, and no cancel token is checked.
                    var cmd = mDTabs.GetUpdateCommand(conn, item, null);
                    cmds.Add(cmd);
                }

                mDTabs.AsynchroExec(conn, cmds, callback);
            }
            catch (Exception error)
            {
                // mTabss is known non-null here, so AllCount is the list size.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = mTabss.Count });
                DBSqliteLog.BLL.Print.Error("异步改失败！", error);
            }
        }
        #endregion

        #region 发送指令到数据库--删
        /// <summary>
        /// 同步删
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // wheres goes straight to GetDeleteCommand; no check for null or empty conditions
                // is made in this method.
                var cmd = mDTabs.GetDeleteCommand(conn, wheres);
                if (mDTabs.SynchroExec(conn, cmd)) return true;
                else return false;
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步删失败！", error);
                return false;
            }
        }

        /// <summary>
        /// 异步删
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmd = mDTabs.GetDeleteCommand(conn, wheres);
                mDTabs.AsynchroExec(conn, cmd,callback);
            }
            catch (Exception error)
            {
                // Logs first and then calls back with Exception, the reverse order of the other
                // async methods.
                DBSqliteLog.BLL.Print.Error("异步删失败！", error);
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
            }
        }
        #endregion

        #endregion
    }
}
