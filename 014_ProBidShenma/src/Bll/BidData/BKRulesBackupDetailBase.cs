/*
 * Wraps a data-access object for a rules-backup-detail SQLite table in static methods that read,
 * insert, update and delete rows. Each method resolves a connection from the given DBKey through
 * ManagerConnection, has the shared data-access instance build one or more commands, and then
 * either runs them synchronously (returning data or a bool) or hands them to AsynchroExec with a
 * callback. Every method catches its own exceptions and logs them through DBSqliteLog, so failures
 * reach the caller as null, false or an Exception callback event rather than as thrown errors.
 * Batch methods build every command before executing any, and treat a null or empty list as an
 * immediate FINISH.
 */
using Pro.BidShenma.Model.BidData;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidShenma.Dal.BidData;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// All members are static and work through one shared field, so callers use the class without
    /// creating an instance.
    /// </summary>
    public class BKRulesBackupDetailBase
    {
        /// <summary>
        /// Created once with the class and used by every method below to build commands and execute
        /// them; no other state is kept between calls.
        /// </summary>
        protected static DKRulesBackupDetail mDKRulesBackupDetail = new DKRulesBackupDetail();

        /// <summary>
        /// 搜索表数据
        /// </summary>
        /// <param name="wheres">where条件集合</param>
        /// <param name="sorts">排序集合</param>
        /// <param name="group">分组条件和having条件</param>
        /// <param name="limit">检索最大数/起始检索点</param>
        /// <param name="columns">检索的字段</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKRulesBackupDetail> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ColumnName.EKRulesBackupDetail[] columns)
        {
            // On any exception the method returns null rather than an empty list, so callers must
            // check for null before iterating.
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(key);
                // columns arrives as an empty array when the caller names none; it and the
                // optional parts that default to null are passed on unchanged.
                var list = mDKRulesBackupDetail.GetList(connection, wheres, sorts, group, limit, columns);
                return list;
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 搜索表数据出错：", ex);
                return null;
            }
        }



        /// <summary>
        /// 执行简单的sql命令，返回值为条命令的查询结果
        /// </summary>
        /// <param name="wheres">where条件集合</param>
        /// <param name="sorts">排序集合</param>
        /// <param name="group">分组条件和having条件</param>
        /// <param name="limit">检索最大数/起始检索点</param>
        /// <param name="searchvalue"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            // A null return can come from a logged error or from a query whose single value is
            // null, so the value alone does not tell the two apart.
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(key);
                // searchvalue is passed through unchanged as the expression whose single value
                // ExecuteScalar returns.
                var value = mDKRulesBackupDetail.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
                return value;
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 执行简单的sql命令出错：", ex);
                return null;
            }
        }


        /// <summary>
        /// 新增表数据
        /// </summary>
        /// <param name="mKRulesBackupDetail">数据项–BLL下的KRulesBackupDetail类可用于过程传值</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail)
        {
            try
            {
                // Throwing here sends a null item into the catch block, so it is logged and
                // reported as false instead of reaching the caller as an exception.
                if (mKRulesBackupDetail == null) throw new Exception("数据不能为空");

                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmd = mDKRulesBackupDetail.GetInsertCommand(connection, mKRulesBackupDetail);
                // The bool from SynchroExec is returned as is, so false can mean either a failed
                // execution or a caught exception.
                return mDKRulesBackupDetail.SynchroExec(connection, cmd);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 新增表数据出错：", ex);
                return false;
            }
        }

        /// <summary>
        /// 新增表数据
        /// </summary>
        /// <param name="mKRulesBackupDetails">数据项–BLL下的KRulesBackupDetail类可用于过程传值</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<MKRulesBackupDetail> mKRulesBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list counts as success: the callback gets FINISH with AllCount
                // 0, and true is returned before any connection is looked up.
                if (mKRulesBackupDetails == null || mKRulesBackupDetails.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.FINISH, AllCount = 0, });
                    return true;
                }

                List<ICommand> cmds = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Commands are only collected in this loop, so a cancellation seen here means
                // nothing has been written yet.
                foreach (var item in mKRulesBackupDetails)
                {
                    // Example: with 3 items and cancellation set after the first command is built,
                    // the callback gets Cancle with AllCount 3 and false is returned, with no rows
                    // inserted.
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKRulesBackupDetails.Count, });
                        return false;
                    }
                    var cmd = mDKRulesBackupDetail.GetInsertCommand(connection, item);
                    cmds.Add(cmd);
                }
                // callback and cancle are handed on, so from here progress, finish and any later
                // cancellation are reported by SynchroExec.
                return mDKRulesBackupDetail.SynchroExec(connection, cmds, callback, cancle);
            }
            catch (Exception ex)
            {
                // The callback is told Exception with AllCount 0 before the error is logged, so a
                // listener waiting on this batch is released even when building a command fails.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0, });
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 新增表数据出错：", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail, DBNonQueryCallBack callback = null)
        {
            try
            {
                // The method returns nothing, so for a null item the Exception event sent to the
                // callback in the catch block is the caller's only sign of failure.
                if (mKRulesBackupDetail == null) throw new Exception("数据不能为空");

                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmd = mDKRulesBackupDetail.GetInsertCommand(connection, mKRulesBackupDetail);
                // Only exceptions raised while getting the connection, building the command or
                // handing it off are caught here; the outcome of the execution itself comes
                // through the callback passed to AsynchroExec.
                mDKRulesBackupDetail.AsynchroExec(connection, cmd, callback);

            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0, });
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 异步新增表数据出错：", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynInsert(DBKey dbKey, List<MKRulesBackupDetail> mKRulesBackupDetails, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Same empty-input rule as the synchronous batch insert, but with no return value
                // the FINISH event is the only result.
                if (mKRulesBackupDetails == null || mKRulesBackupDetails.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.FINISH, AllCount = 0, });
                    return;
                }

                // This overload takes no cancellation object, so every command is built and handed
                // off once the list is non-empty.
                List<ICommand> cmds = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mKRulesBackupDetails)
                {
                    var cmd = mDKRulesBackupDetail.GetInsertCommand(connection, item);
                    cmds.Add(cmd);
                }
                mDKRulesBackupDetail.AsynchroExec(connection, cmds, callback);
            }
            catch (Exception ex)
            {
                // Unlike the synchronous batch, AllCount here is the list length; the list cannot
                // be null at this point because a null list returns before the try body goes
                // further.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = mKRulesBackupDetails.Count, });
                DBSqliteLog.BLL.Print.Error("异步批量新增表数据出错：", ex);
            }
        }

        /// <summary>
        /// 更新表数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKRulesBackupDetail">数据项–过滤条件用wheres表示</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail, List<SqlWhere> wheres)
        {
            try
            {
                if (mKRulesBackupDetail == null) throw new Exception("数据不能为空");

                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's wheres decide which rows the update touches; the item supplies the
                // values.
                var cmd = mDKRulesBackupDetail.GetUpdateCommand(connection, mKRulesBackupDetail, wheres);
                return mDKRulesBackupDetail.SynchroExec(connection, cmd);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 更新表数据出错：", ex);
                return false;
            }
        }

        /// <summary>
        /// 更新表数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKRulesBackupDetails">数据项–过滤条件直接从数据项自动生成</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Update(DBKey dbKey, List<MKRulesBackupDetail> mKRulesBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Empty input is reported as FINISH with AllCount 0 and returns true, matching the
                // batch insert.
                if (mKRulesBackupDetails == null || mKRulesBackupDetails.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.FINISH, AllCount = 0, });
                    return true;
                }

                List<ICommand> cmds = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mKRulesBackupDetails)
                {
                    // Cancellation is checked before each command is built, so stopping here
                    // returns false with nothing updated and reports AllCount as the full list
                    // length.
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKRulesBackupDetails.Count, });
                        return false;
                    }
                    // null wheres is passed for every item, unlike the single Update, so which
                    // rows each command touches is decided by GetUpdateCommand from the item
                    // alone.
                    var cmd = mDKRulesBackupDetail.GetUpdateCommand(connection, item, null);
                    cmds.Add(cmd);
                }
                return mDKRulesBackupDetail.SynchroExec(connection, cmds, callback, cancle);
            }
            catch (Exception ex)
            {
                // Reports Exception with AllCount 0 before logging, the same order as the batch
                // insert.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0, });
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 更新表数据出错：", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKRulesBackupDetail == null) throw new Exception("数据不能为空");

                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Passes null wheres like the batch update; the overload that follows takes the
                // caller's wheres instead.
                var cmd = mDKRulesBackupDetail.GetUpdateCommand(connection, mKRulesBackupDetail, null);
                mDKRulesBackupDetail.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0, });
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 异步更新表数据出错：", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKRulesBackupDetail == null) throw new Exception("数据不能为空");

                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Same path as the overload above, except the caller's wheres pick the target
                // rows.
                var cmd = mDKRulesBackupDetail.GetUpdateCommand(connection, mKRulesBackupDetail, wheres);
                mDKRulesBackupDetail.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0, });
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 异步更新表数据出错：", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, List<MKRulesBackupDetail> mKRulesBackupDetails, DBNonQueryCallBack callback = null)
        {
            try
            {
                // A null or empty list ends with FINISH and AllCount 0, and no connection is
                // looked up.
                if (mKRulesBackupDetails == null || mKRulesBackupDetails.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.FINISH, AllCount = 0, });
                    return;
                }

                List<ICommand> cmds = new List<ICommand>();
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (var item in mKRulesBackupDetails)
                {
                    // Each item gets its own command with null wheres, built before any is
                    // executed.
                    var cmd = mDKRulesBackupDetail.GetUpdateCommand(connection, item, null);
                    cmds.Add(cmd);

                }
                mDKRulesBackupDetail.AsynchroExec(connection, cmds, callback);
            }
            catch (Exception ex)
            {
                // AllCount carries the number of items that were meant to be updated, as in the
                // async batch insert.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = mKRulesBackupDetails.Count, });
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 异步批量更新表数据出错：", ex);
            }
        }

        /// <summary>
        /// 删除表数据
        /// </summary>
        /// <param name="wheres">过滤条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                // wheres is passed on without any check here, so what a null or empty list deletes
                // is decided by GetDeleteCommand.
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmd = mDKRulesBackupDetail.GetDeleteCommand(connection, wheres);
                return mDKRulesBackupDetail.SynchroExec(connection, cmd);
            }
            catch (Exception ex)
            {
                // Logged and reported as false, so a caller cannot tell a failed lookup from a
                // failed execution by the result alone.
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 删除表数据出错：", ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                var connection = ManagerConnection.GetSQLiteConnection(dbKey);
                var cmd = mDKRulesBackupDetail.GetDeleteCommand(connection, wheres);
                // The delete runs through AsynchroExec, so its result reaches the caller only
                // through callback.
                mDKRulesBackupDetail.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase 异步删除表数据出错：", ex);
                // The error is logged first, and the callback is then given Exception with
                // AllCount 0, so listeners are released and told that nothing was deleted.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Exception, AllCount = 0, });
            }
        }


    }
}
