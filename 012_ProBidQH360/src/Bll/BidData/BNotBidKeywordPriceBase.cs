/*
 * Wraps a single shared DNotBidKeywordPrice data-access object as a static business layer for
 * MNotBidKeywordPrice rows in SQLite. Each method resolves a connection from ManagerConnection
 * using the given key and has the data-access object build a select, insert, update or delete
 * command. It then runs the command either synchronously through SynchroExec, returning a bool or
 * value, or asynchronously through AsynchroExec, reporting through a callback. Exceptions are
 * caught inside every method, logged via DBSqliteLog and turned into null, false or an Error
 * callback event, so callers check results instead of catching. Batch overloads build every
 * command first and hand the whole list to execution in one call.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.BidQH360.Bll.BidData
{
	/// <summary>
	/// NotBidKeywordPrice封装
	/// </summary>
	public class BNotBidKeywordPriceBase
	{
        /// <summary>
        /// Static data-access instance used by every method here and reachable from derived
        /// classes; it both builds the commands and executes them.
        /// </summary>
        protected static DNotBidKeywordPrice mDNotBidKeywordPrice = new DNotBidKeywordPrice();

        #region 
        /// <summary>
        /// 获取列表（无事务解决方案）
        /// </summary>
        public static List<MNotBidKeywordPrice> GetList(DBKey key, List<Pro.BidSqlite.SqlWhere> wheres, List<Pro.BidSqlite.SqlSort> sorts,Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit, params ColumnName.ENotBidKeywordPrice[] columns)
        {
            // The try covers both connection lookup and the query, so a failure in either is
            // logged and becomes a null return; callers must null-check before iterating.
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(key);
                // Filters, sorts, grouping, limit and column selection pass through unchanged;
                // this layer adds no conditions of its own.
                return mDNotBidKeywordPrice.GetList(conn, wheres, sorts,group, limit, columns);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的GetList方法出错", ex);
                return null;
            }
        }

        /// <summary>
        /// 获取单值（无事务解决方案）
        /// </summary>
        /// <param name="searchvalue">查询的数值</param>
        public static object GetScalar(DBKey key, List<Pro.BidSqlite.SqlWhere> wheres, List<Pro.BidSqlite.SqlSort> sorts, Pro.BidSqlite.SqlGroup group, Pro.BidSqlite.SqlLimit limit,string searchvalue)
        {
            // Any exception yields null here, so a null result has to be treated as a possible
            // failure, not only as an empty value.
            try
            {
                var conn = ManagerConnection.GetSQLiteConnection(key);
                // searchvalue is handed to ExecuteScalar together with the same filter, sort,
                // group and limit arguments that GetList uses.
                return mDNotBidKeywordPrice.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的GetScalar方法出错", ex);
                return null;
            }
        }
        #endregion

        #region 插入数据
        /// <summary>
        /// 插入数据（无事务解决方案）
        /// </summary>
        public static bool Insert(DBKey dbKey, MNotBidKeywordPrice mNotBidKeywordPrice)
        {
            try
            {
                // A null entity is turned into an exception so it follows the same
                // log-and-return-false path as a database error instead of reaching
                // GetInsertCommand.
                if (mNotBidKeywordPrice == null) throw new Exception("获取实体为空");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmdInsert = mDNotBidKeywordPrice.GetInsertCommand(conn, mNotBidKeywordPrice);

                // The single-command SynchroExec result is returned as is, so true or false comes
                // from the data layer.
                return mDNotBidKeywordPrice.SynchroExec(conn, cmdInsert);
            }
            catch (Exception exp)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的Insert方法1出错", exp);
                return false;
            }
        }
        /// <summary>
        /// 插入数据（无事务解决方案）
        /// </summary>
        public static bool Insert(DBKey dbKey, List<MNotBidKeywordPrice> mNotBidKeywordPrices, Pro.BidSqlite.DBNonQueryCallBack callback = null, Pro.BidSqlite.MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list counts as success: no connection is opened, the callback
                // gets AllCount 0 with Successed, and true is returned.
                if (mNotBidKeywordPrices == null || mNotBidKeywordPrices.Count <= 0)
                {
                    if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Successed });
                    return true;
                }

                var nextSqlList = new List<Pro.BidSqlite.ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (var detail in mNotBidKeywordPrices)
                {
                    // Cancellation is checked before each command is built. Cancelling while
                    // building the 4th of 10 items still reports AllCount 10 with Cancled and
                    // returns false, and nothing is executed because commands are only collected
                    // here.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = mNotBidKeywordPrices.Count, State = Pro.BidSqlite.EQueryState.Cancled });
                        return false;
                    }

                    // Commands are built for every item before any runs, so an exception from
                    // GetInsertCommand on one item aborts the whole batch before execution.
                    var cmd = mDNotBidKeywordPrice.GetInsertCommand(conn, detail);

                    nextSqlList.Add(cmd);
                }
                return mDNotBidKeywordPrice.SynchroExec(conn, nextSqlList, callback, cancle);
            }
            catch (Exception exp)
            {
                // On an exception the callback gets Error with AllCount 0 whatever the list size,
                // unlike the cancel path above, which reports the full count.
                if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Error });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的Insert方法1出错", exp);
                return false;
            }
        }
        /// <summary>
        /// 插入字段异步回调
        /// </summary>
        public static void AsynInsert(DBKey dbKey, MNotBidKeywordPrice mNotBidKeywordPrice, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same null guard as the synchronous insert, but here the failure is reported
                // through the callback as well as the log.
                if (mNotBidKeywordPrice == null) throw new Exception("获取实体为空");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmdInsert = mDNotBidKeywordPrice.GetInsertCommand(conn, mNotBidKeywordPrice);

                // No result comes back to the caller; the outcome arrives only through callback,
                // so with a null callback the caller learns nothing about success.
                mDNotBidKeywordPrice.AsynchroExec(conn, cmdInsert, callback);
            }
            catch (Exception exp)
            {
                if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Error });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的AsynInsert方法2出错", exp);
            }
        }
        /// <summary>
        /// 插入字段异步回调
        /// </summary>
        public static void AsynInsert(DBKey dbKey, List<MNotBidKeywordPrice> mNotBidKeywordPrices, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                // Empty or null input reports Successed with AllCount 0 and returns without
                // touching the database.
                if (mNotBidKeywordPrices == null || mNotBidKeywordPrices.Count <= 0)
                {
                    if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Successed });
                    return;
                }

                var nextSqlList = new List<Pro.BidSqlite.ICommand>();

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);

                // This asynchronous batch takes no cancel token, so every item is turned into a
                // command unconditionally.
                foreach (var detail in mNotBidKeywordPrices)
                {
                    var cmd = mDNotBidKeywordPrice.GetInsertCommand(conn, detail);
                    nextSqlList.Add(cmd);
                }

                mDNotBidKeywordPrice.AsynchroExec(conn, nextSqlList, callback);
            }
            catch (Exception exp)
            {
                // Here AllCount is the list size. The list is known to be non-null at this point
                // because the null case returned earlier, so reading Count cannot throw.
                if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = mNotBidKeywordPrices.Count, State = Pro.BidSqlite.EQueryState.Error });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的AsynInsert方法2出错", exp);
            }
        }
        #endregion

        #region 更新数据
        /// <summary>
        /// 更新数据（无事务解决方案）
        /// </summary>
        public static bool Update(DBKey dbKey, MNotBidKeywordPrice mNotBidKeywordPrice, List<Pro.BidSqlite.SqlWhere> wheres)
        {
            try
            {
                // Guarding null before GetUpdateCommand keeps a missing entity on the logged false
                // path.
                if (mNotBidKeywordPrice == null) throw new Exception("获取实体为空");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's wheres decide which rows are updated; this overload is the only
                // synchronous update that lets the caller supply them.
                var cmdUpdate = mDNotBidKeywordPrice.GetUpdateCommand(conn, mNotBidKeywordPrice, wheres);
                return mDNotBidKeywordPrice.SynchroExec(conn, cmdUpdate);
            }
            catch (Exception exp)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的Update方法3出错", exp);
                return false;
            }
        }

        /// <summary>
        /// 更新数据（无事务解决方案）
        /// </summary>
        public static bool Update(DBKey dbKey, List<MNotBidKeywordPrice> mNotBidKeywordPrices, Pro.BidSqlite.DBNonQueryCallBack callback = null, Pro.BidSqlite.MDBTaskCancle cancle = null)
        {
            try
            {
                // Same empty-input rule as the batch insert: success with AllCount 0 and true,
                // without opening a connection.
                if (mNotBidKeywordPrices == null || mNotBidKeywordPrices.Count <= 0)
                {
                    if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Successed });
                    return true;
                }

                var nextSqlList = new List<Pro.BidSqlite.ICommand>();
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var detail in mNotBidKeywordPrices)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = mNotBidKeywordPrices.Count, State = Pro.BidSqlite.EQueryState.Cancled });
                        return false;
                    }

                    // Passing null for wheres leaves the row condition for each item entirely to
                    // GetUpdateCommand.
                    var cmd = mDNotBidKeywordPrice.GetUpdateCommand(conn, detail, null);

                    nextSqlList.Add(cmd);
                }
                // As in the batch Insert, the callback and cancel token go on to execution, so a
                // cancel raised after the loop can still stop the batch.
                return mDNotBidKeywordPrice.SynchroExec(conn, nextSqlList, callback, cancle);
            }
            catch (Exception exp)
            {
                if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Error });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的Update方法3出错", exp);
                return false;
            }
        }
        /// <summary>
        /// 更新字段异步回调
        /// </summary>
        public static void AsynUpdate(DBKey dbKey, MNotBidKeywordPrice mNotBidKeywordPrice, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mNotBidKeywordPrice == null) throw new Exception("获取实体为空");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Differs from the next overload only in passing null wheres, so the condition
                // comes from GetUpdateCommand rather than the caller.
                var cmdUpdate = mDNotBidKeywordPrice.GetUpdateCommand(conn, mNotBidKeywordPrice, null);

                mDNotBidKeywordPrice.AsynchroExec(conn, cmdUpdate, callback);
            }
            catch (Exception exp)
            {
                // Errors before execution reach the caller only through this callback, since the
                // method returns void.
                if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Error });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的AsynUpdate方法4出错", exp);
            }
        }
        /// <summary>
        /// 更新字段异步回调
        /// </summary>
        public static void AsynUpdate(DBKey dbKey, MNotBidKeywordPrice mNotBidKeywordPrice, List<Pro.BidSqlite.SqlWhere> wheres, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mNotBidKeywordPrice == null) throw new Exception("获取实体为空");
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Caller-supplied wheres make this the asynchronous counterpart of the
                // single-entity synchronous Update.
                var cmdUpdate = mDNotBidKeywordPrice.GetUpdateCommand(conn, mNotBidKeywordPrice, wheres);

                mDNotBidKeywordPrice.AsynchroExec(conn, cmdUpdate, callback);
            }
            catch (Exception exp)
            {
                if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Error });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的AsynUpdate方法4出错", exp);
            }
        }
        /// <summary>
        /// 更新字段异步回调
        /// </summary>
        public static void AsynUpdate(DBKey dbKey, List<MNotBidKeywordPrice> mNotBidKeywordPrices, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mNotBidKeywordPrices == null || mNotBidKeywordPrices.Count <= 0)
                {
                    // Empty input still invokes the callback once, so a caller waiting on it is
                    // not left hanging.
                    if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Successed });
                    return;
                }

                var nextSqlList = new List<Pro.BidSqlite.ICommand>();

                var conn = ManagerConnection.GetSQLiteConnection(dbKey);

                // As with AsynInsert for a list, there is no cancellation check while building
                // commands.
                foreach (var detail in mNotBidKeywordPrices)
                {
                    var cmd = mDNotBidKeywordPrice.GetUpdateCommand(conn, detail, null);

                    nextSqlList.Add(cmd);
                }

                mDNotBidKeywordPrice.AsynchroExec(conn, nextSqlList, callback);
            }
            catch (Exception exp)
            {
                // AllCount reports the full list size on error, matching AsynInsert for a list but
                // not the synchronous batch methods, which report 0.
                if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = mNotBidKeywordPrices.Count, State = Pro.BidSqlite.EQueryState.Error });
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的AsynUpdate方法4出错", exp);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据（无事务解决方案）
        /// </summary>
        public static bool Delete(DBKey dbKey, List<Pro.BidSqlite.SqlWhere> wheres)
        {
            try
            {
                // There is no guard on wheres here, so what a null or empty list deletes is
                // decided by GetDeleteCommand.
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmdDelete = mDNotBidKeywordPrice.GetDeleteCommand(conn, wheres);
                // Returns the bool from SynchroExec directly; false also covers any exception
                // caught below.
                return mDNotBidKeywordPrice.SynchroExec(conn, cmdDelete);
            }
            catch (Exception exp)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的Delete方法5出错", exp);
                return false;
            }
        }
        /// <summary>
        /// 删除数据异步回调
        /// </summary>
        public static void AsynDelete(DBKey dbKey, List<Pro.BidSqlite.SqlWhere> wheres, Pro.BidSqlite.DBNonQueryCallBack callback = null)
        {
            try
            {
                // The connection and delete command are built inside the try, so a failure in
                // either is reported through the catch below.
                var conn = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmdDelete = mDNotBidKeywordPrice.GetDeleteCommand(conn, wheres);
                mDNotBidKeywordPrice.AsynchroExec(conn, cmdDelete, callback);
            }
            catch (Exception ex)
            {
                // This catch logs before invoking the callback, the reverse of the other
                // asynchronous methods; in every catch an exception thrown by the callback itself
                // is not caught and reaches the caller.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("NotBidKeywordPricePrice模块的AsynDelete方法6出错", ex);
                if (callback != null) callback(new Pro.BidSqlite.DBNonQueryEvent() { AllCount = 0, State = Pro.BidSqlite.EQueryState.Error });
            }
        }
        #endregion
    }
}
