/*
 * Wraps the data-access object for backup records in static methods that read, insert, update and
 * delete rows in a SQLite database chosen by a DBKey. Every write follows the same path: it gets a
 * connection for the key, has the shared data-access object build one command per record or
 * condition, then runs the commands either synchronously (returning a bool) or through
 * AsynchroExec with an optional callback. List methods report an empty or null input as an
 * immediate success. Exceptions never leave these methods; they are logged, and either turned into
 * a null or false result or reported to the callback with an Error state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Holds no instance state; all members are static and use the single shared data-access object
    /// declared below.
    /// </summary>
    public class BKTabBackupBase
    {
        /// <summary>
        /// One data-access instance is shared by every call in this class and by subclasses, since
        /// it is protected. It builds the select, insert, update and delete commands and executes
        /// them.
        /// </summary>
        protected static DKTabBackup mDKTabBackup = new DKTabBackup();

        #region 公共区
        /// <summary>
        /// 描述   根据条件获取记录的数据项
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="key">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="wheres">wheres</param>
        /// <param name="sorts">sorts</param>
        /// <param name="group">group</param>
        /// <param name="limit">limit</param>
        /// <param name="columns">columns</param>
        /// <returns>返回数据记录的集合</returns>
        public static List<MKTabBackup> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKTabBackup[] columns)
        {
            try
            {
                // A connection is requested on each call rather than cached here, so different
                // calls can target different database files through their keys.
                var conn = ManagerConnection.GetSQLiteConnection(key);
                var list = mDKTabBackup.GetList(conn, wheres, sorts, group, limit, columns);
                return list;
            }
            catch (Exception ex)
            {
                // A failed query is logged and reported as null instead of being rethrown, so
                // callers must treat null as an error and not as an empty result.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
                return null;
            }
        }
        /// <summary>
        /// 描述   根据条件获取记录的第一个数据项
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="key">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="wheres">wheres</param>
        /// <param name="sorts">sorts</param>
        /// <param name="group">group</param>
        /// <param name="limit">limit</param>
        /// <param name="searchvalue">searchvalue</param>
        /// <returns>返回数据记录的一个对象</returns>
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(key);
                // Returns whatever single value the data-access layer extracts for searchvalue
                // under the given filters. Any exception is logged and yields null, the same value
                // a caller might see for an absent result.
                return mDKTabBackup.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
                return null;
            }
        }
        /// <summary>
        /// 描述   插入记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackup">mKTabBackup</param>
        /// <returns></returns>
        public static bool Insert(DBKey dbKey, MKTabBackup mKTabBackup)
        {
            try
            {
                // Throwing here sends control to the catch below, so a null record is logged and
                // returns false rather than reaching the command builder.
                if (mKTabBackup == null)
                    throw new Exception("mKTabBackup is null");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetInsertCommand(conn, mKTabBackup);
                // No callback or cancel object is given, so this insert runs to completion and its
                // outcome is known only from the returned bool.
                return mDKTabBackup.SynchroExec(conn, command, null, null);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
                return false;
            }
        }
        /// <summary>
        /// 描述   插入记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackups">mKTabBackup</param>
        /// <returns></returns>
        public static bool Insert(DBKey dbKey, List<MKTabBackup> mKTabBackups,DBNonQueryCallBack callback = null,MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list counts as a successful insert of zero rows. The callback
                // still fires once with OK, so callers waiting on it are not left hanging.
                if (mKTabBackups == null || mKTabBackups.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent { State = EQueryState.OK, AllCount = 0 });
                    return true;
                }
                var comands = new List<ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // All commands are built before any is executed. Cancellation is checked before
                // each record is turned into a command. For three records with cancel set while
                // the second is reached, the callback gets Cancle with AllCount 3, the method
                // returns false, and none of the built commands run here.
                foreach (var mKTabBackup in mKTabBackups)
                {
                     //如果取消
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKTabBackups.Count });
                        return false;
                    }
                    var command = mDKTabBackup.GetInsertCommand(conn, mKTabBackup);
                    comands.Add(command);
                }
               // The whole batch goes to SynchroExec in one call along with the callback and
               // cancel object, which the data-access layer then handles during execution.
               return mDKTabBackup.SynchroExec(conn, comands, callback, cancle);
            }
            catch (Exception ex)
            {
                // If command building or execution throws, the callback gets an Error event with
                // AllCount 0 and false is returned. Which records, if any, were already written is
                // not known here.
                if (callback != null)
                    callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
              return  false;
            }
        }
        /// <summary>
        /// 描述   插入记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackup">mKTabBackup</param>
        /// <returns></returns>
        public static void AsynInsert(DBKey dbKey, MKTabBackup mKTabBackup,DBNonQueryCallBack callback = null)
        {
            try
            {
                // A null record is turned into an exception so that it reaches the same error path
                // as other failures: it is logged and the callback receives Error.
                if (mKTabBackup == null)
                    throw new Exception("mKTabBackup is null");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetInsertCommand(conn, mKTabBackup);
                // Only exceptions thrown while this call is being made are caught below. The
                // result of the asynchronous run reaches the caller through the callback passed to
                // AsynchroExec.
                mDKTabBackup.AsynchroExec(conn, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
            }
        }
        /// <summary>
        /// 描述   插入记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackups">mKTabBackup</param>
        /// <returns></returns>
        public static void AsynInsert(DBKey dbKey, List<MKTabBackup> mKTabBackups, DBNonQueryCallBack callback = null)
        {
            try
            {
                // An empty or null list returns at once after one OK callback with AllCount 0, and
                // no connection is opened.
                if (mKTabBackups == null || mKTabBackups.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent { State = EQueryState.OK, AllCount = 0 });
                    return ;
                }
                var comands = new List<ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // This async batch takes no cancel object, so every record in the list is turned
                // into a command before being handed off.
                foreach (var mKTabBackup in mKTabBackups)
                {
                    var command = mDKTabBackup.GetInsertCommand(conn, mKTabBackup);
                    comands.Add(command);
                }
                // All built commands are handed to AsynchroExec together with the callback.
                mDKTabBackup.AsynchroExec(conn, comands, callback);
            }
            catch (Exception ex)
            {
                // Unlike the synchronous batch, the error event here carries the size of the list
                // as AllCount. The list is known to be non-null at this point because the empty
                // check above returns first.
                if (callback != null)
                    callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKTabBackups.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
            }
        }
        #endregion

        #region 表记录更新操作
        /// <summary>
        /// 描述   更新记录通过条件
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackup">mKTabBackup</param>
        /// <param name="wheres">需要判断的属性</param>
        /// <returns></returns>
        public static bool Update(DBKey dbKey, MKTabBackup mKTabBackup, List<SqlWhere> wheres)
        {
            try
            {
                // A null record throws into the catch below and gives false, matching the single
                // insert.
                if (mKTabBackup == null)
                    throw new Exception("mKTabBackup is null");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The wheres list is passed through to the command builder, so which rows are
                // changed depends on these conditions together with the record's values.
                var command = mDKTabBackup.GetUpdateCommand(conn, mKTabBackup, wheres);
                return mDKTabBackup.SynchroExec(conn, command, null, null);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
                return false;
            }
        }


        /// <summary>
        /// 描述   更新记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackups">mKTabBackups</param>
        /// <returns></returns>
        public static bool Update(DBKey dbKey, List<MKTabBackup> mKTabBackups, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // An empty or null batch is treated as success: one OK callback with AllCount 0,
                // and a true result.
                if (mKTabBackups == null || mKTabBackups.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent { State = EQueryState.OK, AllCount = 0 });
                    return true;
                }
                var commands = new List<ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Cancellation is tested before each command is built. The first time it is seen,
                // the method reports Cancle with the full list count, returns false, and executes
                // nothing.
                foreach (var mKTabBackup in mKTabBackups)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKTabBackups.Count });
                        return false;
                    }
                    // No conditions are supplied here, so each update command is built only from
                    // the record itself.
                    var command = mDKTabBackup.GetUpdateCommand(conn, mKTabBackup, null);
                    commands.Add(command);
                }
                // The callback and cancel object are passed on, so execution reports progress and
                // completion and can still be cancelled.
                return mDKTabBackup.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
                return false;
            }
        }
        /// <summary>
        /// 描述   更新记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackup">mKTabBackup</param>
        /// <returns></returns>
        public static void AsynUpdate(DBKey dbKey, MKTabBackup mKTabBackup, DBNonQueryCallBack callback = null)
        {
            try
            {
                // A null record reaches the catch, which logs it and sends an Error event with
                // AllCount 0.
                if (mKTabBackup == null)
                    throw new Exception("mKTabBackup is null");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Passing null conditions makes this the record-only variant. The overload below
                // accepts explicit wheres.
                var command = mDKTabBackup.GetUpdateCommand(conn, mKTabBackup, null);
                mDKTabBackup.AsynchroExec(conn, command,callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
            }
        }

        /// <summary>
        /// 描述   更新记录通过条件
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackup">mKTabBackup</param>
        /// <param name="wheres">需要判断的属性</param>
        /// <returns></returns>
        public static void AsynUpdate(DBKey dbKey, MKTabBackup mKTabBackup,List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                // The same null guard as the other single-record writes, so a missing record
                // becomes an Error callback and nothing is sent to the database.
                if (mKTabBackup == null)
                    throw new Exception("mKTabBackup is null");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Builds one update command from the record and the supplied conditions, then
                // hands it off for asynchronous execution.
                var command = mDKTabBackup.GetUpdateCommand(conn, mKTabBackup, wheres);
                mDKTabBackup.AsynchroExec(conn, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
            }
        }
       /// <summary>
        /// 描述   更新记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="mKTabBackups">mKTabBackups</param>
        /// <returns></returns>
        public static void AsynUpdate(DBKey dbKey, List<MKTabBackup> mKTabBackups, DBNonQueryCallBack callback = null)
        {
            try
            {
                // An empty or null list ends with a single OK callback and returns, so no commands
                // are built.
                if (mKTabBackups == null || mKTabBackups.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent { State = EQueryState.OK, AllCount = 0 });
                    return;
                }
                var commands = new List<ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabBackup in mKTabBackups)
                {
                    // Each record gets its own update command without conditions. The commands run
                    // in list order only if AsynchroExec preserves that order.
                    var command = mDKTabBackup.GetUpdateCommand(conn, mKTabBackup, null);
                    commands.Add(command);
                }
                mDKTabBackup.AsynchroExec(conn, commands, callback);
            }
            catch (Exception ex)
            {
                // The error event reports the list count here. The list cannot be null, because
                // the empty check returned first.
                if (callback != null)
                    callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKTabBackups.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
            }
        }
        #endregion

        #region 表记录删除操作
        /// <summary>
        /// 描述   根据条件删除记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="wheres">wheres</param>
        /// <returns></returns>
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                // Deletion is driven entirely by the wheres list, and what it removes is whatever
                // the command built from those conditions matches.
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetDeleteCommand(conn, wheres);
                // Runs without a callback or cancel object. Any exception is logged and returns
                // false.
                return mDKTabBackup.SynchroExec(conn, command, null, null);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
                return false;
            }
        }
        /// <summary>
        /// 描述   根据条件删除记录
        /// 时间   2023/5/22 16:43:24
        /// 堆栈   无 
        /// </summary>
        /// <param name="dbKey">为空时使用GetDefaultDBName获取当前数据库名称，大部分特殊情况传入DBKey.EDataBaseFile.BidData</param>
        /// <param name="wheres">wheres</param>
        /// <returns></returns>
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Builds the delete command from the conditions and hands it to AsynchroExec.
                // Completion is reported only through the callback.
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var command = mDKTabBackup.GetDeleteCommand(conn, wheres);
                mDKTabBackup.AsynchroExec(conn, command, callback);
            }
            catch (Exception ex)
            {
                // In this method the failure is logged before the Error callback fires, so a
                // callback that throws does not stop the log entry.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(typeof(BKTabBackupBase), ex);
                if (callback != null)
                    callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
            }
        }
        #endregion
    }
}
