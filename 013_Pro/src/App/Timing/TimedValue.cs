
/*
 * Holds a BidScope source paired with a mutable elapsed double.
 */
namespace App.Timing
{
	internal class TimedValue
	{
		internal BidScope Source { get; set; }

		internal double Elapsed { get; set; }
	}
}
