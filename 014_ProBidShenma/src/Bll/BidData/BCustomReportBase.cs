/*
 * Static data access for MCustomReport rows in a SQLite database chosen by a DBKey, covering
 * query, scalar, insert, update and delete, all through one shared DCustomReport object. Each
 * method gets a connection from ManagerConnection for the key, asks DCustomReport to build one
 * command or a list of commands, then runs it. Synchronous variants return a result, while Asyn
 * variants hand the command to AsynchroExec and report only through the optional
 * DBNonQueryCallBack. Every method catches exceptions, logs them through DBSqliteLog under the
 * current method's name, and turns them into null, false or a Fail callback instead of rethrowing.
 */
using System;
using Pro.BidShenma.Dal.BidData;
using System.Collections.Generic;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using System.Data.Common;
using Pro.BidSqlite.DBLog;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Holds no instance state; subclasses inherit the static methods and the shared data object.
    /// </summary>
    public class BCustomReportBase
    {
        /// <summary>
        /// Shared by every call and every subclass; it is assigned once in the static constructor
        /// and never reassigned in this class.
        /// </summary>
        protected static DCustomReport mDCustomReport;

        /// <summary>
        /// The runtime runs this before any static member is first used, so every method below sees
        /// a non-null mDCustomReport.
        /// </summary>
        static BCustomReportBase()
        {
            mDCustomReport = new DCustomReport();
        }

        #region 查询


        /// <summary>
        /// 数据库查询
        /// </summary>
        /// <param name="key">数据库</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">分页</param>
        /// <param name="columns">查询列</param>
        /// <returns>查询结果</returns>
        public static List<MCustomReport> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ECustomReport[] columns)
        {
            // A null return means the connection or query threw and was logged, so callers must
            // check for null before iterating.
            try
            {
                // This class never closes or disposes the connection it obtains.
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(key);
                return mDCustomReport.GetList(dbConnection, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                // GetCurrentMethod().Name yields only the bare name, so the log cannot tell
                // overloads such as the two Insert methods apart.
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return null;
            }
        }

        /// <summary>
        /// searchvalue is passed unchanged to ExecuteScalar, and the returned object must be cast
        /// by the caller; null is also returned when an exception was caught.
        /// </summary>
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(key);
                return mDCustomReport.ExecuteScalar(dbConnection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return null;
            }
        }
        #endregion


        #region 插入
        public static bool Insert(Pro.Bidding.SQLite.DBKey dbKey, MCustomReport mCustomReport)
        {
            try
            {
                // Throwing here sends a null model through the same catch, log and return-false
                // path instead of letting it reach the data layer.
                if (mCustomReport == null)
                    throw new Exception("对象为null");
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetInsertCommand(dbConnection, mCustomReport);
                return mDCustomReport.SynchroExec(dbConnection, command);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Commands are built for the whole list first and then executed together by the list
        /// overload of SynchroExec. A null or empty list counts as success: it returns true and
        /// reports OK with AllCount 0.
        /// </summary>
        public static bool Insert(Pro.Bidding.SQLite.DBKey dbKey, List<MCustomReport> mCustomReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mCustomReports == null || mCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return true;
                }
                List<ICommand> Lcommand = new List<ICommand>();
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var temp in mCustomReports)
                {
                    // Cancellation is checked before each command is built, so nothing from this
                    // call has been executed yet. For example, with 100 items and a cancel after
                    // 40 are built, the method returns false and reports UserCancle with AllCount
                    // 100. cancle is also handed on to SynchroExec.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent() { State = EQueryState.UserCancle, AllCount = mCustomReports.Count });
                        return false;
                    }
                    ICommand command = mDCustomReport.GetInsertCommand(dbConnection, temp);
                    Lcommand.Add(command);
                }
                return mDCustomReport.SynchroExec(dbConnection, Lcommand, callback,cancle);
            }
            catch (Exception ex)
            {
                // A failure reports AllCount 0 here, whereas the asynchronous batch methods report
                // the list's count.
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns as soon as the command is handed to AsynchroExec, so the outcome is known only
        /// through the callback. Errors raised before the handoff, such as a null model, fire the
        /// Fail callback inside this call.
        /// </summary>
        public static void AsynInsert(Pro.Bidding.SQLite.DBKey dbKey, MCustomReport mCustomReport, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mCustomReport == null)
                    throw new Exception("对象为null");
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetInsertCommand(dbConnection, mCustomReport);
                mDCustomReport.AsynchroExec(dbConnection, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Takes no cancel token, so every item's command is built and queued once the list is
        /// non-empty.
        /// </summary>
        public static void AsynInsert(Pro.Bidding.SQLite.DBKey dbKey, List<MCustomReport> mCustomReports, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mCustomReports == null || mCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return;
                }
                List<ICommand> Lcommand = new List<ICommand>();
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var temp in mCustomReports)
                {
                    ICommand command = mDCustomReport.GetInsertCommand(dbConnection, temp);
                    Lcommand.Add(command);
                }
                mDCustomReport.AsynchroExec(dbConnection, Lcommand, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = mCustomReports.Count });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Builds one spliced command for the whole list in the given pattern rather than one
        /// command per item. Cancellation is checked only once, after the command is built and
        /// before it runs, and cancle is passed to SynchroExec as well.
        /// </summary>
        public static bool InsertBySplicing(Pro.Bidding.SQLite.DBKey dbKey, List<MCustomReport> mCustomReports, EInsertPattern pattern = EInsertPattern.Normal, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mCustomReports == null || mCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return true;
                }
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetInsertBySplicingCommand(dbConnection, mCustomReports, pattern);
                // When a cancel is seen here, the built command is discarded unexecuted: the
                // method returns false and reports UserCancle with AllCount set to the list size.
                if (cancle != null && cancle.IsCancle)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.UserCancle, AllCount = mCustomReports.Count });
                    return false;
                }
                return mDCustomReport.SynchroExec(dbConnection, command, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// The asynchronous form of InsertBySplicing, with no cancel check. The empty-list and
        /// failure callbacks follow the other Asyn batch methods.
        /// </summary>
        public static void AsynInsertBySplicing(Pro.Bidding.SQLite.DBKey dbKey, List<MCustomReport> mCustomReports, EInsertPattern pattern = EInsertPattern.Normal, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mCustomReports == null || mCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return;
                }
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetInsertBySplicingCommand(dbConnection, mCustomReports, pattern);
                mDCustomReport.AsynchroExec(dbConnection, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = mCustomReports.Count });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// wheres is passed to GetUpdateCommand together with the model, so the rows it updates
        /// depend on how the data layer combines the two.
        /// </summary>
        public static bool Update(Pro.Bidding.SQLite.DBKey dbKey, MCustomReport mCustomReport, List<SqlWhere> wheres)
        {
            try
            {
                if (mCustomReport == null)
                    throw new Exception("对象为null");
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetUpdateCommand(dbConnection, mCustomReport, wheres);
                return mDCustomReport.SynchroExec(dbConnection, command);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Each item's command is built with null wheres, leaving row matching to
        /// GetUpdateCommand's handling of null. The empty-list, cancel and failure outcomes match
        /// the batch Insert.
        /// </summary>
        public static bool Update(Pro.Bidding.SQLite.DBKey dbKey, List<MCustomReport> mCustomReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mCustomReports == null || mCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return true;
                }
                List<ICommand> Lcommand = new List<ICommand>();
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var temp in mCustomReports)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null)
                            callback(new DBNonQueryEvent() { State = EQueryState.UserCancle, AllCount = mCustomReports.Count });
                        return false;
                    }
                    // Passing null matches the single-item AsynUpdate without wheres, not the
                    // synchronous Update that takes wheres.
                    ICommand command = mDCustomReport.GetUpdateCommand(dbConnection, temp, null);
                    Lcommand.Add(command);
                }
                return mDCustomReport.SynchroExec(dbConnection, Lcommand, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Equivalent to the overload below with wheres set to null.
        /// </summary>
        public static void AsynUpdate(Pro.Bidding.SQLite.DBKey dbKey, MCustomReport mCustomReport, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mCustomReport == null)
                    throw new Exception("对象为null");
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetUpdateCommand(dbConnection, mCustomReport, null);
                mDCustomReport.AsynchroExec(dbConnection, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// The asynchronous counterpart of Update with wheres; errors before the handoff fire a
        /// Fail callback with AllCount 0.
        /// </summary>
        public static void AsynUpdate(Pro.Bidding.SQLite.DBKey dbKey, MCustomReport mCustomReport, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mCustomReport == null)
                    throw new Exception("对象为null");
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetUpdateCommand(dbConnection, mCustomReport, wheres);
                mDCustomReport.AsynchroExec(dbConnection, command, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Queues all per-item commands, each built with null wheres, as one list, with no cancel
        /// check. An empty or null list reports OK immediately.
        /// </summary>
        public static void AsynUpdate(Pro.Bidding.SQLite.DBKey dbKey, List<MCustomReport> mCustomReports, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mCustomReports == null || mCustomReports.Count <= 0)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent() { State = EQueryState.OK, AllCount = 0 });
                    return;
                }
                List<ICommand> Lcommand = new List<ICommand>();
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var temp in mCustomReports)
                {
                    ICommand command = mDCustomReport.GetUpdateCommand(dbConnection, temp, null);
                    Lcommand.Add(command);
                }
                mDCustomReport.AsynchroExec(dbConnection, Lcommand, callback);
            }
            catch (Exception ex)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = mCustomReports.Count });
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// wheres is not checked here, so what a null or empty list deletes depends entirely on
        /// GetDeleteCommand.
        /// </summary>
        public static bool Delete(Pro.Bidding.SQLite.DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetDeleteCommand(dbConnection, wheres);
                return mDCustomReport.SynchroExec(dbConnection, command);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        /// <summary>
        /// Unlike the other Asyn methods, the error is logged before the Fail callback runs. If the
        /// callback itself throws, that exception leaves this method, because the catch block does
        /// not guard it.
        /// </summary>
        public static void AsynDelete(Pro.Bidding.SQLite.DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection dbConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDCustomReport.GetDeleteCommand(dbConnection, wheres);
                mDCustomReport.AsynchroExec(dbConnection, command, callback);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                if (callback != null)
                    callback(new DBNonQueryEvent() { State = EQueryState.Fail, AllCount = 0 });
            }
        }
        #endregion
    }
}
