using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidTaskRecord;
using MBidRKeywordRules = Pro.BidSogou.Model.BidTaskRecord.MBidRKeywordRules;
using EBidRKeywordRules = Pro.BidSogou.Model.BidTaskRecord.ColumnName.EBidRKeywordRules;

namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// BidRKeywordRules 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BBidRKeywordRulesBase
    {
        protected static DBidRKeywordRules mDBidRKeywordRules;

        public static List<MBidRKeywordRules> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidRKeywordRules[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDBidRKeywordRules.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询BidRKeywordRules失败！", e);
            }
            return null;
        }

        public static void AsynInsert(DBKey dbKey, MBidRKeywordRules model, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidRKeywordRules.AsynchroExec(conn, mDBidRKeywordRules.GetInsertCommand(conn, model), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入BidRKeywordRules失败！", e);
            }
        }

        public static void AsynInsert(DBKey dbKey, List<MBidRKeywordRules> models, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Finish, AllCount = 0 });
                    return;
                }
                List<ICommand> commands = new List<ICommand>();
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                foreach (MBidRKeywordRules model in models)
                    commands.Add(mDBidRKeywordRules.GetInsertCommand(conn, model));
                mDBidRKeywordRules.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = models.Count });
                DBSqliteLog.BLL.Print.Error("插入BidRKeywordRules失败！", e);
            }
        }

        static BBidRKeywordRulesBase()
        {
            mDBidRKeywordRules = new DBidRKeywordRules();
        }
    }
}
