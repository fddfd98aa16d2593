/*
 * Static business-layer wrapper that reads and writes MTabs records through one shared DTabs
 * data-access object, against a SQLite connection looked up from a DBKey. Each method gets the
 * connection from ManagerConnection, asks mDTabs to build or run the command, and turns exceptions
 * from that work into a logged error. The result then comes back as null, false or a kFaild
 * callback. Batch methods build one command per record into a list, then hand the whole list to
 * SynchroExec or AsynchroExec. Null or empty lists end early with a kSuccess callback of count
 * zero and never request a connection.
 */
namespace Pro.BidQH360.Bll.BidData
{
    using Pro.Bidding.SQLite;
    using Pro.BidQH360.Dal.BidData;
    using Pro.BidQH360.Model.BidData;
    using Pro.BidQH360.Model.BidData.ColumnName;
    using Pro.BidSqlite;
    using Pro.BidSqlite.DBLog;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Tabs基础数据操作
    /// </summary>
    public class BTabsBase
    {
        /// <summary>
        /// Single data-access instance used by every static method, so all reads and writes share
        /// the same DTabs object.
        /// </summary>
        protected static DTabs mDTabs;

        /// <summary>
        /// Runs once, before any member of the class is first used, so mDTabs is always set by the
        /// time a query or write method runs.
        /// </summary>
        static BTabsBase()
        {
            mDTabs = new DTabs();
        }

        /// <summary>
        /// Forwards the optional where, sort, group, limit and column choices unchanged to
        /// mDTabs.GetList. A caught exception is logged and null is returned, so callers should
        /// check for null before using the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MTabs> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ETabs[] columns)
        {
            try
            {
                // The connection is looked up from the key on every call rather than kept in a
                // field.
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                return mDTabs.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(nameof(GetList), ex);
                return null;
            }
        }

        /// <summary>
        /// Like GetList but returns the single value from mDTabs.ExecuteScalar, with searchvalue
        /// forwarded as given. A caught exception also yields null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                return mDTabs.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(nameof(GetScalar), ex);
                return null;
            }
        }

        /// <summary>
        /// Builds one insert command and runs it synchronously with no callback or cancel token.
        /// The result is SynchroExec's bool, or false after a logged exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MTabs mTabs)
        {
            try
            {
                // A null record is turned into an exception so it follows the same
                // log-and-return-false path as a database error instead of reaching
                // GetInsertCommand.
                if (mTabs == null)
                    throw new Exception($"参数{nameof(mTabs)}为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDTabs.GetInsertCommand(connection, mTabs);
                return mDTabs.SynchroExec(connection, command, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(nameof(Insert), ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MTabs> mTabss, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Null or empty input counts as success: the callback gets kSuccess with AllCount
                // 0, true is returned, and no connection is requested.
                if (mTabss == null || mTabss.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.kSuccess, AllCount = 0 });
                    return true;
                }
                    
                List<ICommand> iCommands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // All commands are built before anything runs, so an exception from
                // GetInsertCommand on any record ends in the catch block before SynchroExec is
                // called.
                foreach (MTabs mClient in mTabss)
                {
                    // Cancellation is checked before each command is built. Example: with three
                    // records and IsCancle set after the first, one command is built, the callback
                    // gets kCancle with AllCount 3, false is returned, and SynchroExec is never
                    // reached.
                    if(cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent() { State = EQueryState.kCancle, AllCount = mTabss.Count });
                        return false;
                    }
                    ICommand command = mDTabs.GetInsertCommand(connection, mClient);
                    iCommands.Add(command);
                }
                // The callback and cancel token go on to SynchroExec with the whole list, and its
                // bool becomes the method's result.
                return mDTabs.SynchroExec(connection, iCommands, callback, cancle);
            }
            catch (Exception ex)
            {
                // Failures report kFaild with AllCount 0, while the cancel path above reports the
                // full list size.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = 0});
                DBSqliteLog.BLL.Print.Error(nameof(Insert), ex);
                return false;
            }
        }

        /// <summary>
        /// Queues one insert through AsynchroExec and returns at once. The caller learns the
        /// outcome only through callback, which gets kFaild with AllCount 0 on a caught exception,
        /// including a null mTabs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MTabs mTabs, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mTabs == null)
                    throw new Exception($"参数{nameof(mTabs)}为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDTabs.GetInsertCommand(connection, mTabs);
                mDTabs.AsynchroExec(connection, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = 0});
                DBSqliteLog.BLL.Print.Error(nameof(AsynInsert), ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MTabs> mTabss, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same empty-input shortcut as the synchronous batch, reported only through the
                // callback because there is no return value.
                if (mTabss == null || mTabss.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.kSuccess, AllCount = 0 });
                    return;
                }
                List<ICommand> iCommands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // No cancel token is taken here, so every record gets a command before the list is
                // queued in one AsynchroExec call.
                foreach (MTabs mClient in mTabss)
                {
                    ICommand command = mDTabs.GetInsertCommand(connection, mClient);
                    iCommands.Add(command);
                }
                mDTabs.AsynchroExec(connection, iCommands, callback);
            }
            catch (Exception ex)
            {
                // Unlike the synchronous batches, a failure here reports AllCount as the size of
                // the input list rather than 0.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = mTabss.Count });
                DBSqliteLog.BLL.Print.Error(nameof(AsynInsert), ex);
            }
        }

        /// <summary>
        /// Builds an update for mTabs with the caller's wheres forwarded as given and runs it
        /// synchronously. The result is false after a logged exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MTabs mTabs, List<SqlWhere> wheres)
        {
            try
            {
                if (mTabs == null)
                    throw new Exception($"参数{nameof(mTabs)}为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDTabs.GetUpdateCommand(connection, mTabs, wheres);
                return mDTabs.SynchroExec(connection, command, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(nameof(Update), ex);
                return false;
            }
        }

        /// <summary>
        /// Each record's update command is built with null wheres, unlike the single-record
        /// overload above. Empty input and cancellation behave as in the batch Insert: kSuccess
        /// with 0, or kCancle with the list size and a false result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MTabs> mTabss, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mTabss == null || mTabss.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.kSuccess, AllCount = 0 });
                    return true;
                }
                List<ICommand> iCommands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MTabs mClient in mTabss)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent() { State = EQueryState.kCancle, AllCount = mTabss.Count});
                        return false;
                    }
                    ICommand command = mDTabs.GetUpdateCommand(connection, mClient, null);
                    iCommands.Add(command);
                }
                return mDTabs.SynchroExec(connection, iCommands, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = 0});
                DBSqliteLog.BLL.Print.Error(nameof(Update), ex);
                return false;
            }
        }

        /// <summary>
        /// Asynchronous single update built with null wheres, the same command shape the batch
        /// updates use. The next overload forwards caller-supplied wheres instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MTabs mTabs, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mTabs == null)
                    throw new Exception($"参数{nameof(mTabs)}为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDTabs.GetUpdateCommand(connection, mTabs, null);
                mDTabs.AsynchroExec(connection, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = 0});
                DBSqliteLog.BLL.Print.Error(nameof(AsynUpdate), ex);
            }
        }

        /// <summary>
        /// Same as the previous overload except that wheres is passed through to GetUpdateCommand,
        /// and a null mTabs or any caught exception gives a kFaild callback with AllCount 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MTabs mTabs, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mTabs == null)
                    throw new Exception($"参数{nameof(mTabs)}为空");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDTabs.GetUpdateCommand(connection, mTabs, wheres);
                mDTabs.AsynchroExec(connection, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = 0});
                DBSqliteLog.BLL.Print.Error(nameof(AsynUpdate), ex);
            }
        }

        /// <summary>
        /// Builds one null-where update per record with no cancel check and queues them all in a
        /// single AsynchroExec call. Empty input gets a kSuccess callback with 0, and a caught
        /// exception gets kFaild with the list size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MTabs> mTabss, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mTabss == null || mTabss.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.kSuccess, AllCount = 0 });
                    return;
                }
                List<ICommand> iCommands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MTabs mClient in mTabss)
                {
                    ICommand command = mDTabs.GetUpdateCommand(connection, mClient, null);
                    iCommands.Add(command);
                }
                mDTabs.AsynchroExec(connection, iCommands, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = mTabss.Count});
                DBSqliteLog.BLL.Print.Error(nameof(AsynUpdate), ex);
            }
        }

        /// <summary>
        /// Passes the caller's wheres to GetDeleteCommand without inspecting them and runs the
        /// command synchronously. The result is SynchroExec's bool, or false after a logged
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDTabs.GetDeleteCommand(connection, wheres);
                return mDTabs.SynchroExec(connection, command, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(nameof(Delete), ex);
                return false;
            }
        }

        /// <summary>
        /// Queues the delete through AsynchroExec and reports only through callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDTabs.GetDeleteCommand(connection, wheres);
                mDTabs.AsynchroExec(connection, command, callback);
            }
            catch (Exception ex)
            {
                // Here the error is logged before the kFaild callback (AllCount 0) is invoked, the
                // reverse of the order in the other asynchronous methods.
                DBSqliteLog.BLL.Print.Error(nameof(AsynDelete), ex);
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = 0});
            }
        }
    }
}
