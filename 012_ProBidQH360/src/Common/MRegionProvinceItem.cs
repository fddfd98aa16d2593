using Jwsem.qh360api.Common;
using System.Collections.Generic;
namespace Pro.BidQH360.Common
{
	/// <summary>
	/// A province with all entries whose parent code is its code.
	/// </summary>
	public class MRegionProvinceItem
	{
		public MRegionCodeItem ProvinceItem { get; set; }

		public List<MRegionCodeItem> CityItems { get; set; }
	}
}
