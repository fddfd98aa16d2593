/*
 * Business-layer access to a database-version table stored in SQLite, exposed as static methods
 * that all share one static data-access object. Each method looks up a connection from the given
 * key and asks that object to build one or more commands. It then runs them either synchronously,
 * returning a bool or value, or asynchronously, reporting through a callback. Every method catches
 * its own exceptions and logs them under a tag naming the method. It then returns null or false,
 * and where a callback was supplied, also raises an Error event. Callers therefore learn of
 * failures only through return values and events, never through exceptions.
 */
using Pro.Bidding.SQLite;
using Pro.BidShenma.Model.BidReport;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidShenma.Model.BidReport.ColumnName;
using DBLog = Pro.BidSqlite.DBLog;

namespace Pro.BidShenma.Bll.BidReport
{
	/// <summary>
	/// 数据库版本管理
	/// </summary>
	public class BDBVersionBase
	{
        /// <summary>
        /// 数据接口对象
        /// </summary>
        protected static Dal.BidReport.DDBVersion mDDBVersion = new Dal.BidReport.DDBVersion();

        /// <summary>
        /// 按条件查询,返回泛型集合
		/// </summary>
		/// <remarks>SQLite</remarks>
        /// <param name="key">连接的key值</param>
        /// <param name="wheres">查询条件</param>
        /// <param name="sorts">排序对象</param>
        /// <param name="group">group by分组条件</param>
        /// <param name="limit">TOP LIMIT页长度</param>
        /// <param name="columns">需要提取的列名</param>
        /// <returns>查询结果</returns>
        public static List<MDBVersion> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EDBVersion[] columns)
        {
            // The whole lookup sits inside the try, so a null return means a failure was caught
            // and logged here rather than a query result.
            try
            {
                // A connection is looked up from the key on every call instead of being kept, and
                // that same object is handed to each data-access call below.
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                // Filter, sort, group, limit and column arguments pass through unchanged; this
                // layer adds no conditions of its own.
                return mDDBVersion.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                // The exception is swallowed after logging; only the null return below tells the
                // caller something went wrong.
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[GetList()]", e);
                return null;
            }
        }

        /// <summary>
        /// 按条件查数据库版本管理信息,返回单个值
        /// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="key">连接的key值</param>
        /// <param name="wheres">查询条件集</param>
        /// <param name="sorts">排序条件集</param>
        /// <param name="group">分组条件</param>
        /// <param name="limit">限制</param>
        /// <param name="searchvalue">查找列名</param>
        /// <returns>查询结果</returns>
        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            // A null result can come from the data-access call itself or from the catch below, so
            // callers cannot tell the two apart by the value alone.
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                // searchvalue names the column expression whose single value is read back.
                return mDDBVersion.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception e)
            {
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[GetScalar()]", e);
                return null;
            }
        }

		/// <summary>
		/// 新增数据库版本管理
        /// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersion">MDBVersion对象</param>
        /// <returns>成功 true</returns>
        public static bool Insert(DBKey dbKey, MDBVersion mDBVersion)
        {
            try
            {
                // Throwing here sends a null argument into the local catch, so the caller gets
                // false and a log entry instead of an exception.
                if (mDBVersion == null) throw new Exception("相应的数据对象为NULL");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDDBVersion.GetInsertCommand(conn, mDBVersion);
                // The single-row form passes no callback and no cancellation, so it has no
                // progress reporting; the bool from SynchroExec is returned as is.
                return mDDBVersion.SynchroExec(conn, command, null, null);
            }
            catch (Exception e)
            {
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[Insert()]", e);
                return false;
            }
        }

        /// <summary>
        /// 插入相应的数据列表对应的表记录，并返回是否插入成功
        /// </summary>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersions">被插入的数据对象列表</param>
        /// <param name="callback">回调函数</param>
        /// <param name="cancle">取消任务操作</param>
        public static bool Insert(DBKey dbKey, List<MDBVersion> mDBVersions, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                //检查参数
                if (mDBVersions == null ||mDBVersions.Count <= 0)
                {
                    // A null or empty list counts as success: the callback gets Complete with
                    // AllCount 0, and true is returned before any connection is looked up.
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Complete, AllCount = 0 });
                    return true;
                }
                // All commands are collected first and handed to one SynchroExec call, so nothing
                // is given to the executor until every row's command has been built.
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MDBVersion mDBVersion in mDBVersions)
                {
                    // Cancellation is polled once per row while commands are built. Example: with
                    // 5 rows and cancel set after 2 are built, the third pass raises Cancle with
                    // AllCount 5 and returns false. The 2 built commands are dropped without
                    // reaching SynchroExec.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mDBVersions.Count });
                        return false;
                    }
			        ICommand command = mDDBVersion.GetInsertCommand(conn, mDBVersion);
                    commands.Add(command);
                }
                // The cancel object is passed on as well, so cancellation can still be observed by
                // SynchroExec after building has finished.
                return mDDBVersion.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                // In the synchronous list overloads the Error event carries AllCount 0, so it
                // cannot be read as the number of rows attempted. Because the callback runs inside
                // the catch block, an exception thrown by the callback itself leaves the method.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[Insert()]", e);
                return false;
            }
        }

		/// <summary>
        /// 异步新增数据库版本管理
        /// </summary>
        /// <remarks>SQLite</remarks>
		/// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersion">MDBVersion对象</param>
        /// <param name="callback">回调函数</param>
	    public static void AsynInsert(DBKey dbKey, MDBVersion mDBVersion, DBNonQueryCallBack callback = null)
		{
            // The catch covers only what is thrown before AsynchroExec returns; any later outcome
            // is reported by AsynchroExec through the callback.
            try
            {
                // A null object produces an Error event with AllCount 0 plus a log entry, and no
                // exception reaches the caller.
                if (mDBVersion == null) throw new Exception("相应的数据对象为NULL");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDDBVersion.GetInsertCommand(conn, mDBVersion);
                mDDBVersion.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[AsynInsert()]", e);
            }
		}

        /// <summary>
        /// 异步插入相应的数据列表对应的表记录，并返回是否插入成功
        /// </summary>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersions">被插入的数据对象列表</param>
        /// <param name="callback">回调函数</param>
        public static void AsynInsert(DBKey dbKey, List<MDBVersion> mDBVersions, DBNonQueryCallBack callback = null)
        {
            // This overload takes no cancellation object, so every row's command is always built
            // and handed off.
            try
            {
                //检查参数
                if (mDBVersions == null ||mDBVersions.Count <= 0)
                {
                    // The empty-list Complete event is raised directly on the caller's thread
                    // before returning, not through AsynchroExec.
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Complete, AllCount = 0 });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MDBVersion mDBVersion in mDBVersions)
                {
			        ICommand command = mDDBVersion.GetInsertCommand(conn, mDBVersion);
                    commands.Add(command);
                }
                // The whole command list goes to AsynchroExec in one call; this method returns
                // without waiting for the result.
                mDDBVersion.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                // Unlike the synchronous overloads, the Error event here reports the list length.
                // The list is known to be non-null at this point, because null returned early
                // above.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mDBVersions.Count });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[AsynInsert()]", e);
            }
        }

        /// <summary>
        /// 【数据压缩：拼单条插入以提高写入速度】插入相应的数据列表对应的表记录，并返回是否插入成功
        /// </summary>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersions">被插入的数据对象列表</param>
        /// <param name="pattern">插入行列模式</param>
        /// <param name="callback">回调函数</param>
        /// <param name="cancle">取消任务操作</param>
        public static bool InsertBySplicing(DBKey dbKey, List<MDBVersion> mDBVersions, EInsertPattern pattern = EInsertPattern.BY_ROW, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            // The splicing variant builds a single command for the whole list through
            // GetInsertBySplicingCommand, shaped by pattern (BY_ROW when omitted).
            try
            {
                //检查参数
                if (mDBVersions == null ||mDBVersions.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Complete, AllCount = 0 });
                    return true;
                }
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The combined command is built before cancellation is checked, so its building
                // cost is paid even when the task is already cancelled.
                ICommand command = mDDBVersion.GetInsertBySplicingCommand(conn, mDBVersions, pattern);
                // Cancellation is checked once, between building and running. Example: with 1000
                // rows and cancel already set, the spliced command is built but not executed,
                // Cancle is raised with AllCount 1000, and false is returned.
                if (cancle != null && cancle.IsCancle)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mDBVersions.Count });
                    return false;
                }
                // The one spliced command gets both the callback and the cancel object, so
                // progress and later cancellation are left to SynchroExec.
                return mDDBVersion.SynchroExec(conn, command, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[InsertBySplicing()]", e);
                return false;
            }
        }

		/// <summary>
		/// 【数据压缩：拼单条插入以提高写入速度】异步新增
		/// </summary>
		/// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersions">被插入的数据对象列表</param>
        /// <param name="pattern">插入行列模式</param>
        /// <param name="callback">回调函数</param>
	    public static void AsynInsertBySplicing(DBKey dbKey, List<MDBVersion> mDBVersions, EInsertPattern pattern = EInsertPattern.BY_ROW, DBNonQueryCallBack callback = null)
		{
            // There is no cancel parameter here; once the list is non-empty, the spliced command
            // is always built and handed off.
            try
            {
                //检查参数
                if (mDBVersions == null ||mDBVersions.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Complete, AllCount = 0 });
                    return;
                }
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // As in InsertBySplicing, the whole list becomes one command built according to
                // pattern.
                ICommand command = mDDBVersion.GetInsertBySplicingCommand(conn, mDBVersions, pattern);
                mDDBVersion.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                // The Error event reports the list length here, matching the other asynchronous
                // list overloads.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mDBVersions.Count });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[AsynInsertBySplicing()]", e);
            }
		}

        /// <summary>
        /// 修改数据库版本管理
        /// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersion">MDBVersion对象</param>
        /// <param name="wheres">whrere条件</param>
        /// <returns>成功 true</returns>
        public static bool Update(DBKey dbKey, MDBVersion mDBVersion, List<SqlWhere> wheres)
        {
            // This overload is the synchronous path that lets the caller choose the target rows
            // through wheres.
            try
            {
                if (mDBVersion == null) throw new Exception("相应的数据对象为NULL");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's conditions go to GetUpdateCommand together with the object that
                // supplies the new values.
                ICommand command = mDDBVersion.GetUpdateCommand(conn, mDBVersion, wheres);
                return mDDBVersion.SynchroExec(conn, command, null, null);
            }
            catch (Exception e)
            {
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[Update()]", e);
                return false;
            }
        }

        /// <summary>
        /// 更新相应的数据列表对应的表记录
        /// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersions">待更新的数据对象列表</param>
        /// <param name="callback">回调函数</param>
        /// <param name="cancle">取消任务操作</param>
        public static bool Update(DBKey dbKey, List<MDBVersion> mDBVersions, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                //检查参数
                if (mDBVersions == null ||mDBVersions.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Complete, AllCount = 0 });
                    return true;
                }
                // Commands are gathered first and executed together, mirroring the synchronous
                // list insert.
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MDBVersion mDBVersion in mDBVersions)
                {
                    // Cancellation works as in the list insert: it is checked per row while
                    // building, and a hit returns false before SynchroExec is reached.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mDBVersions.Count });
                        return false;
                    }
                    // Each row is given null conditions, so which record a row updates depends
                    // entirely on how GetUpdateCommand treats a null where list for that object.
                    ICommand command = mDDBVersion.GetUpdateCommand(conn, mDBVersion, null);
			        commands.Add(command);
                }
                // The cancel object is forwarded so SynchroExec can also stop partway through
                // execution.
                return mDDBVersion.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[Update()]", e);
                return false;
            }
        }

		/// <summary>
		/// 异步修改数据库版本管理
		/// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersion">MDBVersion对象</param>
        /// <param name="callback">回调函数</param>
	    public static void AsynUpdate(DBKey dbKey, MDBVersion mDBVersion, DBNonQueryCallBack callback = null)
		{
            try
            {
                if (mDBVersion == null) throw new Exception("相应的数据对象为NULL");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // This two-argument form passes null conditions like the list overloads; use the
                // overload with wheres to target rows explicitly.
                ICommand command = mDDBVersion.GetUpdateCommand(conn, mDBVersion, null);
                mDDBVersion.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[AsynUpdate()]", e);
            }
		}

        /// <summary>
        /// 按条件异步修改数据库版本管理
        /// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersion">MDBVersion对象</param>
        /// <param name="wheres">whrere条件</param>
        /// <param name="callback">回调函数</param>
        public static void AsynUpdate(DBKey dbKey, MDBVersion mDBVersion, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mDBVersion == null) throw new Exception("相应的数据对象为NULL");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's conditions are passed through unchanged; this is the only
                // asynchronous update that accepts them.
                ICommand command = mDDBVersion.GetUpdateCommand(conn, mDBVersion, wheres);
                mDDBVersion.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[AsynUpdate()]", e);
            }
        }

        /// <summary>
        /// 异步更新相应的数据列表对应的表记录
        /// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="mDBVersions">待更新的数据对象列表</param>
        /// <param name="callback">回调函数</param>
        public static void AsynUpdate(DBKey dbKey, List<MDBVersion> mDBVersions, DBNonQueryCallBack callback = null)
        {
            try
            {
                //检查参数
                if (mDBVersions == null ||mDBVersions.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Complete, AllCount = 0 });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MDBVersion mDBVersion in mDBVersions)
                {
			        // As in the synchronous list update, each row's command is built with null
			        // conditions.
			        ICommand command = mDDBVersion.GetUpdateCommand(conn, mDBVersion, null);
                    commands.Add(command);
                }
                mDDBVersion.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                // The Error event reports the list length; the list is non-null here because null
                // returned early.
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mDBVersions.Count });
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[AsynUpdate()]", e);
            }
        }

        /// <summary>
        /// 删除相应的数据列表对应的表记录【警告：请在启用事务的情况下执行该方法】
        /// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="wheres">whrere条件</param>
        /// <returns>成功 true</returns>
        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            // Delete has no argument guard; wheres goes to GetDeleteCommand as given, so what an
            // empty or null list deletes is decided there.
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDDBVersion.GetDeleteCommand(conn, wheres);
                // Success returns from inside the try; only the failure path falls through to the
                // final return.
                return mDDBVersion.SynchroExec(conn, command, null, null);
            }
            catch (Exception e)
            {
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[Delete()]", e);
            }
            // This line is reached only after an exception has been caught and logged.
            return false;
        }

        /// <summary>
        /// 异步删除相应的数据列表对应的表记录
        /// </summary>
        /// <remarks>SQLite</remarks>
        /// <param name="dbKey">连接的key值</param>
        /// <param name="wheres">whrere条件</param>
        /// <param name="callback">回调函数</param>
        public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand command = mDDBVersion.GetDeleteCommand(conn, wheres);
                // The caller does not wait; the result of the delete arrives only through the
                // callback.
                mDDBVersion.AsynchroExec(conn, command, callback);
            }
            catch (Exception e)
            {
                // Here the log entry is written before the callback is raised, the reverse of the
                // other asynchronous methods. A failure is therefore logged even if the callback
                // itself throws.
                DBLog.DBSqliteLog.BLL.Print.Error("ERROR: FUNC[AsynDelete()]", e);
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            }
        }
    }
}
