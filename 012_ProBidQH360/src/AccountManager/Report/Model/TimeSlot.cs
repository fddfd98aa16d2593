/*
 * Represents a date range for report queries, built either from dates or from day counts since
 * 0001-01-01. GetTimeList expands the range into single days. GetReportDbIndexs splits the range
 * into one slot per month, keyed by a data file key, and each slot's end is exclusive.
 * AddStartTimeDay and AddEndTimeDay return new slots and leave this one unchanged.
 */
using System;
using System.Collections.Generic;
using Pro.Bidding;

namespace Pro.BidQH360.AccountManager.Report.Model
{
    /// <summary>
    /// 选择时间段的类
    /// </summary>
    public class TimeSlot
    {
        public TimeSlot() { }

        /// <summary>
        /// The date as an integer of the form yyyyMMdd, e.g. 20180801.
        /// </summary>
        public static int GetTimeFormatInt(DateTime time)
        {
            return time.Year * 10000 + time.Month * 100 + time.Day;
        }

        /// <summary>
        /// 用开始和结束时间段构造
        /// </summary>
        public TimeSlot(DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }

        /// <summary>
        /// 用开始和结束时间段构造
        /// </summary>
        public TimeSlot(int start, int end)
        {
            // Each int is a day count from 0001-01-01, decoded by DateTine2Int; for example, 0
            // gives 0001-01-01 and 1 gives 0001-01-02.
            StartTime = DateTine2Int(start);
            EndTime = DateTine2Int(end);
        }

        //开始时间
        public DateTime StartTime { get; set; }
        //结束时间
        public DateTime EndTime { get; set; }

        public List<DateTime> GetTimeList(bool incNowDate = false)
        {
            List<DateTime> list = new List<DateTime>();
            // Both ends are inclusive and each value keeps StartTime's time of day; an end earlier
            // than the start yields an empty list.
            for(DateTime sdt=StartTime;sdt<=EndTime;sdt=sdt.AddDays(1))
            {
                // Today's date is left out unless incNowDate is true.
                if(sdt.Date==DateTime.Now.Date)
                {
                    if (incNowDate)
                        list.Add(sdt);
                }
                else
                    list.Add(sdt);
            }
            return list;
        }

        /// <summary>
        /// 取得报表所在的数据文件
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, TimeSlot> GetReportDbIndexs()
        {
            Dictionary<string, TimeSlot> res = new Dictionary<string, TimeSlot>();
            DateTime startMonth = new DateTime(StartTime.Year, StartTime.Month, 1);
            DateTime endMonth = new DateTime(EndTime.Year, EndTime.Month, 1);

            // For 2018-07-20 to 2018-09-05 this yields three slots: Jul 20 to Aug 1, Aug 1 to Sep
            // 1, and Sep 1 to Sep 6.
            for(DateTime date=startMonth;date<=endMonth;date=date.AddMonths(1))
            {
                if(date==startMonth)
                {
                    if(date==endMonth)
                        res.Add(ManagerFile.getDBkeyMonthTimestamp(date), new TimeSlot(StartTime, EndTime.AddDays(1)));
                    else
                        res.Add(ManagerFile.getDBkeyMonthTimestamp(date), new TimeSlot(StartTime, date.AddMonths(1)));
                }
                else if(date==endMonth)
                    res.Add(ManagerFile.getDBkeyMonthTimestamp(date), new TimeSlot(date, EndTime.AddDays(1)));
                else
                    res.Add(ManagerFile.getDBkeyMonthTimestamp(date), new TimeSlot(date, date.AddMonths(1)));
            }
            return res;
        }

        private static DateTime firstDate=new DateTime(1,1,1);
        internal static int DateTime2Int(DateTime dt)
        {
            TimeSpan ts = dt - firstDate;
            // Truncates to whole days, dropping any time of day; 0001-01-02 12:00 gives 1.
            return (int)ts.TotalDays;
        }

        internal static DateTime DateTine2Int(int days)
        {
            DateTime dt = firstDate.AddDays(days);
            return dt.Date;
        }

        public TimeSlot AddEndTimeDay(int days)
        {
            return new TimeSlot(StartTime, EndTime.AddDays(days));
        }

        public TimeSlot AddStartTimeDay(int days)
        {
            return new TimeSlot(StartTime.AddDays(days), EndTime);
        }

        public bool StartGreaterThanEnd
        {
            get
            {
                // Compares dates only, so a later start time on the same day as the end doesn't
                // count as reversed.
                return StartTime.Date > EndTime.Date;
            }
        }
    }
}
