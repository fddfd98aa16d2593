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
    /// Facade over one shared DConvReport (转化报告).
    /// Failures are logged and come back as null or false, never as an exception.
    /// </summary>
    public class BConvReportBase
    {
        protected static DConvReport mDConvReport = new DConvReport();

        public static List<MConvReport> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EConvReport[] columns)
        {
            try
            {
                var conn = BidDataSchema.Open(key);
                return mDConvReport.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("读到指定的集合失败！", error);
                return null;
            }
        }
    }
}
