/*
 * Static data access for MKeywordDayReport rows stored in SQLite databases chosen by a DBKey. Each
 * method gets a connection from ManagerConnection.GetSQLiteConnection and builds commands through
 * the one shared DKeywordDayReport. Synchronous methods run them with SynchroExec and return a
 * bool. Asyn methods hand them to AsynchroExec and report only through the callback. Exceptions
 * are caught and logged, then turned into a null or false return or a Failure callback instead of
 * being thrown. List methods treat a null or empty list as success with AllCount 0, and the
 * synchronous batch methods check the cancel token before running anything.
 */
using Pro.Bidding.SQLite;
using Pro.BidQH360.Dal.BidReport;
using Pro.BidQH360.Model.BidReport;
using Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Pro.BidQH360.Bll.BidReport
{
	public class BKeywordDayReportBase
	{
		/// <summary>
		/// Shared by every static method; the static constructor sets it before any of them can
		/// run.
		/// </summary>
		protected static DKeywordDayReport mDKeywordDayReport;
		/// <summary>
		/// Returns null when any exception is caught, so callers must check for null separately
		/// from an empty list.
		/// </summary>
		public static List<MKeywordDayReport> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKeywordDayReport[] columns)
		{
			try
			{
				DbConnection mconn = ManagerConnection.GetSQLiteConnection(key);
				return mDKeywordDayReport.GetList(mconn, wheres, sorts, group, limit, columns);
			}
			catch (Exception e)
			{
				DBSqliteLog.BLL.Print.Error("读取数据异常了，吼吼", e);
				return null;
			}
		}
		/// <summary>
		/// Returns null when any exception is caught; searchvalue goes to ExecuteScalar unchanged.
		/// </summary>
		public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
		{
			try
			{
				DbConnection mconn = ManagerConnection.GetSQLiteConnection(key);
				return mDKeywordDayReport.ExecuteScalar(mconn, wheres, sorts, group, limit, searchvalue);
			}
			catch (Exception e)
			{
				DBSqliteLog.BLL.Print.Error("读取数据异常了，吼吼", e);
				return null;
			}
		}
		public static bool Insert(DBKey dbKey, MKeywordDayReport mKeywordDayReport)
		{
			try
			{
				// A null row throws into this method's own catch, so the caller gets false and a
				// log entry, not an exception.
				if (mKeywordDayReport == null)
				{
					throw new Exception("插入错误，对象为空");
				}
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand mCommand = mDKeywordDayReport.GetInsertCommand(mConnection, mKeywordDayReport);
				// No callback or cancel token is passed, so there is no progress reporting for a
				// single row.
				return mDKeywordDayReport.SynchroExec(mConnection, mCommand, null, null);
			}
			catch (Exception e)
			{
				DBSqliteLog.BLL.Print.Error("插入出错，吼吼", e);
				return false;
			}
		}
		public static bool Insert(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				// Null or empty input returns true before any connection is requested; the
				// callback, if given, gets Success with AllCount 0.
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Success,
							AllCount = 0
						});
					}
					return true;
				}
				List<ICommand> mlist = new List<ICommand>();
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKeywordDayReport mKeywordDayReport in mKeywordDayReports)
				{
					// Cancellation is checked before each command is built. Once it is seen, none
					// of the built commands is executed, and the callback gets Cancled with the
					// full list count.
					if (cancle != null && cancle.IsCancle)
					{
						if (callback != null)
						{
							callback(new DBNonQueryEvent
							{
								State = EQueryState.Cancled,
								AllCount = mKeywordDayReports.Count
							});
						}
						return false;
					}
					ICommand mCommand = mDKeywordDayReport.GetInsertCommand(mConnection, mKeywordDayReport);
					mlist.Add(mCommand);
				}
				// All the built commands go to one SynchroExec call together with the callback and
				// cancel token, so progress and the final state come from there.
				return mDKeywordDayReport.SynchroExec(mConnection, mlist, callback, cancle);
			}
			catch (Exception e)
			{
				// AllCount is 0 in this failure event, whereas the async batch methods report the
				// list count.
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("插入出错，吼吼", e);
				return false;
			}
		}
		/// <summary>
		/// Returns at once; the outcome of the insert reaches the caller only through the callback.
		/// </summary>
		public static void AsynInsert(DBKey dbKey, MKeywordDayReport mKeywordDayReport, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReport == null)
				{
					throw new Exception("插入错误，对象为空");
				}
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand mCommand = mDKeywordDayReport.GetInsertCommand(mConnection, mKeywordDayReport);
				mDKeywordDayReport.AsynchroExec(mConnection, mCommand, callback);
			}
			catch (Exception e)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("异步插入出错，吼吼", e);
			}
		}
		/// <summary>
		/// Unlike the synchronous batch Insert, there is no cancel token, so every row is turned
		/// into a command before hand-off.
		/// </summary>
		public static void AsynInsert(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Success,
							AllCount = 0
						});
					}
					return;
				}
				List<ICommand> mlist = new List<ICommand>();
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKeywordDayReport mKeywordDayReport in mKeywordDayReports)
				{
					ICommand mCommand = mDKeywordDayReport.GetInsertCommand(mConnection, mKeywordDayReport);
					mlist.Add(mCommand);
				}
				mDKeywordDayReport.AsynchroExec(mConnection, mlist, callback);
			}
			catch (Exception e)
			{
				// The list is non-null here because a null list returns earlier, so reading Count
				// cannot throw.
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = mKeywordDayReports.Count
					});
				}
				DBSqliteLog.BLL.Print.Error("异步插入出错，吼吼", e);
			}
		}
		/// <summary>
		/// Builds one spliced command for the whole list rather than one command per row, using
		/// InsertOrIgnore unless another pattern is given.
		/// </summary>
		public static bool InsertBySplicing(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, EInsertPattern pattern = EInsertPattern.InsertOrIgnore, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Success,
							AllCount = 0
						});
					}
					return true;
				}
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand mCommand = mDKeywordDayReport.GetInsertBySplicingCommand(mConnection, mKeywordDayReports, pattern);
				// Cancellation is checked only once, after the spliced command is built and before
				// it runs.
				if (cancle != null && cancle.IsCancle)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Cancled,
							AllCount = mKeywordDayReports.Count
						});
					}
					return false;
				}
				return mDKeywordDayReport.SynchroExec(mConnection, mCommand, callback, cancle);
			}
			catch (Exception e)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("插入出错，吼吼", e);
				return false;
			}
		}
		public static void AsynInsertBySplicing(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, EInsertPattern pattern = EInsertPattern.InsertOrIgnore, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Success,
							AllCount = 0
						});
					}
					return;
				}
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand mCommand = mDKeywordDayReport.GetInsertBySplicingCommand(mConnection, mKeywordDayReports, pattern);
				// The single spliced command is run asynchronously; the result arrives only
				// through the callback.
				mDKeywordDayReport.AsynchroExec(mConnection, mCommand, callback);
			}
			catch (Exception e)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = mKeywordDayReports.Count
					});
				}
				DBSqliteLog.BLL.Print.Error("异步插入出错，吼吼", e);
			}
		}
		/// <summary>
		/// Only this overload and the AsynUpdate that takes wheres pass caller conditions to
		/// GetUpdateCommand. The other update methods pass null and leave row selection to
		/// DKeywordDayReport.
		/// </summary>
		public static bool Update(DBKey dbKey, MKeywordDayReport mKeywordDayReport, List<SqlWhere> wheres)
		{
			try
			{
				if (mKeywordDayReport == null)
				{
					throw new Exception("修改操作 对象为空");
				}
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand mCommand = mDKeywordDayReport.GetUpdateCommand(mConnection, mKeywordDayReport, wheres);
				return mDKeywordDayReport.SynchroExec(mConnection, mCommand, null, null);
			}
			catch (Exception e)
			{
				DBSqliteLog.BLL.Print.Error("修改操作 异常了", e);
				return false;
			}
		}
		public static bool Update(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Success,
							AllCount = 0
						});
					}
					return true;
				}
				List<ICommand> mlist = new List<ICommand>();
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKeywordDayReport mKeywordDayReport in mKeywordDayReports)
				{
					if (cancle != null && cancle.IsCancle)
					{
						if (callback != null)
						{
							callback(new DBNonQueryEvent
							{
								State = EQueryState.Cancled,
								AllCount = mKeywordDayReports.Count
							});
						}
						return false;
					}
					// Each row's command is built with null wheres, so DKeywordDayReport decides
					// which row each update targets.
					ICommand mCommand = mDKeywordDayReport.GetUpdateCommand(mConnection, mKeywordDayReport, null);
					mlist.Add(mCommand);
				}
				// As in Insert, the callback and cancel token are passed on, so progress and the
				// final state are reported through the callback.
				return mDKeywordDayReport.SynchroExec(mConnection, mlist, callback, cancle);
			}
			catch (Exception e)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("修改出错，吼吼", e);
				return false;
			}
		}
		/// <summary>
		/// Passes null wheres, unlike the next overload, which forwards the caller's conditions.
		/// </summary>
		public static void AsynUpdate(DBKey dbKey, MKeywordDayReport mKeywordDayReport, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReport == null)
				{
					throw new Exception("修改操作 对象为空");
				}
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand mCommand = mDKeywordDayReport.GetUpdateCommand(mConnection, mKeywordDayReport, null);
				mDKeywordDayReport.AsynchroExec(mConnection, mCommand, callback);
			}
			catch (Exception e)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("异步修改操作 异常了", e);
			}
		}
		public static void AsynUpdate(DBKey dbKey, MKeywordDayReport mKeywordDayReport, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReport == null)
				{
					throw new Exception("修改操作 对象为空");
				}
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand mCommand = mDKeywordDayReport.GetUpdateCommand(mConnection, mKeywordDayReport, wheres);
				mDKeywordDayReport.AsynchroExec(mConnection, mCommand, callback);
			}
			catch (Exception e)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("异步修改操作 异常了", e);
			}
		}
		/// <summary>
		/// There is no cancel token; all commands are built and then handed to AsynchroExec
		/// together.
		/// </summary>
		public static void AsynUpdate(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Success,
							AllCount = 0
						});
					}
					return;
				}
				List<ICommand> mlist = new List<ICommand>();
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKeywordDayReport mKeywordDayReport in mKeywordDayReports)
				{
					ICommand mCommand = mDKeywordDayReport.GetUpdateCommand(mConnection, mKeywordDayReport, null);
					mlist.Add(mCommand);
				}
				mDKeywordDayReport.AsynchroExec(mConnection, mlist, callback);
			}
			catch (Exception e)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = mKeywordDayReports.Count
					});
				}
				DBSqliteLog.BLL.Print.Error("异步修改出错，吼吼", e);
			}
		}
		public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
		{
			try
			{
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				// The wheres list is passed to GetDeleteCommand without any check, and whatever
				// command it builds is executed.
				ICommand mCommand = mDKeywordDayReport.GetDeleteCommand(mConnection, wheres);
				return mDKeywordDayReport.SynchroExec(mConnection, mCommand, null, null);
			}
			catch (Exception e)
			{
				DBSqliteLog.BLL.Print.Error("删除错误", e);
				return false;
			}
		}
		public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				DbConnection mConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand mCommand = mDKeywordDayReport.GetDeleteCommand(mConnection, wheres);
				mDKeywordDayReport.AsynchroExec(mConnection, mCommand, callback);
			}
			catch (Exception e)
			{
				// Here the error is logged before the Failure callback, while the other methods
				// invoke the callback first.
				DBSqliteLog.BLL.Print.Error("异步删除错误", e);
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Failure,
						AllCount = 0
					});
				}
			}
		}
		/// <summary>
		/// Runs once, before the first access to any static member, so mDKeywordDayReport is never
		/// used before it is set.
		/// </summary>
		static BKeywordDayReportBase()
		{
			mDKeywordDayReport = new DKeywordDayReport();
		}
	}
}
