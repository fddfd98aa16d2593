/*
 * Wraps one shared data-access object for the rules backup table in static insert, update, delete
 * and query methods, each of which opens a SQLite connection from the given key and hands the
 * built command or commands to that object. Synchronous methods run the work and return a boolean
 * or a result. The "Asyn" variants hand commands to an asynchronous executor and report through an
 * optional callback. Every method catches its own exceptions, logs them, and turns them into
 * false, null or an Exception-state callback instead of rethrowing. Batch methods build all
 * commands first and submit them together in one executor call.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

#endregion

namespace Pro.BidShenma.Bll.BidData;

/// <summary>
/// Static entry points only; the protected field lets derived classes reuse the same data-access
/// instance.
/// </summary>
public class BKRulesBackupBase
{
    /// <summary>
    /// Created once when the type is initialised and shared by every call, on every thread, and by
    /// subclasses, so whatever it keeps between calls is shared as well.
    /// </summary>
    protected static DKRulesBackup mDKRulesBackup = new DKRulesBackup();

    /// <summary>
    /// Runs a select through the data-access object with optional filter, sort, group, limit and
    /// column list; with no columns given, the choice is left to the data-access object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<MKRulesBackup> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null,
        SqlLimit limit = null, params ColumnName.EKRulesBackup[] columns)
    {
        try
        {
            // The connection is looked up per call by key rather than held by this class.
            var conn = ManagerConnection.GetSQLiteConnection(key);
            var list = mDKRulesBackup.GetList(conn, wheres, sorts, group, limit, columns);
            return list;
        }
        catch (Exception e)
        {
            DBSqliteLog.BLL.Print.Error("执行查询时发生异常", e);
        }

        // Reached only after a logged exception, so null means the query threw; callers should
        // check for null before iterating.
        return null;
    }


    /// <summary>
    /// Returns the single value produced for searchvalue under the given clauses, or null if the
    /// query threw; a null from a successful query cannot be told apart from a failure here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit,
        string searchvalue)
    {
        try
        {
            var conn = ManagerConnection.GetSQLiteConnection(key);
            return mDKRulesBackup.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
        }
        catch (Exception e)
        {
            DBSqliteLog.BLL.Print.Error("执行查询时发生异常", e);
        }

        return null;
    }

    #region **************************************添加数据实现***************************************

    /// <summary>
    ///     添加数据
    ///     同步方式
    /// </summary>
    /// <param name="mKRulesBackup">数据实体</param>
    /// <returns>成功返回true，否则返回false</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Insert(DBKey dbKey, MKRulesBackup mKRulesBackup)
    {
        try
        {
            // A null entity is thrown inside the try, so it is logged and reported as false like
            // any other failure rather than reaching the caller as an exception.
            if (mKRulesBackup == null) throw new Exception("该添加的数据为空");
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            var cmd = mDKRulesBackup.GetInsertCommand(conn, mKRulesBackup);
            // No callback is passed, so the outcome is known only through the returned boolean.
            return mDKRulesBackup.SynchroExec(conn, cmd, null);
        }
        catch (Exception e)
        {
            DBSqliteLog.BLL.Print.Error("执行插入数据时发生异常", e);
        }

        return false;
    }


    /// <summary>
    ///     添加数据
    ///     同步方式
    /// </summary>
    /// <param name="mKRulesBackups">添加的数据集</param> 
    /// <param name="callback">回调函数</param>
    /// <param name="cancle">任务可以终止</param>
    /// <returns>成功返回true，否则返回false</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Insert(DBKey dbKey, List<MKRulesBackup> mKRulesBackups, DBNonQueryCallBack callback = null,
        MDBTaskCancle cancle = null)
    {
        try
        {
            // Null and empty lists count as success: the listener gets Completed with AllCount 0
            // and true is returned without opening a connection.
            if (mKRulesBackups == null || mKRulesBackups.Count <= 0)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent
                    {
                        State = EQueryState.Completed,
                        AllCount = 0
                    });

                // True here means nothing was done, not that rows were written.
                return true;
            }

            var cmds = new List<ICommand>();
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            foreach (var item in mKRulesBackups)
            {
                // Cancellation is polled while commands are built, before anything runs; e.g. with
                // 3 items and the flag set after the first command is built, nothing executes, the
                // listener gets Cancle with AllCount 3, and false is returned.
                if (cancle != null && cancle.IsCancle)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent
                        {
                            State = EQueryState.Cancle,
                            AllCount = mKRulesBackups.Count
                        });
                    return false;
                }

                var cmd = mDKRulesBackup.GetInsertCommand(conn, item);
                cmds.Add(cmd);
            }

            // All commands go to the executor in one call, together with the listener and cancel
            // token, so progress and cancellation during execution are handled there.
            return mDKRulesBackup.SynchroExec(conn, cmds, callback, cancle);
        }
        catch (Exception e)
        {
            // A failure while building or executing still notifies the listener, with AllCount 0,
            // before the error is logged.
            if (callback != null)
                callback(new DBNonQueryEvent
                {
                    State = EQueryState.Exception,
                    AllCount = 0
                });

            DBSqliteLog.BLL.Print.Error("执行插入数据时发生异常", e);
        }

        return false;
    }


    /// <summary>
    ///     添加数据
    ///     异步方式
    /// </summary>
    /// <param name="mKRulesBackup">添加的数据</param>
    /// <param name="callback">回调函数</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AsynInsert(DBKey dbKey, MKRulesBackup mKRulesBackup, DBNonQueryCallBack callback = null)
    {
        try
        {
            // Only errors raised before AsynchroExec returns, such as this null check or command
            // building, are caught here; failures during the asynchronous run are reported, if at
            // all, through what AsynchroExec does with the callback.
            if (mKRulesBackup == null) throw new Exception("该添加的数据为空");
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            var cmd = mDKRulesBackup.GetInsertCommand(conn, mKRulesBackup);
            mDKRulesBackup.AsynchroExec(conn, cmd, callback);
        }
        catch (Exception e)
        {
            if (callback != null)
                callback(new DBNonQueryEvent
                {
                    State = EQueryState.Exception,
                    AllCount = 0
                });
            DBSqliteLog.BLL.Print.Error("执行插入数据时发生异常", e);
        }
    }


    /// <summary>
    ///     添加数据
    ///     异步方式
    /// </summary>
    /// <param name="mKRulesBackups">添加的数据</param>
    /// <param name="callback">回调函数</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AsynInsert(DBKey dbKey, List<MKRulesBackup> mKRulesBackups, DBNonQueryCallBack callback = null)
    {
        try
        {
            // Same empty-input rule as the synchronous batch, but nothing is returned, so the
            // callback alone signals completion.
            if (mKRulesBackups == null || mKRulesBackups.Count <= 0)
            {
                if (callback != null)
                    callback(new DBNonQueryEvent
                    {
                        State = EQueryState.Completed,
                        AllCount = 0
                    });
                return;
            }

            // Unlike the synchronous batch, this path has no cancel token, so every item is turned
            // into a command.
            var cmds = new List<ICommand>();
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            foreach (var item in mKRulesBackups)
            {
                var cmd = mDKRulesBackup.GetInsertCommand(conn, item);
                cmds.Add(cmd);
            }

            mDKRulesBackup.AsynchroExec(conn, cmds, callback);
        }
        catch (Exception e)
        {
            // The early return guarantees the list is non-null here, so reading Count is safe; the
            // listener gets the full item count, whereas the synchronous batch reports 0.
            if (callback != null)
                callback(new DBNonQueryEvent
                {
                    State = EQueryState.Exception,
                    AllCount = mKRulesBackups.Count
                });

            DBSqliteLog.BLL.Print.Error("执行插入数据时发生异常", e);
        }
    }

    #endregion

    #region **************************************更新数据实现***************************************

    /// <summary>
    ///     根据条件更新
    ///     同步方式
    /// </summary>
    /// <param name="mKRulesBackup">更新后的值，</param>        
    /// <param name="wheres">更新条件，如果where条件为空，则更新全部</param>
    /// <returns>成功返回true，否则返回false</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Update(DBKey dbKey, MKRulesBackup mKRulesBackup, List<SqlWhere> wheres = null)
    {
        try
        {
            // A null entity becomes a logged failure and a false return.
            if (mKRulesBackup == null) throw new Exception("该添加的数据为空");
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            // Conditions pass straight through, so the null default reaches GetUpdateCommand
            // unchanged.
            ICommand cmd = mDKRulesBackup.GetUpdateCommand(conn, mKRulesBackup, wheres);
            return mDKRulesBackup.SynchroExec(conn, cmd, null);
        }
        catch (Exception e)
        {
            DBSqliteLog.BLL.Print.Error("执行更新数据时发生异常", e);
        }

        return false;
    }


    /// <summary>
    ///     根据业务信息批量更新
    ///     同步方式
    /// </summary>
    /// <param name="mKRulesBackups">业务数据</param>
    /// <param name="callback">回调函数</param>
    /// <param name="cancle">任务可以终止</param>
    /// <returns>成功返回true，否则返回false</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Update(DBKey dbKey, List<MKRulesBackup> mKRulesBackups, DBNonQueryCallBack callback = null,
        MDBTaskCancle cancle = null)
    {
        try
        {
            // An empty batch counts as success, as in the batch insert.
            if (mKRulesBackups == null || mKRulesBackups.Count <= 0)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Completed, AllCount = 0 });
                return true;
            }

            var cmds = new List<ICommand>();
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            foreach (var item in mKRulesBackups)
            {
                if (cancle != null && cancle.IsCancle)
                {
                    if (callback != null)
                        callback(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKRulesBackups.Count });
                    return false;
                }

                // Each item is passed with null conditions, so how a row is matched is decided by
                // GetUpdateCommand from the entity itself.
                ICommand cmd = mDKRulesBackup.GetUpdateCommand(conn, item, null);
                cmds.Add(cmd);
            }

            // The listener and the cancel token are passed on, as in the batch insert, so the
            // executor reports the outcome and a cancel can stop the batch while it runs.
            return mDKRulesBackup.SynchroExec(conn, cmds, callback, cancle);
        }
        catch (Exception e)
        {
            // The listener learns of the failure with AllCount 0 before the error is logged.
            if (callback != null)
                callback(new DBNonQueryEvent
                {
                    State = EQueryState.Exception,
                    AllCount = 0
                });

            DBSqliteLog.BLL.Print.Error("执行插入数据时发生异常", e);
        }

        return false;
    }


    /// <summary>
    ///     根据某个业务信息更新
    ///     异步方式
    /// </summary>
    /// <param name="mKRulesBackup">业务信息</param>    
    /// <param name="callback">回调函数</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AsynUpdate(DBKey dbKey, MKRulesBackup mKRulesBackup, DBNonQueryCallBack callback = null)
    {
        try
        {
            if (mKRulesBackup == null) throw new Exception("该添加的数据为空");
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            // This overload always passes null conditions; use the overload taking wheres to
            // target rows explicitly.
            ICommand cmd = mDKRulesBackup.GetUpdateCommand(conn, mKRulesBackup, null);
            mDKRulesBackup.AsynchroExec(conn, cmd, callback);
        }
        catch (Exception e)
        {
            if (callback != null)
                callback(new DBNonQueryEvent
                {
                    State = EQueryState.Exception,
                    AllCount = 0
                });

            DBSqliteLog.BLL.Print.Error("执行更新数据时发生异常", e);
        }
    }


    /// <summary>
    ///     根据条件更新
    ///     异步方式
    /// </summary>
    /// <param name="mKRulesBackup">更新后的值，</param>   
    /// <param name="wheres">更新条件，如果where条件为空，则更新全部</param>
    /// <param name="callback">回调函数</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AsynUpdate(DBKey dbKey, MKRulesBackup mKRulesBackup, List<SqlWhere> wheres,
        DBNonQueryCallBack callback = null)
    {
        try
        {
            if (mKRulesBackup == null) throw new Exception("该添加的数据为空");
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            // Same as the overload above, but caller-supplied conditions are handed to
            // GetUpdateCommand.
            ICommand cmd = mDKRulesBackup.GetUpdateCommand(conn, mKRulesBackup, wheres);
            mDKRulesBackup.AsynchroExec(conn, cmd, callback);
        }
        catch (Exception e)
        {
            if (callback != null)
                callback(new DBNonQueryEvent
                {
                    State = EQueryState.Exception,
                    AllCount = 0
                });

            DBSqliteLog.BLL.Print.Error("执行更新数据时发生异常", e);
        }
    }


    /// <summary>
    ///     根据业务信息批量更新
    ///     异步方式
    /// </summary>
    /// <param name="mKRulesBackups">业务信息</param> 
    /// <param name="callback">回调函数</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AsynUpdate(DBKey dbKey, List<MKRulesBackup> mKRulesBackups, DBNonQueryCallBack callback = null)
    {
        try
        {
            if (mKRulesBackups == null || mKRulesBackups.Count <= 0)
            {
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Completed, AllCount = 0 });
                return;
            }

            var cmds = new List<ICommand>();
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            // No cancellation check: all items become commands and are sent in one asynchronous
            // call.
            foreach (var item in mKRulesBackups)
            {
                ICommand cmd = mDKRulesBackup.GetUpdateCommand(conn, item, null);
                cmds.Add(cmd);
            }

            mDKRulesBackup.AsynchroExec(conn, cmds, callback);
        }
        catch (Exception e)
        {
            // The list is known non-null here because of the early return, so the full count is
            // reported.
            if (callback != null)
                callback(new DBNonQueryEvent
                {
                    State = EQueryState.Exception,
                    AllCount = mKRulesBackups.Count
                });
            DBSqliteLog.BLL.Print.Error("执行更新数据时发生异常", e);
        }
    }

    #endregion

    #region **************************************删除数据实现***************************************

    /// <summary> 
    ///     根据条件删除
    ///     同步
    /// </summary>
    /// <param name="wheres">删除条件</param>
    /// <returns>删除成功返回true，否则返回false</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
    {
        try
        {
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            // wheres is not checked here; whatever GetDeleteCommand does with null or empty
            // conditions decides which rows are removed, so build the list deliberately.
            var cmd = mDKRulesBackup.GetDeleteCommand(conn, wheres);
            return mDKRulesBackup.SynchroExec(conn, cmd, null);
        }
        catch (Exception e)
        {
            DBSqliteLog.BLL.Print.Error("执行删除时发生异常", e);
        }

        return false;
    }

    /// <summary>
    ///     根据条件删除
    ///     异步
    /// </summary>
    /// <param name="wheres">删除条件</param>
    /// <param name="callback">回调函数</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
    {
        try
        {
            var conn = ManagerConnection.GetSQLiteConnection(dbKey);
            var cmd = mDKRulesBackup.GetDeleteCommand(conn, wheres);
            // Returns as soon as the command is handed off; the callback carries the result.
            mDKRulesBackup.AsynchroExec(conn, cmd, callback);
        }
        catch (Exception e)
        {
            // Here the error is logged before the listener is told, the reverse of the other
            // asynchronous methods, so a throwing callback cannot suppress the log entry.
            DBSqliteLog.BLL.Print.Error("执行删除时发生异常", e);
            if (callback != null)
                callback(new DBNonQueryEvent
                {
                    State = EQueryState.Exception,
                    AllCount = 0
                });
        }
    }

    #endregion
}
