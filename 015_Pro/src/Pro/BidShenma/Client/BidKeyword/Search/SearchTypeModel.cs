/*
 * Pairs an ESearchType with a FilterEnum and renders the pair as text.
 */
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Client.ExControls.UserControls.Filter;
using Pro.Common;

namespace Pro.BidShenma.Client.BidKeyword.Search
{
    public class SearchTypeModel
    {
        public ESearchType SearchType { get; set; }

        public FilterEnum FilterType { get; set; }

        /// <summary>
        /// The text comes from SearchType alone, so models that differ only in FilterType print the
        /// same.
        /// </summary>
        public override string ToString()
        {
            return SearchType.GetAttachBinderData();
        }
    }
}
