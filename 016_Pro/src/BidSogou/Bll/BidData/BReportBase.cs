/*
 * Wraps the report data-access object in static methods that fetch a SQLite connection by key,
 * then query report records or build insert, update and delete commands for them and run those
 * commands synchronously or asynchronously. Each method looks up its connection through
 * ManagerConnection, then calls into the one shared DReport to query or to build commands, which
 * go to SynchroExec or AsynchroExec. Exceptions are caught and logged rather than thrown:
 * synchronous calls turn them into null or false, and the methods that take a callback also report
 * them as an Exceptions event. Batch methods build every command before running any, and only the
 * synchronous batches take a cancel flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Pro.BidSqlite.DBLog;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Model.BidData;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// 业务逻辑层
    /// </summary>
    public class BReportBase
    {
        /// <summary>
        /// One DReport instance, created once by the static constructor, serves every call in this
        /// class and in any derived class, so whatever state it keeps is shared by all callers and
        /// threads.
        /// </summary>
        protected static DReport mDReport;

        /// <summary>
        /// The runtime runs this once, before the first static member is used, so mDReport is never
        /// null when a method below runs.
        /// </summary>
        static BReportBase()
        {
            mDReport = new DReport();
        }

        #region 查询数据
        /// <summary>
        /// 获取指定数据
        /// </summary>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">限制条件</param>
        /// <param name="columns">列名称</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MReport> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ColumnName.EReport[] columns)
        {
            // A failure returns null, not an empty list, and is only logged, so callers must check
            // for null before iterating the result.
            try
            {
                // The connection is looked up by key on every call, and this method never disposes
                // it, so its lifetime stays with ManagerConnection.
                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(key);
                return mDReport.GetList(cnnSQLite, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
                return null;
            }
        }
        #endregion

        #region 执行特殊类型操作
        /// <summary>
        /// 返回查询但结果的第一行第一列
        /// </summary>
        /// <param name="key"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="searchvalue"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            // All arguments, including searchvalue, go unchanged to ExecuteScalar. Because every
            // exception also ends in a null return, a null result may mean a failure that was only
            // logged.
            try
            {
                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(key);
                return mDReport.ExecuteScalar(cnnSQLite, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
                return null;
            }
        }
        #endregion
        
        #region 添加数据
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="mReport"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MReport mReport)
        {
            try
            {
                // A null record is turned into an exception so that it takes the same path as any
                // other failure: it is logged and the method returns false instead of throwing to
                // the caller.
                if (mReport == null) throw new Exception(LogString.GetArgNullString());

                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReport.GetInsertCommand(cnnSQLite, mReport);

                // Null is passed as the callback, so the outcome reaches the caller only through
                // the returned bool.
                return mDReport.SynchroExec(cnnSQLite, command, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
                return false;
            }
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="mReports"></param>
        /// <param name="callback"></param>
        /// <param name="cancle"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MReport> mReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list counts as success. The callback, if given, gets OP_Suc with
                // AllCount 0, and nothing else runs, not even the connection lookup.
                if (mReports == null || mReports.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.OP_Suc,
                        AllCount = 0
                    });
                    return true;
                }

                // Commands for the whole batch are collected first and run in one SynchroExec
                // call. With three records, three insert commands go into this list, and none of
                // them runs until all three have been built.
                List<ICommand> commands = new List<ICommand>();
                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MReport mReport in mReports)
                {
                    // Cancel is checked before each command is built. If it is set after two of
                    // five records, the callback gets Cancle with AllCount 5 (the list size, not
                    // the number built), and false is returned with nothing executed.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.Cancle,
                            AllCount = mReports.Count
                        });
                        return false;
                    }
                    ICommand command = mDReport.GetInsertCommand(cnnSQLite, mReport);
                    commands.Add(command);
                }
                // After this point the callback is driven only by SynchroExec. This method reports
                // to it by itself only on empty input, on a cancel while building, or on an
                // exception.
                return mDReport.SynchroExec(cnnSQLite, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                // The exception path reports AllCount 0 whatever the list size, while the
                // asynchronous batch methods report the number of records passed in.
                if (callback != null) callback(new DBNonQueryEvent()
                {
                    State = EQueryState.Exceptions,
                    AllCount = 0
                });
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
                return false;
            }
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="mReport"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MReport mReport, DBNonQueryCallBack callback = null)
        {
            // Only failures while checking the record, getting the connection or building the
            // command are caught here. Once AsynchroExec has the command, any later outcome
            // reaches the caller only through what that method does with the callback.
            try
            {
                if (mReport == null) throw new Exception(LogString.GetArgNullString());

                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReport.GetInsertCommand(cnnSQLite, mReport);

                mDReport.AsynchroExec(cnnSQLite, command, callback);

            }
            catch (Exception ex)
            {
                // The callback runs synchronously inside the catch, before the error is logged. If
                // the callback itself throws, that exception leaves this method and the log line
                // is skipped.
                if (callback != null) callback(new DBNonQueryEvent()
                {
                    State = EQueryState.Exceptions,
                    AllCount = 0
                });
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
            }
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="mReports"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MReport> mReports, DBNonQueryCallBack callback = null)
        {
            // Unlike the synchronous batch insert, this overload has no cancel flag and no return
            // value, so results arrive only through the callback.
            try
            {
                if (mReports == null || mReports.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.OP_Suc,
                        AllCount = 0
                    });
                    return;
                }

                // Every record becomes a command before anything runs, so a record that makes
                // GetInsertCommand throw stops the whole batch from being handed off.
                List<ICommand> commands = new List<ICommand>();
                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MReport mReport in mReports)
                {

                    ICommand command = mDReport.GetInsertCommand(cnnSQLite, mReport);
                    commands.Add(command);
                }

                mDReport.AsynchroExec(cnnSQLite, commands, callback);
            }
            catch (Exception ex)
            {
                // Here AllCount is the number of records passed in, whereas the synchronous batch
                // methods report 0 on an exception.
                if (callback != null) callback(new DBNonQueryEvent()
                {
                    State = EQueryState.Exceptions,
                    AllCount = mReports.Count
                });
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
            }
        }
        #endregion

        #region 更新数据
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="mReport"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MReport mReport, List<SqlWhere> wheres)
        {
            // This is the only synchronous update that takes wheres; they pick the rows to change
            // and go unchanged to GetUpdateCommand.
            try
            {
                if (mReport == null) throw new Exception(LogString.GetArgNullString());

                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReport.GetUpdateCommand(cnnSQLite, mReport, wheres);

                return mDReport.SynchroExec(cnnSQLite, command, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
                return false;
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="mReports"></param>
        /// <param name="callback"></param>
        /// <param name="cancle"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MReport> mReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            // This follows the same flow as the synchronous batch insert: an empty list counts as
            // success, cancel is checked per record, and all commands run in one call.
            try
            {
                if (mReports == null || mReports.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.OP_Suc,
                        AllCount = 0
                    });
                    return true;
                }

                List<ICommand> commands = new List<ICommand>();
                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MReport mReport in mReports)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent()
                        {
                            State = EQueryState.Cancle,
                            AllCount = mReports.Count
                        });
                        return false;
                    }
                    // Each command is built with null wheres, so which rows it changes is left to
                    // GetUpdateCommand working from the record alone.
                    ICommand command = mDReport.GetUpdateCommand(cnnSQLite, mReport, null);
                    commands.Add(command);
                }
                // The callback and the cancel flag are passed to the execution, as in the batch
                // insert, so progress, completion and a later cancel are handled there too.
                return mDReport.SynchroExec(cnnSQLite, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                // As in the batch insert, an exception reports AllCount 0 whatever the list size.
                if (callback != null) callback(new DBNonQueryEvent()
                {
                    State = EQueryState.Exceptions,
                    AllCount = 0
                });
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
                return false;
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="mReport"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MReport mReport, DBNonQueryCallBack callback = null)
        {
            // This matches the overload below except that null wheres are passed, so
            // GetUpdateCommand chooses the rows from the record itself.
            try
            {
                if (mReport == null) throw new Exception(LogString.GetArgNullString());

                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                // Passing null here, rather than an empty list, leaves the choice of filter
                // entirely to DReport.
                ICommand command = mDReport.GetUpdateCommand(cnnSQLite, mReport, null);

                mDReport.AsynchroExec(cnnSQLite, command, callback);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent()
                {
                    State = EQueryState.Exceptions,
                    AllCount = 0
                });
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="mReport"></param>
        /// <param name="wheres"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MReport mReport, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            // This is the only asynchronous update that takes explicit wheres. A null record is
            // rejected before any connection is fetched.
            try
            {
                if (mReport == null) throw new Exception(LogString.GetArgNullString());

                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReport.GetUpdateCommand(cnnSQLite, mReport, wheres);

                mDReport.AsynchroExec(cnnSQLite, command, callback);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent()
                {
                    State = EQueryState.Exceptions,
                    AllCount = 0
                });
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
            }
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="mReports"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MReport> mReports, DBNonQueryCallBack callback = null)
        {
            // There is no cancel flag here. Every record gets its own update command with null
            // wheres, and all of them are handed to AsynchroExec together.
            try
            {
                if (mReports == null || mReports.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent()
                    {
                        State = EQueryState.OP_Suc,
                        AllCount = 0
                    });
                    return;
                }

                List<ICommand> commands = new List<ICommand>();
                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MReport mReport in mReports)
                {

                    // As in the synchronous batch, each command's rows come from the record alone,
                    // because wheres is null.
                    ICommand command = mDReport.GetUpdateCommand(cnnSQLite, mReport, null);
                    commands.Add(command);
                }

                mDReport.AsynchroExec(cnnSQLite, commands, callback);
            }
            catch (Exception ex)
            {
                // This reports the list size as AllCount, matching the asynchronous batch insert.
                if (callback != null) callback(new DBNonQueryEvent()
                {
                    State = EQueryState.Exceptions,
                    AllCount = mReports.Count
                });
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="wheres">筛选条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            // The wheres go to GetDeleteCommand without any null or empty check here, so what a
            // missing filter deletes depends entirely on that method.
            try
            {
                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReport.GetDeleteCommand(cnnSQLite, wheres);

                // Null is passed as the callback, so success or failure reaches the caller only
                // through the returned bool.
                return mDReport.SynchroExec(cnnSQLite, command, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
                return false;
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="wheres">筛选条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Only the connection lookup and command building are covered by this try.
                // Anything that happens after AsynchroExec takes the command is reported only
                // through the callback it was given.
                DbConnection cnnSQLite = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReport.GetDeleteCommand(cnnSQLite, wheres);

                mDReport.AsynchroExec(cnnSQLite, command, callback);
            }
            catch (Exception ex)
            {
                // Logging comes before the callback here, the reverse of the other asynchronous
                // methods, so the error is recorded even if the callback then throws.
                DBSqliteLog.BLL.Print.Error(LogString.GetTipString(), ex);
                if (callback != null) callback(new DBNonQueryEvent()
                {
                    State = EQueryState.Exceptions,
                    AllCount = 0
                });
            }
        }
        #endregion     
    }
}
