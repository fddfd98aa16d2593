using Pro.BidQH360;
using Pro.BidQH360.AccountManager;
using System.Collections.Concurrent;
using Pro.Common;
using Pro.BidQH360.AccountManager.Report.Model;
using Telemetry.Sessions;

namespace Telemetry.Slots
{
    /// <summary>
    /// Plain mutable holder with no validation or locking; each getter returns exactly what the
    /// matching setter last stored, and unset fields keep their defaults (0, null).
    /// </summary>
    internal class SlotRecord
    {
        long startTicks;

        public long GetStartTicks() => startTicks;

        public void SetStartTicks(long value) => startTicks = value;

        TimeSlot slot;

        public TimeSlot GetSlot() => slot;

        public void SetSlot(TimeSlot value) => slot = value;

        /// <summary>
        /// Only member exposed as an auto-property; it is read and written directly rather than
        /// through Get/Set methods.
        /// </summary>
        public int device { get; set; }

        int channelIndex;

        public int GetChannelIndex() => channelIndex;

        public void SetChannelIndex(int value) => channelIndex = value;

        TrackedEntity session;

        public TrackedEntity GetSession() => session;

        public void SetSession(TrackedEntity value) => session = value;
    }
}
