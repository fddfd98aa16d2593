/*
 * Static business-layer wrappers that read, insert, update and delete MKTabRelationBackupDetail
 * rows in a SQLite database chosen by a DBKey. Each method gets a connection from
 * ManagerConnection and asks the shared DKTabRelationBackupDetail instance to build a command or
 * run a query. It then passes the command to that instance's synchronous or asynchronous executor.
 * Exceptions never leave these methods: they are logged through DBSqliteLog with a localized
 * message key, and the method returns null or false. The asynchronous variants and the synchronous
 * list variants also send an Error event to the callback when one is given. List variants build
 * one command per item first and then execute the whole list in a single executor call.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using System.Data.Common;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Dal;
using Pro.BidShenma.Model;

using System.Security.Cryptography;
using Pro.BidShenma.Common;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
	/// <summary>
	/// Holds no instance state: every member is static, so callers use the class name directly and
	/// all work is delegated to the single data-access field.
	/// </summary>
	public class BKTabRelationBackupDetailBase
	{//业务逻辑层
		/// <summary>
		/// Created once when the type is initialized and shared by every method and every caller;
		/// all command building, queries and execution in this class go through this one object.
		/// </summary>
		protected static DKTabRelationBackupDetail mDKTabRelationBackupDetail=new DKTabRelationBackupDetail();
		/// <summary>
		///  获取列表
		/// </summary>
		/// <param name="key">数据库配置信息</param>
		/// <param name="wheres">筛选条件列表</param>
		/// <param name="sorts">排序条件列表</param>
		/// <param name="group">分组条件列表</param>
		/// <param name="limit">分页条件</param>
		/// <param name="columns">导出字段列表</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<MKTabRelationBackupDetail> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKTabRelationBackupDetail[] columns)
		{
			// Any exception from connecting or querying is caught and logged, and the method then
			// falls through to return null.
			try
			{
                // A connection is looked up per call from the key rather than cached in this
                // class.
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);

                // If the caller passes no columns, the params array is empty rather than null;
                // what an empty column list selects is decided by the data layer.
                List<MKTabRelationBackupDetail> mKTabRelationBackupDetails = mDKTabRelationBackupDetail.GetList(conn, wheres, sorts, group, limit, columns);

				return mKTabRelationBackupDetails;
			}
			catch (Exception exc) 
			{ 
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_GetList"), exc); 
			}

			return null;
		}
		/// <summary>
		/// Runs a single-value query shaped by the same filter, sort, group and limit objects as
		/// GetList, with searchvalue naming what to compute. It returns the executor's value as is,
		/// or null after logging a failure.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
		{
			try
			{
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
				return mDKTabRelationBackupDetail.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
			}
			catch (Exception exc) 
			{ 
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_GetScalar"), exc); 
			}

			return null;
		}
		/// <summary>
		///  同步插入列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetail">插入的数据</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Insert(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail)
		{
			try
			{
				// A null item is turned into an exception so it takes the shared logging path and
				// yields false, instead of reaching the command builder.
				if (mKTabRelationBackupDetail == null) 
                    throw new Exception(Pro.BidShenma.Common.LanguageKit.Format("exp_tablenotexist"));
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand mCommond = mDKTabRelationBackupDetail.GetInsertCommand(conn, mKTabRelationBackupDetail);
				// No callback or cancel token is passed, so the executor's boolean result is the
				// only outcome the caller sees.
				bool result = mDKTabRelationBackupDetail.SynchroExec(conn, mCommond, null, null);

				return result;
			}
			catch (Exception exc) 
			{
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_Insert"), exc); 
			}
			return false;
		}
		/// <summary>
		///  同步插入列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetails">插入的数据</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Insert(DBKey dbKey, List<MKTabRelationBackupDetail> mKTabRelationBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				// A null or empty list counts as success: the callback gets Completed with
				// AllCount 0, true is returned, and no connection is requested.
				if (mKTabRelationBackupDetails == null || mKTabRelationBackupDetails.Count <= 0) 
				{
					if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Completed, AllCount = 0 }); }
                    return true;
                }
				List<ICommand> mCommonds = new List<ICommand>();
                // The connection is fetched only after the empty check, and every command in the
                // batch is built against this same connection.
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKTabRelationBackupDetail mKTabRelationBackupDetail in mKTabRelationBackupDetails)
				{
					// Cancellation is checked before each command is built. For example, with 5
					// items and cancel set after 2 commands are built, nothing is executed, the
					// callback gets Cancle with AllCount 5, and false is returned.
					if (cancle != null && cancle.IsCancle) 
					{
						if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mKTabRelationBackupDetails.Count }); }
						return false;
					}
					ICommand mCommond = mDKTabRelationBackupDetail.GetInsertCommand(conn, mKTabRelationBackupDetail);
                    mCommonds.Add(mCommond);
                }
				// The callback and cancel token are forwarded so the executor can report progress
				// and stop during execution; its result becomes this method's result.
				return mDKTabRelationBackupDetail.SynchroExec(conn, mCommonds, callback, cancle);
			}
			catch (Exception exc) 
			{ 
				// On failure the Error event carries AllCount 0, whatever the list size was.
				if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 }); }
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_Insert"), exc); 
			}

			return false;
		}
		/// <summary>
		///  异步插入单条列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetail">插入的数据</param>
		/// <param name="callback">异步返回的函数</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynInsert(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail, DBNonQueryCallBack callback = null)
		{
			try
			{
				// Rejecting null here means the callback receives an Error event and a log entry
				// is written, rather than a command being built from null.
				if (mKTabRelationBackupDetail == null) 
                    throw new Exception(LanguageKit.Format("exp_tablenotexist"));

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand mCommond = mDKTabRelationBackupDetail.GetInsertCommand(conn, mKTabRelationBackupDetail);

                // Returns right after dispatch; success is reported only through the callback.
                // Only exceptions thrown while building or dispatching are caught by this method.
                mDKTabRelationBackupDetail.AsynchroExec(conn, mCommond, callback);
			}
			catch (Exception exc) 
			{ 
				if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 }); }
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_AsynInsert"), exc); 
			}
		}
		/// <summary>
		///  异步插入列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetails">插入的数据</param>
		/// <param name="callback">异步返回的函数</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynInsert(DBKey dbKey, List<MKTabRelationBackupDetail> mKTabRelationBackupDetails, DBNonQueryCallBack callback = null)
		{
			try
			{
				// For an empty list the Completed event is raised directly inside this call, on
				// the caller's thread, before the method returns.
				if (mKTabRelationBackupDetails == null || mKTabRelationBackupDetails.Count <= 0) 
				{
					if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Completed, AllCount = 0 }); }
					return; 
				}
                List<ICommand> mCommonds = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				// This overload takes no cancel token, so every item gets a command and the whole
				// list is always dispatched.
				foreach (MKTabRelationBackupDetail mKTabRelationBackupDetail in mKTabRelationBackupDetails)
				{
                    ICommand mCommond = mDKTabRelationBackupDetail.GetInsertCommand(conn, mKTabRelationBackupDetail);
                    mCommonds.Add(mCommond);
                }
                mDKTabRelationBackupDetail.AsynchroExec(conn, mCommonds, callback);
            }
            catch (Exception exc) 
			{ 
				// Reading Count is safe here because a null list already returned above. Unlike
				// the synchronous list Insert, the Error event reports the full list size.
				if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mKTabRelationBackupDetails.Count }); }
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_AsynInsert"), exc); 
			}
		}
		/// <summary>
		///  同步更新列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetail">需要更新的数据</param>
		/// <param name="wheres">数据筛选条件</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Update(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail, List<SqlWhere> wheres)
		{
			try
			{
				if (mKTabRelationBackupDetail == null) 
                    throw new Exception(Pro.BidShenma.Common.LanguageKit.Format("exp_tablenotexist"));
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The wheres list is handed to the command builder unchanged and decides which
                // rows the single item's values are written to.
                ICommand mCommond = mDKTabRelationBackupDetail.GetUpdateCommand(conn, mKTabRelationBackupDetail, wheres);
				bool result = mDKTabRelationBackupDetail.SynchroExec(conn, mCommond, null, null);

				return result;
			}
			catch (Exception exc) 
			{ 
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_Update"), exc); 
			}
			return false;
		}
		/// <summary>
		///  同步更新列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetails">需要更新的数据</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Update(DBKey dbKey, List<MKTabRelationBackupDetail> mKTabRelationBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				// The empty-list contract matches the list Insert: Completed with AllCount 0 and a
				// true result.
				if (mKTabRelationBackupDetails == null || mKTabRelationBackupDetails.Count <= 0) 
				{
					if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Completed, AllCount = 0 }); }
                    return true;
                }
				List<ICommand> mCommonds = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKTabRelationBackupDetail mKTabRelationBackupDetail in mKTabRelationBackupDetails)
				{
					// This check only stops command building. Once the loop finishes, cancelling
					// mid-run is up to the executor through the forwarded token.
					if (cancle != null && cancle.IsCancle) 
					{
						if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mKTabRelationBackupDetails.Count }); }
						return false;
					}
					// Each update is built with null filters, so which row each item changes is
					// left to how the data layer handles a null wheres list.
					ICommand mCommond = mDKTabRelationBackupDetail.GetUpdateCommand(conn, mKTabRelationBackupDetail, null);
                    mCommonds.Add(mCommond);
                }
                return mDKTabRelationBackupDetail.SynchroExec(conn, mCommonds, callback, cancle);
            }
			catch (Exception exc) 
			{ 
				// As with the list Insert, the Error event reports AllCount 0 rather than the list
				// size.
				if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 }); }
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_Update"), exc); 
			}

			return false;
		}
		/// <summary>
		///  异步更新单条列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetail">需要更新的数据</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynUpdate(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail, DBNonQueryCallBack callback = null)
		{
			// Rejects null for the same reason as AsynInsert, so the callback sees an Error event.
			try
			{
				if (mKTabRelationBackupDetail == null) 
                    throw new Exception(Pro.BidShenma.Common.LanguageKit.Format("exp_tablenotexist"));

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // Like the list updates, this overload passes null filters; use the wheres
                // overload below to target rows explicitly.
                ICommand mCommond = mDKTabRelationBackupDetail.GetUpdateCommand(conn, mKTabRelationBackupDetail, null);

                mDKTabRelationBackupDetail.AsynchroExec(conn, mCommond, callback);
            }
            catch (Exception exc) 
			{ 
				if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 }); }
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_AsynUpdate"), exc); 
			}
		}
		/// <summary>
		///  异步更新单条列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetail">需要更新的数据</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynUpdate(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKTabRelationBackupDetail == null) 
                    throw new Exception(Pro.BidShenma.Common.LanguageKit.Format("exp_tablenotexist"));

                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The caller's filters are passed through unchanged and choose the rows to update.
                ICommand mCommond = mDKTabRelationBackupDetail.GetUpdateCommand(conn, mKTabRelationBackupDetail, wheres);

                mDKTabRelationBackupDetail.AsynchroExec(conn, mCommond, callback);
            }
            catch (Exception exc) 
			{ 
				if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 }); }
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_AsynUpdate"), exc); 
			}
		}
		/// <summary>
		///  异步更新列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="mKTabRelationBackupDetails">需要更新的数据</param>
		/// <param name="callback">异步返回的函数</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynUpdate(DBKey dbKey, List<MKTabRelationBackupDetail> mKTabRelationBackupDetails, DBNonQueryCallBack callback = null)
		{
			try
			{
				// Same empty-list handling as the asynchronous list insert: Completed fires right
				// away and nothing is dispatched.
				if (mKTabRelationBackupDetails == null || mKTabRelationBackupDetails.Count <= 0) 
				{
					if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Completed, AllCount = 0 }); }
					return; 
				}
                List<ICommand> mCommonds = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKTabRelationBackupDetail mKTabRelationBackupDetail in mKTabRelationBackupDetails)
				{
                    // Every item is built with null filters, matching the synchronous list Update.
                    ICommand mCommond = mDKTabRelationBackupDetail.GetUpdateCommand(conn, mKTabRelationBackupDetail, null);
                    mCommonds.Add(mCommond);
                }
                mDKTabRelationBackupDetail.AsynchroExec(conn, mCommonds, callback);
            }
            catch (Exception exc) 
			{
                // The list is known to be non-null here, so the Error event can report its full
                // size.
                if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mKTabRelationBackupDetails.Count }); }
                DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_AsynUpdate"), exc); 
			}
		}
		/// <summary>
		///  同步删除列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="wheres">数据筛选条件</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
		{
			try
			{
				// There is no guard on wheres: which rows a null or empty filter list removes is
				// decided entirely by GetDeleteCommand.
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand mCommond = mDKTabRelationBackupDetail.GetDeleteCommand(conn, wheres);
				// Runs without callback or cancel token; false comes either from the executor or
				// from a caught exception.
				bool result = mDKTabRelationBackupDetail.SynchroExec(conn, mCommond, null, null);

				return result;
			}
			catch (Exception exc) 
			{ 
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_Delete"), exc); 
			}
			return false;
		}
		/// <summary>
		///  异步删除单条列表数据
		/// </summary>
		/// <param name="dbKey">数据库配置信息</param>
		/// <param name="wheres">数据筛选条件</param>
		/// <param name="callback">异步返回的函数</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				// Builds and dispatches the delete in one step; the result arrives only through
				// the callback.
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand mCommond = mDKTabRelationBackupDetail.GetDeleteCommand(conn, wheres);

                mDKTabRelationBackupDetail.AsynchroExec(conn, mCommond, callback);
            }
            catch (Exception exc) 
			{ 
				// Here the log entry is written before the callback runs, the reverse of the other
				// asynchronous methods, so the failure is recorded even if the callback itself
				// throws.
				DBSqliteLog.BLL.Print.Error(Pro.BidShenma.Common.LanguageKit.Format("error_AsynDelete"), exc);
                if (callback != null) { callback(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 }); }
            }
		}
	}
}
