/*
 * Provides static create, read, update and delete operations on keyword day report downloaded-date
 * records in a SQLite database, on top of a single shared data-access object. Every method
 * resolves a DbConnection from its DBKey through ManagerConnection and passes it to that object.
 * The write methods ask the object to build one or more ICommand values and then either run them
 * with SynchroExec, returning a bool, or hand them to AsynchroExec, where the outcome arrives only
 * through the optional DBNonQueryCallBack. GetList and GetScalar query through the same object and
 * return its result directly. Exceptions never leave these methods: they are logged through the
 * BLL log and turned into null, false or an Error event on the callback.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidShenma.Dal.BidData;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Holds no state besides the shared data-access field, so every public member is static and
    /// calls can be made without an instance.
    /// </summary>
    public class BKeywordDayReportDownloadedDateBase
    {
        /// <summary>
        /// Created once, when the type initializes, and shared by every call. Because it is
        /// protected, derived classes reuse this same instance rather than making their own.
        /// </summary>
        protected static DKeywordDayReportDownloadedDate mDKeywordDayReportDownloadedDate = new DKeywordDayReportDownloadedDate();
        #region GetList 查找列表

        /// <summary>
        /// Forwards filters, sort, grouping, limit and column selection unchanged to the data
        /// object's GetList. When no columns are passed, the params array arrives empty, not null,
        /// and the data layer decides what that selects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKeywordDayReportDownloadedDate> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null,
         SqlGroup group = null, SqlLimit limit = null, params EKeywordDayReportDownloadedDate[] columns)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);

                return mDKeywordDayReportDownloadedDate.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("GetModelList查找列表方法:", ex);

                // A null result marks failure, and the exception is visible only in the log.
                // Callers should test for null before iterating.
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Works like GetList, but hands searchvalue to ExecuteScalar and returns its single result
        /// as an object. The caller must cast that result to the expected type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);

                return mDKeywordDayReportDownloadedDate.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("GetScalar查找某个标量方法:", ex);
                // On failure the caller gets null and the cause goes only to the log.
                return null;
            }
        }
        #region Insert 插入
        /// <summary>
        /// 同步插入
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate)
        {
            try
            {
                // The entity is thrown into this method's own catch block. As a result, a null
                // entity is logged and reported as false instead of failing deeper in command
                // building.
                if (mKeywordDayReportDownloadedDate == null) throw new Exception("插入的实体为空");

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                ICommand command = mDKeywordDayReportDownloadedDate.GetInsertCommand(connection, mKeywordDayReportDownloadedDate);

                // Uses the single-command overload without a callback or cancel token, so the bool
                // result is the only outcome the caller sees.
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, command);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Insert插入方法:", ex);

                return false;
            }
        }
        /// <summary>
        /// 批量插入
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Treats null or empty input as a successful no-op. The callback receives Complete
                // with AllCount 0, the method returns true, and no connection is requested.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate in mKeywordDayReportDownloadedDates)
                {
                    // Cancellation is checked before each command is built, and nothing is
                    // executed until all of them are built. For example, if a list of 5 is
                    // cancelled after 2 commands are built, the callback gets Cancle with AllCount
                    // 5 (the whole list size, not the built count), false is returned, and no row
                    // is written.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayReportDownloadedDates.Count });
                        return false;
                    }
                    ICommand command = mDKeywordDayReportDownloadedDate.GetInsertCommand(connection, mKeywordDayReportDownloadedDate);

                    commands.Add(command);
                }
                // All commands go to the data layer in one call, together with the callback and
                // cancel token. Any progress reporting and cancellation during execution happen
                // inside SynchroExec.
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, commands, callback, cancle);

            }
            catch (Exception ex)
            {
                // The synchronous batch error path reports AllCount 0. The asynchronous batch
                // error paths report the list's Count instead.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Insert插入方法:", ex);

                return false;
            }
        }
        /// <summary>
        /// 异步插入
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate, DBNonQueryCallBack callback = null)
        {
            try
            {
                // With no bool return value, a null entity here shows up only as an Error event on
                // the callback and a log entry.
                if (mKeywordDayReportDownloadedDate == null) throw new Exception("插入的实体为空");

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                ICommand command = mDKeywordDayReportDownloadedDate.GetInsertCommand(connection, mKeywordDayReportDownloadedDate);

                // Returns as soon as the command is handed over. A caller that passes no callback
                // has no way to learn whether the insert succeeded.
                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Insert插入方法:", ex);

            }
        }

        /// <summary>
        /// 异步批量插入
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    // The callback runs right away on the caller's thread, before this method
                    // returns.
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Unlike the synchronous batch Insert, this loop has no cancel token to check, so
                // every command is built before anything is handed to AsynchroExec.
                foreach (MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate in mKeywordDayReportDownloadedDates)
                {
                    ICommand command = mDKeywordDayReportDownloadedDate.GetInsertCommand(connection, mKeywordDayReportDownloadedDate);

                    commands.Add(command);

                }
                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, commands, callback);

            }
            catch (Exception ex)
            {
                // Reports the number of records requested, not 0 as the synchronous batch path
                // does.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKeywordDayReportDownloadedDates.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Insert插入方法:", ex);

            }
        }


        /// <summary>
        /// 同步插入，批量插入sql拼接
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertBySplicing(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates,
            EInsertPattern pattern = EInsertPattern.More, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
                    return true;
                }
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // Builds one combined command from the whole list, shaped by pattern, which
                // defaults to EInsertPattern.More. This replaces the one-command-per-record
                // approach of Insert.
                ICommand command = mDKeywordDayReportDownloadedDate.GetInsertBySplicingCommand(connection, mKeywordDayReportDownloadedDates, pattern);
                // Cancellation is checked only once, after the combined command is built and
                // before it runs. A cancel raised earlier still costs the full build of that
                // command.
                if (cancle != null && cancle.IsCancle)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayReportDownloadedDates.Count });
                    return false;
                }
                // The single-command overload that takes a callback and a cancel token, so
                // progress and cancellation during execution are handled by SynchroExec.
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, command, callback, cancle);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Insert插入方法:", ex);

                return false;
            }
        }

        /// <summary>
        /// 异步插入，批量插入sql拼接
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsertBySplicing(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates,
            EInsertPattern pattern = EInsertPattern.More, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
                    return;
                }
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // Builds the same spliced command as InsertBySplicing. There is no cancel token,
                // so once the command is built it is always handed to AsynchroExec.
                ICommand command = mDKeywordDayReportDownloadedDate.GetInsertBySplicingCommand(connection, mKeywordDayReportDownloadedDates, pattern);

                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKeywordDayReportDownloadedDates.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Insert插入方法:", ex);

            }
        }

        #endregion
        #region Update 修改
        /// <summary>
        /// 同步修改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate, List<SqlWhere> wheres)
        {
            try
            {
                // The caller's wheres choose which rows change, and the entity supplies the new
                // values. The null guard reuses the throw-into-catch pattern, so a null entity
                // yields false.
                if (mKeywordDayReportDownloadedDate == null) throw new Exception("修改的实体为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);


                ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate, wheres);

                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, command);

            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Update修改方法:", ex);

                return false;
            }
        }
        /// <summary>
        /// 批量修改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Empty or null input counts as success: Complete with AllCount 0, and the method
                // returns true.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate in mKeywordDayReportDownloadedDates)
                {
                    // As in batch Insert, a cancel raised partway through building reports Cancle
                    // with the full list count and executes nothing.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayReportDownloadedDates.Count });
                        return false;
                    }

                    // No wheres are passed here, so how each entity's command picks its row is
                    // decided entirely by the data layer's entity-only GetUpdateCommand overload.
                    ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate);

                    commands.Add(command);

                }
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, commands, callback, cancle);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Update修改方法:", ex);

                return false;
            }
        }

        /// <summary>
        /// 异步修改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayReportDownloadedDate == null) throw new Exception("修改的实体为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // Uses the entity-only update overload. The next AsynUpdate overload differs only
                // in passing caller-supplied wheres to GetUpdateCommand.
                ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate);

                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Update修改方法:", ex);

            }
        }

        /// <summary>
        /// 异步条件修改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayReportDownloadedDate == null) throw new Exception("修改的实体为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // The caller's wheres pick the rows, as in the synchronous Update. The outcome is
                // reported only through the callback.
                ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate, wheres);

                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);

            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Update修改方法:", ex);

            }
        }

        /// <summary>
        /// 异步修改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Empty input completes immediately through the callback with AllCount 0. No
                // connection is requested.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate in mKeywordDayReportDownloadedDates)
                {

                    // Each entity gets its own command with no cancellation check, and all of them
                    // go to AsynchroExec together.
                    ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate);

                    commands.Add(command);

                }
                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, commands, callback);

            }
            catch (Exception ex)
            {
                // Reports the number of requested records with the Error state, matching the
                // asynchronous batch insert.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKeywordDayReportDownloadedDates.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Update修改方法:", ex);

            }
        }
        #endregion
        #region Delete 删除
        /// <summary>
        /// 同步删除
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                // The wheres list is forwarded unchecked, so which rows are removed is decided
                // entirely by GetDeleteCommand.
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                ICommand command = mDKeywordDayReportDownloadedDate.GetDeleteCommand(connection, wheres);

                // False covers both a failed execution and any exception raised while connecting
                // or building the command.
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, command);

            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Delete删除方法:", ex);

                return false;
            }
        }

        /// <summary>
        /// 异步删除
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                ICommand command = mDKeywordDayReportDownloadedDate.GetDeleteCommand(connection, wheres);

                // Fire-and-forget unless a callback is supplied. Completion and errors during
                // execution come only through AsynchroExec's use of that callback.
                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);

            }
            catch (Exception ex)
            {
                // Here the error is logged before the callback runs, which is the reverse of the
                // other methods. The Error event always carries AllCount 0.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("Delete删除方法:", ex);
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });

            }
        }
        #endregion
    }
}
