/*
 * Wraps the version-record data access object in static calls that each resolve a SQLite
 * connection from a DBKey, ask the shared DDBVersion instance to build a select, scalar, insert,
 * update or delete command, and run it through SynchroExec or AsynchroExec. Every method catches
 * exceptions from its body, logs them through DBSqliteLog, and turns them into a null or false
 * result or an eException event for the optional callback. Batch overloads treat a null or empty
 * list as an immediate success and report it as eCompleted with AllCount 0. Only the synchronous
 * batch overloads take a cancel token, which is checked while commands are built and then passed
 * on to SynchroExec.
 */
using Pro.BidQH360.Dal.BidReport;
using Pro.BidQH360.Model.BidReport;
using Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Data.Common;

namespace Pro.BidQH360.Bll.BidReport
{
    /// <summary>
    /// Stateless static facade: callers pick the connection through the DBKey on each call, and all
    /// command building and execution is delegated to the single DDBVersion held below.
    /// </summary>
    public class BDBVersionBase
    {
        /// <summary>
        /// One DAL instance shared by every static method and every thread that calls them; it is
        /// created once, when the class is first used.
        /// </summary>
        protected static DDBVersion mDDBVersion = new DDBVersion();

        /// <summary>
        /// 查询数据记录
        /// </summary>
        /// <param name="key"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static List<MDBVersion> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EDBVersion[] columns)
        {
            try
            {
                // The connection is looked up on each call and handed to the DAL; nothing in this
                // class closes or disposes it.
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);

                // When the caller passes no columns, the params array arrives empty rather than
                // null, and it is forwarded as is.
                List<MDBVersion> mlist = mDDBVersion.GetList(connection, wheres, sorts, group, limit, columns);

                return mlist;
            }
            catch(Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("查询数据记录出错", ex);

                // Callers must test for null, since a failed query yields null rather than an
                // empty list.
                return null;
            }
        }


        /// <summary>
        /// 执行语句，一般执行表值查询
        /// </summary>
        /// <param name="key"></param>
        /// <param name="wheres"></param>
        /// <param name="sorts"></param>
        /// <param name="group"></param>
        /// <param name="limit"></param>
        /// <param name="searchvalue"></param>
        /// <returns></returns>
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                // A null return can come from this catch block, so for a caller null also covers a
                // failed call that has already been logged.
                return mDDBVersion.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("执行语句，一般执行表值查询出错", ex);

                return null;
            }
        }



        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersion"></param>
        /// <returns></returns>
        public static bool Insert(DBKey dbKey,  MDBVersion mDBVersion)
        {
            try
            {
                // The null check throws inside the try block, so a null record is logged and
                // reported as false instead of reaching the caller as an exception.
                if (mDBVersion == null)
                    throw new Exception($"插入的参数不能为空");

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                ICommand command = mDDBVersion.GetInsertCommand(connection, mDBVersion);

                return mDDBVersion.SynchroExec(connection, command);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error($"插入数据错误", ex);

                return false;
            }
        }


        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersions"></param>
        /// <param name="callback"></param>
        /// <param name="cancle"></param>
        /// <returns></returns>
        public static bool Insert(DBKey dbKey, List<MDBVersion> mDBVersions, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list counts as success: the callback gets eCompleted with
                // AllCount 0 and no connection is opened.
                if (mDBVersions == null || mDBVersions.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCompleted, AllCount = 0 });
                    return true;
                }

                List<ICommand> cmds = new List<ICommand>();

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MDBVersion mDBVersion in mDBVersions)
                {
                    // Cancellation is checked before each command is built. With three records and
                    // cancel set after the first is built, the callback gets eCalcle with AllCount
                    // 3 and false is returned; SynchroExec is never reached, so nothing is
                    // written.
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCalcle, AllCount = mDBVersions.Count });
                        return false;
                    }

                    ICommand command = mDDBVersion.GetInsertCommand(connection, mDBVersion);

                    cmds.Add(command);
                }

                // All commands built above go to SynchroExec in one call, together with the
                // callback and the cancel token, so progress and final state come from there.
                return mDDBVersion.SynchroExec(connection, cmds, callback, cancle);
            }
            catch (Exception ex)
            {
                // In this synchronous overload the exception event always carries AllCount 0,
                // whatever the list size.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = 0 });

                DBSqliteLog.BLL.Print.Error($"插入数据错误", ex);

                return false;
            }
        }


        /// <summary>
        /// 异步插入数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersion"></param>
        /// <param name="callback"></param>
        public static void AsynInsert(DBKey dbKey, MDBVersion mDBVersion, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mDBVersion == null)
                    throw new Exception("插入的参数不能为空");

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                ICommand command = mDDBVersion.GetInsertCommand(connection, mDBVersion);
                // The method returns void, so the caller learns the outcome of the insert only
                // through the callback.
                mDDBVersion.AsynchroExec(connection, command, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("异步插入数据错误", ex);
            }
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersions"></param>
        /// <param name="callback"></param>
        public static void AsynInsert(DBKey dbKey, List<MDBVersion> mDBVersions, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mDBVersions == null || mDBVersions.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCompleted, AllCount = 0 });
                    return;
                }


                List<ICommand> cmds = new List<ICommand>();

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // This asynchronous overload has no cancel token, so every record in the list is
                // turned into a command.
                foreach (MDBVersion mDBVersion in mDBVersions)
                {
                    ICommand command = mDDBVersion.GetInsertCommand(connection, mDBVersion);

                    cmds.Add(command);
                }


                mDDBVersion.AsynchroExec(connection, cmds, callback);
            }
            catch (Exception ex)
            {
                // Unlike the synchronous overload, the exception event carries the list size. The
                // list cannot be null here, because the null case returned before the try body
                // could throw.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = mDBVersions.Count });

                DBSqliteLog.BLL.Print.Error("插入数据错误", ex);
            }
        }



        /// <summary>
        /// 执行多个插入批量 采用拼值操作
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersions"></param>
        /// <param name="pattern"></param>
        /// <param name="callback"></param>
        /// <param name="cancle"></param>
        /// <returns></returns>
        public static bool InsertBySplicing(DBKey dbKey, List<MDBVersion> mDBVersions, EInsertPattern pattern = EInsertPattern.eReplace, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mDBVersions == null || mDBVersions.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCompleted, AllCount = 0 });
                    return true;
                }

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // A single command is built for the whole list; the pattern, eReplace by default,
                // is handed to the DAL unchanged.
                ICommand command = mDDBVersion.GetInsertBySplicingCommand(connection, mDBVersions, pattern);

                // Cancellation is checked only once, after the whole command is built. If cancel
                // was set during the build, the command is dropped unexecuted, the callback gets
                // eCalcle with the list size, and false is returned.
                if (cancle != null && cancle.IsCancle)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCalcle, AllCount = mDBVersions.Count });
                    return false;
                }

                // The callback and cancel token go on to SynchroExec, which decides how progress
                // and completion are reported for the single command.
                return mDDBVersion.SynchroExec(connection, command, callback, cancle);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入数据错误, 使用拼值操作", ex);

                return false;
            }
        }


        /// <summary>
        /// 异步执行多个插入批量 采用拼值操作
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersions"></param>
        /// <param name="pattern"></param>
        /// <param name="callback"></param>
        public static void AsynInsertBySplicing(DBKey dbKey, List<MDBVersion> mDBVersions, EInsertPattern pattern = EInsertPattern.eReplace, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mDBVersions == null || mDBVersions.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCompleted, AllCount = 0 });
                    return;
                }

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDDBVersion.GetInsertBySplicingCommand(connection, mDBVersions, pattern);

                // No cancel check in this asynchronous variant; once the command is built it is
                // always handed to AsynchroExec.
                mDDBVersion.AsynchroExec(connection, command, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = mDBVersions.Count });
                DBSqliteLog.BLL.Print.Error("插入数据错误, 使用拼值操作", ex);
            }
        }




        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersion"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public static bool Update(DBKey dbKey, MDBVersion mDBVersion, List<SqlWhere> wheres)
        {
            try
            {
                // Null is rejected by throwing inside the try, so the caller sees false and a log
                // entry rather than an exception.
                if (mDBVersion == null)
                    throw new Exception("mMDBVersion " + "\t 数据不能为null");

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // The where list is forwarded unchecked; which rows the update touches is decided
                // by GetUpdateCommand, including for a null or empty list.
                ICommand cmd = mDDBVersion.GetUpdateCommand(connection, mDBVersion, wheres);

                return mDDBVersion.SynchroExec(connection, cmd);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("更新数据错误", ex);

                return false;
            }
        }

        /// <summary>
        /// 更新多个数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersions"></param>
        /// <param name="callback"></param>
        /// <param name="cancle"></param>
        /// <returns></returns>
        public static bool Update(DBKey dbKey, List<MDBVersion> mDBVersions, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (mDBVersions == null || mDBVersions.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCompleted, AllCount = 0 });
                    return true;
                }

                List<ICommand> cmds = new List<ICommand>();

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                foreach (MDBVersion mDBVersion in mDBVersions)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCalcle, AllCount = mDBVersions.Count });
                        return false;
                    }

                    // Each record is built with the GetUpdateCommand overload that takes no where
                    // list, unlike the single-record Update above, so row matching per record is
                    // left to the DAL.
                    ICommand mCommand = mDDBVersion.GetUpdateCommand(connection, mDBVersion);

                    cmds.Add(mCommand);
                }

                // As in the batch insert, the callback and cancel token are passed on, so the
                // callback gets progress and completion from this call.
                return mDDBVersion.SynchroExec(connection, cmds, callback, cancle);
            }
            catch (Exception ex)
            {
                // Like the batch insert, a failure reports AllCount 0 to the callback and false to
                // the caller.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = 0 });

                DBSqliteLog.BLL.Print.Error("更新数据错误", ex);

                return false;
            }
        }

        /// <summary>
        /// 异步更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersion"></param>
        /// <param name="callback"></param>
        public static void AsynUpdate(DBKey dbKey, MDBVersion mDBVersion, DBNonQueryCallBack callback = null)
        {

            try
            {
                if (mDBVersion == null)
                    throw new Exception("mMDBVersion " + "\t 数据不能为null");

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // Uses the overload without a where list, the same one the batch updates use; the
                // next AsynUpdate overload is the one that takes explicit conditions.
                ICommand cmd = mDDBVersion.GetUpdateCommand(connection, mDBVersion);

                mDDBVersion.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                // Errors are reported to the callback first and logged afterwards.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("异步更新数据错误", ex);
            }
        }

        /// <summary>
        /// 异步更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersion"></param>
        /// <param name="wheres"></param>
        /// <param name="callback"></param>
        public static void AsynUpdate(DBKey dbKey, MDBVersion mDBVersion, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mDBVersion == null)
                    throw new Exception("mMDBVersion " + "\t 数据不能为null");

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);

                // The caller's where list goes to the DAL untouched, as in the synchronous
                // single-record Update.
                ICommand cmd = mDDBVersion.GetUpdateCommand(connection, mDBVersion, wheres);

                mDDBVersion.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("异步更新数据错误", ex);
            }
        }

        /// <summary>
        /// 异步更新数据
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="mDBVersions"></param>
        /// <param name="callback"></param>
        public static void AsynUpdate(DBKey dbKey, List<MDBVersion> mDBVersions, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mDBVersions == null || mDBVersions.Count <= 0)
                {
                    callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eCompleted, AllCount = 0 });
                    return;
                }

                List<ICommand> commands = new List<ICommand>();

                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MDBVersion mDBVersion in mDBVersions)
                {
                    // Each record becomes its own command, and the whole list is handed to
                    // AsynchroExec in one call.
                    ICommand mCommand = mDDBVersion.GetUpdateCommand(connection, mDBVersion);

                    commands.Add(mCommand);
                }

                mDDBVersion.AsynchroExec(connection, commands, callback);
            }
            catch (Exception ex)
            {
                // The list is non-null here, since the null case returned before anything could
                // throw, so AllCount gives the number of records that were submitted.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = mDBVersions.Count });
                DBSqliteLog.BLL.Print.Error("异步插入数据错误", ex);
            }
        }


        /// <summary>
        ///  删除某些行
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                // The where list is not checked here for null or empty; which rows are removed
                // depends entirely on how GetDeleteCommand handles it.
                ICommand cmd = mDDBVersion.GetDeleteCommand(connection, wheres);

                // The result is false both when SynchroExec reports failure and when an exception
                // is caught below.
                return mDDBVersion.SynchroExec(connection, cmd);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("异步执行删除错误", ex);

                return false;
            }

        }


        /// <summary>
        /// 异步删除某些行
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="wheres"></param>
        /// <param name="callback"></param>
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDDBVersion.GetDeleteCommand(connection, wheres);

                // Nothing is returned, so the callback is the caller's only view of how the delete
                // went.
                mDDBVersion.AsynchroExec(connection, cmd, callback);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error("异步执行删除错误", ex);
                // Here the error is logged before the callback runs, so it is recorded even if the
                // callback itself throws.
                callback?.Invoke(new DBNonQueryEvent { State = EQueryState.eException, AllCount = 0 });
            }
        }




    }


}
