/*
 * Wraps a shared DKeywordDayReport data-access object in static query, insert, update and delete
 * operations on daily keyword report rows. Every operation first resolves a SQLite connection from
 * the DBKey through ManagerConnection. It then has the data-access object build one or more
 * commands and runs them through SynchroExec, which returns a bool, or through AsynchroExec, which
 * returns nothing. Exceptions are caught and logged through DBSqliteLog and turned into null,
 * false or an Error callback rather than rethrown. Batch methods treat a null or empty list as an
 * immediate success and report Complete with AllCount 0.
 */
using Pro.BidShenma.Dal.BidReport;
using Pro.BidShenma.Model.BidReport;
using Pro.BidShenma.Model.BidReport.ColumnName;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidSqlite.DBLog;

namespace Pro.BidShenma.Bll.BidReport
{
	public class BKeywordDayReportBase
	{
		/// <summary>
		/// A single static instance builds and runs the commands for every method of this class, so
		/// any state it holds is shared by all callers.
		/// </summary>
		protected static DKeywordDayReport mDKeywordDayReport = new DKeywordDayReport();
		/// <summary>
		/// The wheres, sorts, group, limit and column list are passed to the data-access query
		/// unchanged. Null is returned when resolving the connection or running the query throws.
		/// </summary>
		public static List<MKeywordDayReport> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKeywordDayReport[] columns)
		{
			try
			{
				DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
				return mDKeywordDayReport.GetList(connection, wheres, sorts, group, limit, columns);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("方法:GetList() 根据条件获取MKeywordDayReport数据集", ex);
				return null;
			}
		}
		/// <summary>
		/// searchvalue is handed to ExecuteScalar together with the filters. A thrown exception is
		/// logged and yields null.
		/// </summary>
		public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
		{
			try
			{
				DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
				return mDKeywordDayReport.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("方法:GetScalar() 根据条件获取MKeywordDayReport数据集", ex);
				return null;
			}
		}
		/// <summary>
		/// A null model throws inside the try, so it is logged and yields false instead of reaching
		/// the caller.
		/// </summary>
		public static bool Insert(DBKey dbKey, MKeywordDayReport mKeywordDayReport)
		{
			try
			{
				if (mKeywordDayReport == null)
					throw new Exception("未定义模型，获取不到要插入的数据信息");
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetInsertCommand(connection, mKeywordDayReport);
				return mDKeywordDayReport.SynchroExec(connection, command);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("方法:Insert() 添加数据到MKeywordDayReport数据集", ex);
				return false;
			}
		}
		/// <summary>
		/// One insert command is built per row and all of them run in a single SynchroExec call,
		/// which also receives the callback and the cancel token.
		/// </summary>
		public static bool Insert(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
					return true;
				}
				List<ICommand> commands = new List<ICommand>();
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKeywordDayReport mKeywordDayReport in mKeywordDayReports)
				{
					// Cancellation is checked before each command is built. If it is set, the
					// Cancle callback reports the full batch size and false is returned without
					// running any command from this batch.
					if (cancle != null && cancle.IsCancle)
					{
						callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayReports.Count });
						return false;
					}
					ICommand command = mDKeywordDayReport.GetInsertCommand(connection, mKeywordDayReport);
					commands.Add(command);
				}
				return mDKeywordDayReport.SynchroExec(connection, commands, callback, cancle);
			}
			catch (Exception ex)
			{
				// The Error callback reports AllCount 0 here, whereas the asynchronous batch
				// overloads report the batch size.
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
				DBSqliteLog.BLL.Print.Error("方法:Insert() 添加数据到MKeywordDayReport数据集", ex);
				return false;
			}
		}
		/// <summary>
		/// No result is returned. The only failure signal is an Error callback raised when building
		/// or starting the command throws.
		/// </summary>
		public static void AsynInsert(DBKey dbKey, MKeywordDayReport mKeywordDayReport, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReport == null)
					throw new Exception("未定义模型，获取不到要插入的数据信息");
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetInsertCommand(connection, mKeywordDayReport);
				mDKeywordDayReport.AsynchroExec(connection, command, callback);
			}
			catch (Exception ex)
			{
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
				DBSqliteLog.BLL.Print.Error("方法:AsynInsert() 添加数据到MKeywordDayReport数据集", ex);
			}
		}
		/// <summary>
		/// Unlike the synchronous batch insert, this overload has no cancel token and does not
		/// check for cancellation while building commands.
		/// </summary>
		public static void AsynInsert(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
					return;
				}
				List<ICommand> commands = new List<ICommand>();
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKeywordDayReport mKeywordDayReport in mKeywordDayReports)
				{
					ICommand command = mDKeywordDayReport.GetInsertCommand(connection, mKeywordDayReport);
					commands.Add(command);
				}
				mDKeywordDayReport.AsynchroExec(connection, commands, callback);
			}
			catch (Exception ex)
			{
				// AllCount carries the size of the batch that failed to start.
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKeywordDayReports.Count });
				DBSqliteLog.BLL.Print.Error("方法:AsynInsert() 添加数据到MKeywordDayReport数据集", ex);
			}
		}
		/// <summary>
		/// The whole list is turned into one spliced insert command shaped by pattern, instead of
		/// one command per row. For example, 1000 rows produce one command here but 1000 in Insert.
		/// </summary>
		public static bool InsertBySplicing(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, EInsertPattern pattern = EInsertPattern.Fields, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
					return true;
				}
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetInsertBySplicingCommand(connection, mKeywordDayReports, pattern);
				// Cancellation is checked once, after the spliced command is built and before it
				// runs, so a cancel during building is noticed only at this point.
				if (cancle != null && cancle.IsCancle)
				{
					callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayReports.Count });
					return false;
				}
				return mDKeywordDayReport.SynchroExec(connection, command, callback, cancle);
			}
			catch (Exception ex)
			{
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
				DBSqliteLog.BLL.Print.Error("方法:InsertBySplicing() 拼接Sql添加数据到MKeywordDayReport数据集", ex);
				return false;
			}
		}
		/// <summary>
		/// This is the asynchronous form of InsertBySplicing: one spliced command is handed to
		/// AsynchroExec, with no cancellation check.
		/// </summary>
		public static void AsynInsertBySplicing(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, EInsertPattern pattern = EInsertPattern.Fields, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
					return;
				}
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetInsertBySplicingCommand(connection, mKeywordDayReports, pattern);
				mDKeywordDayReport.AsynchroExec(connection, command, callback);
			}
			catch (Exception ex)
			{
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKeywordDayReports.Count });
				DBSqliteLog.BLL.Print.Error("方法:AsynInsertBySplicing() 拼接Sql添加数据到MKeywordDayReport数据集", ex);
			}
		}
		/// <summary>
		/// The update is applied to the rows matched by wheres and uses the values from the model.
		/// </summary>
		public static bool Update(DBKey dbKey, MKeywordDayReport mKeywordDayReport, List<SqlWhere> wheres)
		{
			try
			{
				if (mKeywordDayReport == null)
					throw new Exception("未定义模型，获取不到要更新的数据信息");
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetUpdateCommand(connection, mKeywordDayReport, wheres);
				return mDKeywordDayReport.SynchroExec(connection, command);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("方法:Update() 更新MKeywordDayReport数据集里的数据", ex);
				return false;
			}
		}
		/// <summary>
		/// Each row's update command is built without a where list, so which stored row each model
		/// updates is decided by that GetUpdateCommand overload. Cancellation is checked before
		/// each command is built, as in the batch Insert.
		/// </summary>
		public static bool Update(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
					return true;
				}
				List<ICommand> commands = new List<ICommand>();
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKeywordDayReport mKeywordDayReport in mKeywordDayReports)
				{
					if (cancle != null && cancle.IsCancle)
					{
						callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Cancle, AllCount = mKeywordDayReports.Count });
						return false;
					}
					ICommand command = mDKeywordDayReport.GetUpdateCommand(connection, mKeywordDayReport);
					commands.Add(command);
				}
				return mDKeywordDayReport.SynchroExec(connection, commands, callback, cancle);
			}
			catch (Exception ex)
			{
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
				DBSqliteLog.BLL.Print.Error("方法:Update() 更新MKeywordDayReport数据集里的数据", ex);
				return false;
			}
		}
		/// <summary>
		/// Uses the GetUpdateCommand overload without wheres, like the batch update, and reports
		/// failures only through the callback.
		/// </summary>
		public static void AsynUpdate(DBKey dbKey, MKeywordDayReport mKeywordDayReport, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReport == null)
					throw new Exception("未定义模型，获取不到要更新的数据信息");
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetUpdateCommand(connection, mKeywordDayReport);
				mDKeywordDayReport.AsynchroExec(connection, command, callback);

			}
			catch (Exception ex)
			{
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
				DBSqliteLog.BLL.Print.Error("方法:AsynUpdate() 更新MKeywordDayReport数据集里的数据", ex);
			}
		}
		/// <summary>
		/// Same as the overload above except that the rows to update are chosen by wheres.
		/// </summary>
		public static void AsynUpdate(DBKey dbKey, MKeywordDayReport mKeywordDayReport, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReport == null)
					throw new Exception("未定义模型，获取不到要更新的数据信息");
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetUpdateCommand(connection, mKeywordDayReport, wheres);
				mDKeywordDayReport.AsynchroExec(connection, command, callback);
			}
			catch (Exception ex)
			{
				callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
				DBSqliteLog.BLL.Print.Error("方法:AsynUpdate() 更新MKeywordDayReport数据集里的数据", ex);
			}
		}
		/// <summary>
		/// Builds one update command per row without wheres and starts them together, with no
		/// cancellation check. On an exception the Error callback carries the batch size.
		/// </summary>
		public static void AsynUpdate(DBKey dbKey, List<MKeywordDayReport> mKeywordDayReports, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKeywordDayReports == null || mKeywordDayReports.Count <= 0)
				{
					callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Complete, AllCount = 0 });
					return;
				}
				List<ICommand> commands = new List<ICommand>();
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKeywordDayReport mKeywordDayReport in mKeywordDayReports)
				{
					ICommand command = mDKeywordDayReport.GetUpdateCommand(connection, mKeywordDayReport);
					commands.Add(command);
				}
				mDKeywordDayReport.AsynchroExec(connection, commands, callback);
			}
			catch (Exception ex)
			{
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = mKeywordDayReports.Count });
				DBSqliteLog.BLL.Print.Error("方法:AsynUpdate() 更新MKeywordDayReport数据集里的数据", ex);
			}
		}
		/// <summary>
		/// Deletes every row matched by wheres. The result comes from SynchroExec, and false is
		/// returned if anything throws.
		/// </summary>
		public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
		{
			try
			{
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetDeleteCommand(connection, wheres);
				return mDKeywordDayReport.SynchroExec(connection, command);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("方法:Delete() 删除MKeywordDayReport数据集里的数据", ex);
				return false;
			}
		}
		/// <summary>
		/// The delete starts without a returned result. On an exception the error is logged before
		/// the Error callback is raised, the reverse of the order used by the other asynchronous
		/// methods.
		/// </summary>
		public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand command = mDKeywordDayReport.GetDeleteCommand(connection, wheres);
				mDKeywordDayReport.AsynchroExec(connection, command, callback);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("方法:AsyncDelete() 更新MKeywordDayReport数据集里的数据", ex);
				callback?.Invoke(new DBNonQueryEvent { State = EQueryState.Error, AllCount = 0 });
			}
		}
	}
}
