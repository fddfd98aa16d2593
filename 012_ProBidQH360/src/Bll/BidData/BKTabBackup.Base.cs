/*
 * Gives static shortcuts for reading and writing KTabBackup rows in an SQLite database chosen by a
 * DBKey. Each method looks up the connection through ManagerConnection, asks the shared
 * DKTabBackup instance to build a query or command, and then either runs it at once with
 * SynchroExec or hands it to AsynchroExec along with the caller's callback. Exceptions never reach
 * the caller: they are logged under the tag "BKTabBackupBase" and turned into null, false or an
 * Error event. Batch overloads first build every command in memory and only then pass the whole
 * list to the data layer in one call.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Pro.BidSqlite.DBLog;
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName.EKTabBackup;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// KTabBackup的基础操作完成数据管理对象层快捷调用
    /// </summary>
	public class BKTabBackupBase
    {
        /// <summary>
        /// Single data-access instance shared by every static method here and, being protected, by
        /// derived classes; it builds the commands and runs them on whichever connection the
        /// caller's key resolves to.
        /// </summary>
        protected static DKTabBackup mDKTabBackup = new DKTabBackup();

        /// <summary>
        /// Returns the rows matching the optional filters, sort, grouping and limit, with the
        /// columns array passed straight through to the data layer. On any exception, including a
        /// failed connection lookup, the error is logged and null is returned, so callers must
        /// treat null as failure rather than as a result list.
        /// </summary>
        public static List<MKTabBackup> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ColumnName[] columns)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(key);
                return mDKTabBackup.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (Exception err)
            {
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
                return null;
            }
        }

        /// <summary>
        /// Runs a single-value query, passing searchvalue through to ExecuteScalar, and returns its
        /// object result. If anything throws, the error is logged and null is returned, so a null
        /// return is also what a failure looks like.
        /// </summary>
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, String searchvalue)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(key);
                return mDKTabBackup.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception err)
            {
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
                return null;
            }
        }

        public static bool Insert(DBKey dbKey, MKTabBackup mKTabBackup)
        {
            try
            {
                // A null model is turned into an exception so it takes the same path as other
                // failures: it is logged and reported as false rather than thrown to the caller.
                if (mKTabBackup == null) throw new Exception("数据为空");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetInsertCommand(connection, mKTabBackup);
                return mDKTabBackup.SynchroExec(connection, command);
            }
            catch (Exception err)
            {
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
                return false;
            }
        }

        /// <summary>
        /// Builds one insert command per model, then runs them all synchronously in one SynchroExec
        /// call. Null or empty input returns true after an OK event with AllCount 0, without
        /// opening a connection.
        /// </summary>
        public static bool Insert(DBKey dbKey, List<MKTabBackup> mKTabBackups, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mKTabBackups == null || mKTabBackups.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return true;
                }
                var list = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabBackup in mKTabBackups)
                {
                    // Cancellation is checked only while commands are being built, before any of
                    // them has run, so an Abort here leaves the table unchanged. The event's
                    // AllCount is the full input size, e.g. 5 for a 5-item list even if cancelled
                    // on the third.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Abort, AllCount = mKTabBackups.Count });
                        return false;
                    }
                    var command = mDKTabBackup.GetInsertCommand(connection, mKTabBackup);
                    list.Add(command);
                }
                return mDKTabBackup.SynchroExec(connection, list, callback, cancle);
            }
            catch (Exception err)
            {
                // Any exception, such as one from building a command, sends an Error event with
                // AllCount 0 before logging, and false is returned.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
                return false;
            }
        }

        /// <summary>
        /// Returns after handing the command to AsynchroExec. The callback gets an Error event here
        /// only if setup fails; otherwise it is passed on to AsynchroExec.
        /// </summary>
        public static void AsynInsert(DBKey dbKey, MKTabBackup mKTabBackup, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabBackup == null) throw new Exception("数据为空");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetInsertCommand(connection, mKTabBackup);
                mDKTabBackup.AsynchroExec(connection, command, callback);
            }
            catch (Exception err)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
            }
        }

        /// <summary>
        /// Unlike the synchronous batch Insert, this takes no cancel token and returns no result;
        /// null or empty input still reports OK with AllCount 0.
        /// </summary>
        public static void AsynInsert(DBKey dbKey, List<MKTabBackup> mKTabBackups, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabBackups == null || mKTabBackups.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return;
                }
                var list = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabBackup in mKTabBackups)
                {
                    var command = mDKTabBackup.GetInsertCommand(connection, mKTabBackup);
                    list.Add(command);
                }
                mDKTabBackup.AsynchroExec(connection, list, callback);
            }
            catch (Exception err)
            {
                // mKTabBackups is non-null here because the null case returns before anything that
                // can throw, so AllCount reports the full input size, whereas the synchronous
                // batch overloads report 0.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mKTabBackups.Count });
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
            }
        }

        /// <summary>
        /// The caller's wheres choose which rows the single model updates; a null model gives false
        /// after logging.
        /// </summary>
        public static bool Update(DBKey dbKey, MKTabBackup mKTabBackup, List<SqlWhere> wheres)
        {
            try
            {
                if (mKTabBackup == null) throw new Exception("数据为空");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetUpdateCommand(connection, mKTabBackup, wheres);
                return mDKTabBackup.SynchroExec(connection, command);
            }
            catch (Exception err)
            {
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
                return false;
            }
        }

        /// <summary>
        /// Follows the same flow as the batch Insert: empty input returns true with an OK event,
        /// cancellation is checked only while building, and all commands run in one SynchroExec
        /// call.
        /// </summary>
        public static bool Update(DBKey dbKey, List<MKTabBackup> mKTabBackups, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mKTabBackups == null || mKTabBackups.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return true;
                }
                var list = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabBackup in mKTabBackups)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Abort, AllCount = mKTabBackups.Count });
                        return false;
                    }
                    // Uses the overload without a where list, so GetUpdateCommand itself decides
                    // which row each model updates, not the caller.
                    var command = mDKTabBackup.GetUpdateCommand(connection, mKTabBackup);
                    list.Add(command);
                }
                // The callback and cancel token are passed on here, so after the build loop
                // the caller gets progress and the final event from this call.
                return mDKTabBackup.SynchroExec(connection, list, callback, cancle);
            }
            catch (Exception err)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
                return false;
            }
        }

        /// <summary>
        /// Updates one model asynchronously using the two-argument GetUpdateCommand, so, as in the
        /// batch updates, the caller supplies no where list.
        /// </summary>
        public static void AsynUpdate(DBKey dbKey, MKTabBackup mKTabBackup, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabBackup == null) throw new Exception("数据为空");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetUpdateCommand(connection, mKTabBackup);
                mDKTabBackup.AsynchroExec(connection, command, callback);
            }
            catch (Exception err)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
            }
        }

        /// <summary>
        /// Same as the previous overload but with caller-supplied wheres, matching the synchronous
        /// single Update.
        /// </summary>
        public static void AsynUpdate(DBKey dbKey, MKTabBackup mKTabBackup, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabBackup == null) throw new Exception("数据为空");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetUpdateCommand(connection, mKTabBackup, wheres);
                mDKTabBackup.AsynchroExec(connection, command, callback);
            }
            catch (Exception err)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
            }
        }

        /// <summary>
        /// Builds every command with the overload that takes no where list, then passes the list
        /// and callback to AsynchroExec; no cancel token is taken.
        /// </summary>
        public static void AsynUpdate(DBKey dbKey, List<MKTabBackup> mKTabBackups, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabBackups == null || mKTabBackups.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return;
                }
                var list = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabBackup in mKTabBackups)
                {
                    var command = mDKTabBackup.GetUpdateCommand(connection, mKTabBackup);
                    list.Add(command);
                }
                mDKTabBackup.AsynchroExec(connection, list, callback);
            }
            catch (Exception err)
            {
                // As in the batch AsynInsert, AllCount is the input size here, since the list is
                // non-null once past the guard.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mKTabBackups.Count });
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
            }
        }
        
        /// <summary>
        /// Deletes the rows selected by wheres synchronously; on any failure it logs and returns
        /// false.
        /// </summary>
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetDeleteCommand(connection, wheres);
                return mDKTabBackup.SynchroExec(connection, command);
            }
            catch (Exception err)
            {
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
                return false;
            }
        }
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetDeleteCommand(connection, wheres);
                mDKTabBackup.AsynchroExec(connection, command, callback);
            }
            catch (Exception err)
            {
                // Unlike the other methods, this one logs before invoking the callback, so the log
                // entry is written even if the callback itself throws.
                DBSqliteLog.BLL.Print.Error("BKTabBackupBase", err);
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            }
        }

    }
}
