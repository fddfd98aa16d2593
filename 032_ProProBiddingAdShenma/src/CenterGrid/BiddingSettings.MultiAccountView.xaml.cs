/*
 * Tracks which plans and groups are checked in the left tree of the Shenma bidding grid and
 * reloads the grid for that selection. Each check or uncheck updates TreeItemList and the
 * plan-to-groups map _dicPlanGroups, then queues _loadMultiDataView with a copy of that state. On
 * a pool thread, under _loadDataView_lock, _loadMultiDataView chooses one of three query kinds,
 * builds SqlWhere and SqlSort lists from the quick search, the checked plans and groups, the
 * search lines and the grid's sort key, and starts _loadIdList on a new thread. _loadDataToken is
 * renewed on every change, and each stage returns once its request's token is no longer current.
 * The file also looks up bid-rule display text by keyword id and opens a saved search-result
 * snapshot in a modal window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Pro.Analytics;
using Pro.API;
using Pro.Bll.Bidding;
using Pro.Common;
using MelriRio;
using Pro.Exceptions;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.ProjectInterfaces;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using MelriRio.Controls;
using System.IO;
using System.Threading;
using System.Diagnostics;
using Pro.Model.TreeModels;
using System.Windows.Markup;
using Pro.API.Shenma;
using Pro.Model.Shenma;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings : UserControlTemplate
    {
        #region 变量

        #region 表示层

        #region 计划组单元格点击被选行 关闭数据提示框
        /// <summary>
        /// 转换Display格式
        /// </summary>
        /// <returns></returns>
        private string DisplayToInt(string itemid)
        {
            // tempviews holds the cached keyword views; until it is set, every id gives an empty
            // string.
            if (tempviews == null)
            {
                return string.Empty;
            }
            // itemid must equal KeyWordID's ToString form exactly, and Find returns the first
            // matching view in list order.
            MBidKeywordView view = tempviews.Find(p => p.KeyWordID.ToString() == itemid);

            if (view == null)
            {
                return string.Empty;
            }
            // Gives the matching view's DisplayBidRuleDetail; an id with no view gives an empty
            // string, the same as a missing list.
            return view.DisplayBidRuleDetail;
        }
        #endregion
        #endregion

        #region 方法

        #region 左侧tree选中
        /// <summary>
        /// 左侧tree选改变时
        /// </summary>
        private void _tree_CheckedChanged(object sender, RoutedEventArgs e)
        {
            MyTreeViewItem item = sender as MyTreeViewItem;
            // Checking and unchecking share this handler: the first branch adds the node to the
            // selection and the map, the second removes it, and both then queue a reload unless
            // nothing stays checked.
            if (item.IsChecked)//选中
            {
                // The selection is held to one account, with TreeItemList[0] standing for the
                // whole list. Checking a node whose DBKey differs from it unchecks every earlier
                // node and empties the list and the map before the new node is added.
                if (TreeItemList != null && TreeItemList.Count > 0 && item.DBKey != TreeItemList[0].DBKey)
                {
                    //不同账户下的数据 清空
                    foreach (MyTreeViewItem o in TreeItemList)
                    {
                        // The handler is detached while each old node is unchecked, so setting
                        // IsChecked does not re-enter this method and run the remove branch and a
                        // reload once for every node.
                        o.CheckedChanged -= _tree_CheckedChanged;
                        o.IsChecked = false;
                        o.CheckedChanged += _tree_CheckedChanged;
                    }
                    TreeItemList.Clear();
                    _dicPlanGroups.Clear();
                }

                TreeItemList.Add(item);
                // aDBKey follows the account of the node just checked. _loadMultiDataView reads it
                // for the NotBid lookup and the Shenma account filter.
                if (aDBKey != item.DBKey)
                {
                    aDBKey = item.DBKey;
                }

                // The map's key is a plan id and its value lists the checked group ids under that
                // plan. An empty list stands for the whole plan.
                if (item.IItemType == TreeItemType.Plan)
                {
                    // A plan that is already present keeps its group list, for example when one of
                    // its groups was checked first. Its filter then stays narrowed to those
                    // groups.
                    if (!_dicPlanGroups.ContainsKey(item.ItemId))
                    {
                        _dicPlanGroups.Add(item.ItemId, new List<string>());
                    }
                }
                else if (item.IItemType == TreeItemType.Group)
                {
                    // A group is filed under its parent plan node's ItemId. Checking group G5
                    // under plan P2 gives P2 -> [G5] even while P2 itself is unchecked.
                    var parent = item.Parent as MyTreeViewItem;
                    if (!_dicPlanGroups.ContainsKey(parent.ItemId))
                    {
                        _dicPlanGroups.Add(parent.ItemId, new List<string>() { item.ItemId });
                    }
                    else if (!_dicPlanGroups[parent.ItemId].Contains(item.ItemId))
                    {
                        _dicPlanGroups[parent.ItemId].Add(item.ItemId);
                    }
                }
            }
            else //取消-
            {
                TreeItemList.Remove(item);
                // An unchecked plan leaves the map only when its list is null or empty. If it
                // still has checked groups, the entry stays so those groups keep filtering the
                // load.
                if (item.IItemType == TreeItemType.Plan)
                {
                    if (_dicPlanGroups.ContainsKey(item.ItemId) && (_dicPlanGroups[item.ItemId] == null || _dicPlanGroups[item.ItemId].Count < 1))
                    {
                        _dicPlanGroups.Remove(item.ItemId);
                    }
                }
                else if (item.IItemType == TreeItemType.Group)
                {
                    // Unchecking a group takes it out of its plan's list but keeps the plan key
                    // even when the list empties. GetCheckedWheres ignores such a key unless the
                    // plan node itself is still checked.
                    var parent = item.Parent as MyTreeViewItem;
                    if (_dicPlanGroups.ContainsKey(parent.ItemId) && _dicPlanGroups[parent.ItemId].Contains(item.ItemId))
                    {
                        _dicPlanGroups[parent.ItemId].Remove(item.ItemId);
                    }
                }



                // With nothing checked, the account falls back to the node selected in
                // LeftRecordView, and loadDataView(true) loads its full data instead of a filtered
                // multi-select query.
                if (TreeItemList == null || TreeItemList.Count < 1)
                {
                    var selectedItem = (MyTreeViewItem)LeftRecordView.SelectedItem;
                    aDBKey = selectedItem.DBKey;
                    loadDataView(true);//没有节点选中开新线程加载全部数据
                    return;
                }
            }

            // A fresh token marks this request as the latest. Any queued or running load holding
            // an older token stops at its next token check.
            _loadDataToken = MyTools.NewGuid();
            // The UI state (exact-match flag, quick-search node, search lines, checked plans and
            // groups) is copied into MDataView here. The worker must never touch controls or the
            // checked lists off the UI thread, as later clicks change them.
            ThreadPool.QueueUserWorkItem(_loadMultiDataView, new MDataView()
            {
                LoadDataToken = _loadDataToken,
                IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
                Tree = item,
                Search = LeftSearchView.SelectedItem as MyTreeViewItem,
                SearchValue = TextBox_SearchValue.GetLines(),
                PlanGroups = _dicPlanGroups.ToDictionary(p => p.Key, p => new List<string>(p.Value)),
                TreeItems = new List<MyTreeViewItem>(TreeItemList)
            });
        }
        #endregion

        #region 与loadDataView一样 为多账户设置

        /// <summary>
        /// 新线程load数据
        /// </summary>
        private void _loadMultiDataView(object state)
        {
            // Loads are serialised by the lock, so only one builds queries at a time. The entry
            // check drops a request that a later click replaced while it waited for the lock.
            var data = state as MDataView;
            lock (_loadDataView_lock)
            {
                if (data.LoadDataToken != _loadDataToken)
                {
                    return;
                }
                // Without a quick-search node, the type stays None, which matches no case in any
                // branch and adds no quick-search condition.
                var value = new MSearch { Type = EQuickSearch.None };
                var tree = data.Tree;
                if (tree == null)
                {
                    return;
                }
                var type = tree.IItemType;
                if (data.Search != null)
                {
                    value = data.Search.QuickSearch;
                }

                // queryType 1 queries the keyword table with EKeyWord columns, 2 queries bidding
                // data with EBidding columns, and 3 is used for Keyword and Mobile_Keyword nodes.
                // A Plan node with quick search BiddingStatus gives 2, the same node with Quality
                // gives 1, and a Keyword node gives 3 whatever the quick search.
                int queryType = 1;
                switch (type)
                {
                    case TreeItemType.Keyword:
                    case TreeItemType.Mobile_Keyword:
                        queryType = 3;
                        break;
                }
                // Only the five bidding quick searches move a plan or group query from 1 to 2. A
                // Keyword-node query stays at 3 even for those searches.
                if (queryType == 1)
                {
                    switch (value.Type)
                    {
                        case EQuickSearch.HaveBid:
                        case EQuickSearch.BiddingPause:
                        case EQuickSearch.BiddingStatus:
                        case EQuickSearch.BiddingWay:
                        case EQuickSearch.BiddingCompleteStatus:
                            queryType = 2;
                            break;
                    }
                }

                var sqlsorts = new List<SqlSort>();
                var singleWheres = new List<SqlWhere>();

                switch (queryType)
                {
                    #region 设置参数
                    case 1:
                        switch (value.Type)
                        {
                            case EQuickSearch.Quality:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EKeyWord.Quality.ToString(),
                                    Search = SearchSign.Equal,
                                    Value = value.Value
                                });
                                break;

                            case EQuickSearch.MatchType:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EKeyWord.MatchType.ToString(),
                                    Search = SearchSign.Equal,
                                    Value = value.Value
                                });
                                break;
                            #region 关键词没有竞价
                            // NotBid lists the account's keywords that have no bidding record. If
                            // aDBKey is not a Bidding key, the method returns and no load starts.
                            // Otherwise the keyword ids already in bidding for this account are
                            // fetched and excluded with NotContain.
                            case EQuickSearch.NotBid:
                                if (aDBKey.Type != DBType.Bidding)
                                {
                                    return;
                                }
                                var bidpara = new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EBidding.AccountId.ToString(),
                                    Search = SearchSign.Equal,
                                    Value = aDBKey.Key.ToString()
                                };
                                // The id lookup runs on a DBKey with only Type set to Bidding,
                                // filtered by AccountId equal to aDBKey.Key.
                                DBKey dbkey = new DBKey() { Type = DBType.Bidding };
                                List<string> bidkeywordids = BBidding.GetKeywordIds(dbkey, new List<SqlWhere>() { bidpara });
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EKeyWord.KeyWordId.ToString(),
                                    Search = SearchSign.NotContain,
                                    Value = bidkeywordids.ToArray()
                                });
                                break;
                                #endregion
                        }

                        // Checked plans and groups are added after any quick-search condition, as
                        // one nested condition joined with And.
                        GetCheckedWheres(data, singleWheres);
                        //文本搜索
                        if (data.SearchValue != null && data.SearchValue.Count > 0)
                        {
                            // The typed search lines are matched against the keyword text column;
                            // with no lines, no text condition is added.
                            GetSearchValueWheres(data, singleWheres, EKeyWord.KeyWord.ToString());
                        }

                        #region 排序
                        // The grid's sort key is mapped to a keyword-table column. A key with no
                        // case leaves sortColumnName empty, so no SqlSort is added. sortColumnName
                        // is declared here, but the switch block forms one scope, so cases 2 and 3
                        // reuse it and reset it first.
                        string sortColumnName = string.Empty;
                        if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                        {
                            switch (aSqlSort.ColumnName)
                            {
                                case "keyword":
                                    sortColumnName = EKeyWord.KeyWord.ToString();
                                    break;
                                case "price":
                                    sortColumnName = EKeyWord.Price.ToString();
                                    break;
                                case "initprice":
                                    sortColumnName = EKeyWord.InitPrice.ToString();
                                    break;
                                case "onlinestatus":
                                    sortColumnName = EKeyWord.OnlineStatus.ToString();
                                    break;
                                case "quality":
                                    sortColumnName = EKeyWord.Quality.ToString();
                                    break;
                                // In this table the mobile keys mobilessquality and mobileprice
                                // map to the same Quality and Price columns as the desktop keys.
                                case "mobilessquality":
                                    sortColumnName = EKeyWord.Quality.ToString();
                                    break;
                                case "matchtype":
                                    sortColumnName = EKeyWord.MatchType.ToString();
                                    break;
                                case "groupname":
                                    sortColumnName = EKeyWord.GroupId.ToString();
                                    break;
                                case "planname":
                                    sortColumnName = EKeyWord.PlanId.ToString();
                                    break;
                                case "exception":
                                    sortColumnName = EKeyWord.Exception.ToString();
                                    break;
                                case "mobileprice":
                                    sortColumnName = EKeyWord.Price.ToString();
                                    break;
                                case "mobileratio":
                                    // mobileratio and initmobileprice map to literal column names
                                    // rather than EKeyWord members.
                                    sortColumnName = "kratio";
                                    break;
                                case "initmobileprice":
                                    sortColumnName = "inimobileprice";
                                    break;
                            }
                            if (!string.IsNullOrEmpty(sortColumnName))
                            {
                                sqlsorts.Add(new SqlSort { ColumnName = sortColumnName, Order = aSqlSort.Order });
                            }
                        }
                        #endregion
                        break;
                    #endregion

                    #region 设置出价参数

                    case 2: //出价
                        {
                            //首先得条件

                            // 选中账户
                            if (aDBKey.Type == DBType.Shenma)
                            {
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EBidding.BidAccountID.ToString(),
                                    Search = SearchSign.Equal,
                                    Value = aDBKey.Key
                                });
                            }
                            switch (value.Type)
                            {
                                case EQuickSearch.Quality:
                                    singleWheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.And,
                                        ColumnName = EBidding.Quality.ToString(),
                                        Search = SearchSign.Equal,
                                        Value = value.Value
                                    });
                                    break;

                                case EQuickSearch.MatchType:
                                    singleWheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.And,
                                        ColumnName = EBidding.MatchType.ToString(),
                                        Search = SearchSign.Equal,
                                        Value = value.Value
                                    });
                                    break;

                                case EQuickSearch.BiddingPause:
                                    singleWheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.And,
                                        ColumnName = EBidding.BiddingPause.ToString(),
                                        Search = SearchSign.Equal,
                                        Value = value.Value
                                    });
                                    break;

                                case EQuickSearch.BiddingStatus:
                                    // BiddingStatus and BiddingCompleteStatus use
                                    // SearchSign.Contain, while the other quick searches use
                                    // Equal.
                                    singleWheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.And,
                                        ColumnName = EBidding.BiddingStatus.ToString(),
                                        Search = SearchSign.Contain,
                                        Value = value.Value
                                    });
                                    break;

                                case EQuickSearch.BiddingWay:
                                    singleWheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.And,
                                        ColumnName = EBidding.BiddingWay.ToString(),
                                        Search = SearchSign.Equal,
                                        Value = value.Value
                                    });
                                    break;

                                case EQuickSearch.BiddingCompleteStatus:
                                    singleWheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.And,
                                        ColumnName = EBidding.BiddingCompleteStatus.ToString(),
                                        Search = SearchSign.Contain,
                                        Value = value.Value
                                    });
                                    break;
                            }

                            // Applies the same plan and group rule as query 1, but on
                            // bidding-table columns.
                            GetBiddingCheckedWheres(data, singleWheres);
                            if (data.SearchValue != null && data.SearchValue.Count > 0)
                            {
                                GetSearchValueWheres(data, singleWheres, EBidding.KeyWord.ToString());
                            }

                            #region 排序
                            // The bidding sort map also covers the URL, device and price-change
                            // keys. In this map "exception" sorts by BiddingCompleteStatus and
                            // "mobileprice" by MobilePrice.
                            sortColumnName = string.Empty;
                            if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                            {
                                switch (aSqlSort.ColumnName)
                                {
                                    case "keyword":
                                        sortColumnName = EBidding.KeyWord.ToString();
                                        break;
                                    case "price":
                                        sortColumnName = EBidding.CurrentBidingPrice.ToString();
                                        break;
                                    case "initprice":
                                        sortColumnName = EBidding.InitPrice.ToString();
                                        break;
                                    case "onlinestatus":
                                        sortColumnName = EBidding.OnlineStatus.ToString();
                                        break;
                                    case "quality":
                                        sortColumnName = EBidding.Quality.ToString();
                                        break;
                                    case "mobilessquality":
                                        sortColumnName = EBidding.Quality.ToString();
                                        break;
                                    case "matchtype":
                                        sortColumnName = EBidding.MatchType.ToString();
                                        break;
                                    case "groupname":
                                        sortColumnName = EBidding.GroupId.ToString();
                                        break;
                                    case "planname":
                                        sortColumnName = EBidding.PlanId.ToString();
                                        break;
                                    case "exception":
                                        sortColumnName = EBidding.BiddingCompleteStatus.ToString();
                                        break;
                                    case "mobileprice":
                                        sortColumnName = EBidding.MobilePrice.ToString();
                                        break;
                                    case "mobileratio":
                                        sortColumnName = EBidding.MobileRatio.ToString();
                                        break;
                                    case "initmobileprice":
                                        sortColumnName = EBidding.InitMobilePrice.ToString();
                                        break;
                                    case "preadurl":
                                        sortColumnName = EBidding.PreAdUrl.ToString();
                                        break;
                                    case "bidurl":
                                        sortColumnName = EBidding.BidAdUrl.ToString();
                                        break;
                                    case "lastAdurl":
                                        sortColumnName = EBidding.LastAdUrl.ToString();
                                        break;
                                    case "biddingdevice":
                                        sortColumnName = EBidding.BiddingWay.ToString();
                                        break;
                                    case "mobilepricechangeValue":
                                        sortColumnName = "mobilepricechangevalue";
                                        break;
                                    case "pricechangevalue":
                                        sortColumnName = "pricechangevalue";
                                        break;
                                }
                                if (!string.IsNullOrEmpty(sortColumnName))
                                {
                                    sqlsorts.Add(new SqlSort { ColumnName = sortColumnName, Order = aSqlSort.Order });
                                }
                            }
                            #endregion

                            // The token is checked again before the bidding branch ends. The check
                            // after the switch covers all three branches.
                            if (data.LoadDataToken != _loadDataToken)
                            {
                                return;
                            }
                        }
                        break;

                    #endregion

                    #region 设置关键词参数

                    case 3: //关键词

                        // For a Mobile_Keyword node with an id, rows are limited to that node's
                        // children through the folder relation's Parent column. This condition
                        // sets no Connection.
                        if (type == TreeItemType.Mobile_Keyword && !string.IsNullOrEmpty(tree.ItemId))
                        {
                            //获取计划下的子关键词
                            singleWheres.Add(new SqlWhere()
                            {
                                ColumnName = EFolderRelation.Parent.ToString(),
                                Search = SearchSign.Equal,
                                Value = tree.ItemId
                            });
                        }

                        // Keyword-node queries apply the quick search on bidding columns but add
                        // no checked plan or group condition.
                        switch (value.Type)
                        {
                            case EQuickSearch.Quality:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EBidding.Quality.ToString(),
                                    Search = SearchSign.Equal,
                                    Value = value.Value
                                });
                                break;

                            case EQuickSearch.MatchType:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EBidding.MatchType.ToString(),
                                    Search = SearchSign.Equal,
                                    Value = value.Value
                                });
                                break;

                            case EQuickSearch.BiddingPause:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EBidding.BiddingPause.ToString(),
                                    Search = SearchSign.Equal,
                                    Value = value.Value
                                });
                                break;

                            case EQuickSearch.BiddingStatus:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EBidding.BiddingStatus.ToString(),
                                    Search = SearchSign.Contain,
                                    Value = value.Value
                                });
                                break;

                            case EQuickSearch.BiddingWay:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EBidding.BiddingWay.ToString(),
                                    Search = SearchSign.Equal,
                                    Value = value.Value
                                });
                                break;

                            case EQuickSearch.BiddingCompleteStatus:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    ColumnName = EBidding.BiddingCompleteStatus.ToString(),
                                    Search = SearchSign.Contain,
                                    Value = value.Value
                                });
                                break;
                            // NotBid here adds the extended expression 1<>1, which is always
                            // false, so this query returns no rows.
                            case EQuickSearch.NotBid:
                                singleWheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.And,
                                    Search = SearchSign.Extend,
                                    Tag = "1<>1"
                                });
                                break;
                        }

                        //文本搜索
                        if (data.SearchValue != null && data.SearchValue.Count > 0)
                        {
                            GetSearchValueWheres(data, singleWheres, EBidding.KeyWord.ToString());
                        }

                        #region 排序
                        // This map has no "initprice" case, so that key adds no sort here; the
                        // other keys map as in the bidding branch.
                        if (!string.IsNullOrEmpty(this.aSqlSort.ColumnName))
                        {
                            sortColumnName = string.Empty;
                            switch (this.aSqlSort.ColumnName)
                            {
                                case "keyword":
                                    sortColumnName = EBidding.KeyWord.ToString();
                                    break;
                                case "price":
                                    sortColumnName = EBidding.CurrentBidingPrice.ToString();
                                    break;
                                case "onlinestatus":
                                    sortColumnName = EBidding.OnlineStatus.ToString();
                                    break;
                                case "quality":
                                    sortColumnName = EBidding.Quality.ToString();
                                    break;
                                case "mobilessquality":
                                    sortColumnName = EBidding.Quality.ToString();
                                    break;
                                case "matchtype":
                                    sortColumnName = EBidding.MatchType.ToString();
                                    break;
                                case "groupname":
                                    sortColumnName = EBidding.GroupId.ToString();
                                    break;
                                case "planname":
                                    sortColumnName = EBidding.PlanId.ToString();
                                    break;
                                case "exception":
                                    sortColumnName = EBidding.BiddingCompleteStatus.ToString();
                                    break;
                                case "mobileprice":
                                    sortColumnName = EBidding.MobilePrice.ToString();
                                    break;
                                case "mobileratio":
                                    sortColumnName = EBidding.MobileRatio.ToString();
                                    break;
                                case "initmobileprice":
                                    sortColumnName = EBidding.InitMobilePrice.ToString();
                                    break;
                                case "preadurl":
                                    sortColumnName = EBidding.PreAdUrl.ToString();
                                    break;
                                case "bidurl":
                                    sortColumnName = EBidding.BidAdUrl.ToString();
                                    break;
                                case "lastAdurl":
                                    sortColumnName = EBidding.LastAdUrl.ToString();
                                    break;
                                case "biddingdevice":
                                    sortColumnName = EBidding.BiddingWay.ToString();
                                    break;
                                case "mobilepricechangeValue":
                                    sortColumnName = "mobilepricechangevalue";
                                    break;
                                case "pricechangevalue":
                                    sortColumnName = "pricechangevalue";
                                    break;
                            }
                            if (!string.IsNullOrEmpty(sortColumnName))
                            {
                                sqlsorts.Add(new SqlSort { ColumnName = sortColumnName, Order = this.aSqlSort.Order });
                            }
                        }
                        #endregion
                        break;

                    #endregion
                }


                // Last token check before a thread starts. A request replaced while its conditions
                // were being built ends here.
                if (data.LoadDataToken != _loadDataToken)
                {
                    return;
                }
                var querypara = new Querypara();

                #region 关键词详细

                // Keyword-table queries use the checked node's own DBKey. Bidding and keyword-node
                // queries use aDBKeyBid.
                if (queryType == 1)
                {
                    querypara.DBKey = tree.DBKey;
                }
                else
                {
                    querypara.DBKey = aDBKeyBid;
                }
                querypara.SqlWheres = singleWheres;
                querypara.SqlSorts = sqlsorts;
                // SortColumnName carries the grid's raw key, such as "mobileprice", alongside the
                // mapped SqlSorts.
                querypara.SortColumnName = aSqlSort.ColumnName;
                querypara.QueryType = queryType;
                // The previous _loadIdList thread is left to end: it hands on results only while
                // its request's token is the page's, so two result sets cannot race into the grid.
                _loadDataThread = new Thread(q => _loadIdList(q, data.LoadDataToken));
                // As a background thread, the loader does not keep the process alive when the
                // application exits.
                _loadDataThread.IsBackground = true;
                _loadDataThread.Start(querypara);
                #endregion
            }
        }

        #endregion

        #region 设置账户选择组和计划

        /// <summary>
        /// Turns the copied plan-to-groups map into one nested condition on keyword-table columns
        /// and adds it with And. A null or empty map adds nothing.
        /// </summary>
        private void GetCheckedWheres(MDataView data, List<SqlWhere> wheres)
        {
            if (data.PlanGroups == null || data.PlanGroups.Count < 1)
            {
                return;
            }

            List<string> groupids = new List<string>();
            List<string> planids = new List<string>();

            foreach (string key in data.PlanGroups.Keys)
            {
                if (data.PlanGroups[key] != null && data.PlanGroups[key].Count > 0)
                {
                    // A plan with checked groups adds only those group ids, even when the plan
                    // node is also checked. A whole plan counts only when its list is null or
                    // empty.
                    groupids.AddRange(data.PlanGroups[key]);
                }
                else if (data.TreeItems.Exists(t => t.ItemId == key))
                {
                    planids.Add(key);
                }
            }

            SqlWhere subWheres = new SqlWhere()
            {
                Connection = ConnectionSign.And,
                Wheres = new List<SqlWhere>()
            };

            // For PlanGroups {P1: [], P2: [G5, G6]} with P1 checked, the result is (PlanId Contain
            // [P1] Or GroupId Contain [G5, G6]).
            if (planids.Count > 0)
            {
                subWheres.Wheres.Add(new SqlWhere()
                {
                    Connection = ConnectionSign.And,
                    ColumnName = EKeyWord.PlanId.ToString(),
                    Search = SearchSign.Contain,
                    Value = planids.ToArray()
                });
            }
            // The group condition joins with Or only when plan ids came first. With groups alone,
            // it becomes the first inner condition and joins with And.
            if (groupids.Count > 0)
            {
                subWheres.Wheres.Add(new SqlWhere()
                {
                    Connection = planids.Count > 0 ? ConnectionSign.Or : ConnectionSign.And,
                    ColumnName = EKeyWord.GroupId.ToString(),
                    Search = SearchSign.Contain,
                    Value = groupids.ToArray()
                });
            }
            // With no plan ids and no group ids, nothing is added, and the tree selection does not
            // narrow the query.
            if (subWheres.Wheres.Count > 0)
            {
                wheres.Add(subWheres);
            }
        }


        /// <summary>
        /// Same rule as GetCheckedWheres, but with bidding-table column names and an extra null
        /// guard on data.TreeItems.
        /// </summary>
        private void GetBiddingCheckedWheres(MDataView data, List<SqlWhere> wheres)
        {
            if (data.PlanGroups == null || data.PlanGroups.Count < 1)
            {
                return;
            }

            List<string> groupids = new List<string>();
            List<string> planids = new List<string>();

            foreach (string key in data.PlanGroups.Keys)
            {
                if (data.PlanGroups[key] != null && data.PlanGroups[key].Count > 0)
                {
                    groupids.AddRange(data.PlanGroups[key]);
                }
                else if (data.TreeItems != null && data.TreeItems.Count > 0 && data.TreeItems.Exists(t => t.ItemId == key))
                {
                    planids.Add(key);
                }
            }

            SqlWhere subWheres = new SqlWhere()
            {
                Connection = ConnectionSign.And,
                Wheres = new List<SqlWhere>()
            };

            if (planids.Count > 0)
            {
                subWheres.Wheres.Add(new SqlWhere()
                {
                    Connection = ConnectionSign.And,
                    ColumnName = EBidding.PlanId.ToString(),
                    Search = SearchSign.Contain,
                    Value = planids.ToArray()
                });
            }
            if (groupids.Count > 0)
            {
                // As in the keyword version, Or is used only when plan ids precede the group ids
                // in the nested condition.
                subWheres.Wheres.Add(new SqlWhere()
                {
                    Connection = planids.Count > 0 ? ConnectionSign.Or : ConnectionSign.And,
                    ColumnName = EBidding.GroupId.ToString(),
                    Search = SearchSign.Contain,
                    Value = groupids.ToArray()
                });
            }
            if (subWheres.Wheres.Count > 0)
            {
                wheres.Add(subWheres);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// 点击查看快照按钮
        /// </summary>
        private void Button_ShowSnapShot_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag carries the row's MBidKeywordView. A click without a row, or on a
            // row with no SnapShotPath, does nothing.
            Button btn = sender as Button;
            if (btn == null)
                return;
            MBidKeywordView model = btn.Tag as MBidKeywordView;
            if (model == null || string.IsNullOrEmpty(model.SnapShotPath))
                return;
            long accountId;
            // A non-numeric AccountId leaves accountId at 0, and the region lookup runs with that
            // value.
            long.TryParse(model.AccountId, out accountId);
            string area = lastCheckRank.GetRegion(accountId, model.KeyWordID, false);
            // A region returned by lastCheckRank replaces the stored SnapShotRegion on the row. An
            // empty result keeps the stored one.
            model.SnapShotRegion = area == "" ? model.SnapShotRegion : area;
            // SnapShotPath is split on '_' into a folder and a file name, so "a_b" opens
            // PathBase\a\b.html. Any part after the second is ignored.
            string[] paths = model.SnapShotPath.Split('_');
            string filePath = Path.Combine(MyHtmlManager.PathBase, Path.Combine(paths[0], paths[1] + ".html"));
            // When the HTML file is gone, a prompt asks the user to check the rank again, and no
            // window opens.
            if (!File.Exists(filePath))
            {
                MessageDialog.Show("快照文件不存在，请重新查看排名", "提示信息", MessageBoxButton.OK);
                return;
            }
            string strRegion = string.Empty;
            if (!string.IsNullOrEmpty(model.SnapShotRegion))
            {
                // An empty SnapShotRegion leaves strRegion empty, and the title then shows no
                // region text.
                strRegion = RegionManagerV3.GetRegionText(model.SnapShotRegion);
            }
            // The file's creation time is shown in the title as the snapshot time, next to the
            // region text.
            DateTime date = File.GetCreationTime(filePath);
            var snapShot = new BiddingSnapShot();
            snapShot.Htmlpath = filePath;
            snapShot.Owner = Application.Current.MainWindow;
            snapShot.Title = "神马搜索快照\t地域：" + strRegion + "  时间：" + date.ToString();
            // ShowDialog blocks until the user closes the window, which is owned by the main
            // window so it stays in front of it.
            snapShot.ShowDialog();
            snapShot.Close();
        }

        #endregion
    }
}
