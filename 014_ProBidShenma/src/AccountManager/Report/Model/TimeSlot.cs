/*
 * Represents a report date range with a start and an end time. Days can also be written as
 * integers counted from sDate, and ConvertMisToIntdate and dateTime convert between the two forms.
 * GetTimeList walks the range one day at a time. GetReportDbIndexs splits the range into one piece
 * per calendar month, keyed by ManagerFile.getDBkeyMonthTimestamp, and each piece has an exclusive
 * end. AddEndTimeDay and AddStartTimeDay return new instances and leave the original unchanged.
 */
using Pro.Bidding;
using System;
using System.Collections.Generic;

namespace Pro.BidShenma.AccountManager.Report.Model
{
    /// <summary>
    /// 报表的时间段
    /// 用于对报表的时间段统一的方法处理封装
    /// 将开始时间和结束时间封装
    /// </summary>
    public class TimeSlot
    {
        /// <summary>
        /// The integer form of a day (see ConvertMisToIntdate), so consecutive days have consecutive numbers.
        /// </summary>
        public static int GetDayIndex(DateTime date)
        {
            // Taking date.Date drops the time of day, so any time on the same day gives the same
            // number.
            return ConvertMisToIntdate(date.Date);
        }

        /// <summary>
        /// The integer form of a day (see ConvertMisToIntdate).
        /// </summary>
        public static int ToDayNumber(DateTime date)
        {
            return ConvertMisToIntdate(date.Date);
        }
        /// <summary>
        /// The epoch for day numbers: sDate is day 0 and the day after it is day 1.
        /// </summary>
        static DateTime sDate = new DateTime(1, 1, 1);
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }


        public TimeSlot()
        {

        }

        public TimeSlot(DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }

        /// <summary>
        /// 通过整数值代替的时间范围
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public TimeSlot(int start, int end)
        {
            // Converts day numbers back to midnight dates, so new TimeSlot(0, 1) spans sDate and
            // the day after it.
            StartTime = dateTime(start);
            EndTime = dateTime(end);
        }

        /// <summary>
        /// 获得时间列表
        /// </summary>
        /// <returns></returns>
        public List<DateTime> GetTimeList(bool incNowDate = false)
        {
            List<DateTime> timelist = new List<DateTime>();
            // Starts at StartTime including its time of day and includes EndTime. If StartTime's
            // time of day is later than EndTime's, the final day is not reached. A start after the
            // end gives an empty list.
            for (var cdate = this.StartTime; cdate <= EndTime; cdate = cdate.AddDays(1))
            {
                // Today's date is left out unless incNowDate is true.
                if (cdate.Date == DateTime.Now.Date)
                {
                    if (incNowDate) timelist.Add(cdate);
                }
                else timelist.Add(cdate);
            }
            return timelist;
        }

        /// <summary>
        /// 将时间段参数化处理后整合成包含dbindex(key) 与 value(TimeSlot)的字典对
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, TimeSlot> GetReportDbIndexs()
        {
            Dictionary<string, TimeSlot> reports = new Dictionary<string, TimeSlot>();
            // Months are compared by their first day, so the loop runs once for each month the
            // range touches.
            DateTime firstMonth = new DateTime(StartTime.Year, StartTime.Month, 1);
            DateTime secondMonth = new DateTime(EndTime.Year, EndTime.Month, 1);
            for (var start = firstMonth; start <= secondMonth; start = start.AddMonths(1))
            {
                // Example: a range from the 20th of one month to the 5th two months later gives
                // three entries. They are the 20th to the 1st of the next month, a full month, and
                // the 1st to the 6th. Adding a day to EndTime makes the exclusive end still cover
                // the last day.
                if (start == firstMonth)
                {
                    if (start == secondMonth)
                        reports.Add(ManagerFile.getDBkeyMonthTimestamp(start), new TimeSlot(StartTime, EndTime.AddDays(1)));
                    else reports.Add(ManagerFile.getDBkeyMonthTimestamp(start), new TimeSlot(StartTime, start.AddMonths(1)));
                }
                else if (start == secondMonth)
                    reports.Add(ManagerFile.getDBkeyMonthTimestamp(start), new TimeSlot(start, EndTime.AddDays(1)));
                else reports.Add(ManagerFile.getDBkeyMonthTimestamp(start), new TimeSlot(start, start.AddMonths(1)));
            }
            return reports;
        }

        /// <summary>
        /// TotalDays is fractional when date has a time part, and the cast truncates it toward
        /// zero.
        /// </summary>
        internal static int ConvertMisToIntdate(DateTime date)
        { return (int)(date - sDate).TotalDays; }

        /// <summary>
        /// Returns midnight of the day that is dd days after sDate; dd = 0 gives sDate itself.
        /// </summary>
        internal static DateTime dateTime(int dd)
        { return sDate.AddDays(dd).Date; }

        /// <summary>
        /// Returns a new slot with the end moved by days, which may be negative; this instance is
        /// unchanged.
        /// </summary>
        public TimeSlot AddEndTimeDay(int days)
        {
            return new TimeSlot(StartTime, EndTime.AddDays(days));
        }

        public TimeSlot AddStartTimeDay(int days)
        {
            return new TimeSlot(StartTime.AddDays(days),EndTime);

        }
    }
}
