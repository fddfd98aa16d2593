using System;
using System.Collections.Generic;
using Pro.Bidding;

namespace Pro.BidSogou.AccountManager.Report.Model
{
    /// <summary>
    /// 报告的时间段 [StartTime, EndTime]，按月拆成各月报告库的索引。
    /// </summary>
    public class TimeSlot
    {
        public DateTime StartTime { get; set; }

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
        /// 开始晚于结束（空时段）。
        /// </summary>
        public bool StartGreaterThanEnd
        {
            get { return StartTime > EndTime; }
        }

        /// <summary>
        /// 各月报告库的索引（月份标记）及该月里的时段：首月从 StartTime 起，末月到 EndTime 的次日为止。
        /// </summary>
        public Dictionary<string, TimeSlot> GetReportDbIndexs()
        {
            Dictionary<string, TimeSlot> reports = new Dictionary<string, TimeSlot>();
            DateTime firstMonth = new DateTime(StartTime.Year, StartTime.Month, 1);
            DateTime lastMonth = new DateTime(EndTime.Year, EndTime.Month, 1);
            for (DateTime month = firstMonth; month <= lastMonth; month = month.AddMonths(1))
            {
                DateTime from = month == firstMonth ? StartTime : month;
                DateTime to = month == lastMonth ? EndTime.AddDays(1) : month.AddMonths(1);
                reports.Add(ManagerFile.getDBkeyMonthTimestamp(month), new TimeSlot(from, to));
            }
            return reports;
        }

        /// <summary>
        /// 结束时间顺延若干天的新时段（本时段不变）。
        /// </summary>
        public TimeSlot AddEndTimeDay(int days)
        {
            return new TimeSlot(StartTime, EndTime.AddDays(days));
        }
    }
}
