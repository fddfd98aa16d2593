/*
 * Gives static business-layer access to the MKTabRelationBackupDetail table through one shared
 * DKTabRelationBackupDetail data object. Each method resolves a SQLite connection from a DBKey,
 * asks the data object to build a query or command, and then either runs it synchronously and
 * returns the outcome, or hands it to AsynchroExec and reports through a DBNonQueryCallBack. Batch
 * methods first build one command per model into a list and then pass that whole list to a single
 * execution call. Exceptions raised inside each try block are logged and turned into null, false
 * or an Error event instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidData;
using System.Runtime.CompilerServices;
using Pro.BidQH360.Model.BidData.ColumnName ;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 逻辑操作基类
    /// </summary>
    public class BKTabRelationBackupDetailBase
    {
		/// <summary>
		/// Created once when the class is first used and shared by every static method, so all
		/// callers go through this same data-access instance.
		/// </summary>
		protected static DKTabRelationBackupDetail mDKTabRelationBackupDetail = new DKTabRelationBackupDetail();
		#region GetList		
		/// <summary>
		/// NoInlining stops the JIT from inlining this method, which keeps it as its own frame on
		/// the call stack; every public method here carries the same attribute.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKTabRelationBackupDetail> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKTabRelationBackupDetail[] columns)
        {
            try
            {
                // A null return means this query failed and was logged, so callers must check for
                // null before iterating the result.
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
				return mDKTabRelationBackupDetail.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception exp)
            {
                DBSqliteLog.BLL.Print.Error("", exp);
				return null;
            }
        }
		#endregion
		#region GetScalar
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
		{
			try
			{
				// On failure this returns null; otherwise it returns whatever ExecuteScalar yields
				// for searchvalue under the given filters, sort, grouping and limit.
				DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
				return mDKTabRelationBackupDetail.ExecuteScalar(conn, wheres, sorts, group, limit, searchvalue);
			}
			catch (Exception exp)
			{
				DBSqliteLog.BLL.Print.Error("", exp);
				return null;
			}
		}
		#endregion
        #region Insert
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Insert(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail)
        {

            try
            {
                // The null check throws inside the try, so a null model ends in the catch below as
                // a logged false and not as an exception for the caller.
                if (mKTabRelationBackupDetail == null) throw new Exception("BKTabRelationBackupDetail.Insert->mKTabRelationBackupDetail is  null");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDKTabRelationBackupDetail.GetInsertCommand(conn, mKTabRelationBackupDetail);
                return mDKTabRelationBackupDetail.SynchroExec(conn, cmd);

            }
            catch (Exception exp)
            {
                DBSqliteLog.BLL.Print.Error("", exp);
                return false;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Insert(DBKey dbKey, List<MKTabRelationBackupDetail> mKTabRelationBackupDetails, DBNonQueryCallBack callback = null , MDBTaskCancle cancle = null)
        {
            try
            {
                // A null or empty list counts as success: the callback gets Completed with
                // AllCount 0 and true is returned before any connection is requested.
                if (mKTabRelationBackupDetails == null || mKTabRelationBackupDetails.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { AllCount = 0 , State = EQueryState.Completed });
                    return true;
                }
                List<ICommand> cmds = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKTabRelationBackupDetail item in mKTabRelationBackupDetails)
                {
                    // Cancellation is checked before each command is built, and the commands
                    // already built are discarded. For example, with 10 items and cancel set while
                    // the 4th is reached, three commands are dropped, nothing runs, the callback
                    // gets Cancel with AllCount 10, and false is returned.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent { AllCount = mKTabRelationBackupDetails.Count, State = EQueryState.Cancel });
                        return false;
                    }
                    ICommand cmd = mDKTabRelationBackupDetail.GetInsertCommand(conn, item);
                    cmds.Add(cmd);
                }
                // All commands go to SynchroExec in one call, with the callback and cancel token
                // passed along, and its result is returned as the batch outcome.
                return mDKTabRelationBackupDetail.SynchroExec(conn, cmds, callback ,cancle);

            }
            catch (Exception exp)
            {
                // This Error event always reports AllCount 0, whatever the list length was.
                if (callback != null) callback(new DBNonQueryEvent { AllCount = 0, State = EQueryState.Error });
                DBSqliteLog.BLL.Print.Error("", exp);
                return false;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynInsert(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail , DBNonQueryCallBack callback = null)
        {
			try
			{
                // The method returns nothing, so when a callback is given, the Error event sent
                // from the catch is the caller's only sign that this check failed.
                if (mKTabRelationBackupDetail == null) throw new Exception("BKTabRelationBackupDetail.Insert->mKTabRelationBackupDetail is  null");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDKTabRelationBackupDetail.GetInsertCommand(conn, mKTabRelationBackupDetail);
                // The method returns once the command has been handed to AsynchroExec; the
                // callback passed along is the channel for reporting how the insert ends.
                mDKTabRelationBackupDetail.AsynchroExec(conn, cmd, callback);
			}
            catch (Exception exp)
            {
				if(callback != null) callback(new DBNonQueryEvent { AllCount = 0, State = EQueryState.Error });
                DBSqliteLog.BLL.Print.Error("", exp);
            }
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynInsert(DBKey dbKey, List<MKTabRelationBackupDetail> mKTabRelationBackupDetails, DBNonQueryCallBack callback = null)
		{
			try
			{
				// An empty or null list is reported as Completed at once, on the caller's thread,
				// before any command is built.
				if (mKTabRelationBackupDetails == null || mKTabRelationBackupDetails.Count <= 0) 
				{
					if (callback != null) callback(new DBNonQueryEvent { AllCount = 0, State = EQueryState.Completed });
					return;
				}
				List<ICommand> cmds = new List<ICommand>();
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				// Unlike the synchronous batch, this loop has no cancellation check, so a command
				// is built for every item before execution starts.
				foreach (MKTabRelationBackupDetail item in mKTabRelationBackupDetails)
				{
					ICommand cmd = mDKTabRelationBackupDetail.GetInsertCommand(conn, item);
					cmds.Add(cmd);
				}
				mDKTabRelationBackupDetail.AsynchroExec(conn, cmds, callback);
			}
			catch (Exception exp)
			{
				// Here the Error event carries the list's Count, while the synchronous batch
				// methods report 0.
				if (callback != null) callback(new DBNonQueryEvent { AllCount = mKTabRelationBackupDetails.Count, State = EQueryState.Error });
				DBSqliteLog.BLL.Print.Error("", exp);
			}
		}
        #endregion
        #region Update
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Update(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail , List<SqlWhere> wheres)
		{

            try
            {
                if (mKTabRelationBackupDetail == null) throw new Exception("BKTabRelationBackupDetail.Update->mKTabRelationBackupDetail is  null");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The given wheres are passed to the data object together with the model, so the
                // update is built under the caller's own filter.
                ICommand cmd = mDKTabRelationBackupDetail.GetUpdateCommand(conn, mKTabRelationBackupDetail, wheres);
                return mDKTabRelationBackupDetail.SynchroExec(conn, cmd);
            }
            catch (Exception exp)
            {
				DBSqliteLog.BLL.Print.Error("", exp);
                return false;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Update(DBKey dbKey, List<MKTabRelationBackupDetail> mKTabRelationBackupDetails, DBNonQueryCallBack callback = null , MDBTaskCancle cancle = null)
		{
            try
            {
                if (mKTabRelationBackupDetails == null || mKTabRelationBackupDetails.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { AllCount = 0 , State = EQueryState.Completed});
                    return true;
                }
                List<ICommand> cmds = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MKTabRelationBackupDetail item in mKTabRelationBackupDetails)
                {
                    // Works like the cancel check in the batch Insert: once cancelled, nothing
                    // runs, and the callback gets Cancel with the full list count.
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent { AllCount = mKTabRelationBackupDetails.Count, State = EQueryState.Cancel });
                        return false;
                    }
                    // Each item's update command is built with a null where list, so the data
                    // object builds it from that item and no caller-supplied filter.
                    ICommand cmd = mDKTabRelationBackupDetail.GetUpdateCommand(conn, item, null);
                    cmds.Add(cmd);
                }
                // The connection and commands are passed on to execution together with the
                // callback and cancel token.
                return mDKTabRelationBackupDetail.SynchroExec(conn, cmds, callback ,cancle);

            }
            catch (Exception exp)
            {
                if (callback != null) callback(new DBNonQueryEvent { AllCount = 0, State = EQueryState.Error });
                DBSqliteLog.BLL.Print.Error("", exp);
                return false;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynUpdate(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail , DBNonQueryCallBack callback = null)
		{
			try
			{
                if (mKTabRelationBackupDetail == null) throw new Exception("BKTabRelationBackupDetail.Update->mKTabRelationBackupDetail is  null");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // This overload passes null for wheres; use the overload below to update under an
                // explicit filter.
                ICommand cmd = mDKTabRelationBackupDetail.GetUpdateCommand(conn, mKTabRelationBackupDetail, null);
                mDKTabRelationBackupDetail.AsynchroExec(conn, cmd, callback);
			}
			catch(Exception exp)
			{
				if (callback != null) callback(new DBNonQueryEvent { AllCount = 0, State = EQueryState.Error });
                DBSqliteLog.BLL.Print.Error("", exp);
			}
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AsynUpdate(DBKey dbKey, MKTabRelationBackupDetail mKTabRelationBackupDetail, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (mKTabRelationBackupDetail == null) throw new Exception("BKTabRelationBackupDetail.Update->mKTabRelationBackupDetail is  null");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The same as the overload above, except that the caller's wheres go to
                // GetUpdateCommand.
                ICommand cmd = mDKTabRelationBackupDetail.GetUpdateCommand(conn, mKTabRelationBackupDetail, wheres);
                mDKTabRelationBackupDetail.AsynchroExec(conn, cmd, callback);
            }
            catch (Exception exp)
            {
                if (callback != null) callback(new DBNonQueryEvent { AllCount = 0, State = EQueryState.Error });
                DBSqliteLog.BLL.Print.Error("", exp);
            }
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynUpdate(DBKey dbKey, List<MKTabRelationBackupDetail> mKTabRelationBackupDetails, DBNonQueryCallBack callback = null)
		{
			try
			{
                // An empty or null list is reported as Completed at once, with no connection
                // requested.
                if (mKTabRelationBackupDetails == null || mKTabRelationBackupDetails.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent { AllCount = 0 , State= EQueryState.Completed});
					return;
				}
				List<ICommand> cmds = new List<ICommand>();
				DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
				foreach (MKTabRelationBackupDetail item in mKTabRelationBackupDetails)
				{
                    // Commands are built with null wheres, as in the synchronous batch Update, and
                    // no cancellation check is made while they are built.
                    ICommand cmd = mDKTabRelationBackupDetail.GetUpdateCommand(conn, item, null);
					cmds.Add(cmd);
				}
				mDKTabRelationBackupDetail.AsynchroExec(conn, cmds, callback);
			}
			catch (Exception exp)
			{
                // As in the asynchronous batch insert, the Error event reports the list's Count.
                if (callback != null) callback(new DBNonQueryEvent { AllCount = mKTabRelationBackupDetails.Count, State = EQueryState.Error });
                DBSqliteLog.BLL.Print.Error("", exp);
			}
		}     
		#endregion
        #region Delete
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
		{
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                // The delete takes no model; the wheres passed in are the only input to the
                // command the data object builds.
                ICommand cmd = mDKTabRelationBackupDetail.GetDeleteCommand(conn, wheres);
                return mDKTabRelationBackupDetail.SynchroExec(conn, cmd);
            }
            catch (Exception exp)
            {
                DBSqliteLog.BLL.Print.Error("", exp);
                return false;
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
		{
			try
			{
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                ICommand cmd = mDKTabRelationBackupDetail.GetDeleteCommand(conn, wheres);
                mDKTabRelationBackupDetail.AsynchroExec(conn, cmd, callback);
			}
			catch(Exception exp)
			{
                // This catch logs first and then raises the Error event, the reverse of the order
                // used in the other asynchronous methods.
                DBSqliteLog.BLL.Print.Error("", exp);
                if (callback != null) callback(new DBNonQueryEvent { AllCount = 0, State = EQueryState.Error });
			}
		}
		#endregion
    }
}
