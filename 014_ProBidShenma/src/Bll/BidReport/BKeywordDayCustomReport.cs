/*
 * Reads per-keyword daily conversion report rows for one account over a time slot and rolls them
 * up by keyword. GetConvReportByTimeSlot queries each account database that the slot maps to and
 * concatenates the rows it finds. GetCustomReportStatisByTimeSlot calls it and merges rows sharing
 * a KeywordID into one entry per keyword. Both methods are static and keep no state between calls.
 */
namespace Pro.BidShenma.Bll.BidReport
{
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;
    using Pro.BidShenma.AccountManager.Report.Model;
    using Pro.BidShenma.Common;
    using Pro.BidShenma.Model.BidReport;
    using Pro.BidShenma.Model.BidReport.ColumnName;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class BKeywordDayCustomReport : BKeywordDayCustomReportBase
    {
        #region 定向实体方法

        /// <summary>
        /// 获取指定时间段转化列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKeywordDayCustomReport> GetConvReportByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayCustomReport> list = new List<MKeywordDayCustomReport>();
            // Each entry's key is appended to the account id to name one account database, so a
            // slot that spans several databases is read from each of them in turn.
            System.Collections.Generic.Dictionary<string, TimeSlot> dbIndexs = timeSlot.GetReportDbIndexs();
            foreach (var item in dbIndexs)
            {
                DBKey dbKey = new DBKey()
                {
                    Type = DBType.Account,
                    Key = accountId.ToString() + item.Key
                };
                // The two conditions are joined with And and use the dates of the whole slot, so
                // rows whose ReportDate lies from StartTime.Date to EndTime.Date inclusive come
                // back. A null result is skipped rather than added.
                List<MKeywordDayCustomReport> MKeywordDayCustomReportList = GetList(dbKey, new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        ColumnName = nameof(EKeywordDayCustomReport.ReportDate),
                        Connection = ConnectionSign.And,
                        Search = SearchSign.GreaterThanOrEqual,
                        Value = timeSlot.StartTime.Date
                    },
                    new SqlWhere()
                    {
                        ColumnName = nameof(EKeywordDayCustomReport.ReportDate),
                        Connection = ConnectionSign.And,
                        Search = SearchSign.LessThanOrEqual,
                        Value = timeSlot.EndTime.Date
                    }
                });
                if (MKeywordDayCustomReportList != null)
                    list.AddRange(MKeywordDayCustomReportList);
            }
            return list;
        }

        /// <summary>
        /// 获取指定时间段转化报表汇总
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Collections.Generic.Dictionary<long, MKeywordDayCustomReport> GetCustomReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayCustomReport> list = GetConvReportByTimeSlot(accountId, timeSlot);
            System.Collections.Generic.Dictionary<long, MKeywordDayCustomReport> statisMediaReport = new System.Collections.Generic.Dictionary<long, MKeywordDayCustomReport>();
            foreach (MKeywordDayCustomReport item in list)
            {
                // The first row seen for a keyword seeds its entry through Copy, and later rows
                // for the same keyword are folded into that entry with Add. For example, three
                // daily rows of keyword 7 yield one entry seeded from the first and merged with
                // the other two. An empty list gives an empty dictionary.
                if (statisMediaReport.ContainsKey(item.KeywordID))
                    statisMediaReport[item.KeywordID].Add(item);
                else
                    statisMediaReport[item.KeywordID] = item.Copy() as MKeywordDayCustomReport;
            }

            return statisMediaReport;
        }
        #endregion
    }
}
