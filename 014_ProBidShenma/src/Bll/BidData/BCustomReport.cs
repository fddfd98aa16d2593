/*
 * Reads custom report rows within a time slot and merges them per keyword ID, regardless of plan,
 * group, idea, device or date. The range query feeds GetCustomReportStatisByTimeSlot, which keeps
 * one merged MCustomReport per keyword.
 */
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.AccountManager.Report.Model;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using System.Collections.Generic;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 获取各种竞价数据
    /// </summary>
    public class BCustomReport : BCustomReportBase
    {
        public static List<MCustomReport> GetConvReportByTimeSlot(DBKey dbKey, TimeSlot timeSlot)
        {
            //先查询时间范围
            List<SqlWhere> where = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                     // The lower bound is truncated to the date. The upper bound names
                     // EConvReport.ReportDate, which yields the same column string "ReportDate",
                     // and extends EndTime by 23:59.
                     ColumnName = ECustomReport.ReportDate.ToString(),
                     Connection = ConnectionSign.And,
                     Search = SearchSign.GreaterThanOrEqual,
                     Value = timeSlot.StartTime.Date
                },
                new SqlWhere()
                {
                     ColumnName = EConvReport.ReportDate.ToString(),
                     Connection = ConnectionSign.And,
                     Search = SearchSign.LessThanOrEqual,
                     Value = timeSlot.EndTime.AddHours(23).AddMinutes(59)
                }
            };

            return GetList(dbKey, where, null, null, null, new ECustomReport[0]);
        }
        /// <summary>
        /// 按keywordID汇总报告数据，不分平台
        /// </summary>
        /// <returns>返回keywordID汇总后的报告</returns>
        public static Dictionary<long, MCustomReport> GetCustomReportStatisByTimeSlot(DBKey dbKey, TimeSlot timeSlot)
        {

            List<MCustomReport> conv = GetConvReportByTimeSlot(dbKey, timeSlot);
            Dictionary<long, MCustomReport> dic = new Dictionary<long, MCustomReport>();
            foreach (var item in conv)
            {
                // The first row of a keyword is stored as item.Copy(), and each later row of that
                // keyword is passed to that stored object's Add. An empty query gives an empty
                // dictionary.
                if (dic.ContainsKey(item.KeywordID))
                    dic[item.KeywordID].Add(item);
                else
                    dic[item.KeywordID] = item.Copy();
            }
            return dic;
        }
    }
}
