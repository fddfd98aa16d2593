/*
 * Loads the bidding-settings grid by turning the selected tree node, the quick search, the
 * search-bar terms and the current sort into a query, fetching the matching keyword ids and
 * handing them to the grid's data helper. A node and a quick search select one of three data
 * sources: keyword detail rows, bidding rows, or folder relations. Each source has its own column
 * names for filters and sort keys. The load runs under a lock and checks the request's token
 * against _loadDataToken before each query, so an outdated request stops early. When the ids are
 * loaded, the record counters are refreshed on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using MelriRio;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using Pro.Model.TreeModels;
using Pro.ProBiddingAd.Sogou.Control;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings
    {
        #region 加载数据

        /// <summary>
        /// Takes an MDataView as a plain object and returns without doing anything if value is
        /// anything else or null. The load runs under _loadDataView_lock, and each return inside
        /// the lock still releases it.
        /// </summary>
        private void _loadDataView(object value)
        {
            var mv = value as MDataView;
            if (mv == null) return;

            // The lock lets only one load run at a time, so two requests never build queries or
            // hand ids to the data helper at the same moment.
            lock (_loadDataView_lock)
            {
                // A request whose LoadDataToken no longer equals _loadDataToken is dropped before
                // any work is done. The same check is repeated before each expensive step below.
                if (mv.LoadDataToken != _loadDataToken) return;

                var aLIds = new List<string>();

                // The quick search defaults to None, so a view without a Search part adds no
                // quick-search filter in any branch.
                var search = new MSearch { Type = EQuickSearch.None };
                var tree = mv.Tree;
                if (tree == null) return;

                // A null tree was already handled above, so the node type and ItemId read from
                // here on are always available.
                var type = tree.IItemType;
                var view = mv.Search;
                if (view != null)
                    search = view.QuickSearch;

                // Picks the data source. 1 means keyword detail rows, 2 means bidding rows, 3
                // means folder relations. Folder and FolderList nodes always use 3, whatever the
                // quick search is.
                int nDataType = 1;
                switch (type)
                {
                    case TreeItemType.Folder:
                    case TreeItemType.FolderList:
                        nDataType = 3;
                        break;
                }
                // Only a non-folder node can be switched to bidding rows, and only when the quick
                // search filters on a bidding-only field. For example, a Group node with
                // BiddingPause gives 2, while a FolderList node with BiddingPause stays at 3.
                if (nDataType == 1)
                {
                    switch (search.Type)
                    {
                        case EQuickSearch.HaveBid:
                        case EQuickSearch.BiddingPause:
                        case EQuickSearch.BiddingStatus:
                        case EQuickSearch.BiddingWay:
                        case EQuickSearch.BiddingCompleteStatus:
                            nDataType = 2;
                            break;
                    }

                }
                // Conditions are collected in this list and passed to the chosen data source.
                // Entries with ConnectionSign.None are separate conditions on the query.
                var lWhere = new List<SqlWhere>();

                switch (nDataType)
                {
                    case 1: //推广明细数据，竞价信息从分析项目获得

                        // The node limits the rows to one plan or one group when its ItemId is
                        // set. Other node types, or an empty ItemId, add no node filter.
                        switch (type)
                        {
                            case TreeItemType.Plan:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.planid.ToString(), Search = SearchSign.EqualTo, Value = tree.ItemId });
                                }
                                break;
                            case TreeItemType.Group:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.groupid.ToString(), Search = SearchSign.EqualTo, Value = tree.ItemId });
                                }
                                break;
                        }
                        // In this branch only Quality, MatchType and NotBid add a condition. The
                        // bidding-only quick searches never reach here, because they move the load
                        // to branch 2.
                        switch (search.Type)
                        {
                            case EQuickSearch.Quality://质量度
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.quality.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                                break;
                            case EQuickSearch.MatchType://匹配方式
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.matchtype.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                                break;
                            // Not-bid is found by looking up the keyword ids that have bidding
                            // rows in the node's account and excluding them with NOT IN.
                            case EQuickSearch.NotBid:
                                // The subrange comes from aDBKey.Key, so this quick search can
                                // only run when aDBKey is an account key. Otherwise the whole load
                                // stops, and neither the binding data nor the counts are updated.
                                if (aDBKey.Type != DBType.Account) return;
                                // The subrange filter is sent to a lookup keyed by
                                // DBType.UseKeyword, which returns keyword ids and not the grid
                                // rows themselves.
                                var aSqlWhere =
                                    new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.subrangeid.ToString(), Search = SearchSign.EqualTo, Value = aDBKey.Key.ToString() };
                                var aDBKeyUK = new DBKey { Type = DBType.UseKeyword };
                                var lKeyIds = BBidding.GetKeywordIds(aDBKeyUK, new List<SqlWhere> { aSqlWhere });

                                // The returned id list is passed as an array value for the NOT IN
                                // condition on keywordId.
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.keywordId.ToString(), Search = SearchSign.Not_In, Value = lKeyIds.ToArray() });
                                break;
                        }
                        // Search-bar terms are grouped into one nested condition whose children
                        // are joined with OR. Any single term can then match, and the group as a
                        // whole is still combined with the other filters.
                        if (mv.SearchValue != null && mv.SearchValue.Count > 0) //搜索栏数据
                        {
                            var lw = new SqlWhere { Wheres = new List<SqlWhere>(), Connection = ConnectionSign.None };
                            foreach (var s in mv.SearchValue)
                            {
                                // Empty terms are skipped. For the terms "shoes" and "", in
                                // non-exact mode, one child is added: keyword LIKE "%shoes%".
                                if (string.IsNullOrEmpty(s)) continue;
                                lw.Wheres.Add(new SqlWhere
                                                  {
                                                      Connection = ConnectionSign.Or,
                                                      ColumnName = EKeyWord.keyword.ToString(),
                                                      Search = mv.IsExact ? SearchSign.EqualTo : SearchSign.Like,
                                                      Value = mv.IsExact ? s : "%" + s + "%"
                                                  });

                            }
                            // If every term was empty, the group is not added, so the search bar
                            // puts no limit on the rows.
                            if (lw.Wheres.Count > 0)
                            {
                                lWhere.Add(lw);
                            }
                        }
                        //排序
                        var aLSqlSort = new List<SqlSort>();
                        // Maps grid column names to column names in the keyword source. Three of
                        // the mobile columns are given as literal strings rather than EKeyWord
                        // members.
                        var orderbySql = string.Empty;
                        // Any column name not listed, such as "rank" or "mobilerank", leaves
                        // orderbySql empty, so no SQL sort is added for it.
                        if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                        {
                            switch (aSqlSort.ColumnName)
                            {
                                case "keyword": orderbySql = EKeyWord.keyword.ToString(); break;
                                case "price": orderbySql = EKeyWord.price.ToString(); break;
                                case "onlinestatus": orderbySql = EKeyWord.onlinestatus.ToString(); break;
                                case "quality": orderbySql = EKeyWord.quality.ToString(); break;
                                case "matchtype": orderbySql = EKeyWord.matchtype.ToString(); break;
                                case "groupname": orderbySql = EKeyWord.groupid.ToString(); break;
                                case "planname": orderbySql = EKeyWord.planid.ToString(); break;
                                case "exception": orderbySql = EKeyWord.exception.ToString(); break;
                                case "initprice": orderbySql = EKeyWord.initprice.ToString(); break;
                                case "mobilessquality": orderbySql = EKeyWord.mobilessquality.ToString(); break;//移动质量度
                                case "mobileprice": orderbySql = "kmprice"; break;
                                case "mobileratio": orderbySql = "kratio"; break;
                                case "initmobileprice": orderbySql = "inimobileprice"; break;
                            }
                            // Only a mapped column becomes a sort entry, and it keeps the
                            // direction in aSqlSort.Order.
                            if (!string.IsNullOrEmpty(orderbySql))
                                aLSqlSort.Add(new SqlSort { ColumnName = orderbySql, Order = aSqlSort.Order });
                        }

                        //必须为真实关键词
                        if (mv.LoadDataToken != _loadDataToken) return;
                        // This condition is added after the last token check and is the final
                        // entry in the list sent to the keyword source.
                        lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.keywordId.ToString(), Search = SearchSign.EqualNum, Value = "0" });
   
                        // The keyword query is keyed by the tree node's own DBKey, while the
                        // bidding branches use aDBKeyBid.
                        aLIds = BKeyword.GetKeywordIds(tree.DBKey, lWhere, aLSqlSort);

                        // Rank has no column mapping, so the ids are sorted in memory with
                        // ExCompareRank. For example, ColumnName "rank" matches no case, aLSqlSort
                        // stays empty, and this sort runs over the whole id list.
                        if (aSqlSort.ColumnName == "rank" && aLSqlSort.Count == 0)
                        {
                            aLIds.Sort((x, y) => ExCompareRank(x, y));
                        }
                        // Mobile rank works the same way, using ExCompareMobileRank on the ids the
                        // query returned.
                        if (aSqlSort.ColumnName == "mobilerank" && aLSqlSort.Count == 0)
                        {
                            aLIds.Sort((x, y) => ExCompareMobileRank(x, y));
                        } 
                        break;
                    case 2://竞价信息数据

                        // Bidding rows are limited to the current subrange (the node's account)
                        // only when aDBKey is an account key. Otherwise this filter is left out.
                        if (aDBKey.Type == DBType.Account)
                        {
                            lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.subrangeid.ToString(), Search = SearchSign.EqualTo, Value = aDBKey.Key });
                        }
                        // The bidding source stores the plan under netid and the group under
                        // groupId, so the plan and group node filters use these columns instead of
                        // the keyword columns.
                        switch (type)
                        {
                            case TreeItemType.Plan:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.netid.ToString(), Search = SearchSign.EqualTo, Value = tree.ItemId });
                                }
                                break;
                            case TreeItemType.Group:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.groupId.ToString(), Search = SearchSign.EqualTo, Value = tree.ItemId });
                                }
                                break;
                        }
                        // The bidding quick searches filter here. RankExist, biddingWay and
                        // completeStatus use In, so search.Value may hold several accepted values,
                        // while pause uses EqualTo.
                        switch (search.Type)
                        {
                            case EQuickSearch.Quality://质量度
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.quality.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                                break;
                            case EQuickSearch.MatchType://匹配方式
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.matchType.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                                break;
                            case EQuickSearch.BiddingPause://是否暂停
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.pause.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                                break;
                            case EQuickSearch.BiddingStatus://是否获取竞价排名
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.rankExist.ToString(), Search = SearchSign.In, Value = search.Value });
                                break;
                            case EQuickSearch.BiddingWay://出价方式
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.biddingWay.ToString(), Search = SearchSign.In, Value = search.Value });
                                break;
                            case EQuickSearch.BiddingCompleteStatus://是否达标
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.completeStatus.ToString(), Search = SearchSign.In, Value = search.Value });
                                break;
                        }
                        // Same OR-group as in the keyword branch, matched against the bidding
                        // source's keyword column.
                        if (mv.SearchValue != null && mv.SearchValue.Count > 0) //搜索栏数据
                        {
                            var lw = new SqlWhere { Wheres = new List<SqlWhere>(), Connection = ConnectionSign.None };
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
                        //排序
                        var aLSqlBiddingSort = new List<SqlSort>();
                        // The bidding source has more sortable columns than the keyword source,
                        // such as the URL columns and the price-change values. Here "exception"
                        // sorts on completeStatus.
                        var orderbySqlBidding = string.Empty;
                        if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                        {
                            switch (aSqlSort.ColumnName)
                            {
                                case "keyword": orderbySqlBidding = EBidding.keyword.ToString(); break;
                                case "price": orderbySqlBidding = EBidding.onlinePrice.ToString(); break;
                                case "onlinestatus": orderbySqlBidding = EBidding.onlineStatus.ToString(); break;
                                case "quality": orderbySqlBidding = EBidding.quality.ToString(); break;
                                case "matchtype": orderbySqlBidding = EBidding.matchType.ToString(); break;
                                case "groupname": orderbySqlBidding = EBidding.groupId.ToString(); break;
                                case "planname": orderbySqlBidding = EBidding.netid.ToString(); break;
                                case "exception": orderbySqlBidding = EBidding.completeStatus.ToString(); break;
                                case "mobileprice": orderbySqlBidding = EBidding.mobileOnlinePrice.ToString(); break; //移动在线出价
                                case "mobileratio": orderbySqlBidding = EBidding.mobileRatio.ToString(); break;//移动出价系数
                                case "initmobileprice": orderbySqlBidding = EBidding.mobileInitialPrice.ToString(); break;
                                case "initprice": orderbySqlBidding = EBidding.initialPrice.ToString(); break;
                                case "mobilessquality": orderbySqlBidding = EBidding.mobileSSQuality.ToString(); break;//移动质量度
                                case "preadurl": orderbySqlBidding = EBidding.preAcceptableUrl.ToString(); break;//目标url
                                case "bidurl": orderbySqlBidding = EBidding.acceptUrl.ToString(); break;//投放url
                                case "lastAdurl": orderbySqlBidding = EBidding.displayUrl.ToString(); break;//推广url
                                case "biddingdevice": orderbySqlBidding = EBidding.biddingWay.ToString(); break;//出价方式
                                // These two sort keys are passed as literal column names, and the
                                // grid's "mobilepricechangeValue" is sent in lower case.
                                case "mobilepricechangeValue": orderbySqlBidding = "mobilepricechangevalue"; break;
                                case "pricechangevalue": orderbySqlBidding = "pricechangevalue"; break;
                            }
                            if (!string.IsNullOrEmpty(orderbySqlBidding))
                                aLSqlBiddingSort.Add(new SqlSort { ColumnName = orderbySqlBidding, Order = aSqlSort.Order });
                        }

                        // Checked again before the query, because building the conditions may have
                        // taken long enough for a newer load to begin.
                        if (mv.LoadDataToken != _loadDataToken) return;
                        // Bidding rows are read through aDBKeyBid, and the returned ids are used
                        // as the grid's row order.
                        aLIds = BBidding.GetKeywordIds(aDBKeyBid, lWhere, aLSqlBiddingSort);

                        // Rank and mobile rank are sorted in memory here for the same reason as in
                        // the keyword branch: they have no SQL column mapping.
                        if (aSqlSort.ColumnName == "rank" && aLSqlBiddingSort.Count == 0)
                        {
                            aLIds.Sort((x, y) => ExCompareRank(x, y));
                        }
                        if (aSqlSort.ColumnName == "mobilerank" && aLSqlBiddingSort.Count == 0)
                        {
                            aLIds.Sort((x, y) => ExCompareMobileRank(x, y));
                        } 
                       break;
                    // Folder branch, used for every Folder and FolderList node. It queries folder
                    // relations with the bidding column names.
                    case 3:

                        // Only a FolderList node limits rows to one folder uuid. A Folder node
                        // adds no folder condition and reads all folder relations.
                        switch (type)
                        {
                            case TreeItemType.FolderList:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    lWhere.Add(new SqlWhere { ColumnName = EFolder.Folderuuid.ToString(), Search = SearchSign.EqualTo, Value = tree.ItemId });
                                }
                                break;
                        }

                        // Same quick-search filters as the bidding branch, plus NotBid, which has
                        // its own meaning in folder mode.
                        switch (search.Type)
                        {
                            case EQuickSearch.Quality://质量度
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.quality.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                                break;
                            case EQuickSearch.MatchType://匹配方式
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.matchType.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                                break;
                            case EQuickSearch.BiddingPause://是否暂停
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.pause.ToString(), Search = SearchSign.EqualTo, Value = search.Value });
                                break;
                            case EQuickSearch.BiddingStatus://是否获取竞价排名
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.rankExist.ToString(), Search = SearchSign.In, Value = search.Value });
                                break;
                            case EQuickSearch.BiddingWay://出价方式
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.biddingWay.ToString(), Search = SearchSign.In, Value = search.Value });
                                break;
                            case EQuickSearch.BiddingCompleteStatus://是否达标
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.completeStatus.ToString(), Search = SearchSign.In, Value = search.Value });
                                break;
                            case EQuickSearch.NotBid:
                                // A Using condition with the raw text "1<>1" is always false, so a
                                // NotBid search on a folder node returns an empty id list instead
                                // of failing.
                                lWhere.Add(new SqlWhere { Connection = ConnectionSign.None, Search = SearchSign.Using, Tag = "1<>1" }); //不返回数据
                                break;
                        }
                        // Search-bar terms are OR-grouped on the bidding keyword column, as in the
                        // other branches.
                        if (mv.SearchValue != null && mv.SearchValue.Count > 0) //搜索栏数据
                        {
                            var lw = new SqlWhere { Wheres = new List<SqlWhere>(), Connection = ConnectionSign.None };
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
                        //排序
                        var aLSqlFolderSort = new List<SqlSort>();
                        // The sort map is the same as in the bidding branch, so a sort chosen in
                        // one view gives the same column in folder mode.
                        var orderbySqlFolder = string.Empty;
                        if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                        {
                            switch (aSqlSort.ColumnName)
                            {
                                case "keyword": orderbySqlFolder = EBidding.keyword.ToString(); break;
                                case "price": orderbySqlFolder = EBidding.onlinePrice.ToString(); break;
                                case "onlinestatus": orderbySqlFolder = EBidding.onlineStatus.ToString(); break;
                                case "quality": orderbySqlFolder = EBidding.quality.ToString(); break;
                                case "matchtype": orderbySqlFolder = EBidding.matchType.ToString(); break;
                                case "groupname": orderbySqlFolder = EBidding.groupId.ToString(); break;
                                case "planname": orderbySqlFolder = EBidding.netid.ToString(); break;
                                case "exception": orderbySqlFolder = EBidding.completeStatus.ToString(); break;
                                case "mobileprice": orderbySqlFolder = EBidding.mobileOnlinePrice.ToString(); break; //移动在线出价
                                case "mobileratio": orderbySqlFolder = EBidding.mobileRatio.ToString(); break;//移动出价系数
                                case "initmobileprice": orderbySqlFolder = EBidding.mobileInitialPrice.ToString(); break;
                                case "initprice": orderbySqlFolder = EBidding.initialPrice.ToString(); break;
                                case "mobilessquality": orderbySqlFolder = EBidding.mobileSSQuality.ToString(); break;//移动质量度
                                case "preadurl": orderbySqlFolder = EBidding.preAcceptableUrl.ToString(); break;//目标url
                                case "bidurl": orderbySqlFolder = EBidding.acceptUrl.ToString(); break;//投放url
                                case "lastAdurl": orderbySqlFolder = EBidding.displayUrl.ToString(); break;//推广url
                                case "biddingdevice": orderbySqlFolder = EBidding.biddingWay.ToString(); break;//出价方式
                                case "mobilepricechangeValue": orderbySqlFolder = "mobilepricechangevalue"; break;
                                case "pricechangevalue": orderbySqlFolder = "pricechangevalue"; break;
                            }
                            if (!string.IsNullOrEmpty(orderbySqlFolder))
                                aLSqlFolderSort.Add(new SqlSort { ColumnName = orderbySqlFolder, Order = aSqlSort.Order });
                        }
                        // Last token check before the folder query. A stale load stops here
                        // without touching the grid.
                        if (mv.LoadDataToken != _loadDataToken) return;
                        // Folder relations are read with aDBKeyBid and the folder conditions built
                        // above.
                        aLIds = BFolderRelation.GetKeywordIds(aDBKeyBid, lWhere, aLSqlFolderSort);

                        // An in-memory rank sort is used only when no SQL sort was added, which
                        // holds for "rank" and "mobilerank" because neither has a mapping.
                        if (aSqlSort.ColumnName == "rank" && aLSqlFolderSort.Count == 0)
                        {
                            aLIds.Sort((x, y) => ExCompareRank(x, y));
                        }
                        if (aSqlSort.ColumnName == "mobilerank" && aLSqlFolderSort.Count == 0)
                        {
                            aLIds.Sort((x, y) => ExCompareMobileRank(x, y));
                        } 
                        break;
                }

                //load binding data
                if (mv.LoadDataToken != _loadDataToken) return;
                // The finished, ordered id list is handed to BiddingSettingsDataHelper only if
                // this request is still current. A stale request never replaces newer data.
                BiddingSettingsDataHelper.GetBindingDataIndex(aLIds);

                // Dispatcher.Invoke runs the counter update on the UI thread and waits for it
                // while the load lock is still held.
                Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        // The selection count is reset to 0 because the grid has just been
                        // reloaded. Any exception from the counter update is caught and ignored,
                        // so a failing display cannot break the load.
                        GroupRecordCount.SelectedCountTextStr = (0).ToString();
                        // The record count is read from MyListView.TotalCount after the new ids
                        // were handed over, so it reflects the list that was just loaded.
                        GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();

                    }
                    catch (Exception)
                    {
                    }
                }));

            }
        }
        #endregion
    }




}
