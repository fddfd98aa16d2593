using System.Windows.Controls;
using Pro.Model.TreeModels;

namespace Pro.ProBiddingAd.Baidu.Control
{
    /// <summary>
    /// 快速筛选树的一个节点：显示文字（Header）、节点种类与它代表的筛选
    /// </summary>
    public class MyTreeViewItem : TreeViewItem
    {
        public MSearch QuickSearch { get; set; }

        public TreeItemType ItemType { get; set; }
    }

    /// <summary>
    /// 快速筛选的种类；None 为不筛选
    /// </summary>
    public enum EQuickSearch
    {
        None,
        HaveBid,
        NotBid,
        BiddingPause,
        BiddingStatus,
        BiddingWay,
        BiddingCompleteStatus,
        Quality,
        MatchType,
        RankOrder,
        PriceOrder,
        BiddingDevice
    }
}
