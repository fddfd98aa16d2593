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
    /// Facade over one shared DBidFolder: each method takes its connection from the DBKey (竞价文件夹).
    /// Failures are logged and come back as null or false, never as an exception.
    /// </summary>
    public class BBidFolderBase
    {
        protected static DBidFolder mDBidFolder = new DBidFolder();

        public static List<MBidFolder> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidFolder[] columns)
        {
            try
            {
                var conn = BidDataSchema.Open(key);
                return mDBidFolder.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("读到指定的集合失败！", error);
                return null;
            }
        }

        public static bool Insert(DBKey dbKey, MBidFolder model)
        {
            try
            {
                if (model == null) throw new Exception("异常数据！");
                var conn = BidDataSchema.Open(dbKey);
                return mDBidFolder.SynchroExec(conn, mDBidFolder.GetInsertCommand(conn, model));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步增失败！", error);
                return false;
            }
        }

        public static bool InsertBySplicing(DBKey dbKey, List<MBidFolder> models, EInsertPattern pattern = EInsertPattern.Insert, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return true;
                }
                var conn = BidDataSchema.Open(dbKey);
                return mDBidFolder.SynchroExec(conn, mDBidFolder.GetInsertBySplicingCommand(conn, models, pattern), callback, cancle);
            }
            catch (Exception error)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("批量增失败！", error);
                return false;
            }
        }

        public static bool Update(DBKey dbKey, MBidFolder model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new Exception("异常数据！");
                var conn = BidDataSchema.Open(dbKey);
                return mDBidFolder.SynchroExec(conn, mDBidFolder.GetUpdateCommand(conn, model, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步改失败！", error);
                return false;
            }
        }

        /// <summary>Updates several folders (each by its own key) in one run on the account's database.</summary>
        public static bool Update(DBKey dbKey, List<MBidFolder> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0) return true;
                var conn = BidDataSchema.Open(dbKey);
                List<ICommand> commands = new List<ICommand>();
                foreach (MBidFolder model in models)
                {
                    commands.Add(mDBidFolder.GetUpdateCommand(conn, model, null));
                }
                return mDBidFolder.SynchroExec(conn, commands, callback, cancle);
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
                return mDBidFolder.SynchroExec(conn, mDBidFolder.GetDeleteCommand(conn, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步删失败！", error);
                return false;
            }
        }
    }
}
