/*
 * Weekdays as single bits, Monday 0x1 to Sunday 0x40, so days combine with bitwise OR.
 */
using System;

namespace Pro.BidSogou.DBFactory.Model.BidData
{
    /// <summary>
    /// With Flags, Monday | Friday is 0x11 (17) and prints as "Monday, Friday"; zero matches no
    /// day.
    /// </summary>
    [Flags]
    public enum EWeek
    {
        Monday = 0x1,
        Tuesday = 0x2,
        Wednesday = 0x4,
        Thursday = 0x8,
        Friday = 0x10,
        Saturday = 0x20,
        Sunday = 0x40
    }
}
