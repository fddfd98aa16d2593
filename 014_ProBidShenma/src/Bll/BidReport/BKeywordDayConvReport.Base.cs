/*
 * Wraps one shared static data-layer object for MKeywordDayConvReport rows behind static query,
 * insert, update and delete calls on a SQLite database chosen by a DBKey. Each method first
 * resolves a DbConnection from the key through ManagerConnection. It then has the data layer build
 * one or more ICommand objects and runs them either with SynchroExec, which returns a bool, or
 * with AsynchroExec, which reports through a DBNonQueryCallBack. Batch methods collect one command
 * per object into a list before anything runs, while the splicing methods hand the whole list to
 * the data layer to build a single command. Exceptions are caught inside each method, logged
 * through DBSqliteLog, and turned into null, false or a callback event, so callers must check
 * return values and event states instead of catching.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidShenma.Model.BidReport;
using Pro.BidShenma.Model.BidReport.ColumnName;
using Pro.BidShenma.Dal.BidReport;

namespace Pro.BidShenma.Bll.BidReport
{
    /// <summary>
    /// KeywordDayConvReport业务类
    /// </summary>
    public class BKeywordDayConvReportBase
    {
        /// <summary>
        /// KeywordDayConvReport数据层操作类
        /// </summary>
        protected static DKeywordDayConvReport mDKeywordDayConvReport = new DKeywordDayConvReport();

        #region 多数据查询

        /// <summary>
        /// KeywordDayConvReport通用分页查询
        /// 查询对象属性有限制，可使用(*)符号查询对象所有属性。
        /// </summary>
        /// <param name="key">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="wheres">查询条件，N个条件之间为and组合</param>
        /// <param name="sorts">排序方式</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">分页条件</param>
        /// <param name="columns">查询属性列表，必须带上（*）时与自定义属性彼此覆盖，（*）优先级高于自定义属性</param>
        /// <returns>返回<![CDATA[List<MKeywordDayConvReport>]]></returns>
        public static List<MKeywordDayConvReport> GetList(DBKey key,
                                                                List<SqlWhere> wheres,
                                                                List<SqlSort> sorts = null,
                                                                SqlGroup group = null,
                                                                SqlLimit limit = null,
                                                                params EKeywordDayConvReport[] columns)
        {
            // Connection lookup and the data-layer query share one try block, so a bad key and a
            // failed query are handled the same way.
            try
            {
                // The connection is resolved on every call from the key; this class keeps no
                // connection of its own between calls.
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                return mDKeywordDayConvReport.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.GetList方法出现异常。", ex);
                // Null signals that an exception was caught and logged, so callers must null-check
                // the result before iterating it.
                return null;
            }
        }
        #endregion

        #region ExecuteScalar
        /// <summary>
        /// Takes the same filter, sort, group and limit inputs as GetList, none of them optional
        /// here, plus a searchvalue string that goes to the data layer's ExecuteScalar unchanged;
        /// whatever single value that call yields is returned as an object.
        /// </summary>
        public static object GetScalar(DBKey key,
                                       List<SqlWhere> wheres,
                                       List<SqlSort> sorts,
                                       SqlGroup group,
                                       SqlLimit limit,
                                       string searchvalue)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                return mDKeywordDayConvReport.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.GetScalar方法出现异常。", ex);
                // Null is returned for any caught exception, so callers should treat a null result
                // as having no usable value and look in the log for the cause.
                return null;
            }
        }
        #endregion

        #region 添加

        /// <summary>
        /// KeywordDayConvReport新增
        /// 新增对象设置过的属性均会新增，未设置的属性取数据库默认值
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReport">KeywordDayConvReport对象</param>
        /// <returns></returns>
        public static bool Insert(DBKey dbKey, MKeywordDayConvReport mKeywordDayConvReport)
        {
            try
            {
                // Throwing here sends a null object down the catch path below, so it is logged and
                // the method returns false instead of passing null to the data layer.
                if (mKeywordDayConvReport == null) throw new Exception("插入对象不能为空。");

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);

                // The insert command is built against the same connection it will later run on, so
                // both steps use the dbConnection resolved just above.
                ICommand createCommand = mDKeywordDayConvReport.GetInsertCommand(dbConnection, mKeywordDayConvReport);

                // No callback and no cancel flag are passed, so the caller learns the outcome of
                // this single-row insert only from the returned bool.
                return mDKeywordDayConvReport.SynchroExec(dbConnection, createCommand, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.Insert方法出现异常。", ex);
                // False covers every failure, including the null guard above.
                return false;
            }
        }

        /// <summary>
        /// 批量KeywordDayConvReport新增
        /// 新增对象设置过的属性均会新增，未设置的属性取数据库默认值
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReports">KeywordDayConvReport对象集合</param>
        /// <param name="callback">回调函数</param>
        /// <param name="cancle">线程挂起标记，值为true线程挂起</param>
        /// <returns></returns>
        public static bool Insert(DBKey dbKey, List<MKeywordDayConvReport> mKeywordDayConvReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty batch counts as success and returns true, yet the callback, if
                // given, receives an Error event with AllCount 0. A caller that watches only the
                // callback therefore sees a different outcome from one that reads the return
                // value.
                if (mKeywordDayConvReports == null || mKeywordDayConvReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });

                    return true;
                }

                // Commands are collected first and run together after the loop, so no row is
                // written until every command in the batch has been built.
                List<ICommand> list = new List<ICommand>();

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayConvReport mKeywordDayConvReport in mKeywordDayConvReports)
                {
                    // Cancellation is polled before each command is built. For example, with 100
                    // objects and the flag found set when the 41st is reached, 40 commands exist
                    // but none has run. The Cancle event still carries AllCount 100, the full
                    // batch size, and the method returns false.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mKeywordDayConvReports.Count });

                        return false;
                    }

                    ICommand createCommand = mDKeywordDayConvReport.GetInsertCommand(dbConnection, mKeywordDayConvReport);
                    list.Add(createCommand);
                }
                // The same callback and cancel flag go to the execution step, so from here on
                // progress and cancellation are reported by the data layer.
                return mDKeywordDayConvReport.SynchroExec(dbConnection, list, callback, cancle);
            }
            catch (Exception ex)
            {
                // Any exception, whether from connection lookup, command building or execution,
                // reaches the callback as an Exception event with AllCount 0, in addition to the
                // log entry.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });

                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.Insert方法出现异常。", ex);
                return false;
            }
        }

        /// <summary>
        /// KeywordDayConvReport异步新增
        /// 新增对象设置过的属性均会新增，未设置的属性取数据库默认值
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReport">KeywordDayConvReport对象</param>
        /// <param name="callback">回调函数</param>
        /// <returns></returns>
        public static void AsynInsert(DBKey dbKey, MKeywordDayConvReport mKeywordDayConvReport, DBNonQueryCallBack callback = null)
        {
            try
            {
                // This uses the same null guard as the synchronous insert, but since nothing is
                // returned, the Exception callback and the log are the only signs of a null
                // object.
                if (mKeywordDayConvReport == null) throw new Exception("插入对象不能为空。");

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand createCommand = mDKeywordDayConvReport.GetInsertCommand(dbConnection, mKeywordDayConvReport);
                // The insert's outcome is delivered only through the callback, because this method
                // returns nothing.
                mDKeywordDayConvReport.AsynchroExec(dbConnection, createCommand, callback);
            }
            catch (Exception ex)
            {
                // Only exceptions raised inside this try block, before or while the command is
                // handed over, are reported from here.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });

                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.AsynInsert方法出现异常。", ex);
            }
        }

        /// <summary>
        /// 批量KeywordDayConvReport异步新增
        /// 新增对象设置过的属性均会新增，未设置的属性取数据库默认值
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReports">KeywordDayConvReport对象集合</param>
        /// <param name="callback">回调函数</param>
        /// <returns></returns>
        public static void AsynInsert(DBKey dbKey, List<MKeywordDayConvReport> mKeywordDayConvReports, DBNonQueryCallBack callback = null)
        {
            try
            {
                // An empty batch leaves no return value to read, so the Error event with AllCount
                // 0 is the caller's only sign that nothing was handed over.
                if (mKeywordDayConvReports == null || mKeywordDayConvReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });

                    return;
                }

                List<ICommand> list = new List<ICommand>();

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // This overload has no cancel flag, so every object in the list gets a command.
                foreach (MKeywordDayConvReport mKeywordDayConvReport in mKeywordDayConvReports)
                {
                    ICommand createCommand = mDKeywordDayConvReport.GetInsertCommand(dbConnection, mKeywordDayConvReport);
                    list.Add(createCommand);
                }
                // The whole list of commands is handed over in one call, so the callback reports
                // on the batch rather than on any single object.
                mDKeywordDayConvReport.AsynchroExec(dbConnection, list, callback);
            }
            catch (Exception ex)
            {
                // This Exception event reports the batch size as AllCount, while the synchronous
                // batch methods report 0. The list is known to be non-null here because the null
                // case returned earlier.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = mKeywordDayConvReports.Count });

                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.AsynInsert方法出现异常。", ex);
            }
        }
        #endregion

        #region 批量拼接插入

        /// <summary>
        /// 批量拼接插入新增
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReports">KeywordDayConvReport对象集合</param>
        /// <param name="callback">回调函数</param>
        /// <param name="cancle">线程挂起标记，值为true线程挂起</param>
        /// <returns></returns>
        public static bool InsertBySplicing(DBKey dbKey, List<MKeywordDayConvReport> mKeywordDayConvReports, EInsertPattern pattern = EInsertPattern.InsertOrIgnore, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Same empty-batch contract as the synchronous batch insert: true is returned and
                // an Error event with AllCount 0 is sent.
                if (mKeywordDayConvReports == null || mKeywordDayConvReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });

                    return true;
                }

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Unlike Insert, the whole list goes to the data layer at once to build one
                // spliced command, and the pattern (InsertOrIgnore by default) is passed along to
                // shape it.
                ICommand createCommand = mDKeywordDayConvReport.GetInsertBySplicingCommand(dbConnection, mKeywordDayConvReports, pattern);

                // Cancellation is checked only once, after the spliced command is fully built. A
                // flag set during building still stops execution, but the building itself is not
                // cut short, and the Cancle event carries the full batch size.
                if (cancle != null && cancle.IsCancle)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mKeywordDayConvReports.Count });

                    return false;
                }

                // Only one command runs, but the callback and cancel flag are still passed on for
                // the data layer to use during execution.
                return mDKeywordDayConvReport.SynchroExec(dbConnection, createCommand, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });

                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.Insert方法出现异常。", ex);
                return false;
            }
        }

        /// <summary>
        /// KeywordDayConvReport异步拼接插入新增
        /// 新增对象设置过的属性均会新增，未设置的属性取数据库默认值
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReports">KeywordDayConvReport对象集合</param>
        /// <param name="callback">回调函数</param>
        /// <returns></returns>
        public static void AsynInsertBySplicing(DBKey dbKey, List<MKeywordDayConvReport> mKeywordDayConvReports, EInsertPattern pattern = EInsertPattern.InsertOrIgnore, DBNonQueryCallBack callback = null)
        {
            try
            {
                // An empty batch returns before any connection is resolved and sends an Error
                // event with AllCount 0.
                if (mKeywordDayConvReports == null || mKeywordDayConvReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });

                    return;
                }

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // This builds the same single spliced command with the same pattern as
                // InsertBySplicing. There is no cancel flag, so once built the command is always
                // handed to AsynchroExec.
                ICommand createCommand = mDKeywordDayConvReport.GetInsertBySplicingCommand(dbConnection, mKeywordDayConvReports, pattern);
                mDKeywordDayConvReport.AsynchroExec(dbConnection, createCommand, callback);
            }
            catch (Exception ex)
            {
                // As in the other asynchronous batch methods, the Exception event reports the
                // batch size, which can be read here because null and empty lists returned above.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = mKeywordDayConvReports.Count });

                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.InsertBySplicing方法出现异常。", ex);
            }
        }
        #endregion

        #region 修改

        /// <summary>
        /// KeywordDayConvReport更新
        /// 更新对象设置过的属性均会更新，未设置的属性不做变化
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReport">KeywordDayConvReport对象</param>
        /// <returns></returns>
        public static bool Update(DBKey dbKey, MKeywordDayConvReport mKeywordDayConvReport, List<SqlWhere> wheres)
        {
            try
            {
                // A null object is turned into an exception so that it is logged and reported as
                // false like any other failure.
                if (mKeywordDayConvReport == null) throw new Exception("更新对象不能为空。");

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);

                // The caller's wheres go to the data layer unchanged here. The batch update and
                // the two-argument AsynUpdate pass null instead.
                ICommand updateCommand = mDKeywordDayConvReport.GetUpdateCommand(dbConnection, mKeywordDayConvReport, wheres);

                // This runs synchronously with no callback, so the bool is the only result.
                return mDKeywordDayConvReport.SynchroExec(dbConnection, updateCommand, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.Update方法出现异常。", ex);
                return false;
            }
        }

        /// <summary>
        /// 批量KeywordDayConvReport更新
        /// 更新对象设置过的属性均会更新，未设置的属性不做变化
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReport">KeywordDayConvReport对象</param>
        /// <param name="callback">回调函数</param>
        /// <param name="cancle">线程挂起标记，值为true线程挂起</param>
        /// <returns></returns>
        public static bool Update(DBKey dbKey, List<MKeywordDayConvReport> mKeywordDayConvReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Same empty-batch contract as the other synchronous batch methods: true is
                // returned and an Error event with AllCount 0 is sent.
                if (mKeywordDayConvReports == null || mKeywordDayConvReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });

                    return true;
                }

                List<ICommand> list = new List<ICommand>();

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayConvReport mKeywordDayConvReport in mKeywordDayConvReports)
                {
                    // Cancellation is polled before each command is built, exactly as in the batch
                    // insert. The Cancle event carries the full batch size, not the number of
                    // commands built so far.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mKeywordDayConvReports.Count });

                        return false;
                    }

                    ICommand updateCommand = mDKeywordDayConvReport.GetUpdateCommand(dbConnection, mKeywordDayConvReport,null);
                    list.Add(updateCommand);
                }
                // Each command in this batch is built with null conditions, so which rows each
                // object updates is decided by the data layer from the object itself. This call
                // passes the callback and the cancel flag on, so progress and any later
                // cancellation during execution are reported by the data layer.
                return mDKeywordDayConvReport.SynchroExec(dbConnection, list, callback, cancle);
            }
            catch (Exception ex)
            {
                // An exception at any step reaches the callback as an Exception event with
                // AllCount 0.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });

                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.Update方法出现异常。", ex);
                return false;
            }
        }

        /// <summary>
        /// KeywordDayConvReport异步更新
        /// 更新对象设置过的属性均会更新，未设置的属性不做变化
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReport">KeywordDayConvReport对象</param>
        /// <param name="callback">回调函数</param>
        /// <returns></returns>
        public static void AsynUpdate(DBKey dbKey, MKeywordDayConvReport mKeywordDayConvReport, DBNonQueryCallBack callback = null)
        {
            try
            {
                // This overload has no wheres parameter, so the null guard is its only check on
                // input.
                if (mKeywordDayConvReport == null) throw new Exception("更新对象不能为空。");

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Null conditions are passed, matching the batch update. This overload therefore
                // selects rows differently from the one below that forwards the caller's wheres,
                // so pick the overload whose row selection you need.
                ICommand updateCommand = mDKeywordDayConvReport.GetUpdateCommand(dbConnection, mKeywordDayConvReport,null);
                mDKeywordDayConvReport.AsynchroExec(dbConnection, updateCommand, callback);
            }
            catch (Exception ex)
            {
                // Only failures up to the hand-over to AsynchroExec are reported from here; the
                // update's own result comes through the callback.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.AsynUpdate方法出现异常。", ex);
            }
        }

        /// <summary>
        /// KeywordDayConvReport异步更新
        /// 更新对象设置过的属性均会更新，未设置的属性不做变化
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReport">KeywordDayConvReport对象</param>
        /// <param name="callback">回调函数</param>
        /// <returns></returns>
        public static void AsynUpdate(DBKey dbKey, MKeywordDayConvReport mKeywordDayConvReport, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayConvReport == null) throw new Exception("更新对象不能为空。");

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's wheres are forwarded unchanged, which is the only difference from
                // the overload above.
                ICommand updateCommand = mDKeywordDayConvReport.GetUpdateCommand(dbConnection, mKeywordDayConvReport, wheres);
                mDKeywordDayConvReport.AsynchroExec(dbConnection, updateCommand, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.AsynUpdate方法出现异常。", ex);
            }
        }

        /// <summary>
        /// 批量KeywordDayConvReport异步更新
        /// 更新对象设置过的属性均会更新，未设置的属性不做变化
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="mKeywordDayConvReports">KeywordDayConvReport对象集合</param>
        /// <param name="callback">回调函数</param>
        /// <returns></returns>
        public static void AsynUpdate(DBKey dbKey, List<MKeywordDayConvReport> mKeywordDayConvReports, DBNonQueryCallBack callback = null)
        {
            try
            {
                // A null or empty batch sends an Error event with AllCount 0 and returns before
                // any connection is resolved.
                if (mKeywordDayConvReports == null || mKeywordDayConvReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });

                    return;
                }

                List<ICommand> list = new List<ICommand>();

                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayConvReport mKeywordDayConvReport in mKeywordDayConvReports)
                {
                    // There is no cancel flag, so every object gets a command built with null
                    // conditions.
                    ICommand updateCommand = mDKeywordDayConvReport.GetUpdateCommand(dbConnection, mKeywordDayConvReport,null);
                    list.Add(updateCommand);
                }

                mDKeywordDayConvReport.AsynchroExec(dbConnection, list, callback);
            }
            catch (Exception ex)
            {
                // The Exception event carries the full batch size, consistent with the other
                // asynchronous batch methods.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = mKeywordDayConvReports.Count });
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.AsynUpdate方法出现异常。", ex);
            }
        }
        #endregion

        #region 删除

        /// <summary>
        /// KeywordDayConvReport删除
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="wheres">删除条件</param>
        /// <returns></returns>
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);

                // The conditions are passed through with no check here, so any handling of a null
                // or empty wheres list is left to the data layer's GetDeleteCommand.
                ICommand deleteCommand = mDKeywordDayConvReport.GetDeleteCommand(dbConnection, wheres);

                // This runs synchronously with no callback and no cancel flag; the bool is the
                // only result.
                return mDKeywordDayConvReport.SynchroExec(dbConnection, deleteCommand, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.Delete方法出现异常。", ex);
                return false;
            }
        }

        /// <summary>
        /// KeywordDayConvReport异步删除
        /// </summary>
        /// <param name="dbKey">魔剑数据库名，可以为以关键词Key</param>
        /// <param name="wheres">删除条件</param>
        /// <param name="callback">回调函数</param>
        /// <returns></returns>
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // This uses the same command construction as Delete, with the result delivered
                // through the callback instead of a return value.
                ICommand deleteCommand = mDKeywordDayConvReport.GetDeleteCommand(dbConnection, wheres);
                mDKeywordDayConvReport.AsynchroExec(dbConnection, deleteCommand, callback);
            }
            catch (Exception ex)
            {
                // Unlike the other asynchronous methods, this one logs before notifying and
                // reports a caught exception as an Error event rather than Exception. A handler
                // that watches only for Exception will therefore not see delete failures.
                DBSqliteLog.BLL.Print.Error("BKeywordDayConvReportBase.AsynDelete方法出现异常。", ex);

                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            }
        }
        #endregion
    }
}
