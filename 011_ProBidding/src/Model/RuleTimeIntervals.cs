/*
 * Works out when the next repricing task should start from a strategy's start and end dates, a
 * list of daily windows held as minutes since midnight, and a repricing interval. GetBeginTime
 * truncates the current time to the minute and adds the interval to get the next trigger. It then
 * takes one of two branches, picked with MyTools comparisons. One schedules from StartDate. The
 * other finds the window containing or following the trigger, or the next day's first window.
 * FindNearestTime and MatchTimeWithTime turn a candidate into a DateTime and return null when it
 * falls past EndDate. Any exception is logged and yields null.
 */
using Pro.Bidding.Common;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.Bidding.Model
{
    public class RuleTimeIntervals
    {
        /// <summary>
        /// 具体任务单时间
        /// </summary>
        public TimeInterval CurrTimeInterval { get; set; }
        /// <summary>
        /// 时间片段
        /// </summary>
        public List<TimeInterval> Intervals{get;set;}
        /// <summary>
        /// 获取任务单的开始时间
        /// </summary>
        /// <param name="StartDate">策略开始时间</param>
        /// <param name="EndDate">策略结束时间</param>
        /// <param name="scinterval">无质量分改价间隔</param>
        /// <param name="outoftimeinterval">没在时间片段时是否改价</param>
        /// <returns></returns>
        public DateTime? GetBeginTime(DateTime StartDate, DateTime EndDate, int scinterval,int outoftimeinterval)
        {
            try
            {
                #region 验证参数          
                // A reversed date range has no valid start.
                if (StartDate > EndDate)
                {
                    return null;
                }
                // Without windows there is nothing to match, so the method returns null.
                if (Intervals == null || Intervals.Count <= 0)
                {
                    return null;
                }
                #endregion
                DateTime currentTime = DateTime.Now;
               
                // Drops seconds and milliseconds so minute arithmetic lines up with the windows.
                // For example, 10:07:42.500 becomes 10:07:00.
                currentTime = currentTime.AddSeconds(-currentTime.Second).AddMilliseconds(-currentTime.Millisecond);
                // With currentTime 10:07 and scinterval 15, nextTime is 10:22 and triggerBegin is
                // 622.
                var nextTime = currentTime.AddMinutes(scinterval);
                var nextDay = nextTime.AddDays(1);
                var taskBegin = this.GetTimeMinutePart(StartDate);
                var taskEnd = this.GetTimeMinutePart(EndDate);
                var triggerBegin = this.GetTimeMinutePart(nextTime);
                var triggerCurrent = this.GetTimeMinutePart(currentTime);
                // This branch schedules relative to StartDate, so it is chosen by comparing
                // nextTime with StartDate. Both branches also need the MyTools day comparison of
                // EndDate with MyTools.EndDateTime to be zero or less.
                if (MyTools.GetDateTimeDaysDiff(EndDate, MyTools.EndDateTime) <= 0 && MyTools.GetDateTimeMinutesDiff(nextTime, StartDate) < 0)
                {
                    foreach (var item in this.Intervals)
                    {
                        // With StartDate at 09:00 (taskBegin 540) and a window starting at 600,
                        // the result is StartDate plus 60 minutes, which is 10:00.
                        if (item.IntervalStart >= taskBegin)
                        {
                            if (item.IntervalStart <= taskEnd)
                            {
                                return StartDate.AddMinutes(item.IntervalStart - taskBegin);
                            }
                            else
                            {
                                // The window opens after EndDate's time of day. If both dates fall
                                // on the same day, no slot remains.
                                if (MyTools.GetDateTimeDaysDiff(EndDate, StartDate) == 0)
                                {
                                    return null;
                                }
                                else
                                {
                                    return StartDate.AddMinutes(item.IntervalStart - taskBegin);
                                }
                            }
                        }

                        else if (item.IntervalEnd >= taskBegin)
                        {
                            return StartDate;
                        }

                    }
                    // No window is open at or after StartDate's minute. The method falls back to
                    // the first window on the day after StartDate, as long as that is not past
                    // EndDate. This relies on Intervals being ordered by start.
                    var startNextDay = StartDate.AddDays(1);
                    return this.FindNearestTime(Intervals[0], startNextDay.Year, startNextDay.Month, startNextDay.Day, EndDate);
                }
                else if(MyTools.GetDateTimeDaysDiff(EndDate, MyTools.EndDateTime) <= 0 && MyTools.GetDateTimeMinutesDiff(nextTime, EndDate) < 0)
                {
                    // Only the value 1 looks at the windows. Any other value returns nextTime
                    // directly, subject to the end-date check.
                    if (outoftimeinterval == 1)
                    {
                        for (var i = 0; i < Intervals.Count; i++)
                        {
                            // With window 600–720, currentTime 09:55 (595) and interval 10, the
                            // trigger is 605. Because 595 is before 600, the result snaps to 10:00
                            // rather than 10:05.
                            if (Intervals[i].IntervalStart <= triggerBegin && Intervals[i].IntervalEnd >= triggerBegin)
                            {           
                                if (triggerCurrent < Intervals[i].IntervalStart)
                                    return FindNearestTime(Intervals[i], nextTime.Year, nextTime.Month, nextTime.Day, EndDate);                          
                                else
                                    return nextTime;

                            }
                            else if (Intervals[i].IntervalStart > triggerBegin)
                                return FindNearestTime(Intervals[i], nextTime.Year, nextTime.Month, nextTime.Day, EndDate);
                        }
                        // No window is left today, so the first window on the day after nextTime
                        // is used.
                        return this.FindNearestTime(Intervals[0], nextDay.Year, nextDay.Month, nextDay.Day, EndDate);
                    }
                    else
                    {
                        return MatchTimeWithTime(nextTime, EndDate);
                    }                  
                }
                else
                {
                    return null;
                }
               
            }
            catch (Exception ex)
            {
                // Errors come back as null, so callers cannot tell a failure from "no start time".
                BiddingLog.Bidding.Print.Error("GetBeginTime error:", ex);
                return null;
            }
        }
        /// <summary>
        /// 时间返回
        /// </summary>
        /// <param name="time">需要进行划分的时间</param>
        /// <returns>从0点到time的分钟</returns>
        public int GetTimeMinutePart(DateTime time)
        {
            // For example, 13:45 gives 825. The date and seconds are ignored.
            return time.Hour * 60 + time.Minute;
        }
        /// <summary>
        /// Builds midnight of the given date and adds the window start. A start of 605 gives 10:05,
        /// and a start of 1440 or more rolls into the following day.
        /// </summary>
        private DateTime? FindNearestTime(TimeInterval interval, int year, int month, int day, DateTime Enddate)
        {
            DateTime begintime = new DateTime(year, month, day);
            begintime = begintime.AddHours(interval.IntervalStart / 60);
            DateTime newTime = begintime.AddMinutes(interval.IntervalStart % 60);
            if (MyTools.GetDateTimeMinutesDiff(newTime, Enddate) > 0)
                return null;
            else
                return newTime;
        }
        /// <summary>
        /// Applies the same end-date check as FindNearestTime without moving the time into a
        /// window.
        /// </summary>
        private DateTime? MatchTimeWithTime(DateTime time, DateTime endDate)
        {
            if (MyTools.GetDateTimeMinutesDiff(time, endDate) > 0)
                return null;
            else
                return time;
        }
    }
}
