/*
 * Keeps one row per date for which a conversion report has been recorded, and
 * BConvReport.NeedDownload reads these rows to find missing days. Insert expands each time slot
 * into its dates with GetTimeList, wraps each date in an MConvReportDate, and writes them all in
 * one InsertBySplicing call using the InsertOrIgnore pattern.
 */
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.AccountManager.Report.Model;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using System;
using System.Collections.Generic;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 转化报告
    /// </summary>
    public class BConvReportDate : BConvReportDateBase
    {
        public static bool Insert(DBKey dbKey, TimeSlot timeSlot)
        {
            return Insert(dbKey, new List<TimeSlot>() { timeSlot });
        }
        public static bool Insert(DBKey dbKey, List<TimeSlot> timeSlots)
        {
            List<DateTime> alredayTimes = new List<DateTime>();
            foreach (var item in timeSlots)
                alredayTimes.AddRange(item.GetTimeList());
            return InsertBySplicing(dbKey, getList(alredayTimes), EInsertPattern.InsertOrIgnore);
        }
        public static List<MConvReportDate> GetConvReportDateByTimeSlot(DBKey dbKey,TimeSlot timeSlot)
        {
            //先查询时间范围
            List<SqlWhere> where = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                     // The filter names EConvReport.ReportDate, which gives the same string
                     // "ReportDate" as EConvReportDate.ReportDate. The upper bound of EndTime plus
                     // 23:59 reaches the last minute of a midnight EndTime.
                     ColumnName = EConvReport.ReportDate.ToString(),
                     Connection = ConnectionSign.And,
                     Search = SearchSign.GreaterThanOrEqual,
                     Value = timeSlot.StartTime
                },
                new SqlWhere()
                {
                     ColumnName = EConvReport.ReportDate.ToString(),
                     Connection = ConnectionSign.And,
                     Search = SearchSign.LessThanOrEqual,
                     Value = timeSlot.EndTime.AddHours(23).AddMinutes(59)
                }
            };

            return GetList(dbKey, where, null, null, null, new EConvReportDate[0]);
        }

        /// <summary>
        /// Builds rows with only ReportDate set, one per date, in input order.
        /// </summary>
        private static List<MConvReportDate> getList(List<DateTime> cs)
        {
            List<MConvReportDate> cds = new List<MConvReportDate>();
            foreach (var item in cs)
                cds.Add(new MConvReportDate() { ReportDate = item });
            return cds;
        }
    }
}
