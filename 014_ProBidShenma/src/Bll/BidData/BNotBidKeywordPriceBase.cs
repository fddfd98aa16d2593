/*
 * Wraps one static data-access object with static business methods for reading, counting,
 * inserting, updating and deleting one table's records. Every method follows the same path: it
 * resolves a connection from the DBKey through ManagerConnection, asks the data-access object to
 * build one or more commands, then runs them with SynchroExec (returns a bool) or AsynchroExec
 * (reports only through the callback). All exceptions are caught, logged with a message from
 * Hook.Strings and turned into null, false or an Error callback event. The batch methods build
 * every command before any is executed.
 */
namespace Pro.BidShenma.Bll.BidData;

using Dal = Pro.BidShenma.Dal.BidData;
using Model = Pro.BidShenma.Model.BidData;
using System.Collections.Generic;
using System;

using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;

using System.Data.Common;

/// <summary>
/// 负责处理超高出价价目表的业务逻辑
/// </summary>
public class BNotBidKeywordPriceBase
{
    /// <summary>
    /// The single data-access instance that every static method shares; the static constructor
    /// assigns it before any static member can run, which is why the methods use the null-forgiving
    /// operator on it.
    /// </summary>
    protected static Dal.DNotBidKeywordPrice? mDNotBidKeywordPrice;

    /// <summary>
    /// Runs once, before the first access to any static member of this class, so
    /// mDNotBidKeywordPrice is set before any query starts.
    /// </summary>
    static BNotBidKeywordPriceBase()
    {
        mDNotBidKeywordPrice = new Dal.DNotBidKeywordPrice();
    }

    /// <summary>
    /// [业务处理]获取[超高出价价目表]列表
    /// </summary>
    public static List<Model.MNotBidKeywordPrice>? GetList(Bidding.SQLite.DBKey key, List<Pro.BidSqlite.SqlWhere>? wheres, List<Pro.BidSqlite.SqlSort>? sorts, Pro.BidSqlite.SqlGroup? group, Pro.BidSqlite.SqlLimit? limit, params Model.ColumnName.ENotBidKeywordPrice[] columns)
    {
        // The connection lookup and the query are both inside the try, so a bad key or a failed
        // query is logged and comes back as null; callers must treat null as a possible failure.
        try
        {
            DbConnection sqConnection = Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
            // The connection and every filter, sort, group and limit argument are passed through
            // unchanged; an empty params call passes an empty columns array.
            return mDNotBidKeywordPrice!.GetList(sqConnection, wheres, sorts, group, limit, columns);
        }
        catch (Exception ex)
        {
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[114548], ex);
            return null;
        }
    }

    /// <summary>
    /// [业务处理]计算管理
    /// </summary>
    public static object? GetScalar(Bidding.SQLite.DBKey key, List<Pro.BidSqlite.SqlWhere>? wheres, List<Pro.BidSqlite.SqlSort>? sorts, Pro.BidSqlite.SqlGroup? group, Pro.BidSqlite.SqlLimit? limit, string searchvalue)
    {
        // Same shape as GetList, but returns a single untyped value that the caller must cast;
        // null here also covers any exception.
        try
        {
            DbConnection sqConnection = Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
            // searchvalue is handed to ExecuteScalar as is, together with the same filter
            // arguments that GetList takes.
            return mDNotBidKeywordPrice!.ExecuteScalar(sqConnection, wheres, sorts, group, limit, searchvalue);
        }
        catch (Exception ex)
        {
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[114626], ex);
            return null;
        }
    }

    /// <summary>
    /// [业务处理]增加[超高出价价目表]
    /// </summary>
    public static bool Insert(Bidding.SQLite.DBKey dbKey, Model.MNotBidKeywordPrice mNotBidKeywordPrice)
    {
        try
        {
            // The throw is caught by this method's own catch, so a null model is logged and turned
            // into false instead of reaching the caller.
            if (mNotBidKeywordPrice == null)
                throw new Exception(Hook.Strings[114708]);

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            ICommand command = mDNotBidKeywordPrice!.GetInsertCommand(sqConnection, mNotBidKeywordPrice);

            // No callback and no cancel token are passed, so the bool from SynchroExec is the only
            // outcome the caller sees.
            var result = mDNotBidKeywordPrice!.SynchroExec(sqConnection, command, null, null);  // 同步执行事件
            return result;
        }
        catch (Exception ex)
        {
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[114800], ex);
            return false;
        }
    }

    /// <summary>
    /// [业务处理]增加[超高出价价目表]
    /// </summary>
    public static bool Insert(Bidding.SQLite.DBKey dbKey, List<Model.MNotBidKeywordPrice> mNotBidKeywordPrices, DBNonQueryCallBack? callback = null, MDBTaskCancle? cancle = null)
    {
        try
        {
            // A null or empty list counts as success: the callback gets Completed with AllCount 0
            // and true is returned without resolving a connection.
            if (mNotBidKeywordPrices == null || mNotBidKeywordPrices.Count <= 0)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Completed, AllCount = 0 });
                return true;
            }

            List<ICommand> commands = new List<ICommand>();

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);

            // Every insert command is built before any is run, so a cancel that is noticed while
            // building means this method executes nothing.
            foreach (Model.MNotBidKeywordPrice mNotBidKeywordPrice in mNotBidKeywordPrices)
            {
                // Cancellation is checked before each item. Example: with 5 items and the flag set
                // when the third comes up, two commands have been built but not run, the callback
                // gets Cancle with AllCount 5, and false is returned.
                if (cancle != null && cancle.IsCancle)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mNotBidKeywordPrices.Count });
                    return false;
                }

                ICommand command = mDNotBidKeywordPrice!.GetInsertCommand(sqConnection, mNotBidKeywordPrice);

                commands.Add(command);
            }
            // From here on, progress, cancellation and completion are reported by the executor
            // through the same callback and token.
            return mDNotBidKeywordPrice!.SynchroExec(sqConnection, commands, callback, cancle);
        }
        catch (Exception ex)
        {
            // The Error event always reports AllCount 0, whatever the size of the list.
            callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[114876], ex);
            return false;
        }
    }

    /// <summary>
    /// [业务处理]异步新增[超高出价价目表]
    /// </summary>
    public static void AsynInsert(Bidding.SQLite.DBKey dbKey, Model.MNotBidKeywordPrice mNotBidKeywordPrice, DBNonQueryCallBack? callback = null)
    {
        try
        {
            // A null model goes to the catch below, which sends Error with AllCount 0 and logs it;
            // since the method returns void, the callback is the caller's only sign of failure.
            if (mNotBidKeywordPrice == null)
                throw new Exception(Hook.Strings[68914]);

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            ICommand command = mDNotBidKeywordPrice!.GetInsertCommand(sqConnection, mNotBidKeywordPrice);

            // The return value of AsynchroExec is not used, so the caller learns the outcome only
            // through the callback.
            mDNotBidKeywordPrice!.AsynchroExec(sqConnection, command, callback);
        }
        catch (Exception ex)
        {
            callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[114954], ex);
        }
    }

    /// <summary>
    /// [业务处理]异步新增[超高出价价目表]
    /// </summary>
    public static void AsynInsert(Bidding.SQLite.DBKey dbKey, List<Model.MNotBidKeywordPrice> mNotBidKeywordPrices, DBNonQueryCallBack? callback = null)
    {
        try
        {
            // Empty input is handled as in the synchronous batch: Completed with AllCount 0 and
            // nothing else happens. These async overloads take no cancel token.
            if (mNotBidKeywordPrices == null || mNotBidKeywordPrices.Count <= 0)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Completed, AllCount = 0 });
                return;
            }

            List<ICommand> commands = new List<ICommand>();

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);

            // Unlike the synchronous batch, there is no cancel check while commands are built.
            foreach (Model.MNotBidKeywordPrice mNotBidKeywordPrice in mNotBidKeywordPrices)
            {
                ICommand command = mDNotBidKeywordPrice!.GetInsertCommand(sqConnection, mNotBidKeywordPrice);

                commands.Add(command);
            }
            mDNotBidKeywordPrice!.AsynchroExec(sqConnection, commands, callback);
        }
        catch (Exception ex)
        {
            // The batch Error event reports the list's size as AllCount, while the single-item
            // overloads report 0; the list cannot be null here because that case returned earlier.
            callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mNotBidKeywordPrices.Count });
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[115038], ex);
        }
    }

    /// <summary>
    /// [业务处理]改变[超高出价价目表]
    /// </summary>
    public static bool Update(Bidding.SQLite.DBKey dbKey, Model.MNotBidKeywordPrice mNotBidKeywordPrice, List<Pro.BidSqlite.SqlWhere>? wheres)
    {
        try
        {
            // A null model is thrown into this method's own catch and ends as a logged false.
            if (mNotBidKeywordPrice == null)
                throw new Exception(Hook.Strings[115124]);

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            // wheres picks the rows that get the model's values; the batch and the first async
            // overloads pass null instead.
            ICommand command = mDNotBidKeywordPrice!.GetUpdateCommand(sqConnection, mNotBidKeywordPrice, wheres);

            var result = mDNotBidKeywordPrice!.SynchroExec(sqConnection, command, null, null);  // 同步执行事件
            return result;
        }
        catch (Exception ex)
        {
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[115244], ex);
            return false;
        }
    }

    /// <summary>
    /// [业务处理]改变[超高出价价目表]
    /// </summary>
    public static bool Update(Bidding.SQLite.DBKey dbKey, List<Model.MNotBidKeywordPrice> mNotBidKeywordPrices, DBNonQueryCallBack? callback = null, MDBTaskCancle? cancle = null)
    {
        try
        {
            // Same empty-input rule as the batch Insert: Completed with AllCount 0, then true.
            if (mNotBidKeywordPrices == null || mNotBidKeywordPrices.Count <= 0)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Completed, AllCount = 0 });
                return true;
            }

            List<ICommand> commands = new List<ICommand>();

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);

            foreach (Model.MNotBidKeywordPrice mNotBidKeywordPrice in mNotBidKeywordPrices)
            {
                // Same per-item cancel check as the batch Insert; any commands already built are
                // dropped without being run.
                if (cancle != null && cancle.IsCancle)
                {
                    callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = mNotBidKeywordPrices.Count });
                    return false;
                }

                // Batch updates pass null wheres, so which row each command changes is left to
                // GetUpdateCommand and the model alone.
                ICommand command = mDNotBidKeywordPrice!.GetUpdateCommand(sqConnection, mNotBidKeywordPrice, null);
                commands.Add(command);
            }

            // The callback and cancel token are handed to the executor, which reports progress,
            // completion or cancellation for this batch.
            var result = mDNotBidKeywordPrice!.SynchroExec(sqConnection, commands, callback, cancle);
            return result;
        }
        catch (Exception ex)
        {
            // As in the batch Insert, the Error event reports AllCount 0.
            callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[115320], ex);
            return false;
        }
    }

    /// <summary>
    /// [业务处理]异步改变[超高出价价目表]
    /// </summary>
    public static void AsynUpdate(Bidding.SQLite.DBKey dbKey, Model.MNotBidKeywordPrice mNotBidKeywordPrice, DBNonQueryCallBack? callback = null)
    {
        try
        {
            // As in AsynInsert, a null model ends as an Error callback with AllCount 0 and a log
            // entry.
            if (mNotBidKeywordPrice == null)
                throw new Exception(Hook.Strings[69274]);

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            // Passes null wheres, as the batch Update does; the next overload differs only in
            // forwarding caller-given wheres.
            ICommand command = mDNotBidKeywordPrice!.GetUpdateCommand(sqConnection, mNotBidKeywordPrice, null);

            mDNotBidKeywordPrice!.AsynchroExec(sqConnection, command, callback);
        }
        catch (Exception ex)
        {
            callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[115406], ex);
        }
    }
    /// <summary>
    /// [业务处理]异步改变[超高出价价目表]
    /// </summary>
    public static void AsynUpdate(Bidding.SQLite.DBKey dbKey, Model.MNotBidKeywordPrice mNotBidKeywordPrice, List<Pro.BidSqlite.SqlWhere>? wheres, DBNonQueryCallBack? callback = null)
    {
        try
        {
            if (mNotBidKeywordPrice == null)
                throw new Exception(Hook.Strings[69274]);

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            // The only difference from the previous overload is that the caller's wheres reach
            // GetUpdateCommand.
            ICommand command = mDNotBidKeywordPrice!.GetUpdateCommand(sqConnection, mNotBidKeywordPrice, wheres);

            mDNotBidKeywordPrice!.AsynchroExec(sqConnection, command, callback);
        }
        catch (Exception ex)
        {
            callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[115520], ex);
        }
    }
    /// <summary>
    /// [业务处理]异步改变[超高出价价目表]
    /// </summary>
    public static void AsynUpdate(Bidding.SQLite.DBKey dbKey, List<Model.MNotBidKeywordPrice> mNotBidKeywordPrices, DBNonQueryCallBack? callback = null)
    {
        try
        {
            // Empty or null input sends Completed with AllCount 0 and returns before any
            // connection is resolved.
            if (mNotBidKeywordPrices == null || mNotBidKeywordPrices.Count <= 0)
            {
                callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Completed, AllCount = 0 });
                return;
            }

            List<ICommand> commands = new List<ICommand>();

            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);

            // All update commands are queued and handed to AsynchroExec as one list, with no
            // cancel check.
            foreach (Model.MNotBidKeywordPrice mNotBidKeywordPrice in mNotBidKeywordPrices)
            {
                ICommand command = mDNotBidKeywordPrice!.GetUpdateCommand(sqConnection, mNotBidKeywordPrice, null);
                commands.Add(command);
            }
            mDNotBidKeywordPrice!.AsynchroExec(sqConnection, commands, callback);
        }
        catch (Exception ex)
        {
            // As in the async batch insert, the Error event carries the list's count.
            callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = mNotBidKeywordPrices.Count });
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[115616], ex);
        }
    }

    /// <summary>
    /// [业务处理]删除[超高出价价目表]
    /// </summary>
    public static bool Delete(Bidding.SQLite.DBKey dbKey, List<Pro.BidSqlite.SqlWhere>? wheres)
    {
        try
        {
            // Delete takes no model; wheres alone decides what is removed, and what null wheres
            // means is decided by GetDeleteCommand.
            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            ICommand command = mDNotBidKeywordPrice!.GetDeleteCommand(sqConnection, wheres);

            // Runs synchronously with no callback or token, so the bool returned is the only
            // result.
            var result = mDNotBidKeywordPrice!.SynchroExec(sqConnection, command, null, null);  // 同步执行事件
            return result;
        }
        catch (Exception ex)
        {
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[115710], ex);
            return false;
        }
    }
    /// <summary>
    /// [业务处理]异步删除[超高出价价目表]
    /// </summary>
    public static void AsynDelete(Bidding.SQLite.DBKey dbKey, List<Pro.BidSqlite.SqlWhere>? wheres, DBNonQueryCallBack? callback = null)
    {
        try
        {
            // Same as Delete, except the command is handed off and the outcome arrives through the
            // callback.
            DbConnection sqConnection = ManagerConnection.GetSQLiteConnection(dbKey);
            ICommand command = mDNotBidKeywordPrice!.GetDeleteCommand(sqConnection, wheres);

            mDNotBidKeywordPrice!.AsynchroExec(sqConnection, command, callback);
        }
        catch (Exception ex)
        {
            // Here the error is logged before the callback is sent, the reverse of the other async
            // methods, so a handler runs after the log entry has been written.
            Pro.BidSqlite.DBLog.DBSqliteLog.BLL.Print.Error(Hook.Strings[115796], ex);
            callback?.Invoke(new DBNonQueryEvent() { State = EQueryState.Error, AllCount = 0 });
        }
    }
}
