using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MKeywordDayReportDownloadedDate = Pro.BidSogou.Model.BidData.MKeywordDayReportDownloadedDate;
using EKeywordDayReportDownloadedDate = Pro.BidSogou.Model.BidData.ColumnName.EKeywordDayReportDownloadedDate;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// KeywordDayReportDownloadedDate 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BKeywordDayReportDownloadedDateBase
    {
        protected static DKeywordDayReportDownloadedDate mDKeywordDayReportDownloadedDate;

        public static List<MKeywordDayReportDownloadedDate> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKeywordDayReportDownloadedDate[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDKeywordDayReportDownloadedDate.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询KeywordDayReportDownloadedDate失败！", e);
            }
            return null;
        }

        public static bool Insert(DBKey dbKey, MKeywordDayReportDownloadedDate model)
        {
            try
            {
                if (model == null) throw new ArgumentNullException("model");
                DbConnection conn = ManagerConnection.GetSQLiteConnection(dbKey);
                return mDKeywordDayReportDownloadedDate.SynchroExec(conn, mDKeywordDayReportDownloadedDate.GetInsertCommand(conn, model), null, null);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("插入KeywordDayReportDownloadedDate失败！", e);
            }
            return false;
        }

        public static bool Insert(DBKey dbKey, List<MKeywordDayReportDownloadedDate> models, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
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
                foreach (MKeywordDayReportDownloadedDate model in models)
                {
                    if (cancle != null && cancle.IsCancle)
                    {
                        if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Cancle, AllCount = models.Count });
                        return false;
                    }
                    commands.Add(mDKeywordDayReportDownloadedDate.GetInsertCommand(conn, model));
                }
                return mDKeywordDayReportDownloadedDate.SynchroExec(conn, commands, callback, cancle);
            }
            catch (Exception e)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("插入KeywordDayReportDownloadedDate失败！", e);
            }
            return false;
        }

        static BKeywordDayReportDownloadedDateBase()
        {
            mDKeywordDayReportDownloadedDate = new DKeywordDayReportDownloadedDate();
        }
    }
}
