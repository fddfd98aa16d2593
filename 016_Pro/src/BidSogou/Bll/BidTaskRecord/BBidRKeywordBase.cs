using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidTaskRecord;
using MBidRKeyword = Pro.BidSogou.Model.BidTaskRecord.MBidRKeyword;
using EBidRKeyword = Pro.BidSogou.Model.BidTaskRecord.ColumnName.EBidRKeyword;

namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// BidRKeyword 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BBidRKeywordBase
    {
        protected static DBidRKeyword mDBidRKeyword;

        public static void AsynInsert(DBKey dbKey, MBidRKeyword model, DBNonQueryCallBack callback = null)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                mDBidRKeyword.AsynchroExec(conn, mDBidRKeyword.GetInsertCommand(conn, model), callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入BidRKeyword失败！", e);
            }
        }

        public static void AsynInsert(DBKey dbKey, List<MBidRKeyword> models, DBNonQueryCallBack callback = null)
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
                foreach (MBidRKeyword model in models)
                    commands.Add(mDBidRKeyword.GetInsertCommand(conn, model));
                mDBidRKeyword.AsynchroExec(conn, commands, callback);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = models.Count });
                DBSqliteLog.BLL.Print.Error("插入BidRKeyword失败！", e);
            }
        }

        static BBidRKeywordBase()
        {
            mDBidRKeyword = new DBidRKeyword();
        }
    }
}
