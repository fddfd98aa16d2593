/*
 * Holds impression, click and spend totals for a report and works out click-through rate and cost
 * per click from them each time they are read. The ratio properties store nothing of their own, so
 * they always follow the latest values set, and each returns 0.0 when its divisor is zero.
 */
namespace Pro.Bll.QH360.Test
{
	public class ReportStatistic
	{
		private int impressionCount;
		private int clickCount;
		/// <summary>
		/// Spend total that Rcpc divides by the click count.
		/// </summary>
		private double totalCostValue;
		public int impression
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return impressionCount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				impressionCount = value;
			}
		}
		public int clicks
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return clickCount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				clickCount = value;
			}
		}
		public double totalCost
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return totalCostValue;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				totalCostValue = value;
			}
		}
		public double RCtr
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Zero impressions returns 0.0 rather than NaN or Infinity.
				if (impression == 0)
				{
					return 0.0;
				}
				// Both values are cast to double so the division keeps its fraction: 5 clicks over
				// 200 impressions gives 0.025, where integer division would give 0.
				return (double)clicks / (double)impression;
			}
		}
		public double Rcpc
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Spend per click: 200.0 spent over 50 clicks gives 4.0. Zero clicks returns 0.0
				// instead of Infinity or NaN, so a report with no clicks still yields a finite value.
				if (clicks == 0)
				{
					return 0.0;
				}
				return totalCost / (double)clicks;
			}
		}
		/// <summary>
		/// All counts start at zero, so both ratios read 0.0 until values are set.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ReportStatistic()
		{
		}
	}
}
