/*
 * Weekdays as bit flags combined with OR; for example, Monday|Friday is 0x11.
 */
using System;

namespace Pro.BidQH360.DBFactory.Model.BidData
{
    [Flags]
    public enum EWeek
    {
        Monday = 0x01,
        Tuesday = 0x02,
        Wednesday = 0x04,
        Thursday = 0x08,
        Friday = 0x10,
        Saturday = 0x20,
        /// <summary>
        /// All seven days together give 0x7F.
        /// </summary>
        Sunday = 0x40
    }
}
