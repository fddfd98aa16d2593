/*
 * Groups the filter items that apply to one named column.
 */
using System.Collections.Generic;

using MelriRio.Filter;

namespace Pro.BidSogou.Client.BidKeyword
{
	public class FilterItemCurrent
	{
		public string ColumnName { get; set; }
		/// <summary>
		/// Starts empty, not null, so items can be added right away.
		/// </summary>
		public List<FilterItem> FilterItemList { get; set; } = new List<FilterItem>();
	}
}
