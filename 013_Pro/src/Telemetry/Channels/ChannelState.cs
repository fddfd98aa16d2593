using Jw;
using Jw.Common;
using Pro.BidQH360;
using System.Collections.Concurrent;
using Pro.BidQH360.AccountManager.Report.Model;
using System.Windows;
using System.Windows.Controls;

namespace Telemetry.Channels
{
    /// <summary>
    /// Twenty-seven lanes, each -1 until assigned; nothing here ties a lane number to a channel
    /// index.
    /// </summary>
    internal class ChannelState
    {
        /// <summary>
        /// Volatile orders individual reads and writes across threads but gives no atomic
        /// read-modify-write; concurrent updates such as Lane01++ can lose values, so use
        /// Interlocked.Increment or CompareExchange when several threads change one lane.
        /// </summary>
        internal volatile int Lane01 = -1;
        internal volatile int Lane02 = -1;
        internal volatile int Lane03 = -1;
        internal volatile int Lane04 = -1;
        internal volatile int Lane05 = -1;
        internal volatile int Lane06 = -1;
        internal volatile int Lane07 = -1;
        internal volatile int Lane08 = -1;
        internal volatile int Lane09 = -1;
        internal volatile int Lane10 = -1;
        internal volatile int Lane11 = -1;
        internal volatile int Lane12 = -1;
        internal volatile int Lane13 = -1;
        internal volatile int Lane14 = -1;
        internal volatile int Lane15 = -1;
        internal volatile int Lane16 = -1;
        internal volatile int Lane17 = -1;
        internal volatile int Lane18 = -1;
        internal volatile int Lane19 = -1;
        internal volatile int Lane20 = -1;
        internal volatile int Lane21 = -1;
        internal volatile int Lane22 = -1;
        internal volatile int Lane23 = -1;
        internal volatile int Lane24 = -1;
        internal volatile int Lane25 = -1;
        internal volatile int Lane26 = -1;
        internal volatile int Lane27 = -1;
    }
}
