using System.Runtime.CompilerServices;

namespace KeywordSlotting
{
	/// <summary>
	/// Fourteen keyword slot indexes, all set to -1 by the constructor instead of the default 0.
	/// </summary>
	internal class KeywordSlots
	{
		/// <summary>
		/// Volatile makes each read see another thread's latest write, but a read followed by a
		/// write is not atomic.
		/// </summary>
		internal volatile int KeywordSlot01;
		internal volatile int KeywordSlot02;
		internal volatile int KeywordSlot03;
		internal volatile int KeywordSlot04;
		internal volatile int KeywordSlot05;
		internal volatile int KeywordSlot06;
		internal volatile int KeywordSlot07;
		internal volatile int KeywordSlot08;
		internal volatile int KeywordSlot09;
		internal volatile int KeywordSlot10;
		internal volatile int KeywordSlot11;
		internal volatile int KeywordSlot12;
		internal volatile int KeywordSlot13;
		internal volatile int KeywordSlot14;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KeywordSlots()
		{
			KeywordSlot01 = -1;
			KeywordSlot02 = -1;
			KeywordSlot03 = -1;
			KeywordSlot04 = -1;
			KeywordSlot05 = -1;
			KeywordSlot06 = -1;
			KeywordSlot07 = -1;
			KeywordSlot08 = -1;
			KeywordSlot09 = -1;
			KeywordSlot10 = -1;
			KeywordSlot11 = -1;
			KeywordSlot12 = -1;
			KeywordSlot13 = -1;
			KeywordSlot14 = -1;
		}
	}
}
