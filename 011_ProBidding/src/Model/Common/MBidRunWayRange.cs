using System;

namespace Pro.Bidding.Model.Common
{
    /// <summary>
    /// How a loop task runs: its dates, the minutes between two runs and the week of hours it may
    /// run in ([day, hour], Monday first, non-zero = run), as the rule editors keep them.
    /// </summary>
    public class MBidRunWayRange
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int ScheduleInterval { get; set; }

        public int[,] ScheduleArry { get; set; }

        public MScheduleRange GetScheduleRange(int[,] hours)
        {
            return hours == null ? null : new MScheduleRange(hours);
        }
    }

    /// <summary>
    /// The week of hours a rule may run in, [day, hour] with Monday first; it gives the next time
    /// a run may begin.
    /// </summary>
    public class MScheduleRange
    {
        private readonly int[,] hours;

        public MScheduleRange(int[,] hours)
        {
            this.hours = hours;
        }

        private bool IsRunHour(DateTime time)
        {
            int day = ((int)time.DayOfWeek + 6) % 7;
            return day < hours.GetLength(0) && time.Hour < hours.GetLength(1) && hours[day, time.Hour] != 0;
        }

        public DateTime? GetBeginTime(DateTime startDate, DateTime endDate)
        {
            return GetBeginTime(startDate, endDate, DateTime.Now);
        }

        /// <param name="scheduleInterval">Minutes from now before the next run.</param>
        public DateTime? GetBeginTime(DateTime startDate, DateTime endDate, int scheduleInterval)
        {
            return GetBeginTime(startDate, endDate, DateTime.Now.AddMinutes(scheduleInterval));
        }

        /// <summary>
        /// The first time from the given one (and not before startDate) that falls in a run hour,
        /// or null when none comes before endDate within a week.
        /// </summary>
        public DateTime? GetBeginTime(DateTime startDate, DateTime endDate, DateTime from)
        {
            DateTime time = from < startDate ? startDate : from;
            for (int i = 0; i <= 7 * 24; i++)
            {
                if (time > endDate) return null;
                if (IsRunHour(time)) return time;
                time = new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0).AddHours(1);
            }
            return null;
        }
    }
}
