/*
 * Plain holder of per-item pricing fields, created with zero prices, an empty name and a default
 * region of 1000.
 */
using System.Runtime.CompilerServices;
namespace Pro.BidQH360.Bll.Download
{
	public class ItemInf
	{
		public double priceratio;
		public double groupprice;
		public string name;
		public int priceRatioType;
		public int defaultRegion;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemInf()
		{
			this.priceratio = 0;
			this.groupprice = 0;
			this.name = string.Empty;
			this.priceRatioType = 0;
			this.defaultRegion = 1000;
		}
	}
}
