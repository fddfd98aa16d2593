/*
 * Wraps the data-access object for rules backup detail records in static methods for reads,
 * inserts, updates and deletes on a SQLite database chosen by a DBKey. Each method resolves a
 * connection for the key, has the shared data-access object build one command per record, and runs
 * them either synchronously, returning a result, or asynchronously, reporting through a
 * DBNonQueryCallBack. Every failure is caught and logged, so callers see null, false or an Error
 * callback rather than an exception. The batch methods report an empty or null list as an
 * immediate Finish with a count of zero.
 */
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using System;
using System.Collections.Generic;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Bll.BidData
{
	/// <summary>
	/// Not static itself, so derived classes can reach the protected members below.
	/// </summary>
	public class BKRulesBackupDetailBase
	{
		/// <summary>
		/// One data-access instance shared by every call and every derived class; all command
		/// building and execution goes through it.
		/// </summary>
		protected static DKRulesBackupDetail mDKRulesBackupDetail = new DKRulesBackupDetail();

		/// <summary>
		/// Forwards to the model base class, so column names stay defined in one place.
		/// </summary>
		protected static string GetColumnString(EKRulesBackupDetail column) => MKRulesBackupDetailBase.GetColumnString(column);

		/// <summary>
		/// Optional where, sort, group and limit clauses and a column subset are passed through
		/// unchanged; a null return means the query threw, not that it found no rows.
		/// </summary>
		public static List<MKRulesBackupDetail> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKRulesBackupDetail[] columns)
		{
			try
			{
				// The connection is looked up from the key on every call; none is cached in this
				// class.
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(key);
				return mDKRulesBackupDetail.GetList(sQLiteConnection, wheres, sorts, group, limit, columns);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.GetList error", ex);
				return null;
			}
		}

		/// <summary>
		/// The searchvalue argument goes straight to ExecuteScalar along with the clauses; null is
		/// returned on any exception.
		/// </summary>
		public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
		{
			try
			{
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(key);
				return mDKRulesBackupDetail.ExecuteScalar(sQLiteConnection, wheres, sorts, group, limit, searchvalue);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.GetScalar error", ex);
				return null;
			}
		}

		/// <summary>
		/// Inserts one record synchronously; true or false comes from SynchroExec, and false is
		/// also returned after a logged exception.
		/// </summary>
		public static bool Insert(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail)
		{
			try
			{
				// Throwing inside the try turns a null record into a logged error and a false
				// return.
				if (mKRulesBackupDetail == null)
				{
					throw new Exception("mKRulesBackupDetail is null");
				}
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand insertCommand = mDKRulesBackupDetail.GetInsertCommand(sQLiteConnection, mKRulesBackupDetail);
				return mDKRulesBackupDetail.SynchroExec(sQLiteConnection, insertCommand, null, null);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.Insert error", ex);
				return false;
			}
		}

		/// <summary>
		/// Builds all insert commands first and then runs them as one batch, passing the callback
		/// and cancel token on to SynchroExec.
		/// </summary>
		public static bool Insert(DBKey dbKey, List<MKRulesBackupDetail> mKRulesBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				// For example, an empty list gives a Finish event with AllCount 0 and returns true
				// without opening a connection.
				if (mKRulesBackupDetails == null || mKRulesBackupDetails.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Finish,
							AllCount = 0
						});
					}
					return true;
				}
				List<ICommand> list = new List<ICommand>();
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKRulesBackupDetail item in mKRulesBackupDetails)
				{
					// Cancellation is checked before each command is built; commands already built
					// are dropped and never run.
					if (cancle != null && cancle.IsCancle)
					{
						if (callback != null)
						{
							callback(new DBNonQueryEvent
							{
								State = EQueryState.Cancle,
								AllCount = mKRulesBackupDetails.Count
							});
						}
						// On cancel, the event reports the full list size, not how many commands
						// were built.
						return false;
					}
					ICommand insertCommand = mDKRulesBackupDetail.GetInsertCommand(sQLiteConnection, item);
					list.Add(insertCommand);
				}
				// The cancel token is checked again inside SynchroExec during execution.
				return mDKRulesBackupDetail.SynchroExec(sQLiteConnection, list, callback, cancle);
			}
			catch (Exception ex)
			{
				// This batch reports AllCount 0 on error, while the asynchronous list methods
				// report the list size.
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Error,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.Insert list error", ex);
				return false;
			}
		}

		/// <summary>
		/// Returns nothing; success is reported only through whatever callback AsynchroExec
		/// invokes.
		/// </summary>
		public static void AsynInsert(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail, DBNonQueryCallBack callback = null)
		{
			try
			{
				// A null record reaches the catch below, so the callback gets Error instead of an
				// exception escaping.
				if (mKRulesBackupDetail == null)
				{
					throw new Exception("mKRulesBackupDetail is null");
				}
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand insertCommand = mDKRulesBackupDetail.GetInsertCommand(sQLiteConnection, mKRulesBackupDetail);
				mDKRulesBackupDetail.AsynchroExec(sQLiteConnection, insertCommand, callback);
			}
			catch (Exception ex)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Error,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.AsynInsert error", ex);
			}
		}

		/// <summary>
		/// Takes no cancel token, so every record in the list is turned into a command and queued
		/// together.
		/// </summary>
		public static void AsynInsert(DBKey dbKey, List<MKRulesBackupDetail> mKRulesBackupDetails, DBNonQueryCallBack callback = null)
		{
			try
			{
				// An empty or null list fires Finish with a count of zero and queues nothing.
				if (mKRulesBackupDetails == null || mKRulesBackupDetails.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Finish,
							AllCount = 0
						});
					}
				}
				else
				{
					List<ICommand> list = new List<ICommand>();
					System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
					foreach (MKRulesBackupDetail item in mKRulesBackupDetails)
					{
						ICommand insertCommand = mDKRulesBackupDetail.GetInsertCommand(sQLiteConnection, item);
						list.Add(insertCommand);
					}
					// The whole list goes to AsynchroExec in one call; the method returns before
					// the commands run.
					mDKRulesBackupDetail.AsynchroExec(sQLiteConnection, list, callback);
				}
			}
			catch (Exception ex)
			{
				// Reaches here only from the else branch, where the list is non-null, so Count can
				// be read.
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Error,
						AllCount = mKRulesBackupDetails.Count
					});
				}
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.AsynInsert list error", ex);
			}
		}

		/// <summary>
		/// The caller's where list sets which rows the command changes; the result comes from
		/// SynchroExec.
		/// </summary>
		public static bool Update(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail, List<SqlWhere> wheres)
		{
			try
			{
				if (mKRulesBackupDetail == null)
				{
					throw new Exception("mKRulesBackupDetail is null");
				}
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				// Both the record and the where list go to the command builder.
				ICommand updateCommand = mDKRulesBackupDetail.GetUpdateCommand(sQLiteConnection, mKRulesBackupDetail, wheres);
				return mDKRulesBackupDetail.SynchroExec(sQLiteConnection, updateCommand, null, null);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.Update error", ex);
				return false;
			}
		}

		/// <summary>
		/// Builds each update with a null where list, so the row match comes from GetUpdateCommand
		/// alone, then runs the batch with the same cancel and callback rules as the batch insert.
		/// </summary>
		public static bool Update(DBKey dbKey, List<MKRulesBackupDetail> mKRulesBackupDetails, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
		{
			try
			{
				if (mKRulesBackupDetails == null || mKRulesBackupDetails.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Finish,
							AllCount = 0
						});
					}
					return true;
				}
				List<ICommand> list = new List<ICommand>();
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKRulesBackupDetail item in mKRulesBackupDetails)
				{
					if (cancle != null && cancle.IsCancle)
					{
						if (callback != null)
						{
							callback(new DBNonQueryEvent
							{
								State = EQueryState.Cancle,
								AllCount = mKRulesBackupDetails.Count
							});
						}
						return false;
					}
					// No caller-supplied condition is given for batch updates.
					ICommand updateCommand = mDKRulesBackupDetail.GetUpdateCommand(sQLiteConnection, item, null);
					list.Add(updateCommand);
				}
				return mDKRulesBackupDetail.SynchroExec(sQLiteConnection, list, callback, cancle);
			}
			catch (Exception ex)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Error,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.Update list error", ex);
				return false;
			}
		}

		/// <summary>
		/// Same as the overload with wheres below, but passes null for the where list.
		/// </summary>
		public static void AsynUpdate(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKRulesBackupDetail == null)
				{
					throw new Exception("mKRulesBackupDetail is null");
				}
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				// A null where list leaves the target rows to the command builder.
				ICommand updateCommand = mDKRulesBackupDetail.GetUpdateCommand(sQLiteConnection, mKRulesBackupDetail, null);
				mDKRulesBackupDetail.AsynchroExec(sQLiteConnection, updateCommand, callback);
			}
			catch (Exception ex)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Error,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.AsynUpdate error", ex);
			}
		}

		/// <summary>
		/// Queues one update limited by the caller's where list; errors reach the callback as Error
		/// with a count of zero.
		/// </summary>
		public static void AsynUpdate(DBKey dbKey, MKRulesBackupDetail mKRulesBackupDetail, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKRulesBackupDetail == null)
				{
					throw new Exception("mKRulesBackupDetail is null");
				}
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand updateCommand = mDKRulesBackupDetail.GetUpdateCommand(sQLiteConnection, mKRulesBackupDetail, wheres);
				mDKRulesBackupDetail.AsynchroExec(sQLiteConnection, updateCommand, callback);
			}
			catch (Exception ex)
			{
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Error,
						AllCount = 0
					});
				}
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.AsynUpdate with wheres error", ex);
			}
		}

		/// <summary>
		/// Mirrors the asynchronous list insert: no cancel token, empty input gives Finish, and
		/// errors report the list size.
		/// </summary>
		public static void AsynUpdate(DBKey dbKey, List<MKRulesBackupDetail> mKRulesBackupDetails, DBNonQueryCallBack callback = null)
		{
			try
			{
				if (mKRulesBackupDetails == null || mKRulesBackupDetails.Count <= 0)
				{
					if (callback != null)
					{
						callback(new DBNonQueryEvent
						{
							State = EQueryState.Finish,
							AllCount = 0
						});
					}
				}
				else
				{
					List<ICommand> list = new List<ICommand>();
					System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
					foreach (MKRulesBackupDetail item in mKRulesBackupDetails)
					{
						ICommand updateCommand = mDKRulesBackupDetail.GetUpdateCommand(sQLiteConnection, item, null);
						list.Add(updateCommand);
					}
					mDKRulesBackupDetail.AsynchroExec(sQLiteConnection, list, callback);
				}
			}
			catch (Exception ex)
			{
				// The list is non-null here for the same reason as in the list insert.
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Error,
						AllCount = mKRulesBackupDetails.Count
					});
				}
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.AsynUpdate list error", ex);
			}
		}

		/// <summary>
		/// Deletes every row matched by the where list in one synchronous command; false means
		/// SynchroExec reported failure or an exception was logged.
		/// </summary>
		public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
		{
			try
			{
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				// The where list is passed to the command builder as given, even if null or empty.
				ICommand deleteCommand = mDKRulesBackupDetail.GetDeleteCommand(sQLiteConnection, wheres);
				return mDKRulesBackupDetail.SynchroExec(sQLiteConnection, deleteCommand, null, null);
			}
			catch (Exception ex)
			{
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.Delete error", ex);
				return false;
			}
		}

		/// <summary>
		/// Unlike the other asynchronous methods, the error path here logs before invoking the
		/// callback.
		/// </summary>
		public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
				System.Data.Common.DbConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dbKey);
				ICommand deleteCommand = mDKRulesBackupDetail.GetDeleteCommand(sQLiteConnection, wheres);
				mDKRulesBackupDetail.AsynchroExec(sQLiteConnection, deleteCommand, callback);
			}
			catch (Exception ex)
			{
				// A failure here is logged first and then reported to the callback as Error.
				DBSqliteLog.BLL.Print.Error("BKRulesBackupDetailBase.AsynDelete error", ex);
				if (callback != null)
				{
					callback(new DBNonQueryEvent
					{
						State = EQueryState.Error,
						AllCount = 0
					});
				}
			}
		}
	}
}
