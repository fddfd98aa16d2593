/*
 * Static business-layer wrapper for the relation records. Each method resolves a SQLite connection
 * for the given DBKey through ManagerConnection, asks the shared DTabRelation object for a query
 * or an insert/update/delete command, and runs it synchronously with SynchroExec or asynchronously
 * with AsynchroExec. Every method catches its exceptions, logs them through
 * DBSqliteLog.BLL.Print.Error and returns null or false, or for the void methods reports
 * EQueryState.Error through the optional callback. Batch methods build one command per record
 * first and hand the whole list to a single execution call. The synchronous batches also check an
 * MDBTaskCancle flag while building.
 */
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Has only static members, so callers use it without an instance; derived classes can reach
    /// the shared data-access field because it is protected.
    /// </summary>
    public class BTabRelationBase
    {
        /// <summary>
        /// Created once with the type and reused by every call; each method passes in the
        /// connection it resolved, so this single instance serves every DBKey.
        /// </summary>
        protected static DTabRelation mDTabRelation = new DTabRelation();
        /// <summary>
        /// 根据搜索条件获取数据
        /// </summary>
        /// <param name="key">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MTabRelation> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ETabRelation[] columns)
        {
            // A failure in resolving the connection or in running the query is logged and becomes
            // a null return, so a null result means an error, not a query that matched nothing.
            try
            {
                var mConnection = ManagerConnection.GetSQLiteConnection(key);
                // Filters, sort, group, limit and column list are passed through unchanged; when
                // no columns are named, params supplies an empty array rather than null.
                return mDTabRelation.GetList(mConnection, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(null, ex);
                return null;
            }
        }

        /// <summary>
        /// 根据搜索条件获取数据
        /// </summary>
        /// <param name="key">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                var mConnection = ManagerConnection.GetSQLiteConnection(key);
                // searchvalue goes to ExecuteScalar together with the same clause objects GetList
                // uses; the value comes back as object for the caller to cast, and null is also
                // what the catch returns on failure.
                return mDTabRelation.ExecuteScalar(mConnection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(null, ex);
                return null;
            }
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="dbKey">数据库索引</param>
        /// <param name="mTabRelation">数据对象</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MTabRelation mTabRelation)
        {
            try
            {
                // A null record is turned into an exception so it takes the same
                // log-and-return-false path as a database error.
                if (mTabRelation == null) throw new Exception("参数异常");
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                var mCommand = mDTabRelation.GetInsertCommand(mConnection, mTabRelation);
                // The two nulls are the callback and cancel token, which the single-record insert
                // does not offer; the result of SynchroExec is returned as the method's result.
                return mDTabRelation.SynchroExec(mConnection, mCommand, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(null, ex);
                return false;
            }
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="mTabRelations">数据对象列表</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MTabRelation> mTabRelations, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Null or empty input counts as success: the callback is told Success with
                // AllCount 0 and the method returns true before any connection is resolved.
                if (mTabRelations == null || mTabRelations.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Success, AllCount = 0 });
                    return true;
                }
                // Commands are collected first and executed together in one SynchroExec call; for
                // example, 3 records yield 3 insert commands in list order.
                var mCommands = new List<ICommand>();
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mTabRelations)
                {
                    // Cancellation is checked before each command is built; if the flag is set
                    // after 2 of 5 records, the callback gets Cancle with AllCount 5 (the full
                    // list size), false is returned and nothing is executed.
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mTabRelations.Count });
                        return false;
                    }
                    var mCommand = mDTabRelation.GetInsertCommand(mConnection, item);
                    mCommands.Add(mCommand);
                }
                return mDTabRelation.SynchroExec(mConnection, mCommands, callback, cancle);
            }
            catch (Exception ex)
            {
                // On an exception the callback is told Error with AllCount 0 before the exception
                // is logged, and false is returned.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(null, ex);
                return false;
            }
        }

        /// <summary>
        /// 异步添加数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="mTabRelation">数据对象</param>
        /// <param name="callback">信息回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MTabRelation mTabRelation, DBNonQueryCallBack callback = null)
        {
            // The method returns nothing, so the callback is the only way the caller learns how
            // the write ended.
            try
            {
                if (mTabRelation == null) throw new Exception("参数异常");
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                var mCommand = mDTabRelation.GetInsertCommand(mConnection, mTabRelation);
                mDTabRelation.AsynchroExec(mConnection, mCommand, callback);
            }
            catch (Exception ex)
            {
                // Failures before the hand-off to AsynchroExec, such as a null record or a
                // connection error, reach the callback as Error with AllCount 0.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(null, ex);
            }
        }

        /// <summary>
        /// 异步添加数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="mTabRelations">数据对象列表</param>
        /// <param name="callback">信息回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MTabRelation> mTabRelations, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Null or empty input is reported as Success with AllCount 0, and the method
                // returns without resolving a connection.
                if (mTabRelations == null || mTabRelations.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Success, AllCount = 0 });
                    return;
                }
                var mCommands = new List<ICommand>();
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Unlike the synchronous batch, this overload takes no cancel token, so every
                // record gets a command.
                foreach (var item in mTabRelations)
                {
                    var mCommand = mDTabRelation.GetInsertCommand(mConnection, item);
                    mCommands.Add(mCommand);
                }
                mDTabRelation.AsynchroExec(mConnection, mCommands, callback);
            }
            catch (Exception ex)
            {
                // Here the error event carries the list size as AllCount, while the synchronous
                // batch reports 0.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mTabRelations.Count });
                DBSqliteLog.BLL.Print.Error(null, ex);
            }
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="mTabRelation">数据对象</param>
        /// <param name="wheres">搜索条件</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MTabRelation mTabRelation, List<SqlWhere> wheres)
        {
            try
            {
                // A null record becomes an exception and ends in the log-and-return-false path.
                if (mTabRelation == null) throw new Exception("参数异常");
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // wheres chooses which rows receive the record's values; it is passed unchanged to
                // GetUpdateCommand.
                var mCommand = mDTabRelation.GetUpdateCommand(mConnection, mTabRelation, wheres);
                return mDTabRelation.SynchroExec(mConnection, mCommand, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(null, ex);
                return false;
            }
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="mTabRelations">数据对象列表</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MTabRelation> mTabRelations, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Same empty-input rule as the batch insert: Success with AllCount 0, return true,
                // no database access.
                if (mTabRelations == null || mTabRelations.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Success, AllCount = 0 });
                    return true;
                }
                var mCommands = new List<ICommand>();
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mTabRelations)
                {
                    // Checked before each command is built; a cancel reports Cancle with the full
                    // list size and returns false without executing anything.
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mTabRelations.Count });
                        return false;
                    }
                    // Each record is updated with a null where list, so which rows change is
                    // decided by GetUpdateCommand from the record alone.
                    var mCommand = mDTabRelation.GetUpdateCommand(mConnection, item, null);
                    mCommands.Add(mCommand);
                }
                // As with the batch Insert, the callback and cancel token are passed on, so progress
                // and late cancellation during execution are reported from inside SynchroExec.
                return mDTabRelation.SynchroExec(mConnection, mCommands, callback, cancle);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(null, ex);
                return false;
            }
        }

        /// <summary>
        /// 异步修改数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="mTabRelation">数据对象</param>
        /// <param name="callback">信息回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MTabRelation mTabRelation, DBNonQueryCallBack callback = null)
        {
            try
            {
                // A null record reaches the callback as Error with AllCount 0 through the catch.
                if (mTabRelation == null) throw new Exception("参数异常");
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // This overload passes no where list, like the batch updates; the overload that
                // takes wheres targets rows explicitly.
                var mCommand = mDTabRelation.GetUpdateCommand(mConnection, mTabRelation, null);
                mDTabRelation.AsynchroExec(mConnection, mCommand, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(null, ex);
            }
        }

        /// <summary>
        /// 异步修改数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="mTabRelation">数据对象</param>
        /// <param name="wheres">搜索条件</param>
        /// <param name="callback">信息回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MTabRelation mTabRelation, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mTabRelation == null) throw new Exception("参数异常");
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Same as the overload above except that wheres is passed to GetUpdateCommand to
                // choose the rows.
                var mCommand = mDTabRelation.GetUpdateCommand(mConnection, mTabRelation, wheres);
                mDTabRelation.AsynchroExec(mConnection, mCommand, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(null, ex);
            }
        }

        /// <summary>
        /// 异步修改数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="mTabRelations">数据对象列表</param>
        /// <param name="callback">信息回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MTabRelation> mTabRelations, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Null or empty input is reported as Success with AllCount 0 and nothing is
                // scheduled.
                if (mTabRelations == null || mTabRelations.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Success, AllCount = 0 });
                    return;
                }
                var mCommands = new List<ICommand>();
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mTabRelations)
                {
                    // Built with a null where list for each record, as in the synchronous batch
                    // update.
                    var mCommand = mDTabRelation.GetUpdateCommand(mConnection, item, null);
                    mCommands.Add(mCommand);
                }
                // All update commands go to AsynchroExec in one call; results reach the caller
                // only through the callback.
                mDTabRelation.AsynchroExec(mConnection, mCommands, callback);
            }
            catch (Exception ex)
            {
                // Error events for this batch carry the list size as AllCount, matching the
                // asynchronous batch insert.
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mTabRelations.Count });
                DBSqliteLog.BLL.Print.Error(null, ex);
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="wheres">搜索条件</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                // wheres is passed unchanged to GetDeleteCommand, which builds the delete
                // statement from it.
                var mCommand = mDTabRelation.GetDeleteCommand(mConnection, wheres);
                // Runs without callback or cancel token; a logged exception turns into false.
                return mDTabRelation.SynchroExec(mConnection, mCommand, null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(null, ex);
                return false;
            }
        }

        /// <summary>
        /// 异步删除
        /// </summary>
        /// <param name="dbKey">数据库索引，支持默认数据库与附属数据库，存放在公告主库/TsSqlite/目录与AnnSqlite/目录</param>
        /// <param name="wheres">搜索条件</param>
        /// <param name="callback">信息回调</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                var mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
                var mCommand = mDTabRelation.GetDeleteCommand(mConnection, wheres);
                // Hands the delete command to AsynchroExec; the method itself returns nothing, so
                // the outcome reaches the caller through the callback.
                mDTabRelation.AsynchroExec(mConnection, mCommand, callback);
            }
            catch (Exception ex)
            {
                // Here the error is logged before the callback runs, the reverse of the order in
                // the other asynchronous methods.
                DBSqliteLog.BLL.Print.Error(null, ex);
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            }
        }
    }
}
