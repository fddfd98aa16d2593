/*
 * Static business-layer wrappers for one table of rule backup detail records, all routed through a
 * single shared DKTabRuleBackupDetail data-access object. Each method resolves a SQLite connection
 * from a DBKey through ManagerConnection, asks the data-access object to build a select, insert,
 * update or delete command, and then either runs it synchronously with SynchroExec or hands it to
 * AsynchroExec with a callback. Batch methods build every command first and submit the whole list
 * in one call, and the synchronous batch methods poll a cancel token while building. Exceptions
 * never escape: they are logged through DBSqliteLog and turned into null, false or an Error
 * callback.
 */
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Every member is static, so the class is used without an instance and derived classes share
    /// the same data-access object.
    /// </summary>
    public class BKTabRuleBackupDetailBase
    {
        /// <summary>
        /// Shared by every method and every thread that calls them, and created once when the class
        /// is first touched.
        /// </summary>
        protected static DKTabRuleBackupDetail mDKTabRuleBackupDetail = new DKTabRuleBackupDetail();
        /// <summary>
        /// Returns null when resolving the connection or querying throws, so a caller must treat
        /// null as failure before iterating. Any columns passed are forwarded unchanged to the
        /// data-access layer to narrow the selected fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKTabRuleBackupDetail> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKTabRuleBackupDetail[] columns)
        {
            try
            {
                // The connection is looked up from the key on every call rather than cached, so a
                // different key can target a different database per call.
                var connection = ManagerConnection.GetSQLiteConnection(key);
                return mDKTabRuleBackupDetail.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("GetList:请求数据出错", e);
                return null;
            }
        }

        /// <summary>
        /// Forwards all filter, sort, group and limit parts plus searchvalue unchanged and returns
        /// whatever ExecuteScalar returns. On an exception it returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(key);
                return mDKTabRuleBackupDetail.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("GetScalar:请求数据出错", e);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail)
        {
            try
            {
                // Thrown inside the try so a null item is logged and reported as false instead of
                // reaching the caller as an exception.
                if (mKTabRuleBackupDetail == null) throw new Exception("Insert:插入项为null");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var commandInfo = mDKTabRuleBackupDetail.GetInsertCommand(connection, mKTabRuleBackupDetail);
                // The two nulls mean a single insert runs with no progress callback and no cancel
                // token.
                return mDKTabRuleBackupDetail.SynchroExec(connection, commandInfo,null,null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error($"Insert:插入出错", e);
                return false;
            }
        }

        /// <summary>
        /// Batch insert. A null or empty list is not an error: the callback gets Success with
        /// AllCount 0 and the method returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MKTabRuleBackupDetail> mKTabRuleBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle=null)
        {
            try
            {
                if (mKTabRuleBackupDetails == null || mKTabRuleBackupDetails.Count <= 0) {
                   callback?.Invoke(new DBNonQueryEvent(){State= EQueryState.Success,AllCount=0 });
                   return true;
                }
                List<ICommand> commands = new List <ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabRuleBackupDetail in mKTabRuleBackupDetails)
                {
                    // The token is checked before each command is built, so cancelling during this
                    // loop stops before anything is submitted. For example, with 5 items and the
                    // token set after 2 commands are built, the callback gets Cancel with AllCount
                    // 5, false is returned, and SynchroExec is never called. The same token is
                    // passed on, so it can also act during execution.
                    if (cancle!=null && cancle.IsCancle) {
                        callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mKTabRuleBackupDetails.Count });
                        return false; 
                    }
                    var commandInfo = mDKTabRuleBackupDetail.GetInsertCommand(connection, mKTabRuleBackupDetail);
                    commands.Add(commandInfo);
                }
                // All built commands go to SynchroExec in one call, together with the callback and
                // cancel token.
                return mDKTabRuleBackupDetail.SynchroExec(connection, commands,callback,cancle);
            }
            catch (Exception e)
            {
                // The caller's callback hears about the failure with AllCount 0 before the error
                // is logged. The method then returns false.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"Insert:批量插入出错", e);
                return false;
            }
        }
        /// <summary>
        /// Returns nothing, so the outcome reaches the caller only through the callback. A failure
        /// before the hand-off, including a null item, produces an Error callback here instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail, DBNonQueryCallBack callback =null)
        {
            try
            {
                if (mKTabRuleBackupDetail == null) throw new Exception("Insert:插入项为null");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var commandInfo = mDKTabRuleBackupDetail.GetInsertCommand(connection, mKTabRuleBackupDetail);
                mDKTabRuleBackupDetail.AsynchroExec(connection, commandInfo,callback);
            }
            catch (Exception e)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"Insert:插入出错", e);
            }
        }

        /// <summary>
        /// Asynchronous batch insert with no cancel token. Apart from the empty-list Success and
        /// the catch-block Error, callbacks come from AsynchroExec.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MKTabRuleBackupDetail> mKTabRuleBackupDetails, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabRuleBackupDetails == null || mKTabRuleBackupDetails.Count <= 0) {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Success, AllCount = 0 });
                    return;
                }
               
                // Every command is built before anything is queued, so an exception while building
                // any item means none of the list is submitted.
                List<ICommand> commands = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabRuleBackupDetail in mKTabRuleBackupDetails)
                {
                    var commandInfo = mDKTabRuleBackupDetail.GetInsertCommand(connection, mKTabRuleBackupDetail);
                    commands.Add(commandInfo);
                }
                mDKTabRuleBackupDetail.AsynchroExec(connection, commands, callback);
            }
            catch (Exception e)
            {
                // Unlike the synchronous batch, the error reports the full list count as AllCount.
                // The list is non-null here because the null or empty case returned earlier.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mKTabRuleBackupDetails.Count });

                DBSqliteLog.BLL.Print.Error($"Insert:批量插入出错", e);
            }
        }

        /// <summary>
        /// Updates using the caller's condition list, which GetUpdateCommand receives as given.
        /// Returns false on any exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail, List<SqlWhere> wheres)
        {
            try
            {
                if (mKTabRuleBackupDetail == null) throw new Exception("Update:更新项为null");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var commandInfo = mDKTabRuleBackupDetail.GetUpdateCommand(connection, mKTabRuleBackupDetail, wheres);
                return mDKTabRuleBackupDetail.SynchroExec(connection, commandInfo,null,null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error($"Update:更新出错", e);
                return false;
            }
        }

        /// <summary>
        /// Synchronous batch update. It follows the same empty-list, cancel and error rules as the
        /// batch insert.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MKTabRuleBackupDetail> mKTabRuleBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mKTabRuleBackupDetails == null || mKTabRuleBackupDetails.Count <= 0) {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Success, AllCount = 0 });
                    return true;
                }
                
                List<ICommand> commands = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabRuleBackupDetail in mKTabRuleBackupDetails)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mKTabRuleBackupDetails.Count });
                        return false;   
                    }
                    // Each item's command is built with a null condition list, so which row an
                    // item updates is decided by GetUpdateCommand from the item itself.
                    var commandInfo = mDKTabRuleBackupDetail.GetUpdateCommand(connection, mKTabRuleBackupDetail, null);
                    commands.Add(commandInfo);
                }
                return mDKTabRuleBackupDetail.SynchroExec(connection, commands, callback, cancle);
            }
            catch (Exception e)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount =  0 });
                DBSqliteLog.BLL.Print.Error($"Update:批量更新出错", e);
                return false;
            }
        }

        /// <summary>
        /// Asynchronous single update with a null condition list, as in the batch form. A null item
        /// leads to an Error callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail, DBNonQueryCallBack callback =null)
        {
            try
            {
                if (mKTabRuleBackupDetail == null) throw new Exception("Insert:插入项为null");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var commandInfo = mDKTabRuleBackupDetail.GetUpdateCommand(connection, mKTabRuleBackupDetail, null);
                mDKTabRuleBackupDetail.AsynchroExec(connection, commandInfo,callback);
            }
            catch (Exception e)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"Insert:插入出错", e);
            }
        }
        /// <summary>
        /// Same as the previous overload, except the caller's conditions are passed to
        /// GetUpdateCommand to choose the rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabRuleBackupDetail == null) throw new Exception("Insert:插入项为null");
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var commandInfo = mDKTabRuleBackupDetail.GetUpdateCommand(connection, mKTabRuleBackupDetail,wheres);
                mDKTabRuleBackupDetail.AsynchroExec(connection, commandInfo, callback);
            }
            catch (Exception e)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error($"Insert:插入出错", e);
            }
        }
        /// <summary>
        /// Asynchronous batch update. Every command uses a null condition list and the whole list
        /// is queued in one AsynchroExec call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MKTabRuleBackupDetail> mKTabRuleBackupDetails, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabRuleBackupDetails == null || mKTabRuleBackupDetails.Count <= 0) {
                     callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Success, AllCount = 0 });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabRuleBackupDetail in mKTabRuleBackupDetails)
                {
                    var commandInfo = mDKTabRuleBackupDetail.GetUpdateCommand(connection, mKTabRuleBackupDetail, null);
                    commands.Add(commandInfo);
                }
                mDKTabRuleBackupDetail.AsynchroExec(connection, commands, callback);
            }
            catch (Exception e)
            {
                // As in the asynchronous batch insert, the error callback carries the full list
                // count.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mKTabRuleBackupDetails.Count });
                DBSqliteLog.BLL.Print.Error($"Insert:批量插入出错", e);
            }
        }

        /// <summary>
        /// The conditions go straight to GetDeleteCommand, so which rows are removed depends
        /// entirely on the list given. Returns false on any exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var commandInfo = mDKTabRuleBackupDetail.GetDeleteCommand(connection, wheres);
                return mDKTabRuleBackupDetail.SynchroExec(connection, commandInfo,null,null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error($"Delete:删除出错", e);
                return false;
            }
        }

        /// <summary>
        /// Asynchronous delete. The outcome is reported only through the callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var commandInfo = mDKTabRuleBackupDetail.GetDeleteCommand(connection, wheres);
                mDKTabRuleBackupDetail.AsynchroExec(connection, commandInfo, callback);
            }
            catch (Exception e)
            {
                // Here the error is logged before the callback runs, the reverse of the other
                // asynchronous methods.
                DBSqliteLog.BLL.Print.Error($"Delete:删除出错", e);
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            }
        }
    }
}
