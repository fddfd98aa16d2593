using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidReport;
using MKeywordDayReport = Pro.BidSogou.Model.BidReport.MKeywordDayReport;
using EKeywordDayReport = Pro.BidSogou.Model.BidReport.ColumnName.EKeywordDayReport;

namespace Pro.BidSogou.Bll.BidReport
{
    /// <summary>
    /// KeywordDayReport 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BKeywordDayReportBase
    {
        protected static DKeywordDayReport mDKeywordDayReport;

        public static List<MKeywordDayReport> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKeywordDayReport[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDKeywordDayReport.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询KeywordDayReport失败！", e);
            }
            return null;
        }

        static BKeywordDayReportBase()
        {
            mDKeywordDayReport = new DKeywordDayReport();
        }
    }
}
