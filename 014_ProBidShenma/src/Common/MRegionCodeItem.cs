/*
 * A serializable region record with a name, level, numeric code and parent code.
 */
using System;
namespace Pro.BidShenma.Common
{
	[Serializable]
	public class MRegionCodeItem
	{
		public string areaname { get; set; }

		public int arealevel { get; set; }

		public int areacode { get; set; }

		public int parentareacode { get; set; }
	}
}
