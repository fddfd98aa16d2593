using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidReport;
using MKeywordDayLandingPageReport = Pro.BidSogou.Model.BidReport.MKeywordDayLandingPageReport;
using EKeywordDayLandingPageReport = Pro.BidSogou.Model.BidReport.ColumnName.EKeywordDayLandingPageReport;

namespace Pro.BidSogou.Bll.BidReport
{
    /// <summary>
    /// KeywordDayLandingPageReport 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BKeywordDayLandingPageReportBase
    {
        protected static DKeywordDayLandingPageReport mDKeywordDayLandingPageReport;

        public static List<MKeywordDayLandingPageReport> GetList(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EKeywordDayLandingPageReport[] columns)
        {
            try
            {
                DbConnection conn = ManagerConnection.GetSQLiteConnection(key);
                return mDKeywordDayLandingPageReport.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception e)
            {
                DBSqliteLog.BLL.Print.Error("查询KeywordDayLandingPageReport失败！", e);
            }
            return null;
        }

        static BKeywordDayLandingPageReportBase()
        {
            mDKeywordDayLandingPageReport = new DKeywordDayLandingPageReport();
        }
    }
}
