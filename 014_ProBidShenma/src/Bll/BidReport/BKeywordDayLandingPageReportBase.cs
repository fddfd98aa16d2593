/*
 * Wraps the keyword-day landing-page report data-access object in static read, insert, update and
 * delete helpers that take a database key and resolve a SQLite connection from it on every call.
 * Every operation follows the same path: get the connection from ManagerConnection, ask the one
 * shared protected static DKeywordDayLandingPageReport instance to build an ICommand (or one per
 * entity), then run it with SynchroExec for a bool result or with AsynchroExec for callback-driven
 * completion. Errors never propagate to the caller: each method catches, logs through
 * BLL.Print.Error, and returns null or false, and the overloads that take a callback also raise a
 * DBNonQueryEvent with State Exception. Null or empty lists count as successful no-ops, and only
 * the synchronous list methods accept a MDBTaskCancle token.
 */
using Pro.BidShenma.Dal.BidReport;
using Pro.BidShenma.Model.BidReport;
using Pro.BidShenma.Model.BidReport.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using static Pro.BidSqlite.DBLog.DBSqliteLog;

namespace Pro.BidShenma.Bll.BidReport
{
    /// <summary>
    /// 关键词来路报告岛页面报告访问统计数据表基础逻辑。
    /// </summary>
    public class BKeywordDayLandingPageReportBase
    {
        #region 属性
        /// <summary>
        /// 获取关键词来路报告岛页面报告访问统计数据工具实例。
        /// </summary>
        /// <value>关键词来路报告岛页面报告访问统计数据工具实例</value>
        protected static DKeywordDayLandingPageReport mDKeywordDayLandingPageReport = new DKeywordDayLandingPageReport();
        #endregion

        #region 获取列表
        /// <summary>
        /// 获取关键词来路报告岛页面报告访问统计数据列表的基本方法。
        /// </summary>
        /// <param name="key">数据库键值</param>
        /// <param name="wheres">查询列表的条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">页</param>
        /// <param name="columns">指定字段，不写时获取全表</param>
        /// <returns>符合条件的列表</returns>
        public static List<MKeywordDayLandingPageReport> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKeywordDayLandingPageReport[] columns)
        {
            // Any failure while resolving the connection or running the query is swallowed here,
            // so the caller sees only a null result plus the log entry.
            try
            {
                // A connection is looked up from the key on each call and none is held by this
                // class, so the key alone decides which SQLite database the query reads.
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                // Filters, sorting, grouping, paging and the column list are forwarded unchanged;
                // passing no columns is what the parameter doc describes as reading the whole
                // table.
                return mDKeywordDayLandingPageReport.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                BLL.Print.Error("获取对象列表", ex);
                // Null marks a failed read, so callers must check for it before iterating the
                // result.
                return null;
            }
        }
        #endregion

        #region 获取标量
        /// <summary>
        /// 获取标量的基本方法。
        /// </summary>
        /// <param name="key">数据库键值</param>
        /// <param name="wheres">条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">页</param>
        /// <param name="searchvalue">需要查询的字段的名称</param>
        /// <returns>符合条件指定字段的标量值</returns>
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                // Same per-call connection lookup as GetList; the key picks the database.
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                // searchvalue names the field whose single value is read, while sorts, group and
                // limit narrow which row supplies it.
                return mDKeywordDayLandingPageReport.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                BLL.Print.Error("获取标量", ex);
            }

            // Reached only after the catch, because the try block returns directly; a null from
            // ExecuteScalar itself looks the same to the caller as this failure null.
            return null;
        }
        #endregion

        #region 插入
        #region 插入单个对象
        /// <summary>
        /// 同步插入一个关键词来路报告岛页面报告访问统计数据。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReport">关键词来路报告岛页面报告访问统计数据实体</param>
        /// <returns>是否插入成功</returns>
        public static bool Insert(DBKey dbKey, MKeywordDayLandingPageReport mKeywordDayLandingPageReport)
        {
            try
            {
                // Throwing inside the try turns a null entity into the same logged false result as
                // a database error, so the command builder never receives null.
                if (mKeywordDayLandingPageReport == null) { throw new Exception(@"关键词来路报告岛页面报告访问统计数据对象不能为空～"); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The insert command is built against the same connection that later executes it,
                // so both calls must use the connection resolved just above.
                ICommand exec = mDKeywordDayLandingPageReport.GetInsertCommand(conn, mKeywordDayLandingPageReport);
                // No callback is supplied on the single-entity path, so the bool return is the
                // only outcome signal.
                return mDKeywordDayLandingPageReport.SynchroExec(conn, exec, null);
            }
            catch (Exception ex)
            {
                BLL.Print.Error("插入单个关键词来路报告岛页面报告访问统计数据", ex);
                // False covers both a null entity and any database failure; the log message is the
                // only way to tell them apart.
                return false;
            }
        }
        #endregion

        #region 插入单个或多个对象
        /// <summary>
        /// 同步插入关键词来路报告岛页面报告访问统计数据。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReports">关键词来路报告岛页面报告访问统计数据实体</param>
        /// <param name="callback">插入回调函数</param>
        /// <param name="cancle">取消操作</param>
        /// <returns>是否插入成功</returns>
        public static bool Insert(DBKey dbKey, List<MKeywordDayLandingPageReport> mKeywordDayLandingPageReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list counts as success: the callback, if any, gets Success with
                // AllCount 0, and the method returns before any connection is resolved.
                if (mKeywordDayLandingPageReports == null || mKeywordDayLandingPageReports.Count <= 0)
                {
                    if (callback != null)
                    {
                        callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    }

                    return true;
                }

                // All commands are built first and then run together in a single SynchroExec call,
                // so nothing is written until the whole list has been turned into commands.
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayLandingPageReport mKeywordDayLandingPageReport in mKeywordDayLandingPageReports)
                {
                    // Cancellation is polled before each command is built. Example: with three
                    // entities and the token set while the second is being prepared, the callback
                    // gets Cancle with AllCount 3, false is returned, and SynchroExec is never
                    // reached, so no row is inserted.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                        {
                            callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayLandingPageReports.Count });
                        }

                        return false;
                    }

                    ICommand command = mDKeywordDayLandingPageReport.GetInsertCommand(conn, mKeywordDayLandingPageReport);
                    commands.Add(command);
                }

                // The same callback and cancellation token are forwarded, so from here on, outcome
                // reporting for the batch is left to SynchroExec.
                return mDKeywordDayLandingPageReport.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null)
                {
                    // On an exception the callback gets State Exception with AllCount 0, unlike
                    // the cancel path, which reports the full list count.
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                }

                BLL.Print.Error("插入多个关键词来路报告岛页面报告访问统计数据", ex);
                return false;
            }
        }
        #endregion

        #region 异步插入单个对象
        /// <summary>
        /// 异步插入一个关键词来路报告岛页面报告访问统计数据。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReport">关键词来路报告岛页面报告访问统计数据实体</param>
        /// <param name="callback">插入回调函数</param>
        public static void AsynInsert(DBKey dbKey, MKeywordDayLandingPageReport mKeywordDayLandingPageReport, DBNonQueryCallBack callback = null)
        {
            try
            {
                // As in the synchronous version, a null entity is thrown into the local catch so
                // it is logged and reported through the callback as Exception.
                if (mKeywordDayLandingPageReport == null) { throw new Exception(@"插入的对象为空～"); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand exec = mDKeywordDayLandingPageReport.GetInsertCommand(conn, mKeywordDayLandingPageReport);
                // The method returns once AsynchroExec has been called; the callback is handed
                // over to it, and there is no return value to check.
                mDKeywordDayLandingPageReport.AsynchroExec(conn, exec, callback);
            }
            catch (Exception ex)
            {
                // This catch only sees failures raised while resolving the connection, building
                // the command or starting AsynchroExec.
                if (callback != null)
                {
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                }

                BLL.Print.Error("异步插入单个关键词来路报告岛页面报告访问统计数据", ex);
            }
        }
        #endregion

        #region 异步插入单个或多个对象
        /// <summary>
        /// 异步插入关键词来路报告岛页面报告访问统计数据。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReports">关键词来路报告岛页面报告访问统计数据实体集合</param>
        /// <param name="callback">插入回调函数</param>
        public static void AsynInsert(DBKey dbKey, List<MKeywordDayLandingPageReport> mKeywordDayLandingPageReports, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Empty input finishes at once with a Success event and AllCount 0, matching the
                // synchronous overload.
                if (mKeywordDayLandingPageReports == null || mKeywordDayLandingPageReports.Count <= 0)
                {
                    if (callback != null)
                    {
                        callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    }

                    return;
                }

                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // There is no cancellation token in this overload, so every entity is turned into
                // a command before the batch is handed to AsynchroExec.
                foreach (MKeywordDayLandingPageReport mKeywordDayLandingPageReport in mKeywordDayLandingPageReports)
                {
                    ICommand command = mDKeywordDayLandingPageReport.GetInsertCommand(conn, mKeywordDayLandingPageReport);
                    commands.Add(command);
                }

                mDKeywordDayLandingPageReport.AsynchroExec(conn, commands, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                {
                    // The list cannot be null here because that case returned earlier, so its
                    // count is safe to read; a five-entity batch reports AllCount 5, whereas the
                    // synchronous list methods report 0 on exception.
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = mKeywordDayLandingPageReports.Count });
                }

                BLL.Print.Error("异步插入多个关键词来路报告岛页面报告访问统计数据", ex);
            }
        }
        #endregion

        #region 插入多个对象，通过拼接插入
        /// <summary>
        /// 同步插入关键词来路报告岛页面报告访问统计数据，通过拼接插入。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReports">关键词来路报告岛页面报告访问统计数据实体</param>
        /// <param name="pattern">插入模式</param>
        /// <param name="callback">回调事件</param>
        /// <param name="cancle">取消操作</param>
        /// <returns>是否插入成功</returns>
        public static bool InsertBySplicing(DBKey dbKey, List<MKeywordDayLandingPageReport> mKeywordDayLandingPageReports, EInsertPattern pattern = EInsertPattern.Default, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Null or empty input skips splicing and reports Success with AllCount 0,
                // returning true.
                if (mKeywordDayLandingPageReports == null || mKeywordDayLandingPageReports.Count <= 0)
                {
                    if (callback != null)
                    {
                        callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    }

                    return true;
                }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // All entities are spliced into one command whose shape depends on pattern,
                // EInsertPattern.Default unless given; one command means one SynchroExec call for
                // the whole batch.
                ICommand exec = mDKeywordDayLandingPageReport.GetInsertBySplicingCommand(conn, mKeywordDayLandingPageReports, pattern);
                // Cancellation is checked once, after the spliced command is built and before it
                // runs, so a cancel set during splicing still stops execution; the callback then
                // gets Cancle with the list count.
                if (cancle != null && cancle.IsCancle)
                {
                    if (callback != null)
                    {
                        callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayLandingPageReports.Count });
                    }

                    return false;
                }

                // Both the callback and the token are forwarded to the execution step of the
                // single spliced command.
                return mDKeywordDayLandingPageReport.SynchroExec(conn, exec, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null)
                {
                    // As in the other synchronous list methods, an exception is reported with
                    // AllCount 0.
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                }

                BLL.Print.Error("插入多个关键词来路报告岛页面报告访问统计数据，通过拼接插入", ex);
                return false;
            }
        }
        #endregion

        #region 异步插入多个对象，通过拼接插入
        /// <summary>
        /// 异步插入关键词来路报告岛页面报告访问统计数据，通过拼接插入。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReports">关键词来路报告岛页面报告访问统计数据实体</param>
        /// <param name="pattern">插入模式</param>
        /// <param name="callback">回调事件</param>
        public static void AsynInsertBySplicing(DBKey dbKey, List<MKeywordDayLandingPageReport> mKeywordDayLandingPageReports, EInsertPattern pattern = EInsertPattern.Default, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Null or empty lists skip splicing entirely and report Success with AllCount 0.
                if (mKeywordDayLandingPageReports == null || mKeywordDayLandingPageReports.Count <= 0)
                {
                    if (callback != null)
                    {
                        callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    }

                    return;
                }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The spliced command uses the caller's pattern, exactly as in the synchronous
                // InsertBySplicing.
                ICommand exec = mDKeywordDayLandingPageReport.GetInsertBySplicingCommand(conn, mKeywordDayLandingPageReports, pattern);
                // No cancellation option exists here; the caller learns the outcome only through
                // the callback handed to AsynchroExec.
                mDKeywordDayLandingPageReport.AsynchroExec(conn, exec, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                {
                    // A failure while splicing or starting execution is reported with the full
                    // list count, as in the other asynchronous list methods.
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = mKeywordDayLandingPageReports.Count });
                }

                BLL.Print.Error("异步插入多个关键词来路报告岛页面报告访问统计数据，通过拼接插入", ex);
            }
        }
        #endregion
        #endregion

        #region 更新
        #region 更新单个对象
        /// <summary>
        /// 使用关键词来路报告岛页面报告访问统计数据对象中的数据更新数据库中匹配的行。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReport">关键词来路报告岛页面报告访问统计数据实体</param>
        /// <param name="wheres">条件</param>
        /// <returns>是否更新成功</returns>
        public static bool Update(DBKey dbKey, MKeywordDayLandingPageReport mKeywordDayLandingPageReport, List<SqlWhere> wheres)
        {
            try
            {
                // A null entity is routed to the catch and becomes a logged false result.
                if (mKeywordDayLandingPageReport == null) { throw new Exception(@"关键词来路报告岛页面报告访问统计数据对象不能为空～"); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // This overload passes the caller's wheres to the command builder, so those
                // conditions select the rows to be changed.
                ICommand exec = mDKeywordDayLandingPageReport.GetUpdateCommand(conn, mKeywordDayLandingPageReport, wheres);
                // Runs synchronously with no callback; the bool is the only outcome.
                return mDKeywordDayLandingPageReport.SynchroExec(conn, exec, null);
            }
            catch (Exception ex)
            {
                BLL.Print.Error("更新单个关键词来路报告岛页面报告访问统计数据", ex);
                return false;
            }
        }
        #endregion

        #region 更新单个或多个对象
        /// <summary>
        /// 使用关键词来路报告岛页面报告访问统计数据对象中的数据更新数据库中匹配的行。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReports">关键词来路报告岛页面报告访问统计数据实体集合</param>
        /// <param name="callback">插入回调函数</param>
        /// <param name="cancle">取消操作</param>
        /// <returns>是否更新成功</returns>
        public static bool Update(DBKey dbKey, List<MKeywordDayLandingPageReport> mKeywordDayLandingPageReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Empty input is a successful no-op with AllCount 0, as for the list insert.
                if (mKeywordDayLandingPageReports == null || mKeywordDayLandingPageReports.Count <= 0)
                {
                    if (callback != null)
                    {
                        callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    }

                    return true;
                }

                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayLandingPageReport mKeywordDayLandingPageReport in mKeywordDayLandingPageReports)
                {
                    // Cancellation is polled per entity before its command is built; once set, no
                    // command in the batch is executed and the callback gets Cancle with the full
                    // list count.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                        {
                            callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayLandingPageReports.Count });
                        }

                        return false;
                    }

                    // This uses the GetUpdateCommand overload without conditions, so which row
                    // each entity updates is decided by the data layer, since only the entity is
                    // supplied.
                    ICommand command = mDKeywordDayLandingPageReport.GetUpdateCommand(conn, mKeywordDayLandingPageReport);
                    commands.Add(command);
                }

                // The collected update commands run as one batch through SynchroExec, with
                // callback and token forwarded.
                return mDKeywordDayLandingPageReport.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null)
                {
                    // Exceptions report AllCount 0, matching the synchronous insert overloads.
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                }

                BLL.Print.Error("更新多个关键词来路报告岛页面报告访问统计数据", ex);
                return false;
            }
        }
        #endregion

        #region 异步更新单个或多个对象
        /// <summary>
        /// 异步使用关键词来路报告岛页面报告访问统计数据对象中的数据更新数据库中匹配的行。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReport">关键词来路报告岛页面报告访问统计数据实体</param>
        /// <param name="callback">插入回调函数</param>
        public static void AsynUpdate(DBKey dbKey, MKeywordDayLandingPageReport mKeywordDayLandingPageReport, DBNonQueryCallBack callback = null)
        {
            try
            {
                // A null entity is thrown into the local catch and reported through the callback
                // as Exception.
                if (mKeywordDayLandingPageReport == null) { throw new Exception(@"更新的对象为空～"); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Like the list update, this builds the command from the entity alone; the next
                // overload takes wheres for explicit row selection.
                ICommand exec = mDKeywordDayLandingPageReport.GetUpdateCommand(conn, mKeywordDayLandingPageReport);
                // Returns once the command is handed to AsynchroExec; completion arrives through
                // the callback.
                mDKeywordDayLandingPageReport.AsynchroExec(conn, exec, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                {
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                }

                BLL.Print.Error("异步更新单个关键词来路报告岛页面报告访问统计数据", ex);
            }
        }

        /// <summary>
        /// 异步使用关键词来路报告岛页面报告访问统计数据对象中的数据更新数据库中匹配的行。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReport">关键词来路报告岛页面报告访问统计数据实体</param>
        /// <param name="wheres">条件</param>
        /// <param name="callback">插入回调函数</param>
        public static void AsynUpdate(DBKey dbKey, MKeywordDayLandingPageReport mKeywordDayLandingPageReport, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same null guard as the overload without conditions.
                if (mKeywordDayLandingPageReport == null) { throw new Exception(@"更新的对象为空～"); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Here the caller's wheres are passed to the command builder, so they choose the
                // rows to update.
                ICommand exec = mDKeywordDayLandingPageReport.GetUpdateCommand(conn, mKeywordDayLandingPageReport, wheres);
                mDKeywordDayLandingPageReport.AsynchroExec(conn, exec, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                {
                    // A single-entity failure reports AllCount 0.
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                }

                BLL.Print.Error("异步更新单个关键词来路报告岛页面报告访问统计数据", ex);
            }
        }

        /// <summary>
        /// 异步使用关键词来路报告岛页面报告访问统计数据对象中的数据更新数据库中匹配的行。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="mKeywordDayLandingPageReports">关键词来路报告岛页面报告访问统计数据实体集合</param>
        /// <param name="callback">插入回调函数</param>
        public static void AsynUpdate(DBKey dbKey, List<MKeywordDayLandingPageReport> mKeywordDayLandingPageReports, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Null or empty lists finish immediately with Success and AllCount 0.
                if (mKeywordDayLandingPageReports == null || mKeywordDayLandingPageReports.Count <= 0)
                {
                    if (callback != null)
                    {
                        callback(new DBNonQueryEvent { State = EQueryState.Success, AllCount = 0 });
                    }

                    return;
                }

                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayLandingPageReport mKeywordDayLandingPageReport in mKeywordDayLandingPageReports)
                {
                    // Each entity gets its own update command, built without conditions and with
                    // no cancellation check between them.
                    ICommand command = mDKeywordDayLandingPageReport.GetUpdateCommand(conn, mKeywordDayLandingPageReport);
                    commands.Add(command);
                }

                // All update commands are handed to AsynchroExec together as one batch.
                mDKeywordDayLandingPageReport.AsynchroExec(conn, commands, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                {
                    // The list is known to be non-null here, so its full count is reported, as in
                    // the asynchronous list insert.
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = mKeywordDayLandingPageReports.Count });
                }

                BLL.Print.Error("异步更新多个关键词来路报告岛页面报告访问统计数据", ex);
            }
        }
        #endregion
        #endregion

        #region 删除
        #region 删除对象
        /// <summary>
        /// 同步删除符合条件的关键词来路报告岛页面报告访问统计数据。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="wheres">条件</param>
        /// <returns>是否删除成功</returns>
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The delete scope comes entirely from wheres, which are handed unchanged to
                // GetDeleteCommand, so the caller must build them to match only the intended rows.
                ICommand exec = mDKeywordDayLandingPageReport.GetDeleteCommand(conn, wheres);
                // Runs synchronously with no callback; the bool is the only outcome.
                return mDKeywordDayLandingPageReport.SynchroExec(conn, exec, null);
            }
            catch (Exception ex)
            {
                BLL.Print.Error("删除关键词来路报告岛页面报告访问统计数据", ex);
                return false;
            }
        }
        #endregion

        #region 异步删除符合条件的行
        /// <summary>
        /// 异步删除符合条件的关键词来路报告岛页面报告访问统计数据，也即从数据库中删除符合条件的行。
        /// </summary>
        /// <param name="dbKey">数据库键值</param>
        /// <param name="wheres">条件</param>
        /// <param name="callback">插入回调函数</param>
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand exec = mDKeywordDayLandingPageReport.GetDeleteCommand(conn, wheres);
                // Completion of the delete is reported through the callback passed to
                // AsynchroExec.
                mDKeywordDayLandingPageReport.AsynchroExec(conn, exec, callback);
            }
            catch (Exception ex)
            {
                // The error is logged before the callback fires, the reverse of the other
                // asynchronous methods, so a callback that throws still leaves the log entry
                // written.
                BLL.Print.Error("异步删除关键词来路报告岛页面报告访问统计数据", ex);
                if (callback != null)
                {
                    callback(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0 });
                }
            }
        }
        #endregion
        #endregion
    }
}
