/*
 * Static data-access layer for ReportDay rows stored in a SQLite database selected by a DBKey.
 * Each method gets a connection from ManagerConnection, has the shared DReportDay build a query or
 * command, then either runs it with SynchroExec or passes it to AsynchroExec with a callback.
 * Failures are caught, logged through DBSqliteLog, and returned as null, false or an
 * Exception-state callback instead of being rethrown. The list overloads build all their commands
 * before any batch execution call is reached. mDReportDay is created by the static constructor,
 * which the runtime runs before any of these methods can use it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidSqlite.DBLog;

namespace Pro.BidSogou.Bll.BidData
{
    public class BReportDayBase
    {
        /// <summary>
        /// This single DReportDay is shared by every method and subclass. It is assigned once in
        /// the static constructor.
        /// </summary>
        protected static DReportDay mDReportDay;
        /// <summary>
        /// Runs a select through DReportDay, with optional sort, group and limit and an optional
        /// subset of columns. On any exception it returns null rather than an empty list, so
        /// callers must tell a failed query apart from one with no rows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static List<MReportDay> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EReportDay[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDReportDay.GetList(conn,wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询ReportDay失败！", e);
            }
            return null;
        }
        /// <summary>
        /// Single-value query: searchvalue goes straight to ExecuteScalar, and every filter
        /// argument must be given by position. A null result can mean a logged error or a scalar
        /// that was itself null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDReportDay.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询ReportDay失败！", e);
            }
            return null;
        }
        /// <summary>
        /// Synchronous single-row insert with no callback or cancel token. A null model is turned
        /// into an exception so it follows the same log-and-return-false path as a database error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    

        #region insert
        public static bool Insert(DBKey dbKey, MReportDay mReportDay)
        {
            try
            {
                if (mReportDay == null) throw new Exception("当部位空！");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReportDay.GetInsertCommand(conn, mReportDay);
                return mDReportDay.SynchroExec(conn, command, null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入ReportDay失败！", e);
            }
            return false;
        }
        /// <summary>
        /// Batch insert that can report through callback and be stopped through cancle. A null or
        /// empty list counts as success: the callback gets Finish with AllCount 0, and true is
        /// returned before any connection is requested.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static bool Insert(DBKey dbKey, List<MReportDay> mReportDays, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mReportDays == null || mReportDays.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MReportDay mReportDay in mReportDays)
                {
                    // Cancellation is checked before each command is built. If it is set at this
                    // stage, the method sends Cancle with the full list count and returns false
                    // before SynchroExec is called. Later cancellation is left to SynchroExec,
                    // which also receives cancle.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mReportDays.Count });
                        return false;
                    }
                    ICommand command = mDReportDay.GetInsertCommand(conn, mReportDay);
                    commands.Add(command);
                }
                // All built commands go to a single SynchroExec call on the same connection, and
                // its result is returned unchanged.
                return mDReportDay.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                // The Exception event reports AllCount 0, whatever number of commands had been
                // built.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入ReportDay失败！", e);
            }
            return false;
        }
        /// <summary>
        /// Fire-and-forget single insert that returns once AsynchroExec has the command, so
        /// completion is known only through callback. Errors raised before that point reach the
        /// callback as an Exception event, on the calling thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static void AsynInsert(DBKey dbKey, MReportDay mReportDay, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mReportDay == null) throw new Exception("当部位空！");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReportDay.GetInsertCommand(conn, mReportDay);
                mDReportDay.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入ReportDay失败！", e);
            }
        }
        /// <summary>
        /// Asynchronous batch insert with no cancellation parameter. Every command is built first
        /// and passed to AsynchroExec as one list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static void AsynInsert(DBKey dbKey, List<MReportDay> mReportDays, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mReportDays == null || mReportDays.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return;
                }
                List<ICommand> Commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MReportDay mReportDay in mReportDays)
                {
                    ICommand Command = mDReportDay.GetInsertCommand(conn, mReportDay);
                    Commands.Add(Command);
                }
                mDReportDay.AsynchroExec(conn, Commands, callback);
            }
            catch (Exception e)
            {
                // mReportDays cannot be null here, because the null case returned earlier. So this
                // event reports the list's full count, unlike the synchronous batch insert, which
                // reports 0.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = mReportDays.Count });
                DBSqliteLog.BLL.Print.Error("插入ReportDay失败！", e);
            }
        }
        #endregion

        #region update
        /// <summary>
        /// Synchronous update of the rows matched by wheres, using the values in mReportDay. It
        /// returns false for a null model or for any failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static bool Update(DBKey dbKey, MReportDay mReportDay, List<SqlWhere> wheres)
        {
            try
            {
                if (mReportDay == null) throw new Exception("当部位空！");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReportDay.GetUpdateCommand(conn, mReportDay, wheres);
                return mDReportDay.SynchroExec(conn, command, null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("修改ReportDay失败！", e);
            }
            return false;
        }
        /// <summary>
        /// Batch form of Update, with the same empty-list, cancellation and exception behaviour as
        /// the batch Insert.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static bool Update(DBKey dbKey, List<MReportDay> mReportDays, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mReportDays == null || mReportDays.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MReportDay mReportDay in mReportDays)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mReportDays.Count });
                        return false;
                    }
                    // Each command is built with a null where list, so the caller does not choose
                    // which rows are updated; that is left to GetUpdateCommand.
                    ICommand command = mDReportDay.GetUpdateCommand(conn, mReportDay, null);
                    commands.Add(command);
                }
                return mDReportDay.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改ReportDay失败！", e);
            }
            return false;
        }
        /// <summary>
        /// Asynchronous single update built with no where list, like the batch forms. Use the next
        /// overload to pass wheres explicitly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static void AsynUpdate(DBKey dbKey, MReportDay mReportDay, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mReportDay == null) throw new Exception("当部位空！");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReportDay.GetUpdateCommand(conn, mReportDay, null);
                mDReportDay.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改ReportDay失败！", e);
            }
        }
        /// <summary>
        /// Same as the previous overload, except that wheres is passed on to GetUpdateCommand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static void AsynUpdate(DBKey dbKey, MReportDay mReportDay, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mReportDay == null) throw new Exception("当部位空！");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReportDay.GetUpdateCommand(conn, mReportDay, wheres);
                mDReportDay.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("修改ReportDay失败！", e);
            }
        }
        /// <summary>
        /// Asynchronous batch update with no cancellation parameter. On failure the Exception event
        /// carries the list's count, which is non-null here because null lists return early.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static void AsynUpdate(DBKey dbKey, List<MReportDay> mReportDays, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mReportDays == null || mReportDays.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return;
                }
                List<ICommand> Commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MReportDay mReportDay in mReportDays)
                {
                    ICommand Command = mDReportDay.GetUpdateCommand(conn, mReportDay, null);
                    Commands.Add(Command);
                }
                mDReportDay.AsynchroExec(conn, Commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = mReportDays.Count });
                DBSqliteLog.BLL.Print.Error("修改ReportDay失败！", e);
            }
        }
        #endregion


        #region delete
        /// <summary>
        /// Synchronous delete of the rows matched by wheres. How a null or empty where list is
        /// handled is left to GetDeleteCommand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReportDay.GetDeleteCommand(conn, wheres);
                return mDReportDay.SynchroExec(conn, command, null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除ReportDay失败！", e);
            }
            return false;
        }
        /// <summary>
        /// Here the error is logged before the callback runs, the reverse of the other asynchronous
        /// methods. So the log entry is written even if the callback throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDReportDay.GetDeleteCommand(conn, wheres);
                mDReportDay.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除ReportDay失败！", e);
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
            }
        }

        #endregion

        /// <summary>
        /// Runs once, before the first access to any static member, and creates the DReportDay that
        /// every method uses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static BReportDayBase()
        {
            mDReportDay = new DReportDay();
        }
    }
}
