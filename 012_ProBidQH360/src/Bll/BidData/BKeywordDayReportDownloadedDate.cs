/*
 * Records which report days have been downloaded and works out which day ranges of a requested
 * TimeSlot still need downloading. Insert expands slots into single days and stores one row per
 * day. The DBKey overload of NeedDownload reads the rows inside the requested range and passes
 * them to the list-based overload, which finds the missing leading, trailing and inner gaps. The
 * slots it returns are not sorted by date: the leading gap comes first, then the trailing gap or
 * today, then the inner gaps in ascending order.
 */
using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Report.Model;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using Pro.BidQH360.Model.BidData.ColumnName;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Bll.BidData
{
    public class BKeywordDayReportDownloadedDate : BKeywordDayReportDownloadedDateBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, TimeSlot timeSlot)
        {
            // Wraps the single slot in a list so that both overloads share one insert path.
            return Insert(dbKey, new List<TimeSlot>() { timeSlot });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Insert(DBKey dbKey, List<TimeSlot> timeSlots)
        {
            List<DateTime> dateTimes = new List<DateTime>();
            foreach (TimeSlot eachTimeSlot in timeSlots)
            {
                // Days from every slot are appended without removing duplicates, so overlapping
                // slots yield the same day twice.
                dateTimes.AddRange(eachTimeSlot.GetTimeList(false));
            }
            // One MKeywordDayReportDownloadedDate per day, with only ReportDate set, goes to
            // InsertBySplicing, and its bool is returned as is.
            return InsertBySplicing(dbKey, GetSqlList(dateTimes));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<MKeywordDayReportDownloadedDate> GetSqlList(List<DateTime> dateTimes)
        {
            List<MKeywordDayReportDownloadedDate> result = new List<MKeywordDayReportDownloadedDate>();
            foreach (DateTime dateTime in dateTimes)
            {
                result.Add(new MKeywordDayReportDownloadedDate() { ReportDate = dateTime });
            }
            return result;
        }

        /// <summary>
        /// 获取已经下载的时间
        /// </summary>
        /// <param name="dbKey"></param>
        /// <param name="timeSlot"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKeywordDayReportDownloadedDate> GetConvReportDateByTimeSlot(DBKey dbKey, TimeSlot timeSlot)
        {
            // Both filters are ANDed into one range: ReportDate at or after StartTime, and at or
            // before EndTime plus 23 hours 59 minutes. When EndTime is midnight of the last day,
            // rows up to 23:59 of that day are included.
            return GetList(dbKey, new List<SqlWhere> {
                      new SqlWhere {
                            ColumnName= EKeywordDayReportDownloadedDate.ReportDate.ToString(),
                             Connection= ConnectionSign.And,
                             Value= timeSlot.StartTime,
                              Search= SearchSign.EqualMore,
                           },
                      new SqlWhere {
                           ColumnName= EKeywordDayReportDownloadedDate.ReportDate.ToString(),
                             Connection= ConnectionSign.And,
                             Value= timeSlot.EndTime.AddHours(23.0).AddMinutes(59.0),
                              Search= SearchSign.EqualLess,
                           },
                      }
            );
        }

        /// <summary>
        /// 需要下载后返回true 并且timeSlots 为待下载的数据， false则不需要下载
        /// 用户下载点击的确认抉择的timeslot及下载的时间户 进行筛选对比出需要下载的时间段
        /// 下面参数中年月日不懂 ，写的不规范
        /// 用户第一次选择时间 ，假设用户选择的下载时间为
        /// 2018/8/1-2018/8/8 ，已经下载（展示的为下载的时间点 ）2018/8/2  2018/8/3 2018/8-4 ，下面的代码会把  2018/8/1  / 2018/8/5- 2018/8/7 -2018/8/8 单独的显示出来
        /// 2018/8/1-2018/8/8 ，已经下载（展示的为下载的时间） 2018/8/1  2018/8/2 2018/8-4 ，下面的代码会把/2018/8/3/2018/8/5- 2018/8/7 -2018/8/8 单独的显示出来
        /// 如果已经下载的时间点，开始和结束的时间等于用户要选择的开始和结束的时间 ，那么会返回timeSlots的长度为0，不允许下载
        /// 下面分为四大块
        /// 几个时间点符号 
        /// 用户选择的开始 check_startDate
        /// 用户选择的结束： check_endDate
        /// 数据库已经下载最大的时间 containMax
        /// 数据库已经下载的最小的时间 containMin
        /// 首先对比check_startDate  sql_startDateTime 对比，  如果check_startDate 大于sql_startDateTime 会出现如下的情况
        /// check_startDate  ---- containMin  ----- containMax ---- check_endDate
        /// check_startDate  ---- containMin  ----  check_endDate ---- containMax
        /// 这样对于的只有一种情况 时间 timeSlots 为 check_endDate  -----  containMax
        /// 同样的对比 check_endDate sql_endDateTime  会出现两种情况
        /// containMin ---  containMax ----  check_startDate ---  check_endDate
        /// containMin ---  check_startDate ---  containMax ----  check_endDate
        /// 这样对应的时间 只有  containMin  ---  check_startDate
        /// 那剩下的就是 check_startDate  ---containMin
        /// </summary>
        /// <param name="key"></param>
        /// <param name="timeSlot"></param>
        /// <param name="timeSlots"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NeedDownload(DBKey key, TimeSlot timeSlot, out List<TimeSlot> timeSlots)
        {
            // Only rows from the requested range are passed on.
            return NeedDownload(timeSlot, GetConvReportDateByTimeSlot(key, timeSlot), out timeSlots);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NeedDownload(TimeSlot timeSlot, List<MKeywordDayReportDownloadedDate> alredayTimes, out List<TimeSlot> timeSlots)
        {
            timeSlots = new List<TimeSlot>();
            try
            {
                int[] alredayTimesInt32 = new int[alredayTimes.Count];//统一格式化数据库日期格式
                // No downloaded rows means the whole request comes back unchanged as the single
                // slot. A null alredayTimes throws on Count above and ends in the catch, which
                // returns false.
                if (alredayTimes.Count <= 0)//如果数据库中查出来出来的为空
                {
                    timeSlots.Add(timeSlot);
                    return true;
                }

                //将用户选中的时间格式当天的0:00--23:59  
                DateTime check_startDate = timeSlot.StartTime.Date;
                DateTime check_endDate = timeSlot.EndTime.Date;

                DateTime sql_startDateTime = alredayTimes[0].ReportDate.Date;
                DateTime containMax = sql_startDateTime;
                DateTime containMin = sql_startDateTime;


                #region       初始化已经下载数据库的最大时间、最小时间
                // Scans every row, including the first, for the earliest and latest downloaded
                // day, and stores each day's GetTimeFormatInt value in alredayTimesInt32.
                for (int i = 0; i < alredayTimes.Count; i++)
                {
                    DateTime sql_downloadDateTime = alredayTimes[i].ReportDate.Date;

                    if (containMin > sql_downloadDateTime)
                        containMin = sql_downloadDateTime;

                    if (containMax < sql_downloadDateTime)
                        containMax = sql_downloadDateTime;

                    //初始化已经的时间格式化将时间格式装换为20180801 这样整数的情况
                    alredayTimesInt32[i] = Pro.BidQH360.AccountManager.Report.Model.TimeSlot.GetTimeFormatInt(sql_downloadDateTime);
                }

                //最大已经下载的值
                int containMaxInt32 = TimeSlot.GetTimeFormatInt(containMax);
                //最小已经下载的值
                int containMinInt32 = TimeSlot.GetTimeFormatInt(containMin);

                #endregion
                #region  首先将用户选中的值在数据库最远的时间进行检查，判断数据库全面的检查


                //containMin  check_startDate ---- containMax check_endDate ||  check_startDate ---- containMin ---- containMax  check_endDate
                if (MyTools.GetDateTimeDaysDiff(containMin, check_startDate) > 0)
                {
                    //如果containMin 大于check_startDate的时间，选中的check_endDate大于containMax  直接开始下载 从 check_startDate 到containMin 的时间
                    //如果containMin 大于check_startDate的时间，选中的check_endDate小于containMax  
                    timeSlots.Add(new TimeSlot(check_startDate, containMin.AddDays(-1)));
                }

                //check_startDate  ---- containMin   ----  check_endDate  ---- containMax || check_startDate  ---- containMin ---- containMax ----  check_endDate
                if (MyTools.GetDateTimeDaysDiff(check_endDate, containMax) > 0)
                {
                    // The trailing gap runs from the day after the latest downloaded day to the
                    // requested end. Example: a request for days 1 to 8, with days 2, 3 and 4
                    // downloaded, gives a leading slot of day 1 above and this slot of days 5 to
                    // 8.
                    timeSlots.Add(new TimeSlot(containMax.AddDays(1), check_endDate));
                }
                else
                {//可能会出现 150 计划序列在时间的同步上不实时 ，这个时候我们可以全部警示他，当前截止到昨天的数据
                    // If the end is not past the latest downloaded day but equals today's local
                    // date, today is queued again as a one-day slot, even when it is already
                    // recorded.
                    DateTime todayDateTime = DateTime.Now.Date;
                    if (check_endDate == todayDateTime)
                        timeSlots.Add(new TimeSlot(check_endDate, check_endDate));
                }
                #endregion
                #region  然后将用户选中的时间在数据库中的最近的时间进行
                // Indexes are day counts from containMin. For example,
                // 20180802 to 20180805 gives a length of 4.
                bool[] timeEnable = new bool[(containMax - containMin).Days + 1]; ;//这个说多已经存在的数据库中的数据
                // Each row marks its day's offset from containMin. Offset 0 is always marked
                // because containMin came from a row, and duplicate days mark the same entry
                // again.
                foreach (MKeywordDayReportDownloadedDate eachTime in alredayTimes)
                {
                    timeEnable[(eachTime.ReportDate.Date - containMin).Days] = true;
                }

                // start holds the offset of the last marked day. It begins at -1 so that the
                // always-marked offset 0 opens no gap.
                int start = -1;
                for (int i = 0; i < timeEnable.Length; i++)
                {
                    if (timeEnable[i])
                    {
                        // A marked day that does not directly follow the previous one closes a gap
                        // of unmarked days between them. Example: downloaded days 1, 2 and 4 give
                        // offsets 0, 1 and 3; at i = 3 start is 1, so the slot covers offset 2,
                        // which is day 3.
                        if (!(i - start == 1))
                            timeSlots.Add(new TimeSlot(containMin.AddDays(start + 1), containMin.AddDays(i - 1)));
                        start = i;
                    }
                }
                #endregion

                // True only when at least one slot was found. A fully downloaded range that does
                // not end today gives false and an empty list.
                return timeSlots.Count > 0;
            }
            catch (Exception ex)
            {
                // Any exception is logged and answered with false, the same as nothing to
                // download, though slots added before the failure stay in the out list.
                Common.BidQH360Log.Bll.Print.Error("", ex);
                return false;
            }
        }
    }
}
