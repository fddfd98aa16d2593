using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Pro.Bll.Bidding;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.TreeModels;
using Pro.ProBiddingAd.Sogou.Control;

namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
    /// <summary>
    /// The keyword-bidding page's checked plans and groups (the account tree's check boxes): checking or unchecking a node
    /// reloads the grid with the bidding keywords of every checked node of one account.
    /// </summary>
    public partial class BiddingSettings
    {
        /// <summary>
        /// A plan or group node was checked or unchecked: TreeItemList and _dicPlanGroups (plan id to its checked group
        /// ids; an empty list is the whole plan) follow it, then the checked nodes are loaded. Checking a node of another
        /// account drops the earlier checks; unchecking the last one loads the selected node again.
        /// </summary>
        private void _tree_CheckedChanged(object sender, RoutedEventArgs e)
        {
            MyTreeViewItem item = sender as MyTreeViewItem;
            if (item == null) return;
            if (item.IsChecked)
            {
                if (TreeItemList.Count > 0 && item.DBKey != TreeItemList[0].DBKey)
                {
                    foreach (MyTreeViewItem o in TreeItemList)
                    {
                        // Detached while unchecking, so the old nodes do not re-enter here.
                        o.CheckedChanged -= _tree_CheckedChanged;
                        o.IsChecked = false;
                        o.CheckedChanged += _tree_CheckedChanged;
                    }
                    TreeItemList.Clear();
                    _dicPlanGroups.Clear();
                }
                TreeItemList.Add(item);
                aDBKey = item.DBKey;
                if (item.ItemType == TreeItemType.Plan)
                {
                    if (!_dicPlanGroups.ContainsKey(item.ItemId))
                    {
                        _dicPlanGroups.Add(item.ItemId, new List<string>());
                    }
                }
                else if (item.ItemType == TreeItemType.Group)
                {
                    var parent = item.Parent as MyTreeViewItem;
                    if (parent != null)
                    {
                        if (!_dicPlanGroups.ContainsKey(parent.ItemId))
                        {
                            _dicPlanGroups.Add(parent.ItemId, new List<string> { item.ItemId });
                        }
                        else if (!_dicPlanGroups[parent.ItemId].Contains(item.ItemId))
                        {
                            _dicPlanGroups[parent.ItemId].Add(item.ItemId);
                        }
                    }
                }
            }
            else
            {
                TreeItemList.Remove(item);
                if (item.ItemType == TreeItemType.Plan)
                {
                    // A plan keeps its entry while any of its groups is still checked.
                    if (_dicPlanGroups.ContainsKey(item.ItemId) && _dicPlanGroups[item.ItemId].Count < 1)
                    {
                        _dicPlanGroups.Remove(item.ItemId);
                    }
                }
                else if (item.ItemType == TreeItemType.Group)
                {
                    var parent = item.Parent as MyTreeViewItem;
                    if (parent != null && _dicPlanGroups.ContainsKey(parent.ItemId))
                    {
                        _dicPlanGroups[parent.ItemId].Remove(item.ItemId);
                    }
                }
                if (TreeItemList.Count < 1)
                {
                    var selectedItem = LeftRecordView.SelectedItem as MyTreeViewItem;
                    if (selectedItem != null)
                    {
                        aDBKey = selectedItem.DBKey;
                    }
                    loadDataView(true);
                    return;
                }
            }
            loadDataView(isLeftTreeView);
        }

        /// <summary>
        /// Loads the bidding keywords of the checked plans and groups (GetBiddingCheckedWheres), narrowed by the quick
        /// search and the search text, into the grid. A load whose token is no longer current stops without touching
        /// the grid. Rank sorts are done in memory as in _loadDataView; other sorts keep the store's order.
        /// </summary>
        private void _loadMultiDataView(object value)
        {
            var mv = value as MDataView;
            if (mv == null) return;
            lock (_loadDataView_lock)
            {
                if (mv.LoadDataToken != _loadDataToken) return;
                var search = new MSearch { Type = EQuickSearch.None };
                if (mv.Search != null && mv.Search.QuickSearch != null)
                {
                    search = mv.Search.QuickSearch;
                }
                var lWhere = new List<SqlWhere>();
                GetBiddingCheckedWheres(mv, lWhere);
                switch (search.Type)
                {
                    case EQuickSearch.Quality:
                        lWhere.Add(new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidding.quality.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                        break;
                    case EQuickSearch.MatchType:
                        lWhere.Add(new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidding.matchType.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                        break;
                    case EQuickSearch.BiddingPause:
                        lWhere.Add(new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidding.pause.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                        break;
                    case EQuickSearch.BiddingStatus:
                        lWhere.Add(new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidding.rankExist.ToString(), Search = SearchSign.In, Value = search.Value });
                        break;
                    case EQuickSearch.BiddingWay:
                        lWhere.Add(new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidding.biddingWay.ToString(), Search = SearchSign.In, Value = search.Value });
                        break;
                    case EQuickSearch.BiddingCompleteStatus:
                        lWhere.Add(new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidding.completeStatus.ToString(), Search = SearchSign.In, Value = search.Value });
                        break;
                    case EQuickSearch.NotBid:
                        // Only bidding keywords are loaded here, so not-bid gives an empty grid.
                        lWhere.Add(new SqlWhere { Connection = ConnectionSign.And, Search = SearchSign.Using, Tag = "1<>1" });
                        break;
                }
                if (mv.SearchValue != null && mv.SearchValue.Count > 0)
                {
                    var lw = new SqlWhere { Wheres = new List<SqlWhere>(), Connection = ConnectionSign.And };
                    foreach (var s in mv.SearchValue)
                    {
                        if (string.IsNullOrEmpty(s)) continue;
                        lw.Wheres.Add(new SqlWhere
                        {
                            Connection = ConnectionSign.Or,
                            ColumnName = EBidding.keyword.ToString(),
                            Search = mv.IsExact ? SearchSign.EqualTo : SearchSign.Like,
                            Value = mv.IsExact ? s : "%" + s + "%"
                        });
                    }
                    if (lw.Wheres.Count > 0)
                    {
                        lWhere.Add(lw);
                    }
                }
                if (mv.LoadDataToken != _loadDataToken) return;
                List<string> aLIds = BBidding.GetKeywordIds(aDBKeyBid, lWhere, null);
                if (aSqlSort.ColumnName == "rank")
                {
                    aLIds.Sort((x, y) => ExCompareRank(x, y));
                }
                if (aSqlSort.ColumnName == "mobilerank")
                {
                    aLIds.Sort((x, y) => ExCompareMobileRank(x, y));
                }
                if (mv.LoadDataToken != _loadDataToken) return;
                BiddingSettingsDataHelper.GetBindingDataIndex(aLIds);
            }
        }
    }
}
