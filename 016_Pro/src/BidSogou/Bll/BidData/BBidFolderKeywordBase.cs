using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MBidFolderKeyword = Pro.BidSogou.Model.BidData.MBidFolderKeyword;
using EBidFolderKeyword = Pro.BidSogou.Model.BidData.ColumnName.EBidFolderKeyword;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// BidFolderKeyword 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BBidFolderKeywordBase
    {
        protected static DBidFolderKeyword mDBidFolderKeyword;

        public static List<MBidFolderKeyword> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EBidFolderKeyword[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDBidFolderKeyword.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询BidFolderKeyword失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MBidFolderKeyword model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidFolderKeyword.SynchroExec(conn, mDBidFolderKeyword.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入BidFolderKeyword失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MBidFolderKeyword> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MBidFolderKeyword model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDBidFolderKeyword.GetInsertCommand(conn, model));
                }
                return mDBidFolderKeyword.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入BidFolderKeyword失败！", e);
            }
            return false;
        }

        public static bool Delete(DBKey dbKey, List<SqlWhere> wheres)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDBidFolderKeyword.SynchroExec(conn, mDBidFolderKeyword.GetDeleteCommand(conn, wheres), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("删除BidFolderKeyword失败！", e);
            }
            return false;
        }

        static BBidFolderKeywordBase()
        {
            mDBidFolderKeyword = new DBidFolderKeyword();
        }
    }
}
