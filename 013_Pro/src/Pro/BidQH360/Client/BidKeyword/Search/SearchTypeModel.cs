/*
 * Pairs a search type with a filter type, so one object can be a combo box item whose text is
 * derived from SearchType.
 */
using Pro.BidQH360.Client.ExControls.UserControls.Filter;
using Pro.BidQH360.BidManager.Enum;
using Pro.Common;

namespace Pro.BidQH360.Client.BidKeyword.Search
{
    public class SearchTypeModel
    {
        /// <summary>
        /// 搜索类型
        /// </summary>
        public ESearchType SearchType { get; set; }
        /// <summary>
        /// 筛选类型
        /// </summary>
        public FilterEnum FilterType { get; set; }
        /// <summary>
        /// 显示Combox的文本
        /// </summary>
        public override string ToString()
        {
            // Only SearchType feeds the displayed text, so FilterType plays no part in it.
            return SearchType.GetAttachBinderData();
        }
    }
}
