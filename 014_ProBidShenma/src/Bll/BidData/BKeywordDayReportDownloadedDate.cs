/*
 * Records which days have had their keyword daily report downloaded, and works out which days of a
 * requested time slot still need downloading. Insert expands time slots into one row per date and
 * stores them with InsertBySplicing. NeedDownload loads the stored dates that fall inside the slot
 * through GetConvReportDateByTimeSlot. It then compares them with the slot and returns the missing
 * ranges as new time slots. These are the days before the earliest stored date, the days after the
 * latest one, and any holes between stored dates.
 */
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Report.Model;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 已下载关键词分日报告日期
    /// </summary>
    public class BKeywordDayReportDownloadedDate : BKeywordDayReportDownloadedDateBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BKeywordDayReportDownloadedDate() : base()
        {
        }

        /// <summary>
        /// 插入已下载关键词的分日报告日期
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="timeSlot"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, TimeSlot timeSlot) => Insert(dbKey, new List<TimeSlot>() { timeSlot });

        /// <summary>
        /// 插入已下载关键词的分日报告日期
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="timeSlots"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<TimeSlot> timeSlots)
        {
            // Each slot is expanded into its individual dates with GetTimeList, so one row is
            // stored per date; an empty list yields no rows.
            List<DateTime> dateTimes = [];
            foreach (var ts in timeSlots)
                dateTimes.AddRange(ts.GetTimeList(false));
            return InsertBySplicing(dbKey, ToModelList(dateTimes));
        }

        /// <summary>
        /// 获取已下载的关键词报告时间
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="timeSlot"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKeywordDayReportDownloadedDate> GetConvReportDateByTimeSlot(DBKey dbKey, TimeSlot timeSlot)
        {
            var where = new List<SqlWhere>
            {
                new()
                {
                    ColumnName = ColumnName.EKeywordDayReportDownloadedDate.ReportDate.ToString(),
                    Connection = ConnectionSign.And,
                    Search = SearchSign.GreaterThanOrEqualTo,
                    Value = timeSlot.StartTime
                },
                new()
                {
                    ColumnName = ColumnName.EKeywordDayReportDownloadedDate.ReportDate.ToString(),
                    Connection = ConnectionSign.And,
                    Search = SearchSign.LessThanOrEqualTo,
                    Value = timeSlot.EndTime.AddHours(23d).AddMinutes(59d)
                }
            };
            return GetList(dbKey, where);
        }

        /// <summary>
        /// 转换为模型列表
        /// </summary>
        /// <param name="dates"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<MKeywordDayReportDownloadedDate> ToModelList(List<DateTime> dates)
        {
            List<MKeywordDayReportDownloadedDate> ms = [];
            foreach (var cc in dates)
                ms.Add(new MKeywordDayReportDownloadedDate()
                {
                    ReportDate = cc
                });
            return ms;
        }

        /// <summary>
        /// 判断某一指定时间戳的多日报告统计数据是否需要下载
        /// </summary>
        /// <param name="key"></param>
        /// <param name="timeSlot"></param>
        /// <param name="timeSlots"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NeedDownload(DBKey key, TimeSlot timeSlot, out List<TimeSlot> timeSlots) => NeedDownload(timeSlot, GetConvReportDateByTimeSlot(key, timeSlot), out timeSlots);

        /// <summary>
        /// 判断某一指定时间戳的多日报告统计数据是否需要下载
        /// </summary>
        /// <param name="timeSlot"></param>
        /// <param name="alredayTimes"></param>
        /// <param name="timeSlots"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NeedDownload(TimeSlot timeSlot, List<MKeywordDayReportDownloadedDate> alredayTimes, out List<TimeSlot> timeSlots)
        {
            // The out list starts empty, so a caller never sees null, even when an exception
            // returns false.
            timeSlots = [];
            try
            {
                var diff = new int[alredayTimes.Count];
                // With no stored dates the whole requested slot is missing and is returned
                // unchanged.
                if (alredayTimes.Count <= 0)
                {
                    timeSlots.Add(timeSlot);
                    return true;
                }
                var firstDate = alredayTimes[0].ReportDate.Date;
                var max = firstDate; ;
                var min = firstDate;
                for (int i = 0; i < alredayTimes.Count; i++)
                {
                    var d = alredayTimes[i].ReportDate.Date;
                    if (min > d)
                        min = d;
                    if (max < d)
                        max = d;
                    // Dates are turned into day numbers so gaps can be found by plain integer
                    // indexing below.
                    diff[i] = TimeSlot.ToDayNumber(d);
                }

                var maxint = TimeSlot.ToDayNumber(max);
                var minint = TimeSlot.ToDayNumber(min);
                var tsSt = timeSlot.StartTime.Date;
                var tsEnd = timeSlot.EndTime.Date;
                // A leading gap runs from the slot's start up to the day before the earliest
                // stored date.
                if (MyTools.GetDateTimeDaysDiff(min, tsSt) > 0)
                    timeSlots.Add(new(tsSt, min.AddDays(-1d)));
                if (MyTools.GetDateTimeDaysDiff(tsEnd, max) > 0)
                    timeSlots.Add(new(max.AddDays(1d), tsEnd));
                else
                {
                    // When nothing trails the latest stored date but the slot ends today, today is
                    // still returned as a one-day slot, so it is fetched again even if already
                    // recorded.
                    var now = DateTime.Now.Date;
                    if (tsEnd == now)
                        timeSlots.Add(new(tsEnd, tsEnd));
                }

                // The flags cover every day from the earliest to the latest stored date; a
                // duplicate date just sets the same flag twice.
                var temparr = new bool[maxint - minint + 1];
                foreach (var item in diff)
                {
                    temparr[item - minint] = true;
                }

                // Here start is the index of the previous downloaded day. It begins at -1, so
                // index 0 (always the earliest date, thus true) never counts as a gap.
                int start = -1;
                for (int i = 0; i < temparr.Length; i++)
                {
                    if (temparr[i] == true)
                    {
                        var ccc = i - start;
                        // Example: stored day numbers 10, 11 and 14 give flags [T,T,F,F,T] with
                        // minint 10. At i=4, start is 1 and the difference is 3, so the slot from
                        // day 12 to day 13 is added.
                        if (ccc != 1)
                            timeSlots.Add(new(start + minint + 1, i + minint - 1));
                        start = i;
                    }
                }

                // True only if at least one missing range was found; the ranges themselves are
                // left in timeSlots.
                return timeSlots.Count > 0;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("NeedDownload", ex);
                // On failure the error is logged and false is returned, so the caller treats
                // nothing as needing download; timeSlots may still hold ranges added before the
                // failure.
                return false;
            }
        }
    }
}
