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
    /// Facade over one shared DConvReportDate (转化报告已下载的日期).
    /// Failures are logged and come back as null or false, never as an exception.
    /// </summary>
    public class BConvReportDateBase
    {
        protected static DConvReportDate mDConvReportDate = new DConvReportDate();

        public static List<MConvReportDate> GetList(DBKey key, List<SqlWhere> wheres = null, List<SqlSort> sorts = null, SqlGroup group = null, SqlLimit limit = null, params EConvReportDate[] columns)
        {
            try
            {
                var conn = BidDataSchema.Open(key);
                return mDConvReportDate.GetList(conn, wheres, sorts, group, limit, columns);
            }
            catch (Exception error)
            {
                DBSqliteLog.BLL.Print.Error("读到指定的集合失败！", error);
                return null;
            }
        }

        public static bool InsertBySplicing(DBKey dbKey, List<MConvReportDate> models, EInsertPattern pattern = EInsertPattern.Insert, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                if (models == null || models.Count <= 0)
                {
                    if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.EmptyData, AllCount = 0 });
                    return true;
                }
                var conn = BidDataSchema.Open(dbKey);
                return mDConvReportDate.SynchroExec(conn, mDConvReportDate.GetInsertBySplicingCommand(conn, models, pattern), callback, cancle);
            }
            catch (Exception error)
            {
                if (callback != null) callback(new DBNonQueryEvent() { State = EQueryState.Exception, AllCount = 0 });
                DBSqliteLog.BLL.Print.Error("批量增失败！", error);
                return false;
            }
        }
    }
}
