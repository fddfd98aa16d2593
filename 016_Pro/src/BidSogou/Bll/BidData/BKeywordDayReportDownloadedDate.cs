using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.AccountManager.Report.Model;
using Pro.BidSogou.Model.BidData;
using ColumnName = Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// 记录哪些天的关键词日报已下载到本地，并找出一段时间里还缺的天。
    /// </summary>
    public class BKeywordDayReportDownloadedDate : BKeywordDayReportDownloadedDateBase
    {
        /// <summary>
        /// 记下时间段里的每一天（今天不算，今天的报告还会变）。
        /// </summary>
        public static bool Insert(DBKey dbKey, TimeSlot timeSlot)
        {
            List<MKeywordDayReportDownloadedDate> days = new List<MKeywordDayReportDownloadedDate>();
            foreach (DateTime day in Days(timeSlot))
            {
                if (day == DateTime.Now.Date) continue;
                MKeywordDayReportDownloadedDate row = new MKeywordDayReportDownloadedDate();
                row.ReportDate = day;
                days.Add(row);
            }
            return Insert(dbKey, days);
        }

        /// <summary>
        /// 时间段里还没有下载的天，相连的天并成一段放进 missing；有缺的天时为 true。
        /// </summary>
        public static bool NeedDownload(DBKey dbKey, TimeSlot timeSlot, ref List<TimeSlot> missing)
        {
            missing = new List<TimeSlot>();
            List<MKeywordDayReportDownloadedDate> done = GetList(dbKey, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = ColumnName.EKeywordDayReportDownloadedDate.ReportDate.ToString(), Search = SearchSign.GreaterEqual, Value = timeSlot.StartTime.Date },
                new SqlWhere { ColumnName = ColumnName.EKeywordDayReportDownloadedDate.ReportDate.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Lesser, Value = timeSlot.EndTime.Date.AddDays(1) }
            }, null, null, null) ?? new List<MKeywordDayReportDownloadedDate>();
            HashSet<DateTime> doneDays = new HashSet<DateTime>(done.Select(d => d.ReportDate.Date));
            TimeSlot current = null;
            foreach (DateTime day in Days(timeSlot))
            {
                if (doneDays.Contains(day))
                {
                    current = null;
                    continue;
                }
                if (current == null)
                {
                    current = new TimeSlot(day, day);
                    missing.Add(current);
                }
                else
                {
                    current.EndTime = day;
                }
            }
            return missing.Count > 0;
        }

        private static IEnumerable<DateTime> Days(TimeSlot timeSlot)
        {
            for (DateTime day = timeSlot.StartTime.Date; day <= timeSlot.EndTime.Date; day = day.AddDays(1))
                yield return day;
        }
    }
}
