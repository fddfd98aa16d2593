/*
 * Gives create, read, update and delete access to the TabBackupDetail rows of a SQLite database
 * chosen by a DBKey. Every method first resolves a connection with
 * ManagerConnection.GetSQLiteConnection. It then asks the one shared data-access object to build a
 * command or query and runs it: either synchronously, returning a result, or through AsynchroExec,
 * which reports back through a DBNonQueryCallBack. Failures are caught and logged under "DB", then
 * turned into a null or false return or an Exception-state callback event. Batch methods build
 * every command first and hand the whole list to a single execute call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 表TabBackupDetail的业务操作类。
    /// </summary>
    public class BKTabBackupDetailBase  
    {
        /// <summary>
        /// One static data-access instance is shared by every method and every caller. It is
        /// created once when the class is first used, and all command building and execution goes
        /// through it.
        /// </summary>
        protected static Pro.BidShenma.Dal.BidData.DKTabBackupDetail mDKTabBackupDetail = new Pro.BidShenma.Dal.BidData.DKTabBackupDetail();

        /// <summary>
        /// 无缓存查询
        /// </summary>
        public static List<Pro.BidShenma.Model.BidData.MKTabBackupDetail> GetList(
            Pro.Bidding.SQLite.DBKey key,
            List<Pro.BidSqlite.SqlWhere> wheres,
            List<Pro.BidSqlite.SqlSort> sorts = null,
            Pro.BidSqlite.SqlGroup group = null,
            Pro.BidSqlite.SqlLimit limit = null,
            params Pro.BidShenma.Model.BidData.ColumnName.EKTabBackupDetail[] columns)
        {
            try
            {
                // The key selects which SQLite database is used; the same wheres can therefore
                // read different files depending on the key passed.
                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
                var dataList = mDKTabBackupDetail.GetList(dbConn, wheres, sorts, group, limit, columns);
                return dataList;
            }
            catch (Exception ex)
            {
                // A null return marks failure, so callers must check for null before using the
                // list.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
                return null;
            }
        }

        /// <summary>
        /// 获取查询的聚合执行脚本
        /// </summary>
        public static object GetScalar(
            Pro.Bidding.SQLite.DBKey key,
            List<Pro.BidSqlite.SqlWhere> wheres,
            List<Pro.BidSqlite.SqlSort> sorts,
            Pro.BidSqlite.SqlGroup group,
            Pro.BidSqlite.SqlLimit limit,
            string searchvalue)
        {
            try
            {
                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
                // searchvalue is passed to ExecuteScalar unchanged along with the filter, sort,
                // group and limit parts; a null result here means the call threw and was logged.
                return mDKTabBackupDetail.ExecuteScalar(dbConn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
                return null;
            }
        }


        /// <summary>
        /// 插入记录
        /// </summary>
		public static bool Insert(
            Pro.Bidding.SQLite.DBKey dbKey,
            Pro.BidShenma.Model.BidData.MKTabBackupDetail mKTabBackupDetail)
        {
            try
            {
                // Throwing inside the try sends a null entity through the catch below, so the
                // caller gets false and a log entry rather than an exception.
                if (mKTabBackupDetail == null) throw new Exception("传入的实体对象不能为null");

                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                var dbCmd = mDKTabBackupDetail.GetInsertCommand(dbConn, mKTabBackupDetail);
                // A single command runs with no callback and no cancel token; the boolean from
                // SynchroExec is returned as is.
                return mDKTabBackupDetail.SynchroExec(dbConn, dbCmd, null, null);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
                return false;
            }
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        public static bool Insert(
            Pro.Bidding.SQLite.DBKey dbKey,
            List<Pro.BidShenma.Model.BidData.MKTabBackupDetail> mKTabBackupDetails,
            Pro.BidSqlite.DBNonQueryCallBack callback = null,
            Pro.BidSqlite.MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list counts as success: the callback gets Completed with
                // AllCount 0, true is returned, and no connection is opened.
                if (mKTabBackupDetails == null || mKTabBackupDetails.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Completed, AllCount = 0 });
                    return true;
                }

                List<Pro.BidSqlite.ICommand> dbCmds = new List<Pro.BidSqlite.ICommand>();
                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var mKTabBackupDetail in mKTabBackupDetails)
                {
                    // Cancellation is checked before each command is built. If it is set, nothing
                    // has been executed yet, so no row is written. For example, a list of 5
                    // cancelled after 2 commands were built reports Cancle with AllCount 5 and
                    // returns false.
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                        { State = Pro.BidSqlite.EQueryState.Cancle, AllCount = mKTabBackupDetails.Count });
                        return false; //外部任务取消
                    }

                    // Commands are only collected here; nothing touches the database until every
                    // entity has a command.
                    var dbCmd = mDKTabBackupDetail.GetInsertCommand(dbConn, mKTabBackupDetail);
                    dbCmds.Add(dbCmd);
                }
                // The same callback and cancel token go to SynchroExec, so cancellation after this
                // point is handled by that call rather than by the loop above.
                return mDKTabBackupDetail.SynchroExec(dbConn, dbCmds, callback, cancle);
            }
            catch (Exception ex)
            {
                // A failure while building or executing reports Exception with AllCount 0 before
                // logging and returning false.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                { State = Pro.BidSqlite.EQueryState.Exception, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步插入记录
        /// </summary>
        public static void AsynInsert(
            Pro.Bidding.SQLite.DBKey dbKey,
            Pro.BidShenma.Model.BidData.MKTabBackupDetail mKTabBackupDetail,
            Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                // A null entity is turned into an exception so it is reported through the callback
                // as Exception instead of being silently ignored.
                if (mKTabBackupDetail == null) throw new Exception("传入的实体对象不能为null");

                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                var dbCmd = mDKTabBackupDetail.GetInsertCommand(dbConn, mKTabBackupDetail);
                // Execution is handed to AsynchroExec and this method returns without a result;
                // the outcome reaches the caller only through the callback.
                mDKTabBackupDetail.AsynchroExec(dbConn, dbCmd, callback);
            }
            catch (Exception ex)
            {
                // Only errors raised while getting the connection or building the command arrive
                // here. They are reported to the callback on the calling thread before the method
                // returns.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                { State = Pro.BidSqlite.EQueryState.Exception, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
            }
        }

        /// <summary>
        /// 异步插入记录
        /// </summary>
        public static void AsynInsert(
            Pro.Bidding.SQLite.DBKey dbKey,
            List<Pro.BidShenma.Model.BidData.MKTabBackupDetail> mKTabBackupDetails,
            Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same empty-list rule as the synchronous batch insert: the callback gets
                // Completed with AllCount 0 and nothing is scheduled.
                if (mKTabBackupDetails == null || mKTabBackupDetails.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Completed, AllCount = 0 });
                    return;
                }

                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                List<Pro.BidSqlite.ICommand> dbCmds = new List<Pro.BidSqlite.ICommand>();
                // There is no cancel token in this overload, so every entity in the list gets an
                // insert command.
                foreach (var mKTabBackupDetail in mKTabBackupDetails)
                {
                    var dbCmd = mDKTabBackupDetail.GetInsertCommand(dbConn, mKTabBackupDetail);
                    dbCmds.Add(dbCmd);
                }
                mDKTabBackupDetail.AsynchroExec(dbConn, dbCmds, callback);
            }
            catch (Exception ex)
            {
                // Unlike the synchronous batch, the Exception event here carries the full list
                // count as AllCount.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                { State = Pro.BidSqlite.EQueryState.Exception, AllCount = mKTabBackupDetails.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
            }
        }

        /// <summary>
        /// 修改记录
        /// </summary>
		public static bool Update(
            Pro.Bidding.SQLite.DBKey dbKey,
            Pro.BidShenma.Model.BidData.MKTabBackupDetail mKTabBackupDetail,
            List<Pro.BidSqlite.SqlWhere> wheres)
        {
            try
            {
                if (mKTabBackupDetail == null) throw new Exception("传入的实体对象不能为null");

                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                // The wheres list decides which rows take the entity's values. It is passed to
                // GetUpdateCommand without any check.
                var dbCmd = mDKTabBackupDetail.GetUpdateCommand(dbConn, mKTabBackupDetail, wheres);
                return mDKTabBackupDetail.SynchroExec(dbConn, dbCmd, null, null);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
                return false;
            }
        }

        /// <summary>
        /// 批量修改记录
        /// </summary>
        public static bool Update(
            Pro.Bidding.SQLite.DBKey dbKey,
            List<Pro.BidShenma.Model.BidData.MKTabBackupDetail> mKTabBackupDetails,
            Pro.BidSqlite.DBNonQueryCallBack callback = null,
            Pro.BidSqlite.MDBTaskCancle cancle = null)
        {
            try
            {
                if (mKTabBackupDetails == null || mKTabBackupDetails.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Completed, AllCount = 0 });
                    return true;
                }

                List<Pro.BidSqlite.ICommand> dbCmds = new List<Pro.BidSqlite.ICommand>();
                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                // Cancellation is checked per entity, as in the batch insert; if it is set, no
                // update has run yet and false is returned.
                foreach (var mKTabBackupDetail in mKTabBackupDetails)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                        { State = Pro.BidSqlite.EQueryState.Cancle, AllCount = mKTabBackupDetails.Count });
                        return false; //外部任务取消
                    }

                    // No where list is given, so which row each entity updates is decided entirely
                    // inside GetUpdateCommand.
                    var dbCmd = mDKTabBackupDetail.GetUpdateCommand(dbConn, mKTabBackupDetail, null);
                    dbCmds.Add(dbCmd);
                }
                // All update commands go to SynchroExec in list order together with the callback
                // and cancel token.
                return mDKTabBackupDetail.SynchroExec(dbConn, dbCmds, callback, cancle);

            }
            catch (Exception ex)
            {
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                { State = Pro.BidSqlite.EQueryState.Exception, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步修改记录
        /// </summary>
        public static void AsynUpdate(
            Pro.Bidding.SQLite.DBKey dbKey,
            Pro.BidShenma.Model.BidData.MKTabBackupDetail mKTabBackupDetail,
            Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabBackupDetail == null) throw new Exception("传入的实体对象不能为null");

                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                // This overload passes null wheres, so row matching is left to GetUpdateCommand,
                // as in the batch update.
                var dbCmd = mDKTabBackupDetail.GetUpdateCommand(dbConn, mKTabBackupDetail, null);
                mDKTabBackupDetail.AsynchroExec(dbConn, dbCmd, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                { State = Pro.BidSqlite.EQueryState.Exception, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
            }
        }

        /// <summary>
        /// 异步修改记录
        /// </summary>
        public static void AsynUpdate(
            Pro.Bidding.SQLite.DBKey dbKey,
            Pro.BidShenma.Model.BidData.MKTabBackupDetail mKTabBackupDetail,
            List<Pro.BidSqlite.SqlWhere> wheres,
            Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabBackupDetail == null) throw new Exception("传入的实体对象不能为null");

                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                // This overload differs from the one above only by passing the caller's wheres to
                // pick the rows to update.
                var dbCmd = mDKTabBackupDetail.GetUpdateCommand(dbConn, mKTabBackupDetail, wheres);
                mDKTabBackupDetail.AsynchroExec(dbConn, dbCmd, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                { State = Pro.BidSqlite.EQueryState.Exception, AllCount = 0 });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
            }
        }

        /// <summary>
        /// 异步修改记录
        /// </summary>
        public static void AsynUpdate(
            Pro.Bidding.SQLite.DBKey dbKey,
            List<Pro.BidShenma.Model.BidData.MKTabBackupDetail> mKTabBackupDetails,
            Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                // An empty or null list completes at once with AllCount 0 and schedules nothing.
                if (mKTabBackupDetails == null || mKTabBackupDetails.Count <= 0)
                {
                    callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent() { State = Pro.BidSqlite.EQueryState.Completed, AllCount = 0 });
                    return;
                }

                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                List<Pro.BidSqlite.ICommand> dbCmds = new List<Pro.BidSqlite.ICommand>();
                foreach (var mKTabBackupDetail in mKTabBackupDetails)
                {
                    // Each entity gets its own update command with null wheres; the list is then
                    // handed to AsynchroExec as one unit.
                    var dbCmd = mDKTabBackupDetail.GetUpdateCommand(dbConn, mKTabBackupDetail, null);
                    dbCmds.Add(dbCmd);
                }
                mDKTabBackupDetail.AsynchroExec(dbConn, dbCmds, callback);
            }
            catch (Exception ex)
            {
                // Errors before hand-off report Exception with the full list count as AllCount,
                // matching the async batch insert.
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                { State = Pro.BidSqlite.EQueryState.Exception, AllCount = mKTabBackupDetails.Count });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
            }
        }

        /// <summary>
        /// 删除记录
        /// </summary>
		public static bool Delete(
            Pro.Bidding.SQLite.DBKey dbKey,
            List<Pro.BidSqlite.SqlWhere> wheres)
        {
            try
            {
                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                // Only the wheres list selects the rows removed; it is passed to GetDeleteCommand
                // unchanged.
                var dbCmd = mDKTabBackupDetail.GetDeleteCommand(dbConn, wheres);
                // Deletion runs synchronously with no callback or cancel token, and the boolean
                // from SynchroExec is returned.
                return mDKTabBackupDetail.SynchroExec(dbConn, dbCmd, null, null);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
                return false;
            }
        }

        /// <summary>
        /// 异步删除记录
        /// </summary>
        public static void AsynDelete(
            Pro.Bidding.SQLite.DBKey dbKey,
            List<Pro.BidSqlite.SqlWhere> wheres,
            Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                var dbConn = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
                var dbCmd = mDKTabBackupDetail.GetDeleteCommand(dbConn, wheres);
                // The delete is handed off and the method returns at once; success or failure is
                // seen only through the callback.
                mDKTabBackupDetail.AsynchroExec(dbConn, dbCmd, callback);
            }
            catch (Exception ex)
            {
                // Here the error is logged before the callback runs, so a callback that throws
                // cannot skip the log entry.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("DB", ex);
                callback?.Invoke(new Pro.BidSqlite.DBNonQueryEvent()
                { State = Pro.BidSqlite.EQueryState.Exception, AllCount = 0 });
            }
        }

    }
}
