/*
 * Holds one report entry: a long timestamp, a TimeSlot, a device value, a count and a ReportKind.
 * Each value is read and written through its own accessor with no checks or side effects. Every
 * accessor is marked NoInlining, and every backing field is hidden from the debugger's variable
 * view, so the values appear only through the accessors.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Pro.BidSogou.AccountManager.Report.Model;

namespace DeviceReports
{
	internal class ReportRecord
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long timestamp;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TimeSlot slot;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int deviceValue;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int count;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ReportKind detail;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public long GetTimestamp()
		{
			return timestamp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTimestamp(long value)
		{
			timestamp = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TimeSlot GetSlot()
		{
			return slot;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSlot(TimeSlot value)
		{
			slot = value;
		}

		/// <summary>
		/// Unlike the other values, the device value is exposed as a property rather than a Get/Set
		/// method pair. Both forms simply read or overwrite the backing field.
		/// </summary>
		public int device
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return deviceValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				deviceValue = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetCount()
		{
			return count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCount(int value)
		{
			count = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportKind GetDetail()
		{
			return detail;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDetail(ReportKind value)
		{
			detail = value;
		}
	}
}
