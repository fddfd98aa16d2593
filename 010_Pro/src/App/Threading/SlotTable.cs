/*
 * Holds fourteen volatile integer slots, each set to -1 when the object is built; code in the same
 * assembly reads and writes the fields directly.
 */
namespace App.Threading
{
	internal class SlotTable
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SlotTable()
		{
			M7o4cAatg9VcIkVnZSx.Bootstrapper.NoOpjZbzBKOXX();
			// Every slot starts at -1 rather than the default 0.
			this.Slot01 = -1;
			this.Slot02 = -1;
			this.Slot03 = -1;
			this.Slot04 = -1;
			this.Slot05 = -1;
			this.Slot06 = -1;
			this.Slot07 = -1;
			this.Slot08 = -1;
			this.Slot09 = -1;
			this.Slot10 = -1;
			this.Slot11 = -1;
			this.Slot12 = -1;
			this.Slot13 = -1;
			this.Slot14 = -1;
		}

		/// <summary>
		/// Volatile gives each read and write acquire or release ordering, but no lock guards the
		/// slots.
		/// </summary>
		internal volatile int Slot01;

		internal volatile int Slot02;

		internal volatile int Slot03;

		internal volatile int Slot04;

		internal volatile int Slot05;

		internal volatile int Slot06;

		internal volatile int Slot07;

		internal volatile int Slot08;

		internal volatile int Slot09;

		internal volatile int Slot10;

		internal volatile int Slot11;

		internal volatile int Slot12;

		internal volatile int Slot13;

		internal volatile int Slot14;
	}
}
