using System;

namespace Pro.BidShenma.DBFactory.Model.BidData
{
    /// <summary>
    /// EveryDay restores on every day; Appoint restores only on the days picked with EWeek.
    /// </summary>
    public enum ERestoreType
    {
        EveryDay,
        Appoint
    }

    /// <summary>
    /// Each day is its own bit, so days combine with |. For example Monday | Wednesday | Friday = 1
    /// + 4 + 16 = 21, and all seven days = 127.
    /// </summary>
    [Flags]
    public enum EWeek
    {
        /// <summary>
        /// 星期一
        /// </summary>
        Monday = 1,
        /// <summary>
        /// 星期二
        /// </summary>
        Tuesday = 2,
        /// <summary>
        /// 星期三
        /// </summary>
        Wednesday = 4,
        /// <summary>
        /// 星期四
        /// </summary>
        Thursday = 8,
        /// <summary>
        /// 星期五
        /// </summary>
        Friday = 16,
        /// <summary>
        /// 星期六
        /// </summary>
        Saturday = 32,
        /// <summary>
        /// 星期天
        /// </summary>
        Sunday = 64,
        /// <summary>
        /// 无
        /// </summary>
        None = 0
    }
}
