/*
 * Groups the provinces of one area, each with its cities, under an area record.
 */
using System.Collections.Generic;
namespace Pro.BidShenma.Common
{
	public class MRegionAreaItem
	{
		public MRegionCodeItem Area { get; set; }

		public List<MRegionProvinceItem> ProvinceItemList { get; set; }
	}
}
