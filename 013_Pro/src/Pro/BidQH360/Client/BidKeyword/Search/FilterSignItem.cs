/*
 * Groups a list of FilterSignModel conditions with the FilterEnum value they belong to.
 */
using System.Collections.Generic;
using Pro.BidQH360.Client.ExControls.UserControls.Filter;

namespace Pro.BidQH360.Client.BidKeyword.Search
{
    public class FilterSignItem
    {
        /// <summary>
        /// 筛选条件组
        /// </summary>
        public List<FilterSignModel> FilterSignModels { get; set; }
        public FilterEnum FilterEnum { get; set; }

    }
}
