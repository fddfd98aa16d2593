/*
 * Describes a scheduled restore: whether it is enabled, its type, the weekdays it runs on as EWeek
 * flags, a minute count and an optional restore time. ContainWeek checks a day against the Weeks
 * flags, first converting a DayOfWeek through Convert.
 */
using System;
using System.Runtime.CompilerServices;
using Pro.BidShenma.BidManager.Enum;

namespace Pro.BidShenma.DBFactory.Model.BidData
{
    public class MTimedRecovery
    {
        public bool IsEnableRestore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public ERestoreType RestoreType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Flag set in which several days may be combined.
        /// </summary>
        public EWeek Weeks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int TotalMinute
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// True when the given value shares any bit with Weeks, so a combined value passes if just
        /// one of its days is selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainWeek(EWeek week)
        {
            if ((week & Weeks) != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Example: with Weeks holding Monday and Friday, DayOfWeek.Friday converts to EWeek.Friday
        /// and the method returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainWeek(DayOfWeek week)
        {
            if ((Convert(week) & Weeks) != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Values outside Sunday through Saturday map to EWeek.None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EWeek Convert(DayOfWeek doWeek)
        {
            switch (doWeek)
            {
                case DayOfWeek.Sunday:
                    return EWeek.Sunday;
                case DayOfWeek.Monday:
                    return EWeek.Monday;
                case DayOfWeek.Tuesday:
                    return EWeek.Tuesday;
                case DayOfWeek.Wednesday:
                    return EWeek.Wednesday;
                case DayOfWeek.Thursday:
                    return EWeek.Thursday;
                case DayOfWeek.Friday:
                    return EWeek.Friday;
                case DayOfWeek.Saturday:
                    return EWeek.Saturday;
                default:
                    return EWeek.None;
            }
        }
        public DateTime? RestoreTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
