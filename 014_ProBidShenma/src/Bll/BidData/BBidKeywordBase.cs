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
    /// Facade over one shared DBidKeyword: each method takes its connection from the DBKey (竞价关键词).
    /// Failures are logged and come back as null or false, never as an exception.
    /// </summary>
    public class BBidKeywordBase
    {
        protected static DBidKeyword mDBidKeyword = new DBidKeyword();

        public static List<MBidKeyword> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidKeyword[] columns)
        {
            try
            {
                var conn = BidDataSchema.Open(key);
                return mDBidKeyword.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("读到指定的集合失败！", error);
                return null;
            }
        }

        public static bool Insert(DBKey dbKey, MBidKeyword model)
        {
            try
            {
                if (model == null) throw new Exception("异常数据！");
                var conn = BidDataSchema.Open(dbKey);
                return mDBidKeyword.SynchroExec(conn, mDBidKeyword.GetInsertCommand(conn, model));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步增失败！", error);
                return false;
            }
        }

        public static bool InsertBySplicing(DBKey dbKey, List<MBidKeyword> models, EInsertPattern pattern = EInsertPattern.Insert, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return true;
                }
                var conn = BidDataSchema.Open(dbKey);
                return mDBidKeyword.SynchroExec(conn, mDBidKeyword.GetInsertBySplicingCommand(conn, models, pattern), callback, cancle);
            }
            catch (Exception error)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("批量增失败！", error);
                return false;
            }
        }

        public static bool Update(DBKey dbKey, MBidKeyword model, List<SqlWhere> wheres = null)
        {
            try
            {
                if (model == null) throw new Exception("异常数据！");
                var conn = BidDataSchema.Open(dbKey);
                return mDBidKeyword.SynchroExec(conn, mDBidKeyword.GetUpdateCommand(conn, model, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步改失败！", error);
                return false;
            }
        }

        /// <summary>Updates several keywords (each by its own key) in one run on the account's database.</summary>
        public static bool Update(DBKey dbKey, List<MBidKeyword> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0) return true;
                var conn = BidDataSchema.Open(dbKey);
                List<ICommand> commands = new List<ICommand>();
                foreach (MBidKeyword model in models)
                {
                    commands.Add(mDBidKeyword.GetUpdateCommand(conn, model, null));
                }
                return mDBidKeyword.SynchroExec(conn, commands, callback, cancle);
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
                return mDBidKeyword.SynchroExec(conn, mDBidKeyword.GetDeleteCommand(conn, wheres));
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("同步删失败！", error);
                return false;
            }
        }
    }
}
