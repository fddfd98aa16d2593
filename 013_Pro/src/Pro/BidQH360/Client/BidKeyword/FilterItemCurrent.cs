using System.Collections.Generic;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 列头上最近一次设的筛选：筛选的列与选中（输入）的值。
    /// </summary>
    public class FilterItemCurrent
    {
        public string ColumnName { get; set; }

        public List<FilterItem> FilterItemList { get; set; } = new List<FilterItem>();
    }
}
