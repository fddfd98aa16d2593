using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MBidTimeIntervalRules = Pro.BidSogou.Model.BidData.MBidTimeIntervalRules;
using EBidTimeIntervalRules = Pro.BidSogou.Model.BidData.ColumnName.EBidTimeIntervalRules;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// BidTimeIntervalRules 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BBidTimeIntervalRulesBase
    {
        protected static DBidTimeIntervalRules mDBidTimeIntervalRules;

        public static List<MBidTimeIntervalRules> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidTimeIntervalRules[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDBidTimeIntervalRules.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询BidTimeIntervalRules失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MBidTimeIntervalRules model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidTimeIntervalRules.SynchroExec(conn, mDBidTimeIntervalRules.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入BidTimeIntervalRules失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MBidTimeIntervalRules> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return true;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MBidTimeIntervalRules model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDBidTimeIntervalRules.GetInsertCommand(conn, model));
                }
                return mDBidTimeIntervalRules.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入BidTimeIntervalRules失败！", e);
            }
            return false;
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidTimeIntervalRules.SynchroExec(conn, mDBidTimeIntervalRules.GetDeleteCommand(conn, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除BidTimeIntervalRules失败！", e);
            }
            return false;
        }

        static BBidTimeIntervalRulesBase()
        {
            mDBidTimeIntervalRules = new DBidTimeIntervalRules();
        }
    }
}
