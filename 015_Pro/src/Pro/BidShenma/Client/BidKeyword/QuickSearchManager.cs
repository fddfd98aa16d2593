/*
 * Builds the filter trees for the keyword list's quick-search panel. Each node carries a header,
 * an MSearch filter and a TreeItemType role. LoadingSetting returns a new collection for binding,
 * while LoadingTasks and LoadingAnalyzes clear a given TreeView and fill it in place. All three
 * start from the same root built by BaseGroup and attach different sets of groups under it.
 * Whether a group starts expanded depends on the header list held in expandedItemList, and only
 * LoadingSetting sets that list, so calling it first decides the expansion state of the trees
 * built later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Pro.Bidding.Enum;
using Pro.BidShenma.BidManager.Enum;
using Pro.Common;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.BidShenma.Client.BidKeyword
{
    public class QuickSearchManager
    {
        /// <summary>
        /// Holds the headers of group nodes that should start expanded. Every builder compares its
        /// own group header against this list with List.Contains, which is an exact, case-sensitive
        /// string match. A header that differs by even one character leaves that group collapsed.
        /// </summary>
        private List<string> expandedItemList;

        /// <summary>
        /// Starts with an empty list, so a tree built by LoadingTasks or LoadingAnalyzes before any
        /// LoadingSetting call has every group collapsed and only the root expanded.
        /// </summary>
        public QuickSearchManager()
        {
            expandedItemList = new List<string>();
        }

        /// <summary>
        /// 返回所有任务
        /// </summary>
        /// <param name="expandedItems"></param>
        /// <returns></returns>
        public ObservableCollection<TreeViewItemEx> LoadingSetting(List<string> expandedItems)
        {
            // With null or empty input the list is not replaced: an entry is appended to whatever
            // list the field already holds. Otherwise the field takes the caller's list reference.
            // It is not copied, so later changes the caller makes to that list affect the next
            // trees built.
            if (expandedItems == null || expandedItems.Count == 0)
                expandedItemList.Add("");
            else
                expandedItemList = expandedItems;

            // A fresh collection is returned on every call. The caller owns it and can bind it
            // directly, unlike the two TreeView-filling methods, which change the control they are
            // given.
            ObservableCollection<TreeViewItemEx> tvItem = new ObservableCollection<TreeViewItemEx>();
            // The root is added to the collection before its children are attached. Because the
            // children are added to the same object, the returned collection still holds the
            // complete tree.
            var itemTask = BaseGroup();
            tvItem.Add(itemTask);
            // This order of adds is the order shown under the root: the dedupe and not-bid leaves
            // first, then the already-bid group, then the rank and price groups.
            itemTask.Items.Add(RemoveDuplication());
            itemTask.Items.Add(NotBid());
            itemTask.Items.Add(HaveBid());
            itemTask.Items.Add(RankSort());
            itemTask.Items.Add(PriceSort());

            return tvItem;
        }

        /// <summary>
        /// 返回所有任务
        /// </summary>
        /// <param name="tree"></param>
        public void LoadingTasks(TreeView tree)
        {
            // Clearing first means repeated calls replace the tree instead of stacking a second
            // root next to the old one.
            tree.Items.Clear();
            // Each call builds new node objects instead of reusing ones from an earlier tree, so
            // no node instance is ever shared between two trees.
            var itemTask = BaseGroup();
            tree.Items.Add(itemTask);
            // The task tree offers only the bid-status and match-type groups. Both read
            // expandedItemList as it stands at this moment.
            itemTask.Items.Add(BiddingStatus());
            itemTask.Items.Add(MatchType());
        }

        /// <summary>
        /// 返回所有查词
        /// </summary>
        /// <param name="tree"></param>
        public void LoadingAnalyzes(TreeView tree)
        {
            // Same clear-then-fill pattern as LoadingTasks, applied to the analysis tree.
            tree.Items.Clear();
            var itemTask = BaseGroup();
            tree.Items.Add(itemTask);
            // RankSort and PriceSort also appear in LoadingSetting, and RankSortTime also appears
            // inside HaveBid. Each call builds new nodes, so the two trees hold separate instances
            // with identical filters.
            itemTask.Items.Add(RankSort());
            itemTask.Items.Add(PriceSort());
            itemTask.Items.Add(SortDevice());
            itemTask.Items.Add(RankSortTime());
        }

        /// <summary>
        /// 任务分组
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx BaseGroup()
        {
            // Root of every tree. Its EQuickSearch.None filter marks it as a container rather than
            // a filter.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "任务";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.None };
            item.ItemType = TreeItemType.SearchBaseGroup;
            // The root ignores expandedItemList and is always expanded and selected. Each tree
            // therefore opens with its top level visible and the root as the current selection.
            item.IsExpanded = true;
            item.IsSelected = true;
            return item;
        }

        /// <summary>
        /// 任务 -> 出价状态
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx BiddingStatus()
        {
            // Group whose leaves filter by Quality values 1 through 10, in display order.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "出价状态";
            // Unlike the other groups, whose own filter is None or HaveBid, this group carries a
            // NotBid filter, so selecting the group header itself yields a NotBid search.
            item.QuickSearch = new MSearch() { Type = EQuickSearch.NotBid };
            item.ItemType = TreeItemType.SearchBaseItem;
            // The group's expansion comes from expandedItemList, matched by its literal header
            // text.
            item.IsExpanded = expandedItemList.Contains(item.Header);
            // Each leaf pairs a fixed header with one Quality value. The leaves are
            // SearchBaseValue nodes and set no IsExpanded, because they have no children.
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "全部",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 1 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "优质",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 2 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "正常出价",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 3 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "低转化",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 4 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "低质量分",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 5 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "低流量",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 6 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "预算限制",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 7 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "出价超上限",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 8 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "出价超下限",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 9 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "被限流",
                QuickSearch = new MSearch() { Type = EQuickSearch.Quality, Value = 10 },
                ItemType = TreeItemType.SearchBaseValue
            });
            return item;
        }

        /// <summary>
        /// 任务 -> 匹配类型
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx MatchType()
        {
            // Group of four match-type leaves whose headers are read from the match-type enum
            // through GetAttachBinderData rather than written as literals.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "匹配类型";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.None };
            item.ItemType = TreeItemType.SearchBaseItem;
            item.IsExpanded = expandedItemList.Contains(item.Header);
            // The filter values are written as plain integers next to each enum header, not taken
            // from the enum, so the header text and the value are kept in step by hand.
            item.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(ShenmaEnum.MatchType.Extensive),
                QuickSearch = new MSearch() { Type = EQuickSearch.MatchType, Value = 0 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(ShenmaEnum.MatchType.SameMeaning),
                QuickSearch = new MSearch() { Type = EQuickSearch.MatchType, Value = 9 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(ShenmaEnum.MatchType.Precise),
                QuickSearch = new MSearch() { Type = EQuickSearch.MatchType, Value = 8 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(ShenmaEnum.MatchType.Phrase),
                QuickSearch = new MSearch() { Type = EQuickSearch.MatchType, Value = 2 },
                ItemType = TreeItemType.SearchBaseValue
            });
            return item;
        }

        /// <summary>
        /// 任务 -> 未出价
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx NotBid()
        {
            // A leaf hung directly under the root in LoadingSetting, with no children. It is typed
            // SearchBaseValue, so selecting it applies its NotBid filter on its own.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "未出价";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.NotBid};
            item.ItemType = TreeItemType.SearchBaseValue;
            // Set explicitly to false and never read from expandedItemList, because a childless
            // leaf has nothing to expand.
            item.IsExpanded = false;
            return item;
        }

        /// <summary>
        /// 任务 -> 去重
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx RemoveDuplication()
        {
            // Another childless leaf under the root. Its RemoveDuplication filter has no Value, so
            // the type alone carries the whole condition.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "去重";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.RemoveDuplication };
            item.ItemType = TreeItemType.SearchBaseValue;
            item.IsExpanded = false;
            return item;
        }

        /// <summary>
        /// 出价设备
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx BiddingDevice_()
        {
            // Builds a single device leaf with BiddingDevice value 0. It matches the first leaf of
            // SortDevice in type and value but has a different header.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "百度PC";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.BiddingDevice, Value = 0 };
            item.ItemType = TreeItemType.SearchBaseValue;
            item.IsExpanded = false;
            return item;
        }

        /// <summary>
        /// 出价设备
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx BiddingDevice()
        {
            // Builds a single device leaf with BiddingDevice value 1. It matches the second leaf
            // of SortDevice in type and value but has a different header.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "百度移动";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.BiddingDevice, Value = 1 };
            item.ItemType = TreeItemType.SearchBaseValue;
            item.IsExpanded = false;
            return item;
        }

        /// <summary>
        /// 任务 -> 已出价
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx HaveBid()
        {
            // The deepest branch: root, then this group, then four sub-groups, then their leaves.
            // The group and each sub-group read their own expansion state from expandedItemList,
            // so expanding this group does not expand its sub-groups.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "已出价";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.HaveBid};
            item.ItemType = TreeItemType.SearchBaseItem;
            item.IsExpanded = expandedItemList.Contains(item.Header);
            #region 出价暂停
            // Every sub-group built here carries a HaveBid filter, so selecting a sub-group header
            // searches by bid state rather than by the sub-group's own leaves.
            TreeViewItemEx item_1 = new TreeViewItemEx();
            item_1.Header = "出价暂停";
            item_1.QuickSearch = new MSearch() { Type = EQuickSearch.HaveBid };
            item_1.ItemType = TreeItemType.SearchBaseItem;
            item_1.IsExpanded = expandedItemList.Contains(item_1.Header);
            // The pause leaves use scalar values 0 and 1, with headers taken from the pause enum.
            item_1.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.EBiddingPause.Running),
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingPause, Value = 0 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item_1.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.EBiddingPause.Paused),
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingPause, Value = 1 },
                ItemType = TreeItemType.SearchBaseValue
            });
            #endregion
            item.Items.Add(item_1);

            #region 限制状态
            // Sub-group whose leaves, unlike the pause leaves, carry Value as an object array, so
            // a single leaf can stand for several status codes.
            TreeViewItemEx item_2 = new TreeViewItemEx();
            item_2.Header = "限制状态";
            item_2.QuickSearch = new MSearch() { Type = EQuickSearch.HaveBid };
            item_2.ItemType = TreeItemType.SearchBaseItem;
            item_2.IsExpanded = expandedItemList.Contains(item_2.Header);
            item_2.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.EBiddingStatus.Available),
                QuickSearch = new MSearch() {Type = EQuickSearch.BiddingStatus, Value = new object[]{0} },
                ItemType = TreeItemType.SearchBaseValue
            });
            item_2.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.EBiddingStatus.EffData),
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingStatus, Value = new object[] { 1 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            // This leaf lists two codes, {2, 3}, so whatever reads BiddingStatus must accept an
            // array of any length and not assume a single element.
            item_2.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.EBiddingStatus.LimitedFlow),
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingStatus, Value = new object[] { 2,3 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item_2.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.EBiddingStatus.AuditPending),
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingStatus, Value = new object[] { 4} },
                ItemType = TreeItemType.SearchBaseValue
            });
            #endregion
            item.Items.Add(item_2);

            // Reuses the monitoring-period group built for the analysis tree. A new instance is
            // created here, and its expansion is keyed by the same header text, so one
            // expandedItemList entry controls both places.
            item.Items.Add(RankSortTime());

            #region 百度推广
            // The bidding-way sub-group uses headers written as literals and scalar values that
            // step by 10.
            TreeViewItemEx item_4 = new TreeViewItemEx();
            item_4.Header = "百度推广";
            item_4.QuickSearch = new MSearch() { Type = EQuickSearch.HaveBid };
            item_4.ItemType = TreeItemType.SearchBaseItem;
            item_4.IsExpanded = expandedItemList.Contains(item_4.Header);
            // The header text is the only label shown for value 0. Nothing here ties it to an
            // enum, so the text and the value are maintained together by hand.
            item_4.Items.Add(new TreeViewItemEx()
            {
                Header = "手机关键词自动出价",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingWay, Value = 0 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item_4.Items.Add(new TreeViewItemEx()
            {
                Header = "全部关键词自动出价",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingWay, Value = 10 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item_4.Items.Add(new TreeViewItemEx()
            {
                Header = "原生搜索关键词自动出价",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingWay, Value = 20 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item_4.Items.Add(new TreeViewItemEx()
            {
                Header = "原生搜索和手机关键词自动出价",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingWay, Value = 30 },
                ItemType = TreeItemType.SearchBaseValue
            });
            #endregion
            item.Items.Add(item_4);

            return item;
        }

        /// <summary>
        /// 分析排名
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx RankSort()
        {
            // Group of three rank-order leaves with scalar values 1, 0 and -1. The group's own
            // filter is None, so selecting it applies no filter.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "前后排名";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.None };
            item.ItemType = TreeItemType.SearchBaseItem;
            item.IsExpanded = expandedItemList.Contains(item.Header);
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "前排",
                QuickSearch = new MSearch() { Type = EQuickSearch.RankOrder, Value = 1 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "后排",
                QuickSearch = new MSearch() { Type = EQuickSearch.RankOrder, Value = 0 },
                ItemType = TreeItemType.SearchBaseValue
            });
            // The negative value is a third state besides the 1 and 0 above it. The consumer of
            // RankOrder has to treat it as its own case and not as false.
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "完全无排名",
                QuickSearch = new MSearch() { Type = EQuickSearch.RankOrder, Value = -1 },
                ItemType = TreeItemType.SearchBaseValue
            });
            return item;
        }
        /// <summary>
        /// 分析价格
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx PriceSort()
        {
            // Built the same way as RankSort: three PriceOrder leaves using the same values 1, 0
            // and -1, under a group whose filter is None.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "前后价格";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.None };
            item.ItemType = TreeItemType.SearchBaseItem;
            item.IsExpanded = expandedItemList.Contains(item.Header);
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "高价排名",
                QuickSearch = new MSearch() { Type = EQuickSearch.PriceOrder, Value = 1 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "低价排名",
                QuickSearch = new MSearch() { Type = EQuickSearch.PriceOrder, Value = 0 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "无价格排名",
                QuickSearch = new MSearch() { Type = EQuickSearch.PriceOrder, Value = -1 },
                ItemType = TreeItemType.SearchBaseValue
            });
            return item;
        }

        #region 分析
        /// <summary>
        /// 分析 -> 排名监控设备
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx SortDevice()
        {
            // Device group that appears only in the analysis tree. Its two leaves use the same
            // BiddingDevice type and values 0 and 1 as BiddingDevice_ and BiddingDevice, but with
            // different headers.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "排名监控设备";
            item.QuickSearch = new MSearch() { Type = EQuickSearch.None };
            item.ItemType = TreeItemType.SearchBaseItem;
            item.IsExpanded = expandedItemList.Contains(item.Header);
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "电脑",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingDevice, Value = 0 },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "手机",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingDevice, Value = 1 },
                ItemType = TreeItemType.SearchBaseValue
            });
            return item;
        }

        /// <summary>
        /// 按照排名监控时间段
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx RankSortTime()
        {
            // Largest group: its leaves filter by sets of BiddingCompleteStatus codes. It is built
            // both for the analysis tree and inside HaveBid.
            TreeViewItemEx item = new TreeViewItemEx();
            item.Header = "按照监控时间段";
            // As with the HaveBid sub-groups, the group node carries a HaveBid filter rather than
            // None, so selecting the header itself still filters.
            item.QuickSearch = new MSearch() { Type = EQuickSearch.HaveBid };
            item.ItemType = TreeItemType.SearchBaseItem;
            item.IsExpanded = expandedItemList.Contains(item.Header);
            // Each leaf's Value is an object array of codes, so one leaf covers several statuses,
            // here four codes for a single header.
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "昨天",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 2, 22, 20, 21 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "前天",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 4 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "本周",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 225, 402, 304 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            // Some headers in this group come from the complete-status enum while others are
            // literals. Renaming an enum's display text changes only those leaves.
            item.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.ECompleteStatus.ThisWeek),
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 11 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.ECompleteStatus.LastWeek),
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 8 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = EnumExtensions.GetAttachBinderData(BidEnum.ECompleteStatus.Completed),
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 10 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "本月",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 222, 302, 403 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "上月",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 224, 202, 201 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "最近30天",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 220, 203, 300, 400 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "按周分监控时段",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 404, 406, 405, 408, 407 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "按周分监控结果",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] {409 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "按日分监控时段",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 411 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "按日分监控结果",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 412 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "部分完成",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 9 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "失败",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 406 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            // The code sets are not disjoint: 16 appears here and again in the last leaf, so a
            // record with that status matches both leaves.
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "等待执行",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 16 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "正在执行",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 202 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "执行出错需要重试",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 205 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            // The only leaf in this group that uses a different search type, PauseTask. Its array
            // value has to be read by the PauseTask handling, not by the BiddingCompleteStatus
            // handling.
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "停止任务",
                QuickSearch = new MSearch() { Type = EQuickSearch.PauseTask, Value = new object[] { 25 } },
                ItemType = TreeItemType.SearchBaseValue
            });
            // Largest code set in the group, eight codes. Array order is kept as written, so a
            // consumer that depends on order sees it exactly as listed here.
            item.Items.Add(new TreeViewItemEx()
            {
                Header = "未监控和进行中的",
                QuickSearch = new MSearch() { Type = EQuickSearch.BiddingCompleteStatus, Value = new object[] { 13, 15, 16, 19, 12, 17, 27, 3} },
                ItemType = TreeItemType.SearchBaseValue
            });
            return item;
        }
        #endregion
    }
}
