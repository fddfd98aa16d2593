/*
 * Pairs a list of FilterSignModel entries with one FilterEnum value, with no logic of its own.
 */
using System.Collections.Generic;
using Pro.BidShenma.Client.ExControls.UserControls.Filter;

namespace Pro.BidShenma.Client.BidKeyword.Search
{
    public class FilterSignItem
    {
        public List<FilterSignModel> FilterSignModels { get; set; }
        public FilterEnum FilterEnum { get; set; }
    }
}
