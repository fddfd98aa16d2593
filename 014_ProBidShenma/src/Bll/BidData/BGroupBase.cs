using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidShenma.DBFactory;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// Facade over one shared DGroup: each method takes its connection from the DBKey (推广单元).
    /// Failures are logged and come back as null or false, never as an exception.
    /// </summary>
    public class BGroupBase
    {
        protected static DGroup mDGroup = new DGroup();

        public static List<MGroup> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EGroup[] columns)
        {
            try
            {
                var conn = BidDataSchema.Open(key);
                return mDGroup.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("读到指定的集合失败！", error);
                return null;
            }
        }

        public static bool Insert(DBKey dbKey, MGroup model)
        {
            try
            {
                if (model == null) throw new Exception("异常数据！");
                var conn = BidDataSchema.Open(dbKey);
                return mDGroup.SynchroExec(conn, mDGroup.GetInsertCommand(conn, model));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步增失败！", error);
                return false;
            }
        }

        public static bool InsertBySplicing(DBKey dbKey, List<MGroup> models, EInsertPattern pattern = EInsertPattern.Insert, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return true;
                }
                var conn = BidDataSchema.Open(dbKey);
                return mDGroup.SynchroExec(conn, mDGroup.GetInsertBySplicingCommand(conn, models, pattern), callback, cancle);
            }
            catch (Exception error)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("批量增失败！", error);
                return false;
            }
        }

        public static bool Update(DBKey dbKey, MGroup model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new Exception("异常数据！");
                var conn = BidDataSchema.Open(dbKey);
                return mDGroup.SynchroExec(conn, mDGroup.GetUpdateCommand(conn, model, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步改失败！", error);
                return false;
            }
        }

        /// <summary>Updates several groups (each by its own key) in one run on the account's database.</summary>
        public static bool Update(DBKey dbKey, List<MGroup> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0) return true;
                var conn = BidDataSchema.Open(dbKey);
                List<ICommand> commands = new List<ICommand>();
                foreach (MGroup model in models)
                {
                    commands.Add(mDGroup.GetUpdateCommand(conn, model, null));
                }
                return mDGroup.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("批量改失败！", error);
                return false;
            }
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                var conn = BidDataSchema.Open(dbKey);
                return mDGroup.SynchroExec(conn, mDGroup.GetDeleteCommand(conn, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步删失败！", error);
                return false;
            }
        }
    }
}
