/*
 * Gives static entry points for reading and writing rows of the bid time-interval rules table in a
 * SQLite database chosen by a DBKey. Each method resolves a connection through ManagerConnection,
 * asks the one shared DBidTimeIntervalRules instance to build the SQL command, then runs it either
 * synchronously (returning a result) or asynchronously (reporting through a DBNonQueryCallBack).
 * Batch methods build every command first and hand the whole list to one execution call. Any
 * exception is caught, logged through DBSqliteLog, and turned into null, false or a Fail callback,
 * so callers never see it thrown.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Holds no instance state; every member is static and works through the shared data-access
    /// field below, so the class can be used without creating an object.
    /// </summary>
    public class BBidTimeIntervalRulesBase
    {
        /// <summary>
        /// One data-access object is shared by every call and every thread using this class; it
        /// builds insert, update, delete and query commands and executes them against whatever
        /// connection is passed in.
        /// </summary>
        protected static DBidTimeIntervalRules mDBidTimeIntervalRules = new DBidTimeIntervalRules();
        #region 查询
        /// <summary>
        /// 获取数据列表
        /// </summary>
        /// <param name="key">数据库key</param>
        /// <param name="wheres">查询条件 <see cref="SqlWhere"/></param>
        /// <param name="sorts">排序条件 <see cref="SqlSort"/></param>
        /// <param name="group">分组条件 <see cref="SqlGroup"/></param>
        /// <param name="limit">查询多少条</param>
        /// <param name="columns">要查询的指定字段</param>
        /// <returns>返回数据列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MBidTimeIntervalRules> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ColumnName.EBidTimeIntervalRules[] columns)
        {
            // The connection is looked up per call from the key, so different keys can point the
            // same table code at different database files.
            try
            {
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                //查询数据
                return mDBidTimeIntervalRules.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (System.Exception ex)
            {
                //记录查询数据库异常
                DBSqliteLog.BLL.Print.Error("查询数据库异常", ex);
                // Null here means the query threw, which callers must tell apart from an empty
                // list returned by a successful query that matched no rows.
                return null;
            }
        }
        /// <summary>
        /// 获取第一行首列的值
        /// <para>也可获取统计值如getcount0，sum0，max0，min0，avg0</para>
        /// </summary>
        /// <param name="key">数据库key</param>
        /// <param name="wheres">查询条件 <see cref="SqlWhere"/></param>
        /// <param name="sorts">排序条件 <see cref="SqlSort"/></param>
        /// <param name="group">分组条件 <see cref="SqlGroup"/></param>
        /// <param name="limit">查询多少条</param>
        /// <param name="searchvalue">要查询的首列值</param>
        /// <returns>返回值</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            // Works like GetList but returns only one value, the first column of the first row,
            // which also covers aggregate expressions passed through searchvalue.
            try
            {
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                //查询数据
                return mDBidTimeIntervalRules.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (System.Exception ex)
            {
                //记录查询数据库异常
                DBSqliteLog.BLL.Print.Error("查询数据库异常", ex);
                // As with GetList, a null result is ambiguous: the query may have failed, or it
                // may have succeeded and returned null.
                return null;
            }
        }
        #endregion

        #region 增加
        /// <summary>
        /// 增加一行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRules">报价时间段规则表</param>
        /// <returns>执行是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules)
        {
            try
            {
                // Throwing inside the try sends a null row down the same path as a database error:
                // it is logged and the method returns false rather than letting the exception
                // reach the caller.
                if (mBidTimeIntervalRules == null)
                    throw new Exception("报价时间段规则表为空");
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                //获取插入语句
                ICommand command = mDBidTimeIntervalRules.GetInsertCommand(connection, mBidTimeIntervalRules);
                //同步执行语句
                return mDBidTimeIntervalRules.SynchroExec(connection, command, null, null);
            }
            catch (System.Exception ex)
            {
                //记录添加数据库异常
                DBSqliteLog.BLL.Print.Error("添加数据库异常", ex);
                return false;
            }
        }
        /// <summary>
        /// 增加多行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRuless">报价时间段规则表</param>
        /// <param name="callback">回调查询事件 <see cref="DBNonQueryEvent"/></param>
        /// <returns>执行是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list is treated as success with nothing to do: the method
                // returns true and the callback gets Empty rather than Fail, and no connection is
                // opened.
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    // The callback is optional, so every invocation uses the null-conditional
                    // call; leaving that out would throw whenever a caller passes no callback.
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Empty });
                    return true;
                }
                // Commands are collected in list order and executed together in one later call, so
                // each item becomes exactly one insert command and the rows keep the order of the
                // input list.
                List<ICommand> commands = new List<ICommand>();
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Cancellation is checked once before each command is built. For example, with 3
                // rows and cancellation set while the second is being prepared, the first command
                // is built, the check before the third item fires, the callback gets Cancle with
                // AllCount 3, false is returned, and none of the built commands are run here.
                foreach (var item in mBidTimeIntervalRuless)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        // AllCount reports the size of the whole input list, not how many commands
                        // were built before the stop.
                        callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mBidTimeIntervalRuless.Count });
                        return false;
                    }
                    //获取插入语句
                    ICommand command = mDBidTimeIntervalRules.GetInsertCommand(connection, item);
                    commands.Add(command);
                }
                //同步执行语句
                return mDBidTimeIntervalRules.SynchroExec(connection, commands, callback, cancle);
            }
            catch (System.Exception ex)
            {
                // Any exception while building or running the batch reaches the caller's callback
                // as Fail; no AllCount is set on this path, unlike the cancel path.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Fail });

                //记录添加数据库异常
                DBSqliteLog.BLL.Print.Error("添加数据库异常", ex);
                return false;
            }
        }
        /// <summary>
        /// 异步增加一行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRules">报价时间段规则表</param>
        /// <param name="callback">回调查询事件 <see cref="DBNonQueryEvent"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules, DBNonQueryCallBack callback = null)
        {
            try
            {
                // A null row is logged and reported to the callback as Fail; because the method
                // returns void, the callback is the only place a caller learns of the failure.
                if (mBidTimeIntervalRules == null)
                    throw new Exception("报价时间段规则表为空");
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                //获取插入语句
                ICommand command = mDBidTimeIntervalRules.GetInsertCommand(connection, mBidTimeIntervalRules);
                //异步执行
                mDBidTimeIntervalRules.AsynchroExec(connection, command, callback);
            }
            catch (System.Exception ex)
            {
                // Only failures raised before the command is handed to AsynchroExec land here;
                // what happens after hand-off is reported by AsynchroExec through the same
                // callback.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Fail });
                //记录添加数据库异常
                DBSqliteLog.BLL.Print.Error("添加数据库异常", ex);
            }
        }
        /// <summary>
        /// 异步增加多行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRuless">报价时间段规则表</param>
        /// <param name="callback">回调查询事件 <see cref="DBNonQueryEvent"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same empty-input rule as the synchronous batch insert, but with no return value:
                // the callback with Empty is the only signal.
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Empty });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Unlike the synchronous batch, this loop takes no cancellation token, so every
                // row is turned into a command before the batch is queued.
                foreach (var item in mBidTimeIntervalRuless)
                {
                    //获取插入语句
                    ICommand command = mDBidTimeIntervalRules.GetInsertCommand(connection, item);
                    commands.Add(command);
                }
                //异步执行
                mDBidTimeIntervalRules.AsynchroExec(connection, commands, callback);
            }
            catch (System.Exception ex)
            {
                // The list cannot be null at this point because null and empty lists already
                // returned above, so reading Count here gives the full input size for the Fail
                // event.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = mBidTimeIntervalRuless.Count });
                //记录添加数据库异常
                DBSqliteLog.BLL.Print.Error("添加数据库异常", ex);
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改一行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRules">报价时间段规则表</param>
        /// <param name="wheres">更新条件 <see cref="SqlWhere"/></param>
        /// <returns>执行是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules, List<SqlWhere> wheres)
        {
            try
            {
                // Here the caller supplies the where conditions, which are passed to the command
                // builder together with the row values.
                if (mBidTimeIntervalRules == null)
                    throw new Exception("报价时间段规则表为空");
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                //获取更新语句
                ICommand command = mDBidTimeIntervalRules.GetUpdateCommand(connection, mBidTimeIntervalRules, wheres);
                //同步执行语句
                return mDBidTimeIntervalRules.SynchroExec(connection, command, null, null);
            }
            catch (System.Exception ex)
            {
                //记录更新数据库异常
                DBSqliteLog.BLL.Print.Error("更新数据库异常", ex);
                return false;
            }
        }
        /// <summary>
        /// 修改多行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRuless">报价时间段规则表</param>
        /// <param name="callback">回调查询事件 <see cref="DBNonQueryEvent"/></param>
        /// <returns>执行是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Empty or null input returns true with an Empty callback, matching the batch
                // insert, so callers can treat "nothing to update" as success.
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Empty });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mBidTimeIntervalRuless)
                {
                    // Cancellation is checked before each command is built, as in the batch
                    // insert; a cancel returns false before anything is executed and reports
                    // AllCount as the input size.
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mBidTimeIntervalRuless.Count });
                        return false;
                    }
                    //获取更新语句
                    ICommand command = mDBidTimeIntervalRules.GetUpdateCommand(connection, item, null);
                    commands.Add(command);
                }
                //同步执行语句
                return mDBidTimeIntervalRules.SynchroExec(connection, commands, callback, cancle);
            }
            catch (System.Exception ex)
            {
                // A Fail callback is sent and false returned for any exception in building or
                // executing the batch.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Fail });

                //记录更新数据库异常
                DBSqliteLog.BLL.Print.Error("更新数据库异常", ex);
                return false;
            }
        }
        /// <summary>
        /// 异步修改一行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRules">报价时间段规则表</param>
        /// <param name="callback">回调查询事件 <see cref="DBNonQueryEvent"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules, DBNonQueryCallBack callback = null)
        {
            try
            {
                // This overload takes no where list and passes null to GetUpdateCommand, so the
                // rows to change are chosen however that builder handles a null condition; use the
                // overload below to supply explicit conditions.
                if (mBidTimeIntervalRules == null)
                    throw new Exception("报价时间段规则表为空");
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                //获取更新语句
                ICommand command = mDBidTimeIntervalRules.GetUpdateCommand(connection, mBidTimeIntervalRules, null);
                //异步执行
                mDBidTimeIntervalRules.AsynchroExec(connection, command, callback);
            }
            catch (System.Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Fail });
                //记录更新数据库异常
                DBSqliteLog.BLL.Print.Error("更新数据库异常", ex);
            }
        }
        /// <summary>
        /// 异步修改一行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRules">报价时间段规则表</param>
        /// <param name="wheres">更新条件 <see cref="SqlWhere"/></param>
        /// <param name="callback">回调查询事件 <see cref="DBNonQueryEvent"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MBidTimeIntervalRules mBidTimeIntervalRules, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same flow as the overload above, except the caller's where list is passed to
                // GetUpdateCommand instead of null.
                if (mBidTimeIntervalRules == null)
                    throw new Exception("报价时间段规则表为空");
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                //获取更新语句
                ICommand command = mDBidTimeIntervalRules.GetUpdateCommand(connection, mBidTimeIntervalRules, wheres);
                //异步执行
                mDBidTimeIntervalRules.AsynchroExec(connection, command, callback);
            }
            catch (System.Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Fail });
                //记录更新数据库异常
                DBSqliteLog.BLL.Print.Error("更新数据库异常", ex);
            }
        }
        /// <summary>
        /// 异步修改多行
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="mBidTimeIntervalRuless">报价时间段规则表</param>
        /// <param name="callback">回调查询事件 <see cref="DBNonQueryEvent"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MBidTimeIntervalRules> mBidTimeIntervalRuless, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Returns at once with an Empty callback for null or empty input; otherwise every
                // row becomes an update command with null conditions, and the whole list is queued
                // in one AsynchroExec call.
                if (mBidTimeIntervalRuless == null || mBidTimeIntervalRuless.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Empty });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mBidTimeIntervalRuless)
                {
                    //获取更新语句
                    ICommand command = mDBidTimeIntervalRules.GetUpdateCommand(connection, item, null);
                    commands.Add(command);
                }
                //异步执行
                mDBidTimeIntervalRules.AsynchroExec(connection, commands, callback);
            }
            catch (System.Exception ex)
            {
                // The list is known to be non-null and non-empty here, so AllCount gives the full
                // count of rows that were to be updated.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = mBidTimeIntervalRuless.Count });
                //记录更新数据库异常
                DBSqliteLog.BLL.Print.Error("更新数据库异常", ex);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// <para>必须要有条件，不然会报错</para>
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="wheres">删除条件</param>
        /// <returns>执行是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            // The where list is passed straight to GetDeleteCommand without a check here; an error
            // from building or running the command ends in the catch and yields false.
            try
            {
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                //获取删除语句
                ICommand command = mDBidTimeIntervalRules.GetDeleteCommand(connection, wheres);
                //同步执行语句
                return mDBidTimeIntervalRules.SynchroExec(connection, command, null, null);
            }
            catch (System.Exception ex)
            {
                //记录删除数据库异常
                DBSqliteLog.BLL.Print.Error("删除数据库异常", ex);
                return false;
            }
        }
        /// <summary>
        /// 异步删除
        /// <para>必须要有条件，不然会报错</para>
        /// </summary>
        /// <param name="dbKey">数据库key</param>
        /// <param name="wheres">删除条件</param>
        /// <param name="callback">回调查询事件 <see cref="DBNonQueryEvent"/></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            // Builds one delete command from the conditions and queues it; no result is returned,
            // so the outcome reaches the caller only through the callback.
            try
            {
                //获取数据库连接
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                //获取删除语句
                ICommand command = mDBidTimeIntervalRules.GetDeleteCommand(connection, wheres);
                //异步执行
                mDBidTimeIntervalRules.AsynchroExec(connection, command, callback);
            }
            catch (System.Exception ex)
            {
                //记录删除数据库异常
                DBSqliteLog.BLL.Print.Error("删除数据库异常", ex);

                // Unlike the other catch blocks, this one logs before calling the callback, so the
                // error is already logged by the time the callback gets Fail.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Fail });
            }
        }
        #endregion
    }
}
