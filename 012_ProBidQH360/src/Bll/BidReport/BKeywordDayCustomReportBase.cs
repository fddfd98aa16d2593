/*
 * Static business-layer wrapper for reading and writing keyword day custom report rows in a SQLite
 * database chosen by a DBKey. Each method gets a connection for the key from ManagerConnection,
 * has the shared data-access object build a command (select, scalar, insert, spliced insert,
 * update or delete), then runs it. Synchronous methods return the result; the Asyn methods report
 * only through the optional callback. Exceptions are caught and logged through DBSqliteLog, then
 * turned into null, false or a Fail event; none of the methods rethrow. Batch methods treat a null
 * or empty list as an immediate Success with AllCount 0.
 */
#pragma warning disable
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pro.BidSqlite.DBLog;
using Pro.BidQH360.Bll;
using QH = Pro.BidQH360.Model.BidReport;
using ColumnName = Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.Bidding.SQLite;

namespace Pro.BidQH360.Bll.BidReport 
{
    /// <summary>
    /// Has only static members. It keeps no state of its own beyond the shared data-access field,
    /// so calls for different DBKeys go through the same object.
    /// </summary>
    public class BKeywordDayCustomReportBase 
    {
        /// <summary>
        /// Created once when the class is first used and shared by every method and every calling
        /// thread. Each command is built and executed through this one instance, with the
        /// connection passed in on each call.
        /// </summary>
        protected static Dal.BidReport.DKeywordDayCustomReport mDKeywordDayCustomReport = new Dal.BidReport.DKeywordDayCustomReport();

        /// <summary>
        /// 获取按照条件获取某个字段
        /// </summary>
        /// <param name="wheres">条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<QH.MKeywordDayCustomReport> GetList(Pro.Bidding.SQLite.DBKey key, List<Pro.BidSqlite.SqlWhere> wheres, List<Pro.BidSqlite.SqlSort> sorts = null, Pro.BidSqlite.SqlGroup group = null, Pro.BidSqlite.SqlLimit limit = null, params ColumnName.EKeywordDayCustomReport[] columns)
        {
            // The connection lookup is inside the try as well, so an unknown or failing key also
            // ends as a logged null result.
            try
            {
                // The connection is resolved from the key on every call and is not closed or
                // disposed here, so its lifetime stays with ManagerConnection.
                var conn = ManagerConnection.GetSQLiteConnection(key);
                return mDKeywordDayCustomReport.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error($"按照条件获取某个字段",ex);
                // Null means the query failed and has already been logged. Callers must null-check
                // before iterating, because a failure returns no empty list.
                return null;
            }
        }

        /// <summary>
        /// 按照某个列查找值
        /// </summary>
        /// <param name="wheres">条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(Pro.Bidding.SQLite.DBKey key, List<Pro.BidSqlite.SqlWhere> wheres, List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, string searchvalue)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(key);
                // The searchvalue string goes to ExecuteScalar unchanged with the same where,
                // sort, group and limit pieces. The raw object result is returned, so the caller
                // must cast it.
                return mDKeywordDayCustomReport.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error($"按照条件获取统计查询", ex);
                return null;
            }
        }

        /// <summary>
        /// 插入一条
        /// </summary>
        /// <param name="mKeywordDayCustomReport">实体</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(Pro.Bidding.SQLite.DBKey dbKey, QH.MKeywordDayCustomReport mKeywordDayCustomReport)
        {
            try
            {
                // A null entity is thrown only so that it lands in the catch below. It is logged
                // there and reported as false, the same as a database error.
                if (mKeywordDayCustomReport == null)
                    throw new Exception($"插入失败:参数错误");

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var icmd = mDKeywordDayCustomReport.GetInsertCommand(conn, mKeywordDayCustomReport);
                // The single-command SynchroExec is called with no callback or cancel token, and
                // its bool result is the method's result.
                return mDKeywordDayCustomReport.SynchroExec(conn, icmd);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error($"插入一条",ex);
                return false;
            }
        }

        /// <summary>
        /// 插入一些
        /// </summary>
        /// <param name="mKeywordDayCustomReports">实体</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(Pro.Bidding.SQLite.DBKey dbKey, List<QH.MKeywordDayCustomReport> mKeywordDayCustomReports, Pro.BidSqlite.DBNonQueryCallBack callback = null, Pro.BidSqlite.MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list is a no-op success: the callback gets Success with AllCount
                // 0 and true is returned before any connection is looked up.
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Success, AllCount = 0 });
                    return true;
                }

                var lstICMD = new List<Pro.BidSqlite.ICommand>();
                // One connection is resolved before the loop, and every command in the batch is
                // built against it.
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKeywordDayCustomReport in mKeywordDayCustomReports)
                {
                    // Cancellation is checked before each command is built, so a cancel during the
                    // loop stops before anything is executed. Example: with 100 rows and a cancel
                    // after 40 commands are built, nothing runs, the event reports Canled with
                    // AllCount 100 (the full list, not 40), and false is returned.
                    if (cancle?.IsCancle == true)
                    {
                        callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Canled, AllCount = mKeywordDayCustomReports.Count });
                        return false;
                    }
                    // This only builds the command; no SQL runs until SynchroExec receives the
                    // whole list.
                    var icmd = mDKeywordDayCustomReport.GetInsertCommand(conn, mKeywordDayCustomReport);
                    lstICMD.Add(icmd);
                }
                // All commands are built first and then handed over together in one call, so a
                // failure while building any one of them means none are executed.
                return mDKeywordDayCustomReport.SynchroExec(conn, lstICMD, callback, cancle);
            }
            catch (Exception ex)
            {
                // A failure reports AllCount 0 whatever the list size, unlike the async batch
                // methods, which report the list's Count.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"插入一些", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步插入
        /// </summary>
        /// <param name="mKeywordDayCustomReport">实体</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(Pro.Bidding.SQLite.DBKey dbKey, QH.MKeywordDayCustomReport mKeywordDayCustomReport, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayCustomReport == null)
                    throw new Exception($"异步插入失败:参数错误");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var icmd = mDKeywordDayCustomReport.GetInsertCommand(conn, mKeywordDayCustomReport);
                // The outcome reaches the caller only through the callback; without a callback,
                // the caller cannot see whether the insert succeeded.
                mDKeywordDayCustomReport.AsynchroExec(conn, icmd, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"异步插入",ex);
            }
        }

        /// <summary>
        /// 异步插入
        /// </summary>
        /// <param name="mKeywordDayCustomReports">实体</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(Pro.Bidding.SQLite.DBKey dbKey, List<QH.MKeywordDayCustomReport> mKeywordDayCustomReports, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same empty-list rule as the synchronous batch: Success with AllCount 0 and no
                // connection lookup.
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Success, AllCount = 0 });
                    return;
                }

                var lstICMD = new List<Pro.BidSqlite.ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // This async batch takes no cancel token, so every item always gets a command
                // before AsynchroExec is called.
                foreach (var mKeywordDayCustomReport in mKeywordDayCustomReports)
                {
                    var icmd = mDKeywordDayCustomReport.GetInsertCommand(conn, mKeywordDayCustomReport);
                    lstICMD.Add(icmd);
                }
                mDKeywordDayCustomReport.AsynchroExec(conn, lstICMD, callback);
            }
            catch (Exception ex)
            {
                // The list cannot be null here, because null returns early above, so reading Count
                // is reached only with a real list.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = mKeywordDayCustomReports.Count });
                DBSqliteLog.BLL.Print.Error($"异步插入", ex);
            }
        }

        /// <summary>
        /// 使用SQL语句拼接方式插入数据
        /// 使用此种插入方式,需要注意,要控制每次插入记录的个数,过多会导致SQL语句过长,
        /// 从而导致SQL语句编译过慢,而且容易出现堆栈溢出
        /// </summary>
        /// <param name="mKeywordDayCustomReports"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertBySplicing(Pro.Bidding.SQLite.DBKey dbKey, List<QH.MKeywordDayCustomReport> mKeywordDayCustomReports
            , Pro.BidSqlite.EInsertPattern pattern = Pro.BidSqlite.EInsertPattern.InsertDefault, Pro.BidSqlite.DBNonQueryCallBack callback = null, Pro.BidSqlite.MDBTaskCancle cancle = null)
        {
            try
            {
                // With an empty list no statement is spliced at all, which matters because a
                // spliced insert with no rows would have no values to join.
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Success, AllCount = 0 });
                    return true;
                }

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The whole list becomes one spliced command, built before any cancel check. The
                // pattern value is passed to the builder unchanged and decides which insert form
                // it produces.
                var icmd = mDKeywordDayCustomReport.GetInsertBySplicingCommand(conn, mKeywordDayCustomReports, pattern);
                // Cancellation is checked only once, after the spliced command is built and before
                // it runs. A cancel during execution is left to SynchroExec, which also receives
                // the token.
                if (cancle?.IsCancle == true)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Canled, AllCount = mKeywordDayCustomReports.Count });
                    return false;
                }
                return mDKeywordDayCustomReport.SynchroExec(conn, icmd, callback, cancle);
            }
            catch (Exception ex)
            {
                // As in the other synchronous batch methods, the Fail event carries AllCount 0.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"使用SQL语句拼接方式插入数据", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步使用SQL语句拼接方式插入数据
        /// 使用此种插入方式,需要注意,要控制每次插入记录的个数,过多会导致SQL语句过长,
        /// 从而导致SQL语句编译过慢,而且容易出现堆栈溢出
        /// </summary>
        /// <param name="mKeywordDayCustomReports"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsertBySplicing(Pro.Bidding.SQLite.DBKey dbKey, List<QH.MKeywordDayCustomReport> mKeywordDayCustomReports
            , Pro.BidSqlite.EInsertPattern pattern = Pro.BidSqlite.EInsertPattern.InsertDefault, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Success, AllCount = 0 });
                    return;
                }

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The spliced command is built synchronously on the calling thread, so an error
                // while building it is caught below rather than passed to the async executor.
                var icmd = mDKeywordDayCustomReport.GetInsertBySplicingCommand(conn, mKeywordDayCustomReports, pattern);
                mDKeywordDayCustomReport.AsynchroExec(conn, icmd, callback);
            }
            catch (Exception ex)
            {
                // Here the Fail event carries the list size, so a listener can tell how many rows
                // were not written.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = mKeywordDayCustomReports.Count });
                DBSqliteLog.BLL.Print.Error($"异步使用SQL语句拼接方式插入数据", ex);
            }
        }

        /// <summary>
        /// 更新在指定条件下更新一条记录
        /// </summary>
        /// <param name="mKeywordDayCustomReport">更新后的实体</param>
        /// <param name="wheres">更新条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(Pro.Bidding.SQLite.DBKey dbKey, QH.MKeywordDayCustomReport mKeywordDayCustomReport, List<Pro.BidSqlite.SqlWhere> wheres)
        {
            try
            {
                if (mKeywordDayCustomReport == null)
                    throw new Exception($"更新失败:参数错误");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // This overload uses the caller's wheres to pick the rows instead of the entity's
                // own key. The conditions are passed unchanged to GetUpdateCommand.
                var icmd = mDKeywordDayCustomReport.GetUpdateCommand(conn, mKeywordDayCustomReport, wheres);
                return mDKeywordDayCustomReport.SynchroExec(conn, icmd);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error($"在指定条件下更新一条记录",ex);
                return false;
            }
        }



        /// <summary>
        /// 更新记录,根据主键更新
        /// </summary>
        /// <param name="mKeywordDayCustomReports"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(Pro.Bidding.SQLite.DBKey dbKey, List<QH.MKeywordDayCustomReport> mKeywordDayCustomReports, Pro.BidSqlite.DBNonQueryCallBack callback = null, Pro.BidSqlite.MDBTaskCancle cancle = null)
        {
            try
            {
                // An empty or null list returns true with a Success event and builds no update
                // commands.
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Success, AllCount = 0 });
                    return true;
                }

                var lstICMD = new List<Pro.BidSqlite.ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKeywordDayCustomReport in mKeywordDayCustomReports)
                {
                    // The same per-item cancel check as the batch insert. A cancel before the last
                    // command is built means no update runs, and AllCount reports the full list
                    // size.
                    if (cancle?.IsCancle == true)
                    {
                        callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Canled, AllCount = mKeywordDayCustomReports.Count });
                        return false;
                    }
                    // Without wheres, the command is built from the entity alone, which the
                    // overload's doc comment says means updating by primary key.
                    var icmd = mDKeywordDayCustomReport.GetUpdateCommand(conn, mKeywordDayCustomReport);
                    lstICMD.Add(icmd);
                }
                // As in the batch insert, the callback and cancel token go to the executor with
                // the commands. From here on, the executor reports progress and the final state.
                return mDKeywordDayCustomReport.SynchroExec(conn, lstICMD, callback, cancle);
            }
            catch (Exception ex)
            {
                // A failure reports AllCount 0, matching the synchronous batch insert.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"更新", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步更新
        /// 根据主键更新一条记录
        /// </summary>
        /// <param name="mKeywordDayCustomReport">实体</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(Pro.Bidding.SQLite.DBKey dbKey, QH.MKeywordDayCustomReport mKeywordDayCustomReport, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayCustomReport == null)
                    throw new Exception($"异步更新失败:参数错误");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The single-entity, key-based update is queued asynchronously. The method returns
                // before the update has run, and the result goes only to the callback.
                var icmd = mDKeywordDayCustomReport.GetUpdateCommand(conn, mKeywordDayCustomReport);
                mDKeywordDayCustomReport.AsynchroExec(conn, icmd, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"根据主键更新一条记录", ex);
            }
        }

        /// <summary>
        /// 异步更新
        /// 在指定条件下更新一条记录
        /// </summary>
        /// <param name="mKeywordDayCustomReport">实体</param>
        /// <param name="wheres">更新条件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(Pro.Bidding.SQLite.DBKey dbKey, QH.MKeywordDayCustomReport mKeywordDayCustomReport, List<Pro.BidSqlite.SqlWhere> wheres, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayCustomReport == null)
                    throw new Exception($"异步更新失败:参数错误");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Same as the synchronous conditional update, but the result goes only to the
                // callback.
                var icmd = mDKeywordDayCustomReport.GetUpdateCommand(conn, mKeywordDayCustomReport, wheres);
                mDKeywordDayCustomReport.AsynchroExec(conn, icmd, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"在指定条件下更新一条记录", ex);
            }
        }

        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="mKeywordDayCustomReports">实体</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(Pro.Bidding.SQLite.DBKey dbKey, List<QH.MKeywordDayCustomReport> mKeywordDayCustomReports, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Success, AllCount = 0 });
                    return;
                }

                var lstICMD = new List<Pro.BidSqlite.ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // There is no cancel check in this async batch; every item gets an update command
                // before the list is handed to AsynchroExec.
                foreach (var mKeywordDayCustomReport in mKeywordDayCustomReports)
                {
                    var icmd = mDKeywordDayCustomReport.GetUpdateCommand(conn, mKeywordDayCustomReport);
                    lstICMD.Add(icmd);
                }
                mDKeywordDayCustomReport.AsynchroExec(conn, lstICMD, callback);
            }
            catch (Exception ex)
            {
                // The list is non-null here because null returned early, so the Fail event can
                // carry its Count.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = mKeywordDayCustomReports.Count });
                DBSqliteLog.BLL.Print.Error($"异步更新", ex);
            }
        }

        /// <summary>
        /// 同步删除在指定条件下删除记录
        /// </summary>
        /// <param name="wheres">条件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(Pro.Bidding.SQLite.DBKey dbKey, List<Pro.BidSqlite.SqlWhere> wheres)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The delete reaches all rows that match wheres. The conditions are passed
                // unchanged to GetDeleteCommand, and the method does no checking of its own.
                var icmd = mDKeywordDayCustomReport.GetDeleteCommand(conn, wheres);
                return mDKeywordDayCustomReport.SynchroExec(conn, icmd);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error($"同步删除在指定条件下删除记录", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步删除
        /// 在指定条件下删除记录
        /// </summary>
        /// <param name="wheres">条件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(Pro.Bidding.SQLite.DBKey dbKey, List<Pro.BidSqlite.SqlWhere> wheres, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var icmd = mDKeywordDayCustomReport.GetDeleteCommand(conn, wheres);
                mDKeywordDayCustomReport.AsynchroExec(conn, icmd, callback);
            }
            catch (Exception ex)
            {
                // This catch logs before invoking the callback, the reverse of the other async
                // methods. The error is recorded even if the callback itself throws, whereas
                // elsewhere a throwing callback would skip the log.
                DBSqliteLog.BLL.Print.Error($"异步删除在指定条件下删除记录", ex);
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Fail, AllCount = 0 });
            }
        }
    }
}
