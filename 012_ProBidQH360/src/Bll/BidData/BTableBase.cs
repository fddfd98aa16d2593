using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Dal.BidData;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// Reads and writes of one table of an account's 360 bid database, through its data-access
    /// class on the connection of the key. Failures are logged and give null or false.
    /// </summary>
    public class BTableBase<TDal, TModel, TColumn>
        where TDal : ITableAccess<TModel, TColumn>, new()
        where TModel : new()
        where TColumn : struct, System.Enum
    {
        protected static TDal mDal = new TDal();

        public static List<TModel> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params TColumn[] columns)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                return mDal.GetList(connection, wheres, sorts, group, limit, columns);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(nameof(GetList), ex);
                return null;
            }
        }

        public static object GetScalar(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string searchvalue)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                return mDal.ExecuteScalar(connection, wheres, sorts, group, limit, searchvalue);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(nameof(GetScalar), ex);
                return null;
            }
        }

        private static bool Exec(DBKey key, Func<DbConnection, TModel, ICommand> build, List<TModel> models, DBNonQueryCallBack callback, MDBTaskCancle cancle, string name)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.kSuccess, AllCount = 0 });
                    return true;
                }
                DbConnection connection = ManagerConnection.GetSQLiteConnection(key);
                List<ICommand> commands = new List<ICommand>();
                foreach (TModel model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.kCancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(build(connection, model));
                }
                return mDal.SynchroExec(connection, commands, callback, cancle);
            }
            catch (Exception ex)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.kFaild, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error(name, ex);
                return false;
            }
        }

        public static bool Insert(DBKey dbKey, TModel model)
        {
            return Insert(dbKey, new List<TModel> { model });
        }

        public static bool Insert(DBKey dbKey, List<TModel> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            return Exec(dbKey, (c, m) => mDal.GetInsertCommand(c, m), models, callback, cancle, nameof(Insert));
        }

        /// <summary>
        /// Inserts the rows, each replacing a stored row of the same key.
        /// </summary>
        public static bool Replace(DBKey dbKey, List<TModel> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            return Exec(dbKey, (c, m) => mDal.GetInsertCommand(c, m, EInsertPattern.InsertOrReplace), models, callback, cancle, nameof(Replace));
        }

        public static bool Update(DBKey dbKey, TModel model)
        {
            return Update(dbKey, new List<TModel> { model });
        }

        public static bool Update(DBKey dbKey, TModel model, List<SqlWhere> wheres)
        {
            return Exec(dbKey, (c, m) => mDal.GetUpdateCommand(c, m, wheres), new List<TModel> { model }, null, null, nameof(Update));
        }

        /// <summary>
        /// Writes each model's set columns to the row of its key.
        /// </summary>
        public static bool Update(DBKey dbKey, List<TModel> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            return Exec(dbKey, (c, m) => mDal.GetUpdateCommand(c, m, null), models, callback, cancle, nameof(Update));
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection connection = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDal.SynchroExec(connection, mDal.GetDeleteCommand(connection, wheres), null, null);
            }
            catch (Exception ex)
            {
                DBSqliteLog.BLL.Print.Error(nameof(Delete), ex);
                return false;
            }
        }
    }
}
