using Jw;
using System.Collections.Concurrent;
using Pro.BidQH360;
using Pro.Common;
using System.Windows.Controls;
using System.Windows;
using Pro.BidQH360.AccountManager;
using Jw.Common;
using Pro.BidQH360.AccountManager.Report.Model;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;


namespace Telemetry.Buffers
{
    /// <summary>
    /// Fourteen independent integer fields all starting at -1, so code reading them must treat -1
    /// as unset rather than as a real head, length or capacity.
    /// </summary>
    internal class BufferState
    {
        /// <summary>
        /// Volatile guarantees only that single reads and writes are seen by other threads;
        /// updating two fields together (head and tail, say) is not atomic, and another thread may
        /// observe one changed without the other.
        /// </summary>
        internal volatile int BufferHead = -1;
        internal volatile int BufferTail = -1;
        internal volatile int BufferCapacity = -1;
        internal volatile int BufferLength = -1;
        internal volatile int BufferOffset = -1;
        internal volatile int BufferMark = -1;
        internal volatile int BufferFlags = -1;
        internal volatile int BufferSequence = -1;
        internal volatile int BufferGeneration = -1;
        internal volatile int BufferPending = -1;
        internal volatile int BufferDirty = -1;
        internal volatile int BufferEpoch = -1;
        internal volatile int BufferCursor = -1;
        internal volatile int BufferReserve = -1;
        internal volatile int C9oKLiovVQ = -1;
    }
}
