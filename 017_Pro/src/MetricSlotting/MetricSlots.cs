using System.Runtime.CompilerServices;

namespace MetricSlotting
{
	/// <summary>
	/// Twenty-seven metric slot indexes, all starting at -1. A new field also needs its own -1
	/// assignment in the constructor, or it will start at 0 unlike the rest.
	/// </summary>
	internal class MetricSlots
	{
		/// <summary>
		/// These fields are read and written without locks. Each access sees the latest value, but
		/// increments or compare-and-set sequences need Interlocked or a lock.
		/// </summary>
		internal volatile int MetricSlot01;
		internal volatile int MetricSlot02;
		internal volatile int MetricSlot03;
		internal volatile int MetricSlot04;
		internal volatile int MetricSlot05;
		internal volatile int MetricSlot06;
		internal volatile int MetricSlot07;
		internal volatile int MetricSlot08;
		internal volatile int MetricSlot09;
		internal volatile int MetricSlot10;
		internal volatile int MetricSlot11;
		internal volatile int MetricSlot12;
		internal volatile int MetricSlot13;
		internal volatile int MetricSlot14;
		internal volatile int MetricSlot15;
		internal volatile int MetricSlot16;
		internal volatile int MetricSlot17;
		internal volatile int MetricSlot18;
		internal volatile int MetricSlot19;
		internal volatile int MetricSlot20;
		internal volatile int MetricSlot21;
		internal volatile int MetricSlot22;
		internal volatile int MetricSlot23;
		internal volatile int MetricSlot24;
		internal volatile int MetricSlot25;
		internal volatile int MetricSlot26;
		internal volatile int MetricSlot27;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetricSlots()
		{
			MetricSlot01 = -1;
			MetricSlot02 = -1;
			MetricSlot03 = -1;
			MetricSlot04 = -1;
			MetricSlot05 = -1;
			MetricSlot06 = -1;
			MetricSlot07 = -1;
			MetricSlot08 = -1;
			MetricSlot09 = -1;
			MetricSlot10 = -1;
			MetricSlot11 = -1;
			MetricSlot12 = -1;
			MetricSlot13 = -1;
			MetricSlot14 = -1;
			MetricSlot15 = -1;
			MetricSlot16 = -1;
			MetricSlot17 = -1;
			MetricSlot18 = -1;
			MetricSlot19 = -1;
			MetricSlot20 = -1;
			MetricSlot21 = -1;
			MetricSlot22 = -1;
			MetricSlot23 = -1;
			MetricSlot24 = -1;
			MetricSlot25 = -1;
			MetricSlot26 = -1;
			MetricSlot27 = -1;
		}
	}
}
