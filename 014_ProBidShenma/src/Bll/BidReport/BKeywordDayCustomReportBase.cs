/*
 * Provides static read and write operations for keyword day custom report records held in SQLite,
 * with synchronous and asynchronous forms of insert, update and delete. Each method resolves a
 * DbConnection from its DBKey through ManagerConnection and then works through the one shared
 * DKeywordDayCustomReport instance. Reads go to its GetList or ExecuteScalar; writes first build
 * ICommand objects and then pass them to SynchroExec or AsynchroExec. Every method catches its own
 * exceptions, logs them through DBSqliteLog and turns them into a null or false return or an
 * error-state DBNonQueryEvent rather than rethrowing. Batch methods treat a null or empty list as
 * an immediate success with AllCount 0.
 */
using Pro.BidSqlite.DBLog;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Dal.BidReport;
using Pro.BidShenma.Model.BidReport;
using Pro.BidShenma.Model.BidReport.ColumnName;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Pro.BidShenma.Bll.BidReport
{
    /// <summary>
    /// 类KeywordDayCustomReport_base：用于定义KeywordDayCustomReport的基础操作方法，位于Bll层
    /// </summary>
    public class BKeywordDayCustomReportBase 
    {
        /// <summary>
        /// The one data-access instance used by every static method below, both to build commands
        /// and to run them; because it is static, all callers on all threads share it and any state
        /// it holds.
        /// </summary>
        protected static DKeywordDayCustomReport mDKeywordDayCustomReport = new DKeywordDayCustomReport();
        
        /// <summary>
        /// 从数据库加载相应的请求数据查询数据列表
        /// </summary>
        /// <param name="key">数据库连接的Key</param>
        /// <param name="wheres">查询条件对象列表</param>
        /// <param name="sorts">排序条件对象列表</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">分页条件</param>
        /// <param name="columns">指定列</param>
        /// <returns>数据列表，若出现异常返回null</returns>
        public static List<MKeywordDayCustomReport> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKeywordDayCustomReport[] columns)
        {
            // A fresh connection lookup happens on every call, so callers only hold the DBKey and
            // never the connection itself.
            try
            {
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(key);
                // All filter arguments go through unchanged, and the optional ones arrive as null
                // when omitted; calling with no columns gives an empty EKeywordDayCustomReport
                // array rather than null, because of the params modifier.
                return mDKeywordDayCustomReport.GetList(cnn, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                // Failures both in resolving the connection and in running the query end here, so
                // a caller must check for null before iterating the result.
                DBSqliteLog.BLL.Print.Error("加载数据列表方法出错", ex);
                return null;
            }
        }

        /// <summary>
        /// 从数据库加载相应的请求数据查询数据列表
        /// </summary>
        /// <param name="key">数据库连接的Key</param>
        /// <param name="wheres">查询条件对象列表</param>
        /// <param name="sorts">排序条件对象列表</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">分页条件</param>
        /// <param name="searchvalue">指定列，不得多于两列，且包含两列所有行的结果将合并为一列组成返回对象：如果查询列只有一列，返回该列所有行的连接字符串，连接字符串默认为空字符串""；如果查询列有两列，返回第一列和第二列所有行的连接全局替换分隔字符串，默认以@ 作为分隔符作为可识别的连接字符串；如果查询列大于两列，该方法可能耗时很高，方法内将抛出异常终止查询。如果返回对象不是字符串，将调用Object.ToString转换为字符串。</param>
        /// <returns>查询结果，若出现异常返回null</returns>
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(key);
                // The searchvalue string is forwarded as is, and the column-count rule in the
                // parameter documentation is left to the data-access call; any exception it
                // raises, including the one for more than two columns, is caught below and becomes
                // a null return.
                return mDKeywordDayCustomReport.ExecuteScalar(cnn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("GetScalar方法出错", ex);
                return null;
            }
        }

        /// <summary>
        /// 向数据库插入KeywordDayCustomReport对象所对应的记录
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReport">待插入的KeywordDayCustomReport对象</param>
        /// <returns>操作是否成功</returns>
        public static bool Insert(DBKey dbKey, MKeywordDayCustomReport mKeywordDayCustomReport)
        {

            try
            {
                // A null model is turned into an exception on purpose, so it takes the same logged
                // path as a database failure and the caller sees a plain false.
                if (mKeywordDayCustomReport == null)
                    throw new Exception("传入的数据对象为null");

                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The command is built on the same connection that then runs it, and the bool from
                // SynchroExec is returned directly as this method's result.
                ICommand cmd = mDKeywordDayCustomReport.GetInsertCommand(cnn, mKeywordDayCustomReport);
                return mDKeywordDayCustomReport.SynchroExec(cnn, cmd);

            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("插入数据方法出错，数据为：", ex);
                return false;
            }
        }
        
        /// <summary>
        ///  线程安全的向数据库批量插入KeywordDayCustomReport对象所对应的记录
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReports">待插入的KeywordDayCustomReport对象列表</param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        /// <param name="cancle">取消查询的操作</param>
        /// <returns>方法是否执行成功</returns>
        public static bool Insert(DBKey dbKey, List<MKeywordDayCustomReport> mKeywordDayCustomReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {

            try
            {
                // A null or empty list counts as success: the callback gets a succeed event with
                // AllCount 0 and true is returned without any connection being resolved or any
                // command built.
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.succeed,
                            AllCount = 0
                        });
                    return true;
                }
                List<ICommand> cmds = new List<ICommand>();
                // One connection is resolved for the whole batch and every command is built
                // against it, so the list is executed as a unit by a single SynchroExec call.
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayCustomReport mKeywordDayCustomReport in mKeywordDayCustomReports)
                {
                    // Cancellation is checked before each command is built. For example, with
                    // three items and the flag set after the first is built, the loop stops at the
                    // second item, the callback gets a cancel event with AllCount 3 (the full list
                    // size, not the built count) and false is returned with nothing executed.
                    if (cancle != null
                        && cancle.IsCancle == true)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent()
                            {
                                State = EQueryState.cancle,
                                AllCount = mKeywordDayCustomReports.Count
                            });
                        return false;
                    }
                    ICommand cmd = mDKeywordDayCustomReport.GetInsertCommand(cnn, mKeywordDayCustomReport);
                    cmds.Add(cmd);

                }
                // The callback and cancel object are passed on, so progress, completion and any
                // cancellation during execution are reported by the data-access layer; this method
                // reports only the empty, cancel-while-building and error cases itself.
                return mDKeywordDayCustomReport.SynchroExec(cnn, cmds, callback, cancle);

            }
            catch (Exception ex)
            {
                // In this synchronous batch the error event always carries AllCount 0, whatever
                // the list size.
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = 0
                    });
                DBSqliteLog.BLL.Print.Error("线程安全的向数据库批量插入数据方法出错", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步插入KeywordDayCustomReport对象所对应的记录
        /// </summary>
        /// <param name="DBKey">操作的数据库Key对象</param>
        /// <param name="mKeywordDayCustomReport">待插入的KeywordDayCustomReport对象</param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        public static void AsynInsert(DBKey dbKey, MKeywordDayCustomReport mKeywordDayCustomReport, DBNonQueryCallBack callback = null)
        {
            try
            {

                // A null model throws into the catch below, so the caller learns of it only
                // through the error callback and the log, since this method returns nothing.
                if (mKeywordDayCustomReport == null)
                    throw new Exception("传入的数据对象为null");

                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDKeywordDayCustomReport.GetInsertCommand(cnn, mKeywordDayCustomReport);
                // The method returns as soon as AsynchroExec returns; the callback is the only way
                // to learn how the insert ended.
                mDKeywordDayCustomReport.AsynchroExec(cnn, cmd, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = 0
                    });
                DBSqliteLog.BLL.Print.Error("插入时出现异常，数据为：", ex);
            }
        }

        /// <summary>
        /// 异步向数据库批量插入KeywordDayCustomReport对象所对应的记录
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReports">待插入的KeywordDayCustomReport对象列表</param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        public static void AsynInsert(DBKey dbKey, List<MKeywordDayCustomReport> mKeywordDayCustomReports, DBNonQueryCallBack callback = null)
        {
            try
            {
                // The empty-list case is reported synchronously: the succeed callback runs on the
                // caller's thread before this method returns.
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.succeed,
                            AllCount = 0
                        });
                    return;
                }
                List<ICommand> cmds = new List<ICommand>();
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                // There is no cancel parameter here, so a command is built for every item before
                // the whole list is handed to AsynchroExec.
                foreach (MKeywordDayCustomReport mKeywordDayCustomReport in mKeywordDayCustomReports)
                {
                    ICommand cmd = mDKeywordDayCustomReport.GetInsertCommand(cnn, mKeywordDayCustomReport);
                    cmds.Add(cmd);
                }
                mDKeywordDayCustomReport.AsynchroExec(cnn, cmds, callback);

            }
            catch (Exception ex)
            {
                // The list cannot be null at this point, because a null list returns early above,
                // so reading Count is safe. For example, a failing batch of five items reports
                // AllCount 5, unlike the synchronous Insert, which reports 0.
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = mKeywordDayCustomReports.Count
                    });
                DBSqliteLog.BLL.Print.Error("异步向数据库批量插入数据方法出错", ex);
            }
        }
        
        /// <summary>
        /// 通过SQL语法拼接方式向数据库插入KeywordDayCustomReport对象的数据列表所对应的记录，Update与Delete无效
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReports">待插入的KeywordDayCustomReport对象列表</param>
        /// <param name="pattern">拼接插入的时候如果出现主键相同的行如何进行解决，默认为ignore </param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        /// <param name="cancle">取消查询的操作</param>
        /// <returns>方法是否执行成功</returns>
        public static bool InsertBySplicing(DBKey dbKey, List<MKeywordDayCustomReport> mKeywordDayCustomReports, EInsertPattern pattern = EInsertPattern.ignore, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {

            try
            {
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.succeed,
                            AllCount = 0
                        });
                    return true;
                }
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);

                // The whole list becomes one spliced command rather than one command per item, and
                // pattern decides how rows with a duplicate primary key are handled, ignore by
                // default.
                ICommand cmd = mDKeywordDayCustomReport.GetInsertBySplicingCommand(cnn, mKeywordDayCustomReports, pattern);
                // Cancellation is checked only once, after the spliced command has been built and
                // before it runs, so a cancel raised while building still stops execution, but
                // only after the building work is done.
                if (cancle != null
                    && cancle.IsCancle == true)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.cancle,
                            AllCount = mKeywordDayCustomReports.Count
                        });
                    return false;
                }

                // This single-command SynchroExec overload also takes the callback and cancel
                // object, so completion and any later cancellation are reported from there.
                return mDKeywordDayCustomReport.SynchroExec(cnn, cmd, callback, cancle);

            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = 0
                    });
                DBSqliteLog.BLL.Print.Error("通过拼接方式批量插入数据方法出错", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步向数据库批量插入KeywordDayCustomReport对象的数据列表所对应的记录，Update与Delete无效
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReports">待插入的KeywordDayCustomReport对象列表</param>
        /// <param name="pattern">拼接插入的时候如果出现主键相同的行如何进行解决，默认为ignore </param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        public static void AsynInsertBySplicing(DBKey dbKey, List<MKeywordDayCustomReport> mKeywordDayCustomReports, EInsertPattern pattern = EInsertPattern.ignore, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.succeed,
                            AllCount = 0
                        });
                    return;
                }
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                // As in InsertBySplicing, one command covers the whole list; with no cancel
                // parameter, the only way to stop the batch is for building or handing off to
                // fail.
                ICommand cmd = mDKeywordDayCustomReport.GetInsertBySplicingCommand(cnn, mKeywordDayCustomReports, pattern);
                mDKeywordDayCustomReport.AsynchroExec(cnn, cmd, callback);

            }
            catch (Exception ex)
            {
                // The list is known to be non-null here, so the error event reports the full list
                // size as AllCount.
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = mKeywordDayCustomReports.Count
                    });
                DBSqliteLog.BLL.Print.Error("通过拼接方式异步向数据库批量插入数据方法出错", ex);
            }
        }

        /// <summary>
        /// 在数据库中更新对应的数据模型，必须使用EKeywordDayCustomReport.Id为条件，方法内将自动使用对应主键进行更新。
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReport">数据对象</param>
        /// <param name="wheres">更新条件列表</param>
        /// <returns>方法是否执行成功</returns>
        public static bool Update(DBKey dbKey, MKeywordDayCustomReport mKeywordDayCustomReport, List<SqlWhere> wheres)
        {
            try
            {
                // The null check throws so that a missing model is logged and reported as false,
                // the same outcome as a failed statement.
                if (mKeywordDayCustomReport == null)
                    throw new Exception("传入的数据对象为null");

                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's wheres are passed unchanged to GetUpdateCommand, so this overload
                // is the synchronous one that lets a caller supply its own update conditions.
                ICommand cmd = mDKeywordDayCustomReport.GetUpdateCommand(cnn, mKeywordDayCustomReport, wheres);
                return mDKeywordDayCustomReport.SynchroExec(cnn, cmd);

            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("更新数据方法出错，数据为：", ex);
                return false;
            }
        }

        /// <summary>
        /// 线程安全的通过事物向数据库批量更新KeywordDayCustomReport对象所对应的记录
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReports">待更新的KeywordDayCustomReport对象列表,必须使用EKeywordDayCustomReport.Id为条件，方法内将自动使用对应主键进行更新。</param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        /// <param name="cancle">取消查询的操作</param>
        /// <returns>方法是否执行成功</returns>
        public static bool Update(DBKey dbKey, List<MKeywordDayCustomReport> mKeywordDayCustomReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {

            try
            {
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.succeed,
                            AllCount = 0
                        });
                    return true;
                }
                List<ICommand> cmds = new List<ICommand>();
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayCustomReport mKeywordDayCustomReport in mKeywordDayCustomReports)
                {
                    // Cancellation is checked before each update command is built, in the same way
                    // as the batch Insert: a cancel reports AllCount as the full list size and
                    // returns false with nothing executed.
                    if (cancle != null
                        && cancle.IsCancle == true)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent()
                            {
                                State = EQueryState.cancle,
                                AllCount = mKeywordDayCustomReports.Count
                            });
                        return false;
                    }
                    // Every item is given null wheres, so each command's condition comes only from
                    // how GetUpdateCommand treats the model; callers cannot add extra conditions
                    // to a batch update.
                    ICommand cmd = mDKeywordDayCustomReport.GetUpdateCommand(cnn, mKeywordDayCustomReport, null);
                    cmds.Add(cmd);

                }
                // The callback and cancel object travel on to the data-access layer, which reports
                // progress and completion for the built batch.
                return mDKeywordDayCustomReport.SynchroExec(cnn, cmds, callback, cancle);

            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = 0
                    });
                DBSqliteLog.BLL.Print.Error("线程安全的通过事物向数据库批量更新数据方法出错", ex);
                return false;
            }
        }

        /// <summary>
        /// 在数据库中更新对应的数据模型，更新条件必须使用EKeywordDayCustomReport.Id为条件，方法内将自动使用对应主键进行更新。
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReport">数据对象</param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        public static void AsynUpdate(DBKey dbKey, MKeywordDayCustomReport mKeywordDayCustomReport, DBNonQueryCallBack callback = null)
        {
            // This overload passes null wheres. A call with a literal null as the third argument
            // binds here rather than to the wheres overload, because C# prefers the candidate that
            // needs no default argument.
            try
            {
                if (mKeywordDayCustomReport == null)
                    throw new Exception("传入的数据对象为null");

                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The update condition is left entirely to GetUpdateCommand, because wheres is
                // null.
                ICommand cmd = mDKeywordDayCustomReport.GetUpdateCommand(cnn, mKeywordDayCustomReport, null);
                mDKeywordDayCustomReport.AsynchroExec(cnn, cmd, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = 0
                    });
                DBSqliteLog.BLL.Print.Error("异步更新时出现异常，数据为：", ex);
            }
        }

        /// <summary>
        /// 在数据库中更新对应的数据模型
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReport">数据对象</param>
        /// <param name="wheres">更新条件列表</param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        public static void AsynUpdate(DBKey dbKey, MKeywordDayCustomReport mKeywordDayCustomReport, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            // This overload is the asynchronous counterpart of the single-object Update and
            // forwards the caller's wheres unchanged.
            try
            {
                if (mKeywordDayCustomReport == null)
                    throw new Exception("传入的数据对象为null");

                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDKeywordDayCustomReport.GetUpdateCommand(cnn, mKeywordDayCustomReport, wheres);
                mDKeywordDayCustomReport.AsynchroExec(cnn, cmd, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = 0
                    });
                DBSqliteLog.BLL.Print.Error("异步更新时出现异常，数据为：", ex);
            }
        }

        /// <summary>
        /// 异步向数据库批量更新KeywordDayCustomReport对象所对应的记录，更新条件必须使用EKeywordDayCustomReport.Id为条件，方法内将自动使用对应主键进行更新。
        /// </summary>
        /// <param name="dbKey">操作的数据库Key对象 </param>
        /// <param name="mKeywordDayCustomReports">待更新的KeywordDayCustomReport对象列表</param>
        /// <param name="callback">执行进度回调方法，当操作出现异常或操作执行成功后将触发回调，可以为null</param>
        public static void AsynUpdate(DBKey dbKey, List<MKeywordDayCustomReport> mKeywordDayCustomReports, DBNonQueryCallBack callback = null)
        {
            try
            {
                // The empty-list success event is raised synchronously, before any connection is
                // resolved.
                if (mKeywordDayCustomReports == null || mKeywordDayCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.succeed,
                            AllCount = 0
                        });
                    return;
                }
                List<ICommand> cmds = new List<ICommand>();
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayCustomReport mKeywordDayCustomReport in mKeywordDayCustomReports)
                {
                    // As in the synchronous batch Update, each command gets null wheres, and no
                    // cancellation is checked while building.
                    ICommand cmd = mDKeywordDayCustomReport.GetUpdateCommand(cnn, mKeywordDayCustomReport, null);
                    cmds.Add(cmd);
                }
                mDKeywordDayCustomReport.AsynchroExec(cnn, cmds, callback);

            }
            catch (Exception ex)
            {
                // Reaching this handler means the list was non-null, so its Count gives the
                // AllCount reported to the callback.
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = mKeywordDayCustomReports.Count
                    });
                DBSqliteLog.BLL.Print.Error("异步向数据库批量更新数据方法出错", ex);
            }
        }

        /// <summary>
        /// 在数据库中删除KeywordDayCustomReport对象所对应的记录
        /// </summary>
        /// <param name="DBKey">操作的数据库Key对象</param>
        /// <param name="wheres">条件列表，不得为null或空，删除语句只会根据该条件删除记录</param>
        /// <returns>操作是否成功</returns>
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                // Unlike the insert and update methods, there is no guard here: the wheres list
                // goes straight to GetDeleteCommand, and any exception from it is logged and
                // returned as false.
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDKeywordDayCustomReport.GetDeleteCommand(cnn, wheres);
                return mDKeywordDayCustomReport.SynchroExec(cnn, cmd);

            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("删除数据方法出错", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步在数据库中删除KeywordDayCustomReport对象所对应的记录
        /// </summary>
        /// <param name="DBKey">操作的数据库Key对象</param>
        /// <param name="wheres">条件列表，不得为null或空，删除语句只会根据该条件删除记录</param>
        /// <param name="callback">异步回调方法，可以为null</param>
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            // The delete runs against the connection resolved here, and its outcome is reported
            // through the callback passed to AsynchroExec.
            try
            {
                DbConnection cnn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDKeywordDayCustomReport.GetDeleteCommand(cnn, wheres);
                mDKeywordDayCustomReport.AsynchroExec(cnn, cmd, callback);

            }
            catch (Exception ex)
            {
                // Here the error is logged before the callback is invoked, so the log entry is
                // written even if the callback itself throws.
                DBSqliteLog.BLL.Print.Error("异步删除数据方法出错", ex);
                if (callback != null)
                    callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.error,
                        AllCount = 0
                    });
            }
        }


    }
}
