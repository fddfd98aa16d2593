using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 关键词列表与出价数据之间的小操作。
    /// </summary>
    public static class BidDataExtensions
    {
        /// <summary>
        /// 出价改动了列表中正在显示的这些关键词：列表按当前索引重新读出显示的行。
        /// </summary>
        public static void AddBiddingDataItems(this DBKey key, List<long> keywordIds)
        {
            if (keywordIds == null || keywordIds.Count == 0) return;
            BBidKeyword.BindingDataUpdate(key);
        }
    }
}
