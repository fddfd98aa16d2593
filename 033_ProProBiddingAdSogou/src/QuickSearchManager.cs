using System.Windows.Controls;
using Pro.Common;
using Pro.Model.Bidding;
using Pro.Model.TreeModels;
using Pro.ProBiddingAd.Sogou.Control;
using MatchType = Pro.Model.Enum.SogouEnum.MatchType;

namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// Builds the quick-filter trees of the Sogou bidding pages. Each branch is built anew on every call, so
    /// a tree can be rebuilt without detaching nodes from an older one.
    /// </summary>
    public static class QuickSearchManager
    {
        /// <summary>The keyword-bidding page's filter tree: not bid, bid (pause, way, outcome), quality, match type.</summary>
        public static void LoadingSetting(TreeView tree)
        {
            tree.Items.Clear();
            var items = All();
            tree.Items.Add(items);
            items.Items.Add(Node("未设置调价规则", EQuickSearch.NotBid, null, TreeItemType.ParamName));
            var bidding = Node("已设置调价规则", EQuickSearch.HaveBid, null, TreeItemType.Template);
            var pause = Node("调价启动/暂停", EQuickSearch.HaveBid, null, TreeItemType.Template);
            pause.Items.Add(Leaf("启动", EQuickSearch.BiddingPause, (int)EBiddingPause.Bidding));
            pause.Items.Add(Leaf("暂停", EQuickSearch.BiddingPause, (int)EBiddingPause.Pause));
            bidding.Items.Add(pause);
            var way = Node("运行方式", EQuickSearch.HaveBid, null, TreeItemType.Template);
            // The ways the rule editors store, PC and mobile (BidingType); the page's filter takes them as a list (IN). The
            // editors store no timed way (Time is the mobile loop 循环点击), so there is no 定时运行 leaf.
            way.Items.Add(Leaf("单次运行", EQuickSearch.BiddingWay, new object[] { (int)EBiddingWays.调整一次, (int)EBiddingWays.单次出价 }));
            way.Items.Add(Leaf("循环运行", EQuickSearch.BiddingWay, new object[] { (int)EBiddingWays.循环出价, (int)EBiddingWays.循环点击 }));
            bidding.Items.Add(way);
            bidding.Items.Add(Outcome());
            items.Items.Add(bidding);
            var quality = Node("关键词质量度", EQuickSearch.None, null, TreeItemType.Template);
            for (int i = 1; i <= 5; i++)
            {
                quality.Items.Add(Leaf(i + "星", EQuickSearch.Quality, i));
            }
            items.Items.Add(quality);
            var match = Node("关键词匹配模式", EQuickSearch.None, null, TreeItemType.Template);
            foreach (var m in new[] { MatchType.exact, MatchType.phrase, MatchType.mathtype_groupcore, MatchType.mathtype_groupexact, MatchType.mathtype_groupsynonymous })
            {
                match.Items.Add(Leaf(EnumExtensions.GetAttachBinderData(m), EQuickSearch.MatchType, (int)m));
            }
            items.Items.Add(match);
        }

        /// <summary>The analysis page's filter tree: rank change, price change, device, bid outcome.</summary>
        public static void LoadingAnalyzes(TreeView tree)
        {
            tree.Items.Clear();
            var items = All();
            tree.Items.Add(items);
            items.Items.Add(Change("排名变化", EQuickSearch.RankOrder));
            items.Items.Add(Change("价格变化", EQuickSearch.PriceOrder));
            var device = Node("调价设备", EQuickSearch.None, null, TreeItemType.Template);
            device.Items.Add(Leaf("计算机", EQuickSearch.BiddingDevice, 0));
            device.Items.Add(Leaf("移动", EQuickSearch.BiddingDevice, 1));
            items.Items.Add(device);
            items.Items.Add(Outcome());
        }

        /// <summary>The root: selected and expanded, and applying no filter.</summary>
        private static MyTreeViewItem All()
        {
            var all = Node("快速筛选", EQuickSearch.None, null, TreeItemType.DisplayName);
            all.IsSelected = true;
            return all;
        }

        /// <summary>A change branch: up (1), unchanged (0), down (-1).</summary>
        private static MyTreeViewItem Change(string header, EQuickSearch type)
        {
            var node = Node(header, EQuickSearch.None, null, TreeItemType.Template);
            node.Items.Add(Leaf("上调", type, 1));
            node.Items.Add(Leaf("不变", type, 0));
            node.Items.Add(Leaf("下调", type, -1));
            return node;
        }

        /// <summary>
        /// The bid outcome branch (IN filters on the complete status), as a Sogou round stores it (ECompleteStatus): the
        /// rank reached (BidSucced), the highest price reached without the rank (NormalEnd), the keyword deleted on the
        /// platform (Keyword_Deleted).
        /// </summary>
        private static MyTreeViewItem Outcome()
        {
            var node = Node("调价详情", EQuickSearch.HaveBid, null, TreeItemType.Template);
            node.Items.Add(Leaf("成功", EQuickSearch.BiddingCompleteStatus, new object[] { (int)ECompleteStatus.BidSucced }));
            node.Items.Add(Leaf("超过最高出价", EQuickSearch.BiddingCompleteStatus, new object[] { (int)ECompleteStatus.NormalEnd }));
            node.Items.Add(Leaf("已被删除", EQuickSearch.BiddingCompleteStatus, new object[] { (int)ECompleteStatus.Keyword_Deleted }));
            return node;
        }

        private static MyTreeViewItem Node(string header, EQuickSearch type, object value, TreeItemType itemType)
        {
            return new MyTreeViewItem
            {
                Header = header,
                QuickSearch = new MSearch { Type = type, Value = value },
                ItemType = itemType,
                IsExpanded = true
            };
        }

        private static MyTreeViewItem Leaf(string header, EQuickSearch type, object value)
        {
            return new MyTreeViewItem { Header = header, QuickSearch = new MSearch { Type = type, Value = value }, ItemType = TreeItemType.ParamName };
        }
    }
}
