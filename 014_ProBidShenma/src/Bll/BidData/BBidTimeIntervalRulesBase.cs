/*
 * Wraps one shared data-access object for time-interval rule records so callers can list, read one
 * value, insert, update and delete with just a DBKey. Every method follows the same path: resolve
 * a DbConnection for the key through ManagerConnection, have the data-access object build an
 * ICommand (or a list of them), then run it either synchronously through SynchroExec or
 * asynchronously through AsynchroExec. Every exception is caught here and logged through
 * DBSqliteLog, then turned into a null or false return, or into an Exception-state callback for
 * the void async methods. Batch methods check for an empty list first and report success without
 * opening a connection.
 */
using Pro.Bidding.SQLite;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Exposes only static members, so callers use it without an instance; derived classes can
    /// reach the shared data-access field because it is protected.
    /// </summary>
    public class BBidTimeIntervalRulesBase
    {
        /// <summary>
        /// A single instance is created once for the type and shared by every call, sync or async,
        /// so anything it keeps between calls is seen by all of them.
        /// </summary>
        protected static DBidTimeIntervalRules mDBidTimeIntervalRules = new DBidTimeIntervalRules();

        #region GetList

        /// <summary>
        /// 获取时间规则列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MBidTimeIntervalRules> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidTimeIntervalRules[] columns)
        {
            // A null return means the query failed and the exception was logged; callers must
            // check for null before using the list.
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                return mDBidTimeIntervalRules.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,GetList", ex);
                // Failure is reported as null rather than thrown, so the error details exist only
                // in the log.
                return null;
            }
        }
        #endregion
        #region GetScalar
        /// <summary>
        /// 获取单个数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, String searchvalue)
        {
            // Returns whatever ExecuteScalar produces for searchvalue under the given conditions,
            // or null if an exception was caught.
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                return mDBidTimeIntervalRules.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,GetScalar", ex);
                return null;
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// 数据新增
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules)
        {
            try
            {
                // Throwing inside the try sends a null model down the same log-and-return-false
                // path as a database error, rather than letting it escape to the caller.
                if (mBidTimeIntervalRules == null) throw new Exception("mBidTimeIntervalRules不能为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDBidTimeIntervalRules.GetInsertCommand(connection, mBidTimeIntervalRules);
                // No callback and no cancel token are passed for a single-row insert, so the bool
                // result is the only outcome the caller gets.
                return mDBidTimeIntervalRules.SynchroExec(connection, cmd, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,Insert", ex);
                return false;
            }
        }

        /// <summary>
        /// 同步新增数据
        /// </summary>
        /// <param name="mBidTimeIntervalRuless">添加的数据集合</param>
        /// <param name="callback">调用回调</param>
        /// <param name="cancle">取消任务</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // An empty or null list counts as a successful batch of zero rows: the callback
                // gets Success with AllCount 0 and true is returned, without ever asking for a
                // connection.
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    return true;
                }

                var commands = new List<ICommand>();
                // One connection is resolved before the loop and shared by every command built for
                // the batch.
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mBidTimeIntervalRules in mBidTimeIntervalRuless)
                {
                    // Cancellation is checked before each command is built. For example, if three
                    // rules are passed and the flag is set while the second is handled, only the
                    // first command exists, none are executed, and the callback reports Cancel
                    // with AllCount 3.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mBidTimeIntervalRuless.Count });
                        return false;
                    }
                    ICommand command = mDBidTimeIntervalRules.GetInsertCommand(dbConnection, mBidTimeIntervalRules);
                    commands.Add(command);
                }

                // The same cancel token is passed on, so cancellation can still stop the batch
                // during execution after all commands were built.
                return mDBidTimeIntervalRules.SynchroExec(dbConnection, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                // In this synchronous batch an exception reports AllCount 0, whereas the
                // asynchronous batch methods report the full list count.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,Insert", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步数据插入
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Validation failures are routed through the catch below, so the caller sees them
                // only as an Exception-state callback and a log entry.
                if (mBidTimeIntervalRules == null) throw new Exception("mBidTimeIntervalRules不能为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDBidTimeIntervalRules.GetInsertCommand(connection, mBidTimeIntervalRules);
                // The method returns once the command is handed to AsynchroExec together with the
                // callback; the result of execution arrives through that callback, not through a
                // return value.
                mDBidTimeIntervalRules.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,AsynInsert", ex);
            }
        }

        /// <summary>
        /// 异步数据循环批量插入
        /// </summary>
        /// <param name="dbKey">key</param>
        /// <param name="mBidTimeIntervalRuless">添加的数据集合</param>
        /// <param name="callback">回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same empty-list rule as the synchronous batch: Success with AllCount 0 is
                // reported at once and no connection is resolved.
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    return;
                }
                var commands = new List<ICommand>();
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Unlike the synchronous batch, this loop takes no cancel token, so every rule in
                // the list gets a command.
                foreach (var mBidTimeIntervalRules in mBidTimeIntervalRuless)
                {
                    ICommand command = mDBidTimeIntervalRules.GetInsertCommand(dbConnection, mBidTimeIntervalRules);
                    commands.Add(command);
                }
                // All commands for the list are handed to AsynchroExec in one call with the shared
                // connection and the caller's callback.
                mDBidTimeIntervalRules.AsynchroExec(dbConnection, commands, callback);
            }
            catch (Exception ex)
            {
                // The count reported here is the size of the list the caller passed in, not how
                // many commands were built before the failure.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = mBidTimeIntervalRuless.Count });
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,AsynInsert", ex);
            }
        }

        #endregion

        #region Update
        /// <summary>
        /// 数据更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules, List<SqlWhere> wheres)
        {
            try
            {
                // A null model is rejected before any connection is resolved or command is built.
                if (mBidTimeIntervalRules == null) throw new Exception("mBidTimeIntervalRules不能为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's conditions are passed straight to the update builder, so they
                // decide which rows the new values are written to.
                ICommand cmd = mDBidTimeIntervalRules.GetUpdateCommand(connection, mBidTimeIntervalRules, wheres);
                return mDBidTimeIntervalRules.SynchroExec(connection, cmd, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,Update", ex);
                return false;
            }
        }

        /// <summary>
        /// 同步数据更新
        /// </summary>
        /// <params name="dbKey">key</params>
        /// <params name="mBidTimeIntervalRuless">添加的数据集合</params>
        /// <params name="callback">回调</params>
        /// <params name="cancle">取消任务</params>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {

                // An empty or null list returns true and reports Success with AllCount 0 without
                // touching the database.
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    return true;
                }

                var commands = new List<ICommand>();
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mBidTimeIntervalRules in mBidTimeIntervalRuless)
                {
                    // Cancellation stops command building and returns false before anything is
                    // executed, reporting the full list size as AllCount.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mBidTimeIntervalRuless.Count });
                        return false;
                    }
                    // No conditions are passed here, so which row each model updates is decided
                    // only by what GetUpdateCommand builds from the model itself.
                    ICommand command = mDBidTimeIntervalRules.GetUpdateCommand(dbConnection, mBidTimeIntervalRules, null);
                    commands.Add(command);
                }

                // The cancel token is passed to execution as well, so a batch can still be stopped
                // after all its update commands have been built.
                return mDBidTimeIntervalRules.SynchroExec(dbConnection, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                // As in the synchronous insert batch, an exception reports AllCount 0 and the
                // method returns false.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,Update", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步数据更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules, DBNonQueryCallBack callback = null)
        {
            try
            {
                // This overload takes no conditions; the update target comes only from the model,
                // as in the batch update.
                if (mBidTimeIntervalRules == null) throw new Exception("mBidTimeIntervalRules不能为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // A null conditions list is passed to the builder; use the overload with wheres to
                // limit the rows explicitly.
                ICommand cmd = mDBidTimeIntervalRules.GetUpdateCommand(connection, mBidTimeIntervalRules, null);
                mDBidTimeIntervalRules.AsynchroExec(connection, cmd, callback);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,AsynUpdate", ex);
            }
        }

        /// <summary>
        /// Asynchronous counterpart of the single-model Update with conditions: the caller's wheres
        /// pick the rows, and the outcome is reported only through the callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mBidTimeIntervalRules == null) throw new Exception("mBidTimeIntervalRules不能为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's conditions are passed through unchanged to the update builder.
                ICommand cmd = mDBidTimeIntervalRules.GetUpdateCommand(connection, mBidTimeIntervalRules, wheres);
                mDBidTimeIntervalRules.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,AsynUpdate", ex);
            }
        }


        /// <summary>
        /// 异步数据循环批量更新
        /// </summary>
        /// <params name="dbKey">key</params>
        /// <params name="mBidTimeIntervalRuless">添加的数据集合</params>
        /// <params name="callback">异步事件回调</params>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null)
        {
            try
            {
                // An empty or null list completes at once with a Success callback and AllCount 0.
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    return;
                }
                var commands = new List<ICommand>();
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mBidTimeIntervalRules in mBidTimeIntervalRuless)
                {
                    // Each model gets its own update command with no extra conditions, and there
                    // is no cancellation check in this loop.
                    ICommand command = mDBidTimeIntervalRules.GetUpdateCommand(dbConnection, mBidTimeIntervalRules, null);
                    commands.Add(command);
                }
                mDBidTimeIntervalRules.AsynchroExec(dbConnection, commands, callback);
            }
            catch (Exception ex)
            {
                // The caller's list size is reported as AllCount even when the failure happened
                // partway through building commands.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = mBidTimeIntervalRuless.Count });
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,AsynUpdate", ex);
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// 同步数据删除
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                // The conditions alone decide which rows are removed; no model is involved, and
                // the result of SynchroExec is returned as the success flag.
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDBidTimeIntervalRules.GetDeleteCommand(connection, wheres);
                return mDBidTimeIntervalRules.SynchroExec(connection, cmd, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,Delete", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步数据删除
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                // The callback is given to AsynchroExec, so the result of the delete reaches the
                // caller only through it.
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDBidTimeIntervalRules.GetDeleteCommand(connection, wheres);
                mDBidTimeIntervalRules.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                // Here the error is logged before the callback runs, so the log entry is written
                // even if the callback itself throws.
                DBSqliteLog.BLL.Print.Error("BBidTimeIntervalRules,AsynDelete", ex);
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
            }
        }
        #endregion
    }
}
