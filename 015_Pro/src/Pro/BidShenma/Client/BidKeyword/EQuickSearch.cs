/*
 * Quick-search options for bid keywords, each member carrying a Description attribute with its
 * Chinese display label; the values run without gaps from 0 to 14.
 */
using System.ComponentModel;
using System.Windows;

namespace Pro.BidShenma.Client.BidKeyword
{
    public enum EQuickSearch
    {
        /// <summary>
        /// None is 0, so a default-initialised field of this type means no quick search is chosen.
        /// </summary>
        [Description("无")]
        None = 0,

        [Description("有出价")]
        HaveBid = 1,

        [Description("无出价")]
        NotBid = 2,

        [Description("暂停推广")]
        BiddingPause = 3,

        [Description("客户暂停")]
        BiddingStatus = 4,

        [Description("出价方式")]
        BiddingWay = 5,

        [Description("出价状态")]
        BiddingCompleteStatus = 6,

        [Description("质量等级")]
        Quality = 7,

        [Description("匹配方式")]
        MatchType = 8,

        [Description("排名")]
        RankOrder = 9,

        [Description("价格")]
        PriceOrder = 10,

        [Description("监测设备")]
        BiddingDevice = 11,

        [Description("暂停计划")]
        PauseTask = 12,

        [Description("去除重复")]
        RemoveDuplication = 13,

        [Description("快捷搜索")]
        SearchTemplate = 14
      
    }
}
