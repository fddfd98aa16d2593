/*
 * Static business-layer methods over the keyword day-report downloaded-date table: each resolves a
 * DbConnection from a DBKey through ManagerConnection, asks the shared data-access object for a
 * query or for insert, update or delete commands, and runs them with SynchroExec or hands them to
 * AsynchroExec. The connection is always fetched before any command is built, because every
 * command builder takes it. Every method catches its exceptions and logs them through DBSqliteLog,
 * turning them into a null or false result; those that take a DBNonQueryCallBack also report State
 * Error through it. Each batch method treats a null or empty list as finished work and reports
 * Complete with AllCount 0 without touching the database.
 */
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Pro.BidQH360.Bll.BidData
{
	///<summary>
	///BKeywordDayReportDownloadedDateBase 的摘要说明
	///CreateTime : 2023/12/6 17:46:12
	///</summary>  
	public class BKeywordDayReportDownloadedDateBase
	{
        #region 静态成员
        /// <summary>
        /// One data-access instance, created when the class loads and shared by every static method
        /// here (and by derived classes, since it is protected), so no method creates its own.
        /// </summary>
        protected static Pro.BidQH360.Dal.BidData.DKeywordDayReportDownloadedDate mDKeywordDayReportDownloadedDate = new Pro.BidQH360.Dal.BidData.DKeywordDayReportDownloadedDate();
        #endregion

        #region 相关方法
        ///<summary>
        ///增删改查操作
        ///</summary>
        #region 查询数据
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns"></param>
        public static List<Pro.BidQH360.Model.BidData.MKeywordDayReportDownloadedDate> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params Pro.BidQH360.Model.BidData.ColumnName.EKeywordDayReportDownloadedDate[] columns)
        {
            try
            {
                // The key selects which SQLite database is read; this wrapper adds nothing to the
                // query beyond passing the caller's filters, sorting, grouping, limit and column
                // list straight through.
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                // An empty params array of columns is passed on as given; which columns that
                // selects is decided by the data layer.
                return mDKeywordDayReportDownloadedDate.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("查询数据出错",e);
                // Null here means the query failed and was logged, so callers must check for null
                // before iterating the result.
                return null;
            }
        }
        
        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="searchvalue"></param>
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                // searchvalue is passed through unchanged as the expression whose single value
                // ExecuteScalar returns.
                return mDKeywordDayReportDownloadedDate.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception e)
            {
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("查询数据出错",e);
                // As with GetList, a null result stands for a logged failure; callers cannot tell
                // it apart from a query whose scalar was itself null.
                return null;
            }
        }
        #endregion
        #region 插入数据
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <remarks>
        /// 注意： 函数采用不同的参数，来区分 批量插入和 多表插入等功能，
        ///       1. 批量插入功能 用List&lt;MKeywordDayReportDownloadedDate&gt;
        /// </remarks>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDate"></param>
        public static bool Insert(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate)
        {
            try
            {
                // A null record is turned into an exception on purpose so that it flows through
                // the same catch, gets logged, and yields false instead of reaching the command
                // builder.
                if (mKeywordDayReportDownloadedDate == null)
                    throw new Exception("插入数据对 mKeywordDayReportDownloadedDate 不能为null");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                ICommand command = mDKeywordDayReportDownloadedDate.GetInsertCommand(connection, mKeywordDayReportDownloadedDate);

                // The boolean returned by SynchroExec is the method's result; any exception
                // becomes false below.
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, command);
            }
            catch (Exception e)
            {
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("插入数据出错",e);
                return false;
            }
        }

        /// <summary>
        /// 批量插入
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDates"></param>
        /// <param name="cancle"></param>
        /// <param name="callback"></param>
        public static bool Insert(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // For a batch of 3 records, the list is non-empty, so one insert command per
                // record is built below and all 3 are run together by a single SynchroExec call.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    // 返回信息
                    callback?.Invoke(new DBNonQueryEvent
                    {
                        State = EQueryState.Complete,
                        AllCount = 0
                    });
                    // An empty batch counts as success, so callers receive true and a Complete
                    // event with AllCount 0.
                    return true;
                }

                // Commands are collected first and only executed after the loop, so a cancel
                // during building leaves the database untouched.
                List<ICommand> commands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate in mKeywordDayReportDownloadedDates)
                {
                    // Cancellation is checked before each command is built. Example: with 3
                    // records and IsCancle already true on the second pass, one command has been
                    // built, the callback gets Cancle with AllCount 3, and false is returned
                    // without executing anything.
                    if (cancle != null && cancle.IsCancle)
                    {
                        // 返回信息
                        callback?.Invoke(new DBNonQueryEvent
                        {
                            State = EQueryState.Cancle,
                            AllCount = mKeywordDayReportDownloadedDates.Count
                        });
                        return false;
                    }
                    ICommand command = mDKeywordDayReportDownloadedDate.GetInsertCommand(connection, mKeywordDayReportDownloadedDate);
                    commands.Add(command);
                }

                // The callback and cancel token are handed on here, so progress and any cancel
                // raised during execution are reported by SynchroExec rather than by this method.
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, commands, callback, cancle);
            }
            catch (Exception e)
            {
                // The sync batch reports AllCount 0 on error, while the async batch variants
                // report the list's count; callers reading AllCount should not rely on it matching
                // across the two.
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = 0
                });

				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("插入数据出错",e);
                    
                return false;
            }
        }
        /// <summary>
        /// 异步插入数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDate"></param>
        public static void AsynInsert(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate, DBNonQueryCallBack callback = null)
        {
            // Unlike the sync single Insert, this variant returns nothing; success or failure
            // reaches the caller only through the callback or the log.
            try
            {
                if (mKeywordDayReportDownloadedDate == null)
                    throw new Exception("插入数据对 mKeywordDayReportDownloadedDate 不能为null");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                ICommand command = mDKeywordDayReportDownloadedDate.GetInsertCommand(connection, mKeywordDayReportDownloadedDate);

                // Only setup failures, such as a null record, a connection error or a failure in
                // building the command, are caught here; what happens once AsynchroExec has
                // accepted the command is reported through the callback it was given.
                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);
            }
            catch (Exception e)
            {
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = 0
                });

				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("异步插入数据出错",e);
            }
        }

        /// <summary>
        /// 异步批量插入数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDates"></param>
        public static void AsynInsert(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, DBNonQueryCallBack callback = null)
        {
            try
            {
                // This async batch takes no cancel token, so once the commands are handed off
                // there is no way to stop them from here.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent
                    {
                        State = EQueryState.Complete,
                        AllCount = 0
                    });
                    // Returning after the Complete event means the callback fires exactly once for
                    // an empty or null list.
                    return;
                }

                List<ICommand> commands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate in mKeywordDayReportDownloadedDates)
                {
                    // One command per record, in list order, all built on the same connection
                    // before any is executed.
                    ICommand command = mDKeywordDayReportDownloadedDate.GetInsertCommand(connection, mKeywordDayReportDownloadedDate);
                    commands.Add(command);
                }

                // The whole list goes to AsynchroExec as one call, so the callback receives the
                // batch's events rather than one event per record.
                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, commands, callback);
            }
            catch (Exception e)
            {
                // The list cannot be null here, since a null list returned early above, so reading
                // Count is guarded by that check.
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = mKeywordDayReportDownloadedDates.Count
                });

				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("异步批量插入数据出错", e);
            }
        }
        /// <summary>
        /// 采用高性能拼接插入方式
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDates"></param>
        /// <param name="pattern"></param>
        /// <param name="callback"></param>
        /// <param name="cancle"></param>
        public static bool InsertBySplicing(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, EInsertPattern pattern = EInsertPattern.KAUTO, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // Same empty-list contract as the other batch methods: true plus a Complete event
                // with AllCount 0.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent
                    {
                        State = EQueryState.Complete,
                        AllCount = 0
                    });
                    return true;
                }

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                
                // All records go into one spliced command rather than one command per record;
                // pattern (KAUTO by default) is passed on to choose how the data layer splices
                // them.
                ICommand command = mDKeywordDayReportDownloadedDate.GetInsertBySplicingCommand(connection, mKeywordDayReportDownloadedDates, pattern);
                   
                // Cancellation is checked only once, after the single spliced command is built,
                // because there is no per-record loop to interrupt; a cancel set during building
                // is still caught here before execution.
                if (cancle != null && cancle.IsCancle)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayReportDownloadedDates.Count });
                    return false;
                }

                // A single command is executed but the callback and cancel token still go along,
                // so the executor can report progress or stop it.
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, command, callback, cancle);
            }
            catch (Exception e)
            {
                // Sync splicing reports AllCount 0 on error, matching the sync batch Insert rather
                // than the async variants.
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = 0
                });
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("批量插入数据出错", e);
                return false;
            }
        }

        /// <summary>
        /// 异步 高性能拼接方式插入
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDates"></param>
        /// <param name="pattern"></param>
        /// <param name="callback"></param>
        public static void AsynInsertBySplicing(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, EInsertPattern pattern = EInsertPattern.KAUTO, DBNonQueryCallBack callback = null)
        {
            try
            {
                // The async splicing variant mirrors InsertBySplicing but has no cancel token and
                // returns nothing.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent
                    {
                        State = EQueryState.Complete,
                        AllCount = 0
                    });
                    return;
                }

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                
                // One spliced command covers the whole list, so AsynchroExec receives a single
                // command rather than a list.
                ICommand command = mDKeywordDayReportDownloadedDate.GetInsertBySplicingCommand(connection, mKeywordDayReportDownloadedDates, pattern);

                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);
            }
            catch (Exception e)
            {
                // Reports the full list count on error, like the other async batch methods; the
                // early return above guarantees the list is not null.
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = mKeywordDayReportDownloadedDates.Count
                });
                
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("异步批量插入数据出错", e);
            }
        }
        #endregion
        #region 更新
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDate"></param>
        /// <param name="wheres"></param>
        public static bool Update(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate, List<SqlWhere> wheres)
        {
            try
            {
                // Same null guard as Insert, routed through the catch so a null record yields
                // false and a log entry.
                if (mKeywordDayReportDownloadedDate == null)
                    throw new Exception("插入数据对 mKeywordDayReportDownloadedDate 不能为null");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // The caller's wheres decide which rows this update touches.
                ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate, wheres);

                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, command);
            }
            catch (Exception e)
            {
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("更新数据出错", e);
                return false;
            }
        }

        /// <summary>
        /// 批量更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDates"></param>
        /// <param name="callback"></param>
        /// <param name="cancle"></param>
        public static bool Update(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // For the batch update, unlike the single-record Update, no conditions can be
                // supplied by the caller.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    // 返回信息
                    callback?.Invoke(new DBNonQueryEvent
                    {
                        State = EQueryState.Complete,
                        AllCount = 0
                    });
                    return true;
                }

                List<ICommand> commands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate in mKeywordDayReportDownloadedDates)
                {
                    // Same per-record cancel check as the batch Insert: a cancel before execution
                    // returns false with AllCount equal to the whole list and runs nothing.
                    if (cancle != null && cancle.IsCancle)
                    {
                        // 返回信息
                        callback?.Invoke(new DBNonQueryEvent
                        {
                            State = EQueryState.Cancle,
                            AllCount = mKeywordDayReportDownloadedDates.Count
                        });
                        return false;
                    }
                    // Null is passed for the conditions, so which row each record updates is left
                    // entirely to GetUpdateCommand.
                    ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate, null);
                    commands.Add(command);
                }

                // The callback and token are handed on, so progress and a cancel raised after
                // every command is built are reported by the executor, not by this method.
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, commands, callback, cancle);
            }
            catch (Exception e)
            {
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = 0
                });

				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("批量更新数据出错", e);
                    
                return false;
            }
        }
        /// <summary>
        /// 异步更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDate"></param>
        public static void AsynUpdate(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayReportDownloadedDate == null)
                    throw new Exception("插入数据对 mKeywordDayReportDownloadedDate 不能为null");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // This overload also passes null conditions, so it behaves like one element of the
                // batch update; use the overload taking wheres to target rows explicitly.
                ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate, null);

                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);
            }
            catch (Exception e)
            {
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = 0
                });
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("异步更新数据出错", e);
            }
        }

        /// <summary>
        /// 异步更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDate"></param>
        public static void AsynUpdate(DBKey dbKey, MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKeywordDayReportDownloadedDate == null)
                    throw new Exception("插入数据对 mKeywordDayReportDownloadedDate 不能为null");
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // The caller's wheres are forwarded, making this the async counterpart of the
                // single-record sync Update.
                ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate, wheres);

                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);
            }
            catch (Exception e)
            {
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = 0
                });
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("异步更新数据出错", e);
            }
        }

        /// <summary>
        /// 异步批量更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mKeywordDayReportDownloadedDates"></param>
        public static void AsynUpdate(DBKey dbKey, List<MKeywordDayReportDownloadedDate> mKeywordDayReportDownloadedDates, DBNonQueryCallBack callback = null)
        {
            try
            {
                // Empty or null list: a single Complete event with AllCount 0 and nothing is
                // queued.
                if (mKeywordDayReportDownloadedDates == null || mKeywordDayReportDownloadedDates.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent
                    {
                        State = EQueryState.Complete,
                        AllCount = 0
                    });
                    return;
                }

                List<ICommand> commands = new List<ICommand>();
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MKeywordDayReportDownloadedDate mKeywordDayReportDownloadedDate in mKeywordDayReportDownloadedDates)
                {
                    // As in the sync batch, each record's update is built with null conditions,
                    // leaving row matching to the data layer.
                    ICommand command = mDKeywordDayReportDownloadedDate.GetUpdateCommand(connection, mKeywordDayReportDownloadedDate, null);
                    commands.Add(command);
                }

                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, commands, callback);
            }
            catch (Exception e)
            {
                // The list is known to be non-null here because of the early return, so its Count
                // is reported with the Error state.
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = mKeywordDayReportDownloadedDates.Count
                });

				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("异步批量更新数据出错", e);
            }
        }
        #endregion
        #region 删除
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="wheres"></param>
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // The wheres go straight to GetDeleteCommand, so which rows are deleted depends
                // entirely on the conditions the caller supplies.
                ICommand command = mDKeywordDayReportDownloadedDate.GetDeleteCommand(connection, wheres);
                return mDKeywordDayReportDownloadedDate.SynchroExec(connection, command);
            }
            catch (Exception e)
            {
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("删除数据出错", e);
                // False means the delete failed and was logged; it is the same value returned for
                // any exception in this method.
                return false;
            }
        }

        /// <summary>
        /// 异步删除数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="wheres"></param>
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // Same command as the sync Delete, but its outcome reaches the caller only through
                // the callback.
                ICommand command = mDKeywordDayReportDownloadedDate.GetDeleteCommand(connection, wheres);
                mDKeywordDayReportDownloadedDate.AsynchroExec(connection, command, callback);
            }
            catch (Exception e)
            {
                // Here the error is logged before the callback fires, the reverse of the other
                // async methods, so a callback that throws will not prevent the log entry.
                Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error("异步删除数据出错", e);
                callback?.Invoke(new DBNonQueryEvent
                {
                    State = EQueryState.Error,
                    AllCount = 0
                });
            }
        }
        #endregion
        #endregion
	}
}
