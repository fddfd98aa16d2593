/*
 * Gives the TabBackupDetail table business-layer entry points for reading, inserting, updating and
 * deleting rows in a SQLite database chosen by a DBKey. Each call that passes its input check gets
 * a connection from ManagerConnection. The shared DKTabBackupDetail builds ICommand objects on
 * that connection, and they go to its synchronous or asynchronous executor. Failures are caught
 * and logged rather than thrown: reads return null, synchronous writes return false, and writes
 * that take a callback also report through it. Batch writes build every command first and hand the
 * whole list over in one call, with outcomes reported as DBNonQueryEvent states.
 */
using ColumnName = Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Dal.BidData;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Bll.BidData
{
	/// <summary>
	/// 数据表TabBackupDetail业务类
	/// </summary>
	public class BKTabBackupDetailBase
	{
		/// <summary>
		/// Created once by the static constructor before any static member runs. It is shared by
		/// every method here and, being protected, by subclasses.
		/// </summary>
		protected static DKTabBackupDetail mDKTabBackupDetail;

		static BKTabBackupDetailBase()
		{
			mDKTabBackupDetail = new DKTabBackupDetail();
		}

		#region //将数据表TabBackupDetail内容加载到对象列表中
		/// <summary>
		/// 将数据表TabBackupDetail内容加载到对象列表中
		/// </summary>
		/// <returns></returns>	
		public static List<MKTabBackupDetail> GetList(DBKey key, List<SqlWhere> wheres,
		List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params ColumnName.EKTabBackupDetail[] columns)
		{
			try
			{
				// The connection is looked up on each call from the key, and this method does not
				// close or dispose it.
				DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
				// When no columns are passed, DKTabBackupDetail.GetList decides which columns to
				// select.
				return mDKTabBackupDetail.GetList(conn, wheres, sorts, group, limit, columns);
			}
			catch (Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(132606), ex);
			}
			// Only reached after an exception, so callers must treat null as a failed query rather
			// than as a result with no rows.
			return null;
		}

		public static object GetScalar(DBKey key, List<SqlWhere> wheres,
		List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
		{
			try
			{
				DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
				// searchvalue is passed to ExecuteScalar along with the same filter, sort, group
				// and limit pieces that GetList uses.
				return mDKTabBackupDetail.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
			}
			catch (Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(132680), ex);
			}
			// Null here means the query failed and was logged.
			return null;
		}
		#endregion

		#region /// <summary>
		///同步调用插入数据表TabBackupDetail
		///</summary>
		public static bool Insert(DBKey dbKey, MKTabBackupDetail mKTabBackupDetail)
		{
			try
			{
				// A null row is turned into an exception so that it lands in the catch below. It
				// is logged there, and the method returns false without reaching the data layer.
				if (mKTabBackupDetail == null) throw new Exception(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(132758));

				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand cmd = mDKTabBackupDetail.GetInsertCommand(conn, mKTabBackupDetail);
				// No callback or cancel object is passed, so the bool result is the only report of
				// a single-row write.
				return mDKTabBackupDetail.SynchroExec(conn, cmd, null, null);
			}
			catch(Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(132846), ex);
			}
			return false;
		}
		#endregion

		#region /// <summary>
		///同步调用插入数据表TabBackupDetail
		///</summary>
		public static bool Insert(DBKey dbKey, List<MKTabBackupDetail> mKTabBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				// Null and empty lists are both treated as a successful no-op. The callback gets
				// NonExec with AllCount 0, and true is returned before any connection is resolved.
				if (mKTabBackupDetails == null || !(mKTabBackupDetails.Count > 0))
				{
					if (callback != null)
						callback(new DBNonQueryEvent()
						{
						State = EQueryState.NonExec,
						AllCount = 0,
						});
					return true;
				}
				List<ICommand> cmds = new List<ICommand>();
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKTabBackupDetail mKTabBackupDetail in mKTabBackupDetails)
				{
					// Cancellation is polled before each command is built. Example: with 3 rows
					// and the flag set after the first command, the callback gets Cancel with
					// AllCount 3, false is returned and SynchroExec is never called.
					if (cancle!=null && cancle.IsCancle)
					{
						if (callback != null)
							callback(new DBNonQueryEvent()
							{
							State = EQueryState.Cancel,
							AllCount = mKTabBackupDetails.Count,
							});
						return false;
					}
					ICommand cmd = mDKTabBackupDetail.GetInsertCommand(conn, mKTabBackupDetail);
					cmds.Add(cmd);
				}
				// The cancel object is passed on as well, so it remains available during
				// execution. Commands are handed over in the same order as the input rows.
				return mDKTabBackupDetail.SynchroExec(conn, cmds, callback, cancle);
			}
			catch (Exception ex)
			{
				// Any failure, including one thrown while building commands, reports Exported with
				// AllCount 0 before logging, and the method then returns false.
				if (callback != null)
					callback(new DBNonQueryEvent()
					{
					State = EQueryState.Exported,
					AllCount = 0,
					});

				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(132918), ex);
			}
			return false;
		}
		#endregion

		#region /// <summary>
		///异步调用插入数据表TabBackupDetail
		///</summary>
		public static void AsynInsert(DBKey dbKey, MKTabBackupDetail mKTabBackupDetail, DBNonQueryCallBack callback = null)
		{
			try
			{
				// As with Insert, a null row becomes a caught exception, but here the caller
				// learns of it only through the callback, as Exported.
				if (mKTabBackupDetail == null) throw new Exception(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(91806));

				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand cmd = mDKTabBackupDetail.GetInsertCommand(conn, mKTabBackupDetail);
				// Only exceptions raised before AsynchroExec returns reach the catch below.
				mDKTabBackupDetail.AsynchroExec(conn, cmd, callback);
			}
			catch (Exception ex)
			{
				if (callback != null)
					callback(new DBNonQueryEvent()
					{
						State = EQueryState.Exported,
						AllCount = 0,
					});
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(132992), ex);
			}
		}
		#endregion

		#region /// <summary>
		///异步调用插入数据表TabBackupDetail
		///</summary>
		public static void AsynInsert(DBKey dbKey, List<MKTabBackupDetail> mKTabBackupDetails, DBNonQueryCallBack callback = null)
		{
			try
			{
				// Null or empty gives NonExec and returns. Unlike the synchronous batch, there is
				// no cancel object and no check in the loop, so every row of a non-empty list gets
				// a command.
				if (mKTabBackupDetails == null || !(mKTabBackupDetails.Count > 0))
				{
					if (callback != null)
						callback(new DBNonQueryEvent()
						{
							State = EQueryState.NonExec,
							AllCount = 0,
						});
					return;
				}
				List<ICommand> cmds = new List<ICommand>();
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKTabBackupDetail mKTabBackupDetail in mKTabBackupDetails)
				{
					ICommand cmd = mDKTabBackupDetail.GetInsertCommand(conn, mKTabBackupDetail);
					cmds.Add(cmd);
				}
				// The whole command list goes to AsynchroExec in one call, so any reporting after
				// hand-off depends on AsynchroExec and the callback passed to it.
				mDKTabBackupDetail.AsynchroExec(conn, cmds, callback);
			}
			catch (Exception ex)
			{
				// AllCount carries the list size here, while the synchronous batch reports 0. The
				// list cannot be null at this point because the null case returned above.
				if (callback != null)
					callback(new DBNonQueryEvent()
					{
						State = EQueryState.Exported,
						AllCount = mKTabBackupDetails.Count,
					});
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133072), ex);
			}
		}
		#endregion

		#region /// <summary>
		///同步调用更新数据表TabBackupDetail
		///</summary>
		public static bool Update(DBKey dbKey, MKTabBackupDetail mKTabBackupDetail, List<SqlWhere> wheres)
		{
			try
			{
				// wheres is passed unchecked to GetUpdateCommand together with the row's values.
				if (mKTabBackupDetail == null) throw new Exception(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133154));

				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand cmd = mDKTabBackupDetail.GetUpdateCommand(conn, mKTabBackupDetail, wheres);
				return mDKTabBackupDetail.SynchroExec(conn, cmd, null, null);
			}
			catch (Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133266), ex);
			}
			return false;
		}
		#endregion

		#region ///<summary>
		///同步调用更新数据表TabBackupDetail
		///</summary>
		public static bool Update(DBKey dbKey, List<MKTabBackupDetail> mKTabBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				// Same contract as the batch Insert: NonExec and true for a null or empty list,
				// Cancel and false if the flag is seen while building.
				if (mKTabBackupDetails == null || !(mKTabBackupDetails.Count > 0))
				{
					if (callback != null)
						callback(new DBNonQueryEvent()
						{
						State = EQueryState.NonExec,
						AllCount = 0,
						});
					return true;
				}
				List<ICommand> cmds = new List<ICommand>();
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKTabBackupDetail mKTabBackupDetail in mKTabBackupDetails)
				{
					if (cancle!=null && cancle.IsCancle)
					{
						if (callback != null)
							callback(new DBNonQueryEvent()
							{
							State = EQueryState.Cancel,
							AllCount = mKTabBackupDetails.Count,
							});
						return false;
					}
					// Batch updates pass null for the filter, so how each row is matched is left
					// to GetUpdateCommand.
					ICommand cmd = mDKTabBackupDetail.GetUpdateCommand(conn, mKTabBackupDetail, null);
					cmds.Add(cmd);
				}
				return mDKTabBackupDetail.SynchroExec(conn, cmds, callback, cancle);
			}
			catch (Exception ex)
			{
				if (callback != null)
					callback(new DBNonQueryEvent()
					{
					State = EQueryState.Exported,
					AllCount = 0,
					});

				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133338), ex);
			}
			return false;
		}
		#endregion

		#region ///<summary>
		///异步调用更新数据表TabBackupDetail
		///</summary>
		public static void AsynUpdate(DBKey dbKey, MKTabBackupDetail mKTabBackupDetail, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKTabBackupDetail == null) throw new Exception(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(92166));

				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				// This overload also passes a null filter. The overload taking wheres is the one
				// that supplies a filter.
				ICommand cmd = mDKTabBackupDetail.GetUpdateCommand(conn, mKTabBackupDetail, null);
				mDKTabBackupDetail.AsynchroExec(conn, cmd, callback);
			}
			catch (Exception ex)
			{
				if (callback != null)
					callback(new DBNonQueryEvent()
					{
						State = EQueryState.Exported,
						AllCount = 0,
					});
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133420), ex);
			}
		}
		#endregion

		#region ///<summary>
		///异步调用更新数据表TabBackupDetail
		///</summary>
		public static void AsynUpdate(DBKey dbKey, MKTabBackupDetail mKTabBackupDetail, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKTabBackupDetail == null) throw new Exception(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(92166));

				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand cmd = mDKTabBackupDetail.GetUpdateCommand(conn, mKTabBackupDetail, wheres);
				mDKTabBackupDetail.AsynchroExec(conn, cmd, callback);
			}
			catch (Exception ex)
			{
				if (callback != null)
					callback(new DBNonQueryEvent()
					{
					State = EQueryState.Exported,
					AllCount = 0,
					});
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133530), ex);
			}
		}
		#endregion

		#region ///<summary>
		///异步调用更新数据表TabBackupDetail
		///</summary>
		public static void AsynUpdate(DBKey dbKey, List<MKTabBackupDetail> mKTabBackupDetails, DBNonQueryCallBack callback = null)
		{
			try
			{
				// Null or empty gives NonExec and returns without touching the database.
				if (mKTabBackupDetails == null || !(mKTabBackupDetails.Count > 0))
				{
					if (callback != null)
						callback(new DBNonQueryEvent()
						{
							State = EQueryState.NonExec,
							AllCount = 0,
						});
					return;
				}
				List<ICommand> cmds = new List<ICommand>();
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKTabBackupDetail mKTabBackupDetail in mKTabBackupDetails)
				{
					// There is no cancellation check here either, so every row of a non-empty list
					// gets a command.
					ICommand cmd = mDKTabBackupDetail.GetUpdateCommand(conn, mKTabBackupDetail, null);
					cmds.Add(cmd);
				}
				mDKTabBackupDetail.AsynchroExec(conn, cmds, callback);
			}
			catch (Exception ex)
			{
				// As in AsynInsert's batch form, AllCount reports the size of the list that
				// failed.
				if (callback != null)
					callback(new DBNonQueryEvent()
					{
						State = EQueryState.Exported,
						AllCount = mKTabBackupDetails.Count,
					});
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133622), ex);
			}
		}
		#endregion

		#region ///<summary>
		///同步调用删除数据表TabBackupDetail
		///</summary>
		public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
		{
			try
			{
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				// wheres is passed unchecked to GetDeleteCommand, so which rows a null or empty
				// filter removes is decided there.
				ICommand cmd = mDKTabBackupDetail.GetDeleteCommand(conn, wheres);
				return mDKTabBackupDetail.SynchroExec(conn, cmd, null, null);
			}
			catch (Exception ex)
			{
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133712), ex);
			}
			return false;

		}
		#endregion

		#region ///<summary>
		///异步调用删除数据表TabBackupDetail
		///</summary>
		public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand cmd = mDKTabBackupDetail.GetDeleteCommand(conn, wheres);
				// The callback, if any, goes to AsynchroExec, which reports the outcome of the
				// delete.
				mDKTabBackupDetail.AsynchroExec(conn, cmd, callback);
			}
			catch (Exception ex)
			{
				// Here the error is logged before the callback fires, and the callback reports
				// Exported.
				Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(ljevBJBQFFk5uKjcdAl.RnEGn8BfVNIT6mEVinQ.yXUQcPplBN(133794), ex);
				if (callback != null)
					callback(new DBNonQueryEvent()
					{
						State = EQueryState.Exported,
						AllCount = 0,
					});
			}
		}
		#endregion
	}
}
