/*
 * Wraps one shared rules-backup data-access object in static query, insert, update and delete
 * calls against a SQLite connection chosen by a DBKey. Each method looks up the connection from
 * ManagerConnection by key, has the data-access object build one command per model or condition
 * list, and then runs the commands either synchronously (returning a bool) or asynchronously
 * (reporting through a DBNonQueryCallBack). No exception leaves these methods: each is logged
 * through DBSqliteLog, and then null or false is returned, or an event is sent to the callback.
 * Batch overloads build every command first and submit the whole list in one execution call.
 */
using Pro.Bidding.SQLite;
using Pro.BidQH360.Dal.BidData;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
namespace Pro.BidQH360.Bll.BidData
{
  /// <summary>
  /// Stateless static facade; derived classes can reach the shared data-access instance through the
  /// protected field.
  /// </summary>
  public class BKRulesBackupBase
  {
    /// <summary>
    /// One instance shared by every call and every thread using this class, so command building and
    /// execution all go through the same object.
    /// </summary>
    protected static DKRulesBackup mDKRulesBackup = new DKRulesBackup();
    /// <summary>
    /// Runs a select through the data-access object with optional conditions, sorting, grouping,
    /// paging and column selection. Leaving columns empty passes an empty array rather than null,
    /// because it is a params argument.
    /// </summary>
    public static List<Pro.BidQH360.Model.BidData.MKRulesBackup> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> orderbys = null, SqlGroup group = null, SqlLimit limit = null, params Pro.BidQH360.Model.BidData.ColumnName.EKRulesBackup[] columns)
    {
      List<Pro.BidQH360.Model.BidData.MKRulesBackup> sqLiteList;
      try
      {
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
        sqLiteList = BKRulesBackupBase.mDKRulesBackup.GetList(sqLiteConnection, wheres, orderbys, group, limit, columns);
      }
      catch (Exception ex)
      {
        // Errors are logged with an empty message prefix, so the exception itself is the only
        // context in the log.
        DBSqliteLog.BLL.Print.Error((object) "", ex);
        // A null result here means the lookup or query threw; callers must check for null before
        // iterating.
        return (List<Pro.BidQH360.Model.BidData.MKRulesBackup>) null;
      }
      return sqLiteList;
    }

    /// <summary>
    /// Returns the single value produced for searchvalue under the given conditions. Null can come
    /// either from a caught exception or from the query itself, so callers cannot tell the two
    /// apart.
    /// </summary>
    public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
    {
      object sqLiteScalar;
      try
      {
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
        sqLiteScalar = BKRulesBackupBase.mDKRulesBackup.ExecuteScalar(sqLiteConnection, wheres, sorts, group, limit, searchvalue);
      }
      catch (Exception ex)
      {
        DBSqliteLog.BLL.Print.Error((object) "", ex);
        return (object) null;
      }
      return sqLiteScalar;
    }

    /// <summary>
    /// Synchronous single-row insert with no progress callback or cancellation; the bool is
    /// whatever SynchroExec reports.
    /// </summary>
    public static bool Insert(DBKey dbKey, Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup)
    {
      try
      {
        // A null model is turned into an exception so that it goes down the shared catch path: it
        // is logged and the method returns false.
        if (mKRulesBackup == null)
          throw new Exception("BKRulesBackupBase插入数据：model为null");
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        ICommand insertCommand = BKRulesBackupBase.mDKRulesBackup.GetInsertCommand(sqLiteConnection, mKRulesBackup);
        return BKRulesBackupBase.mDKRulesBackup.SynchroExec(sqLiteConnection, insertCommand, (DBNonQueryCallBack) null, (MDBTaskCancle) null);
      }
      catch (Exception ex)
      {
        DBSqliteLog.BLL.Print.Error((object) "InsertBKRulesBackup-->", ex);
        return false;
      }
    }

    /// <summary>
    /// Batch insert that collects one insert command per model and then executes them together,
    /// forwarding the callback and cancel token to SynchroExec.
    /// </summary>
    public static bool Insert(
      DBKey dbKey,
      List<Pro.BidQH360.Model.BidData.MKRulesBackup> mKRulesBackups,
      DBNonQueryCallBack callback = null,
      MDBTaskCancle cancle = null)
    {
      try
      {
        // An empty or null list counts as success: the callback gets a Parameter event with
        // AllCount 0 and true is returned, without a connection ever being opened.
        if (mKRulesBackups == null || mKRulesBackups.Count <= 0)
        {
          if (callback != null)
            callback(new DBNonQueryEvent()
            {
              State = EQueryState.Parameter,
              AllCount = 0
            });
          return true;
        }
        List<ICommand> commands = new List<ICommand>();
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        foreach (Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup in mKRulesBackups)
        {
          // Cancellation is checked before each command is built. If it fires partway through,
          // none of the commands built so far are executed; the callback gets Cancle with the full
          // list size (for example 10 for a list of 10) and the method returns false.
          if (cancle != null && cancle.IsCancle)
          {
            if (callback != null)
              callback(new DBNonQueryEvent()
              {
                State = EQueryState.Cancle,
                AllCount = mKRulesBackups.Count
              });
            return false;
          }
          ICommand insertCommand = BKRulesBackupBase.mDKRulesBackup.GetInsertCommand(sqLiteConnection, mKRulesBackup);
          commands.Add(insertCommand);
        }
        // Only here do the commands reach the database. Any cancellation or progress reporting
        // from this point on is handled inside SynchroExec.
        return BKRulesBackupBase.mDKRulesBackup.SynchroExec(sqLiteConnection, commands, callback, cancle);
      }
      catch (Exception ex)
      {
        // Errors raised while building or executing are reported as an Error event with AllCount
        // 0, whatever the list size.
        if (callback != null)
          callback(new DBNonQueryEvent()
          {
            State = EQueryState.Error,
            AllCount = 0
          });
        DBSqliteLog.BLL.Print.Error((object) "", ex);
        return false;
      }
    }

    /// <summary>
    /// Fire-and-forget single insert. The method returns as soon as AsynchroExec has been called,
    /// and the result arrives only through the callback.
    /// </summary>
    public static void AsynInsert(
      DBKey dbKey,
      Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup,
      DBNonQueryCallBack callback = null)
    {
      try
      {
        // The null check throws into the catch below, so a null model gives the callback an Error
        // event instead of propagating.
        if (mKRulesBackup == null)
          throw new Exception("Pro.Object.Bll.Bid.BKRulesBackupBase-->AsynInsert-->两个参数都不能为null");
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        ICommand insertCommand = BKRulesBackupBase.mDKRulesBackup.GetInsertCommand(sqLiteConnection, mKRulesBackup);
        BKRulesBackupBase.mDKRulesBackup.AsynchroExec(sqLiteConnection, insertCommand, callback);
      }
      catch (Exception ex)
      {
        if (callback != null)
          callback(new DBNonQueryEvent()
          {
            State = EQueryState.Error,
            AllCount = 0
          });
        DBSqliteLog.BLL.Print.Error((object) "", ex);
      }
    }

    /// <summary>
    /// Asynchronous batch insert. Unlike the synchronous batch, it takes no cancel token and does
    /// no cancellation checks while building the commands.
    /// </summary>
    public static void AsynInsert(
      DBKey dbKey,
      List<Pro.BidQH360.Model.BidData.MKRulesBackup> mKRulesBackups,
      DBNonQueryCallBack callback = null)
    {
      try
      {
        // Same empty-list rule as the synchronous batch: a Parameter event with AllCount 0 is
        // sent, and nothing is queued.
        if (mKRulesBackups == null || mKRulesBackups.Count <= 0)
        {
          if (callback != null)
            callback(new DBNonQueryEvent()
            {
              State = EQueryState.Parameter,
              AllCount = 0
            });
          return;
        }
        List<ICommand> commands = new List<ICommand>();
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        foreach (Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup in mKRulesBackups)
        {
          ICommand insertCommand = BKRulesBackupBase.mDKRulesBackup.GetInsertCommand(sqLiteConnection, mKRulesBackup);
          commands.Add(insertCommand);
        }
        BKRulesBackupBase.mDKRulesBackup.AsynchroExec(sqLiteConnection, commands, callback);
      }
      catch (Exception ex)
      {
        // Here the Error event carries the list's size instead of 0. The list cannot be null at
        // this point because the empty check returned earlier.
        if (callback != null)
          callback(new DBNonQueryEvent()
          {
            State = EQueryState.Error,
            AllCount = mKRulesBackups.Count
          });
        DBSqliteLog.BLL.Print.Error((object) "", ex);
      }
    }

    /// <summary>
    /// Updates one row. When wheres is null, selecting the rows is left entirely to
    /// GetUpdateCommand's handling of a null condition list.
    /// </summary>
    public static bool Update(DBKey dbKey, Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup, List<SqlWhere> wheres = null)
    {
      try
      {
        if (mKRulesBackup == null)
          throw new Exception("Pro.Object.Bll.Bid.BKRulesBackupBase-->Update-->两个参数都不能为null");
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        ICommand updateCommand = BKRulesBackupBase.mDKRulesBackup.GetUpdateCommand(sqLiteConnection, mKRulesBackup, wheres);
        return BKRulesBackupBase.mDKRulesBackup.SynchroExec(sqLiteConnection, updateCommand, (DBNonQueryCallBack) null, (MDBTaskCancle) null);
      }
      catch (Exception ex)
      {
        DBSqliteLog.BLL.Print.Error((object) "", ex);
        return false;
      }
    }

    /// <summary>
    /// Batch update that mirrors the batch insert. Each command is built with null conditions, so
    /// rows are matched only by whatever GetUpdateCommand derives from the model.
    /// </summary>
    public static bool Update(
      DBKey dbKey,
      List<Pro.BidQH360.Model.BidData.MKRulesBackup> mKRulesBackups,
      DBNonQueryCallBack callback = null,
      MDBTaskCancle cancle = null)
    {
      try
      {
        // Null or empty input is treated as success: a Parameter event is sent and true is
        // returned.
        if (mKRulesBackups == null || mKRulesBackups.Count <= 0)
        {
          if (callback != null)
            callback(new DBNonQueryEvent()
            {
              State = EQueryState.Parameter,
              AllCount = 0
            });
          return true;
        }
        List<ICommand> commands = new List<ICommand>();
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        foreach (Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup in mKRulesBackups)
        {
          // As in the batch insert, cancellation is checked before each command is built. On
          // cancel the callback gets Cancle with the full count, false is returned, and nothing
          // runs.
          if (cancle != null && cancle.IsCancle)
          {
            if (callback != null)
              callback(new DBNonQueryEvent()
              {
                State = EQueryState.Cancle,
                AllCount = mKRulesBackups.Count
              });
            return false;
          }
          ICommand updateCommand = BKRulesBackupBase.mDKRulesBackup.GetUpdateCommand(sqLiteConnection, mKRulesBackup, null);
          commands.Add(updateCommand);
        }
        // The callback and cancel token are passed on here, as in the batch Insert.
        return BKRulesBackupBase.mDKRulesBackup.SynchroExec(sqLiteConnection, commands, callback, cancle);
      }
      catch (Exception ex)
      {
        // A failure is reported as Error with AllCount 0 and the method returns false.
        if (callback != null)
          callback(new DBNonQueryEvent()
          {
            State = EQueryState.Error,
            AllCount = 0
          });
        DBSqliteLog.BLL.Print.Error((object) "", ex);
        return false;
      }
    }

    /// <summary>
    /// Asynchronous single update with null conditions. The overload below is the same but takes
    /// explicit wheres.
    /// </summary>
    public static void AsynUpdate(
      DBKey dbKey,
      Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup,
      DBNonQueryCallBack callback = null)
    {
      try
      {
        if (mKRulesBackup == null)
          throw new Exception("Pro.Object.Bll.Bid.BKRulesBackupBase-->AsynUpdate-->两个参数都不能为null");
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        ICommand updateCommand = BKRulesBackupBase.mDKRulesBackup.GetUpdateCommand(sqLiteConnection, mKRulesBackup, null);
        BKRulesBackupBase.mDKRulesBackup.AsynchroExec(sqLiteConnection, updateCommand, callback);
      }
      catch (Exception ex)
      {
        if (callback != null)
          callback(new DBNonQueryEvent()
          {
            State = EQueryState.Error,
            AllCount = 0
          });
        DBSqliteLog.BLL.Print.Error((object) "", ex);
      }
    }

    /// <summary>
    /// Asynchronous single update whose rows are chosen by the supplied wheres instead of by the
    /// model alone.
    /// </summary>
    public static void AsynUpdate(
      DBKey dbKey,
      Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup,
      List<SqlWhere> wheres,
      DBNonQueryCallBack callback = null)
    {
      try
      {
        if (mKRulesBackup == null)
          throw new Exception("Pro.Object.Bll.Bid.BKRulesBackupBase-->AsynUpdate-->两个参数都不能为null");
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        ICommand updateCommand = BKRulesBackupBase.mDKRulesBackup.GetUpdateCommand(sqLiteConnection, mKRulesBackup, wheres);
        BKRulesBackupBase.mDKRulesBackup.AsynchroExec(sqLiteConnection, updateCommand, callback);
      }
      catch (Exception ex)
      {
        if (callback != null)
          callback(new DBNonQueryEvent()
          {
            State = EQueryState.Error,
            AllCount = 0
          });
        DBSqliteLog.BLL.Print.Error((object) "", ex);
      }
    }

    /// <summary>
    /// Asynchronous batch update built with null conditions for each model; there is no cancel
    /// token.
    /// </summary>
    public static void AsynUpdate(
      DBKey dbKey,
      List<Pro.BidQH360.Model.BidData.MKRulesBackup> mKRulesBackups,
      DBNonQueryCallBack callback = null)
    {
      try
      {
        if (mKRulesBackups == null || mKRulesBackups.Count <= 0)
        {
          if (callback != null)
            callback(new DBNonQueryEvent()
            {
              State = EQueryState.Parameter,
              AllCount = 0
            });
          return;
        }
        List<ICommand> commands = new List<ICommand>();
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        foreach (Pro.BidQH360.Model.BidData.MKRulesBackup mKRulesBackup in mKRulesBackups)
        {
          ICommand updateCommand = BKRulesBackupBase.mDKRulesBackup.GetUpdateCommand(sqLiteConnection, mKRulesBackup, null);
          commands.Add(updateCommand);
        }
        BKRulesBackupBase.mDKRulesBackup.AsynchroExec(sqLiteConnection, commands, callback);
      }
      catch (Exception ex)
      {
        // The Error event reports the list size, which is non-null here because empty and null
        // lists return earlier.
        if (callback != null)
          callback(new DBNonQueryEvent()
          {
            State = EQueryState.Error,
            AllCount = mKRulesBackups.Count
          });
        DBSqliteLog.BLL.Print.Error((object) "", ex);
      }
    }

    /// <summary>
    /// Synchronous delete of the rows matching wheres. Which rows a null or empty condition list
    /// affects is decided by GetDeleteCommand.
    /// </summary>
    public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
    {
      try
      {
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        ICommand deleteCommand = BKRulesBackupBase.mDKRulesBackup.GetDeleteCommand(sqLiteConnection, wheres);
        return BKRulesBackupBase.mDKRulesBackup.SynchroExec(sqLiteConnection, deleteCommand, (DBNonQueryCallBack) null, (MDBTaskCancle) null);
      }
      catch (Exception ex)
      {
        DBSqliteLog.BLL.Print.Error((object) "", ex);
        return false;
      }
    }

    /// <summary>
    /// Asynchronous delete. The outcome after a successful start comes only through the callback.
    /// </summary>
    public static void AsynDelete(DBKey dbKey, List<SqlWhere> wheres, DBNonQueryCallBack callback = null)
    {
      try
      {
        DbConnection sqLiteConnection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(dbKey);
        ICommand deleteCommand = BKRulesBackupBase.mDKRulesBackup.GetDeleteCommand(sqLiteConnection, wheres);
        BKRulesBackupBase.mDKRulesBackup.AsynchroExec(sqLiteConnection, deleteCommand, callback);
      }
      catch (Exception ex)
      {
        // In this method the failure is logged first, and the callback then receives a Parameter
        // state (not Error) with AllCount 0.
        DBSqliteLog.BLL.Print.Error((object) "", ex);
        if (callback == null)
          return;
        callback(new DBNonQueryEvent()
        {
          State = EQueryState.Parameter,
          AllCount = 0
        });
      }
    }
  }
}
