/*
 * Static business-layer wrapper around one shared DKTabRuleBackupDetail data object for reading
 * and writing backup-detail records in the SQLite database chosen by a DBKey. Every public method
 * first resolves a DbConnection from the key through ManagerConnection. It then asks the shared
 * data object to run a query or to build an insert, update or delete ICommand. Synchronous methods
 * pass commands to SynchroExec and return its bool; asynchronous ones pass them to AsynchroExec,
 * so results come back only through the DBNonQueryCallBack. Each method catches its own
 * exceptions, logs them through DBSqliteLog and turns them into null, false or an Error event
 * rather than rethrowing them.
 */
using Pro.Bidding.SQLite;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 时段配置备份明细 基础类
    /// 你可以操作此文件，加入你自己的新方法
    /// 此类用于多个源，请勿随意修改。
    /// </summary>
    public class BKTabRuleBackupDetailBase
    {
        #region 列出当前表所有数据 -------------------------------------------
        /// <summary>
        /// 结果 LIST
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKTabRuleBackupDetail> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKTabRuleBackupDetail[] columns)
        {
            // Hands filtering, sorting, grouping, paging and column selection straight to the data
            // object. An empty columns array is passed through unchanged. A null return means an
            // exception was caught and logged, so callers must check for null before enumerating
            // the result.
            try
            {
                // The connection is looked up from the key on every call instead of being kept in
                // a field, so each call can target a different database.
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDKTabRuleBackupDetail.GetList(conn, wheres, sorts,group, limit, columns);
            }
            catch (Exception ex)
            {
                // The failure is logged and null is returned in place of a list.
                DBSqliteLog.BLL.Print.Error(CCFAS.ARP06EE5MF0RJVHUHLC(), ex);
                return null;
            }
        }
        #endregion ----------------------------------------------------------


        #region 使用事务方式保存数据方法 ===========================================================================================
        #region 插入数据
        /// <summary>
        /// This single static instance is used by every method here, and protected static lets
        /// derived classes use it too. Any state it keeps is therefore shared by all callers and
        /// all keys.
        /// </summary>
        protected static DKTabRuleBackupDetail mDKTabRuleBackupDetail = new DKTabRuleBackupDetail();

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="mKTabRuleBackupDetail">待添加的数据</param>
        /// <returns>
        /// 添加成功返回 true
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean Insert(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail)
        {
            // A null record throws into this method's own catch block. That failure is logged and
            // turns into a false return, so nothing is written.
            try
            {
                if (mKTabRuleBackupDetail == null) { throw new Exception(CCFAS.ARCDEB1YQID079SZ3D()); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The command is built against the same connection that executes it.
                ICommand mDBCommand = mDKTabRuleBackupDetail.GetInsertCommand(conn, mKTabRuleBackupDetail);

                // SynchroExec's bool is returned as is, so true and false carry exactly its
                // meaning of success.
                return mDKTabRuleBackupDetail.SynchroExec(conn, mDBCommand);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARUB75ZI2KYSNC9G8B9FLZVKNTKFC(), ex);
                return false;
            }
        }

        /// <summary>
        /// 插入多行数据方法
        /// </summary>
        /// <param name="mKTabRuleBackupDetails">插入数据集</param>
        /// <param name="callback">事件通知方式回调函数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean Insert(DBKey dbKey, List<MKTabRuleBackupDetail> mKTabRuleBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            // Commands for the whole list are built first and then executed in a single
            // SynchroExec call.
            try
            {
                // A null or empty list counts as success with nothing to do. For example, an empty
                // list raises one InputNull event with AllCount 0 and returns true without opening
                // a connection.
                if (mKTabRuleBackupDetails == null || mKTabRuleBackupDetails.Count <= 0)
                {
                    //返回订阅结果
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.InputNull, AllCount = 0 });
                    return true;
                }

                List<ICommand> mDBCommands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MKTabRuleBackupDetail mKTabRuleBackupDetail in mKTabRuleBackupDetails)
                {
                    // The cancel token is checked before each command is built. For example, if it
                    // is set after two of five records are prepared, the Cancle event reports
                    // AllCount 5, the full list size, and false is returned before anything runs.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKTabRuleBackupDetails.Count });
                        return false;
                    }
                    ICommand mDBCommand = mDKTabRuleBackupDetail.GetInsertCommand(conn, mKTabRuleBackupDetail);
                    mDBCommands.Add(mDBCommand);
                }

                // The callback and the cancel token are passed on, so progress and any
                // cancellation during execution are left to SynchroExec.
                return mDKTabRuleBackupDetail.SynchroExec(conn, mDBCommands, callback, cancle);
            }
            catch (Exception ex)
            {
                // A failure while building or executing raises an Error event with AllCount 0
                // before the log entry and the false return.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARDJFM93TFK57Z8E1K(), ex);
                return false;
            }
        }
        #endregion

        #region 异步插入数据
        /// <summary>
        /// 异步插入数据
        /// </summary>
        /// <param name="mKTabRuleBackupDetail">待添加的数据</param>
        /// <param name="callback">事件通知方式回调函数</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail, DBNonQueryCallBack callback = null)
        {
            // Returns nothing, so the callback is the only way to learn the outcome. Failures
            // raised before the hand-off are reported from this catch block on the caller's own
            // thread.
            try
            {
                if (mKTabRuleBackupDetail == null) { throw new Exception(CCFAS.ARCDEB1YQID079SZ3D()); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand mDBCommand = mDKTabRuleBackupDetail.GetInsertCommand(conn, mKTabRuleBackupDetail);

                // The command goes to AsynchroExec, and any result or error from it reaches the
                // caller only through the callback.
                mDKTabRuleBackupDetail.AsynchroExec(conn, mDBCommand, callback);
            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARUB75ZI2KYSNC9G8B9FLZVKNTKFC(), ex);
            }
        }

        /// <summary>
        /// 异步插入多行数据方法
        /// </summary>
        /// <param name="mKTabRuleBackupDetails">插入数据集</param>
        /// <param name="callback">事件通知方式回调函数</param>
        /// <returns></returns>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MKTabRuleBackupDetail> mKTabRuleBackupDetails, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Unlike the synchronous batch, this method has no cancel token and returns no
                // value. Empty input is reported only as an InputNull event.
                if (mKTabRuleBackupDetails == null || mKTabRuleBackupDetails.Count <= 0)
                {
                    //返回订阅结果
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.InputNull, AllCount = 0 });
                    return;
                }
                List<ICommand> mDBCommands = new List<ICommand>();

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // All commands are built before any are submitted. If building one throws, none of
                // them reach AsynchroExec.
                foreach (MKTabRuleBackupDetail mKTabRuleBackupDetail in mKTabRuleBackupDetails)
                {
                    ICommand mDBCommand = mDKTabRuleBackupDetail.GetInsertCommand(conn, mKTabRuleBackupDetail);
                    mDBCommands.Add(mDBCommand);
                }

                mDKTabRuleBackupDetail.AsynchroExec(conn, mDBCommands, callback);
            }
            catch (Exception ex)
            {
                // In this catch the list is known to be non-null and non-empty, since those cases
                // returned earlier. That is why AllCount can safely report its size, where the
                // synchronous batch reports 0.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKTabRuleBackupDetails.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARDJFM93TFK57Z8E1K(), ex);
            }
        }
        #endregion

        #region 更新数据
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="mKTabRuleBackupDetail">待修改的数据</param>
        /// <param name="wheres">条件SQL列</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean Update(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail, List<SqlWhere> wheres)
        {
            try
            {
                // A null record throws into the catch, which logs it and returns false.
                if (mKTabRuleBackupDetail == null) { throw new Exception(CCFAS.ARCDEB1YQID079SZ3D()); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's wheres decide which rows the record's values update.
                ICommand mDBCommand = mDKTabRuleBackupDetail.GetUpdateCommand(conn, mKTabRuleBackupDetail, wheres);

                return mDKTabRuleBackupDetail.SynchroExec(conn, mDBCommand);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.AR1FITIKE7EC8JUYFRAI0K1Z1OWJDY(), ex);
                return false;
            }
        }

        /// <summary>
        /// 修改多行数据
        /// </summary>
        /// <param name="mKTabRuleBackupDetails">待修改的数据集</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean Update(DBKey dbKey, List<MKTabRuleBackupDetail> mKTabRuleBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            // Same flow as the batch insert, but each record becomes an update command.
            try
            {
                // A null or empty list raises InputNull with AllCount 0 and returns true.
                if (mKTabRuleBackupDetails == null || mKTabRuleBackupDetails.Count <= 0)
                {
                    //返回订阅结果
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.InputNull, AllCount = 0 });
                    return true;
                }

                List<ICommand> mDBCommands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MKTabRuleBackupDetail item in mKTabRuleBackupDetails)
                {
                    // Cancellation is only checked while commands are being built. A cancel
                    // reports the full list size and returns false before anything runs.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKTabRuleBackupDetails.Count });

                        return false;
                    }
                    // No wheres are given here, so GetUpdateCommand alone decides how each record
                    // is matched to its row.
                    ICommand mDBCommand = mDKTabRuleBackupDetail.GetUpdateCommand(conn, item,null);
                    mDBCommands.Add(mDBCommand);
                }

                // The callback and the cancel token are passed on to SynchroExec, as in the batch
                // insert.
                return mDKTabRuleBackupDetail.SynchroExec(conn, mDBCommands, callback, cancle);

            }
            catch (Exception ex)
            {
                // Any exception becomes an Error event with AllCount 0, a log entry and a false
                // return.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.AR4AA5XGCHA87ZQ1Y1H(), ex);
                return false;
            }
        }
        #endregion

        #region 异步更新数据
        /// <summary>
        /// 异步修改数据
        /// </summary>
        /// <param name="mKTabRuleBackupDetail">待修改的数据</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail, DBNonQueryCallBack callback = null)
        {
            // A one-record update with no caller-supplied conditions, matching the per-record form
            // used by the batch update.
            try
            {
                // A null record throws into the catch, which sends an Error event to the callback.
                if (mKTabRuleBackupDetail == null) { throw new Exception(CCFAS.ARHUJC63799RZOGMEDN()); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Passing null wheres leaves row matching to GetUpdateCommand.
                ICommand mDBCommand = mDKTabRuleBackupDetail.GetUpdateCommand(conn, mKTabRuleBackupDetail, null);

                mDKTabRuleBackupDetail.AsynchroExec(conn, mDBCommand, callback);
            }
            catch (Exception ex)
            {
                // The Error event is raised before the failure is logged.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARAKE8YTUFU8CEETG3OWW7E6XPNK2y(), ex);
            }
        }
        /// <summary>
        /// 异步修改数据
        /// </summary>
        /// <param name="mKTabRuleBackupDetail">待修改的数据</param>
        /// <param name="wheres">条件SQL列</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKTabRuleBackupDetail mKTabRuleBackupDetail, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            // Same as the overload above, except the caller's wheres choose the target rows.
            try
            {
                if (mKTabRuleBackupDetail == null) { throw new Exception(CCFAS.ARHUJC63799RZOGMEDN()); }

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's wheres are passed through to GetUpdateCommand without being
                // checked, so a null list behaves like the overload without wheres.
                ICommand mDBCommand = mDKTabRuleBackupDetail.GetUpdateCommand(conn, mKTabRuleBackupDetail, wheres);

                mDKTabRuleBackupDetail.AsynchroExec(conn, mDBCommand, callback);
            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARAKE8YTUFU8CEETG3OWW7E6XPNK2y(), ex);
            }
        }

        /// <summary>
        /// 异步修改多行数据方法
        /// </summary>
        /// <param name="mKTabRuleBackupDetails">待修改的数据集</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MKTabRuleBackupDetail> mKTabRuleBackupDetails, DBNonQueryCallBack callback = null)
        {
            // Builds one null-wheres update per record and submits them all in a single
            // AsynchroExec call, with no cancel token.
            try
            {
                // Empty or null input is reported as InputNull with AllCount 0, and nothing is
                // submitted.
                if (mKTabRuleBackupDetails == null || mKTabRuleBackupDetails.Count <= 0)
                {
                    //返回订阅结果
                    if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.InputNull, AllCount = 0 });
                    return;
                }

                List<ICommand> mDBCommands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);

                // If any record fails to produce a command, the exception skips the submission, so
                // none of the updates are queued.
                foreach (MKTabRuleBackupDetail mKTabRuleBackupDetail in mKTabRuleBackupDetails)
                {
                    ICommand mDBCommand = mDKTabRuleBackupDetail.GetUpdateCommand(conn, mKTabRuleBackupDetail, null);
                    mDBCommands.Add(mDBCommand);
                }

                mDKTabRuleBackupDetail.AsynchroExec(conn, mDBCommands, callback);
            }
            catch (Exception ex)
            {
                // The list is non-empty at this point, so AllCount reports how many records were
                // meant to be updated.
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKTabRuleBackupDetails.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARAKE8YTUFU8CEETG3OWW7E6XPNK2y(), ex);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="wheres">条件SQL列</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            // Wheres are not checked here. Which rows a null or empty list removes is decided
            // entirely by GetDeleteCommand.
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand mDBCommand = mDKTabRuleBackupDetail.GetDeleteCommand(conn, wheres);

                // Returns SynchroExec's result, or false if building or running the command threw.
                return mDKTabRuleBackupDetail.SynchroExec(conn, mDBCommand);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARNFTYNMG7QE6QEA7I1GZOWD4O6ZVO(), ex);
                return false;
            }
        }
        #endregion

        #region 异步删除数据
        /// <summary>
        /// 异步删除数据
        /// </summary>
        /// <param name="wheres">条件SQL列</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            // Deletes rows matching wheres, with the outcome delivered only through the callback.
            // There is no input check, because no record list is involved.
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand mDBCommand = mDKTabRuleBackupDetail.GetDeleteCommand(conn, wheres);

                mDKTabRuleBackupDetail.AsynchroExec(conn, mDBCommand, callback);
            }
            catch (Exception ex)
            {
                // Here the failure is logged before the Error event is raised, the reverse of the
                // other asynchronous methods. A callback that throws therefore cannot stop the log
                // entry.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARYZ6GF7F6DWPAJ89E910LTMI3wNWJFA4CIT(), ex);
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
            }
        }

        #endregion
        #endregion ======================================================================================================================
        #region 本报表特定业务 ================================================================

        /// <summary>
        /// 执行SQL语句，返回符合搜索条件的第1列第1行的结果
        /// </summary>
        /// <param name="key"></param>
        /// <param name="wheres">条件SQL列</param>
        /// <param name="sorts">组合排序SQL列</param>
        /// <param name="group">组合分组SQL列</param>
        /// <param name="limit">取出结果起始条数SQL列</param>
        /// <param name="searchvalue">要取出的值</param>
        /// <returns>获取select top 1 columnname from table where 的第1行第1列的数据，出错返回 null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            // Returns the first column of the first row for the column or expression named by
            // searchvalue, within the given filters, sort, group and limit. A null return from
            // this method's catch means an exception was caught and logged.
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);

                // The query runs synchronously on the resolved connection and its object is
                // returned without any conversion.
                return mDKTabRuleBackupDetail.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                // The failure is logged and null is returned, matching GetList's convention for
                // failed reads.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(CCFAS.ARF0WBLWQXOOJYM13TILY49IJ82Y(), ex);
                return null;
            }
        }
        #endregion
    }
}
