/*
 * Holds the settings for a timed restore. Weeks is a bit set of days, and ContainWeek tests
 * membership with a bitwise AND; the DayOfWeek overload first maps the .NET day through Convert.
 */
using System;
using System.Text;



namespace Pro.BidQH360.DBFactory.Model.BidData
{
    /// <summary>
    /// 定时恢复
    /// </summary>
    public class MTimedRecovery
    {
        /// <summary>
        /// 启用恢复 enable recovery
        /// </summary>
        public bool IsEnableRestore { get; set; }
        /// <summary>
        /// 恢复类型
        /// </summary>
        public ERestoreType RestoreType { get; set; }
        /// <summary>
        /// 一周内重复,进行逻辑运算即可
        /// </summary>
        public EWeek Weeks { get; set; }
        /// <summary>
        /// 恢复时间
        /// </summary>
        public DateTime? RestoreTime { get; set; }
        /// <summary>
        /// 总分钟数
        /// </summary>
        public int TotalMinute { get; set; }

        /// <summary>
        /// 包含指定的周数
        /// </summary>
        /// <param name="week"></param>
        /// <returns></returns>
        public bool ContainWeek(EWeek week)
        {
            // If week combines several days, the result is true when any one of them is in Weeks.
            if ((week & this.Weeks) != 0)
                return true;
            return false;
        }
        /// <summary>
        /// 包含指定的周数
        /// </summary>
        /// <param name="week"></param>
        /// <returns></returns>
        public bool ContainWeek(System.DayOfWeek week)
        {
            // Convert turns the .NET day into its EWeek flag before the same AND test.
            if ((this.Convert(week) & this.Weeks) != 0)
                return true;
            return false;
        }

        public EWeek Convert(System.DayOfWeek doWeek)
        {
            // Each .NET DayOfWeek maps to the EWeek member of the same name.
            switch (doWeek)
            {
                case System.DayOfWeek.Sunday:
                    return EWeek.Sunday;
                case System.DayOfWeek.Monday:
                    return EWeek.Monday;
                case System.DayOfWeek.Tuesday:
                    return EWeek.Tuesday;
                case System.DayOfWeek.Wednesday:
                    return EWeek.Wednesday;
                case System.DayOfWeek.Thursday:
                    return EWeek.Thursday;
                case System.DayOfWeek.Friday:
                    return EWeek.Friday;
                case System.DayOfWeek.Saturday:
                    return EWeek.Saturday;
                default:
                    // Values outside Sunday..Saturday give the zero value, which ANDs to 0, so
                    // ContainWeek returns false for them.
                    return default(EWeek);
            }
        }
    }
}
