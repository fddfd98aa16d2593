/*
 * Turns the grid's current view (tree node, quick search, free-text search and sort column) into a
 * keyword-id query, runs it on a background thread and feeds the returned ids into the grid in
 * stages. _loadDataView picks one of three query types, builds filter and sort lists for the table
 * that type reads, and starts _loadIdList. _loadIdList calls the matching business-layer loader
 * with SetDisplay as its callback. SetDisplay marshals each Start, Back and End stage to the UI
 * thread, and at End SortVirtualColumn reorders the full id list in memory for the rank columns,
 * which have no database sort. A request token held in _loadDataToken ties every step to the
 * latest request, so work for a replaced request stops early or its results are dropped.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Threading;
using System.IO;

using MelriRio;
using Pro.Common;

using System.Windows.Data;

using Pro.Log;

using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;




using Pro.ProBiddingAd.Shenma.Control;

using System.Windows.Forms;

#endregion

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings : Pro.ProjectInterfaces.UserControlTemplate
    {
        #region 关键词异常列表

        /// <summary>
        /// Entry point for a load request. value is expected to be an MDataView, and anything else
        /// is ignored. All work runs under _loadDataView_lock, so two requests never build their
        /// queries at the same time. It returns without starting a load when the token is already
        /// stale, when the view has no tree node, or when a not-bid quick search is asked for while
        /// aDBKey is not a bidding key. In every other case it ends by starting one new background
        /// loader thread.
        /// </summary>
        private void _loadDataView(object value)
        {
            MDataView model = value as MDataView;
            if (model == null)
                return;

            lock (_loadDataView_lock)
            {
                // Tokens are compared by string value. Any later request that has set a different
                // _loadDataToken makes this one return before it builds anything.
                if (model.LoadDataToken != _loadDataToken)
                    return;

                // Defaults to no quick search, so the switches below add no quick-search filter
                // when the view carries no search object.
                MSearch quickSearch = new MSearch() { Type = EQuickSearch.None };
                var tree = model.Tree;
                // Without a tree node there is nothing to scope the query to, so no load starts
                // and the grid keeps what it already shows.
                if (tree == null)
                    return;
                var iTemType = tree.IItemType;

                // When a search object exists, its quick search replaces the default.
                var search = model.Search;
                if (search != null)
                {
                    quickSearch = search.QuickSearch;
                }

                // Query types: 1 reads the keyword table through BKeyWord with the tree node's own
                // DBKey. 2 reads the bidding table through BBidding, and 3 reads the
                // folder-relation data through BFolderRelation, both with aDBKeyBid. Type 1 is the
                // default for ordinary account tree nodes.
                int queryType = 1;

                switch (iTemType)
                {
                    // These tree item types always use type 3, whatever the quick search is.
                    case TreeItemType.AdversaryCrawlWord:
                    case TreeItemType.CountWordStatistics:
                    case TreeItemType.TreeBiddingFolderSub:
                        queryType = 3;
                        break;
                }

                // Bid-related quick searches move a type-1 view onto the bidding table, where
                // their columns are. This check runs only when the node has not already chosen
                // type 3. For example, a Plan node with a BiddingStatus quick search becomes type
                // 2, while a crawl-word folder with the same quick search stays type 3 and still
                // gets the bidding-status filter in case 3.
                if (queryType == 1)
                {
                    switch (quickSearch.Type)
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

                // Every where added below is joined with AND to the ones before it. sorts ends
                // with at most one entry: the database column that the grid's sort name maps to.
                List<SqlWhere> wheres = new List<SqlWhere>();
                List<SqlSort> sorts = new List<SqlSort>();
                switch (queryType)
                {
                    // Type 1 filters the keyword table by plan or group, quick search and search
                    // text, then maps the sort column.
                    case 1:
                        switch (iTemType)
                        {
                            // An empty ItemId adds no filter, so the query then covers every
                            // keyword in the tree node's database. The same holds for the AdGroup
                            // case.
                            case TreeItemType.Plan:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    wheres.Add(new SqlWhere()
                                        {
                                            Connection = ConnectionSign.AND,
                                            ColumnName = EKeyWord.PlanID.ToString(),
                                            Search = SearchSign.EqualTo,
                                            Value = tree.ItemId
                                        });
                                }
                                break;
                            case TreeItemType.AdGroup:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    wheres.Add(new SqlWhere()
                                        {
                                            Connection = ConnectionSign.AND,
                                            ColumnName = EKeyWord.GroupID.ToString(),
                                            Search = SearchSign.EqualTo,
                                            Value = tree.ItemId
                                        });
                                }
                                break;
                        }

                        // Only Quality, MatchType and NotBid filter a type-1 query. The
                        // bid-related quick searches never reach this switch, because they already
                        // changed the type to 2.
                        switch (quickSearch.Type)
                        {
                            case EQuickSearch.Quality:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EKeyWord.Quality.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.MatchType:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EKeyWord.MatchType.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.NotBid:

                                // A not-bid list needs a bidding record to compare against.
                                // Without a bidding key the whole request ends here: no filter is
                                // built and no load thread is started.
                                if (aDBKey.Type != DBType.Bidding)
                                    return;

                                var where = new SqlWhere()
                                {
                                    Connection = ConnectionSign.AND,
                                    ColumnName = EBidding.BiddingId.ToString(),
                                    Search = SearchSign.EqualTo,
                                    Value = aDBKey.Key.ToString()
                                };

                                // The bidding ids are read from the bidding store aDBKeyBid, while
                                // the NotIn filter below applies to the keyword table of
                                // tree.DBKey.
                                var dbKey = aDBKeyBid;

                                // Looks up the keyword ids tied to this bidding id in the
                                // bidding store. They are then excluded with NotIn.
                                var idList = Pro.Bll.Bidding.BBidding.GetKeywordIds(dbKey, new List<SqlWhere>() { where });

                                // Example: if the bidding record holds keyword ids 11 and 12, the
                                // query keeps every keyword whose KeywordId is neither 11 nor 12.
                                // This lookup runs synchronously inside the lock, so a newer
                                // request can replace the token while it runs. The second token
                                // check before the thread starts catches that case.
                                wheres.Add(new SqlWhere()
                                {
                                    Connection = ConnectionSign.AND,
                                    ColumnName = EKeyWord.KeywordId.ToString(),
                                    Search = SearchSign.NotIn,
                                    Value = idList.ToArray()
                                });

                                break;
                        }

                        // Free-text search adds one grouped condition on the keyword text column.
                        // See GetSearchValueWheres.
                        if (model.SearchValue != null && model.SearchValue.Count > 0)
                        {
                            GetSearchValueWheres(model, wheres, EKeyWord.Keyword.ToString());
                        }

                        // Maps the grid's sort name to a keyword-table column. Names not listed
                        // here, such as rank and mobilerank, leave tempname empty, so no database
                        // sort is added and SortVirtualColumn may sort in memory instead. On this
                        // table both quality names map to Quality, and both price names map to
                        // Price.
                        string tempname = string.Empty;
                        if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                        {
                            switch (aSqlSort.ColumnName)
                            {
                                case "keyword":
                                    tempname = Pro.Model.Shenma.EKeyWord.Keyword.ToString();
                                    break;
                                case "price":
                                    tempname = Pro.Model.Shenma.EKeyWord.Price.ToString();
                                    break;
                                case "initprice":
                                    tempname = Pro.Model.Shenma.EKeyWord.InitPrice.ToString();
                                    break;
                                case "onlinestatus":
                                    tempname = Pro.Model.Shenma.EKeyWord.OnlineStatus.ToString();
                                    break;
                                case "quality":
                                    tempname = Pro.Model.Shenma.EKeyWord.Quality.ToString();
                                    break;
                                case "mobilessquality":
                                    tempname = Pro.Model.Shenma.EKeyWord.Quality.ToString();
                                    break;

                                case "matchtype":
                                    tempname = Pro.Model.Shenma.EKeyWord.MatchType.ToString();
                                    break;
                                case "groupname":
                                    tempname = Pro.Model.Shenma.EKeyWord.GroupID.ToString();
                                    break;
                                case "planname":
                                    tempname = Pro.Model.Shenma.EKeyWord.PlanID.ToString();
                                    break;
                                case "exception":
                                    tempname = Pro.Model.Shenma.EKeyWord.Exception.ToString();
                                    break;


                                case "mobileprice":
                                    tempname = Pro.Model.Shenma.EKeyWord.Price.ToString();
                                    break;
                                case "mobileratio":
                                    // The mobile-ratio and initial-mobile-price sorts use literal
                                    // column names rather than EKeyWord members.
                                    tempname = "kratio";
                                    break;
                                case "initmobileprice":
                                    tempname = "inimobileprice";
                                    break;
                            }

                            // An unmapped name adds no sort, which leaves the order to the loader
                            // or to SortVirtualColumn.
                            if (!string.IsNullOrEmpty(tempname))
                            {
                                sorts.Add(new SqlSort()
                                {
                                    ColumnName = tempname,
                                    Order = aSqlSort.Order
                                });
                            }
                        }

                        break;
                    // Type 2 builds the same kinds of filters and sort as type 1, but on
                    // bidding-table columns.
                    case 2:

                        // Rows are limited to the current bidding record only when aDBKey is a
                        // bidding key. Otherwise no bidding-id filter is added, and rows of any
                        // bidding record can match.
                        if (aDBKey.Type == DBType.Bidding)
                        {
                            wheres.Add(new SqlWhere()
                                         {
                                             Connection = ConnectionSign.AND,
                                             ColumnName = EBidding.BiddingId.ToString(),
                                             Search = SearchSign.EqualTo,
                                             Value = aDBKey.Key
                                         });
                        }

                        switch (iTemType)
                        {
                            // On the bidding table, campaign and group use its PlanId and GroupId.
                            case TreeItemType.Plan:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    wheres.Add(new SqlWhere()
                                        {
                                            Connection = ConnectionSign.AND,
                                            ColumnName = EBidding.PlanId.ToString(),
                                            Search = SearchSign.EqualTo,
                                            Value = tree.ItemId
                                        });
                                }
                                break;
                            case TreeItemType.AdGroup:
                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    wheres.Add(new SqlWhere()
                                        {
                                            Connection = ConnectionSign.AND,
                                            ColumnName = EBidding.GroupId.ToString(),
                                            Search = SearchSign.EqualTo,
                                            Value = tree.ItemId
                                        });
                                }
                                break;
                        }

                        // These filters read the bidding table's own columns. BiddingStatus and
                        // BiddingCompleteStatus use In instead of EqualTo, so their quick-search
                        // value is matched as a set of allowed values.
                        switch (quickSearch.Type)
                        {
                            case EQuickSearch.Quality:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.Quality.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.MatchType:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.MatchType.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.BiddingPause:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.PauseData.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.BiddingStatus:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.BaiduBidStatus.ToString(),
                                        Search = SearchSign.In,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.BiddingWay:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.ModuleKey.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.BiddingCompleteStatus:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.Exception.ToString(),
                                        Search = SearchSign.In,
                                        Value = quickSearch.Value
                                    });
                                break;
                        }

                        // Same grouped text search as type 1, but on the bidding table's keyword
                        // column.
                        if (model.SearchValue != null && model.SearchValue.Count > 0)
                        {
                            GetSearchValueWheres(model, wheres, EBidding.Keyword.ToString());
                        }


                        // Same idea as the type-1 mapping, but onto bidding-table columns. This
                        // table also accepts the ad-text, URL, device and price-change sort names.
                        // Two of these are given as literal column names. Rank names stay unmapped
                        // here too.
                        string temp = string.Empty;
                        if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                        {
                            switch (aSqlSort.ColumnName)
                            {
                                case "keyword":
                                    temp = Pro.Model.Bidding.EBidding.Keyword.ToString();
                                    break;
                                case "price":
                                    temp = Pro.Model.Bidding.EBidding.CurrentBidingPrice.ToString();
                                    break;

                                case "mobileprice":
                                    temp = Pro.Model.Bidding.EBidding.MobilePrice.ToString();
                                    break;
                                case "mobileratio":
                                    temp = EBidding.CurrentMobileRatio.ToString();
                                    break;
                                case "initmobileprice":
                                    temp = EBidding.InitMobilePrice.ToString();
                                    break;

                                case "initprice":
                                    temp = Pro.Model.Bidding.EBidding.InitPrice.ToString();
                                    break;
                                case "onlinestatus":
                                    temp = Pro.Model.Bidding.EBidding.WordStatus.ToString();
                                    break;
                                case "quality":
                                    temp = Pro.Model.Bidding.EBidding.Quality.ToString();
                                    break;
                                case "mobilessquality":
                                    temp = Pro.Model.Bidding.EBidding.Quality.ToString();
                                    break;

                                case "matchtype":
                                    temp = Pro.Model.Bidding.EBidding.MatchType.ToString();
                                    break;
                                case "groupname":
                                    temp = Pro.Model.Bidding.EBidding.GroupId.ToString();
                                    break;
                                case "planname":
                                    temp = Pro.Model.Bidding.EBidding.PlanId.ToString();
                                    break;
                                case "exception":
                                    temp = Pro.Model.Bidding.EBidding.Exception.ToString();
                                    break;

                                case "preadurl":
                                    temp = Pro.Model.Bidding.EBidding.TitleAndDes.ToString();
                                    break;
                                case "bidurl":
                                    temp = Pro.Model.Bidding.EBidding.VisitUrl.ToString();
                                    break;
                                case "lastAdurl":
                                    temp = Pro.Model.Bidding.EBidding.MobileDestinationUrl.ToString();
                                    break;
                                case "biddingdevice":
                                    temp = Pro.Model.Bidding.EBidding.ModuleKey.ToString();
                                    break;
                                case "mobilepricechangeValue":
                                    temp = "mobilepricechangevalue";
                                    break;
                                case "pricechangevalue":
                                    temp = "pricechangevalue";
                                    break;
                            }

                            if (!string.IsNullOrEmpty(temp))
                            {
                                sorts.Add(new SqlSort()
                                {
                                    ColumnName = temp,
                                    Order = aSqlSort.Order
                                });
                            }
                        }

                        break;
                    // Type 3 reads folder-relation data. Its quick-search filters and sort mapping
                    // name EBidding columns, the same way type 2 does.
                    case 3:
                        switch (iTemType)
                        {
                            // A crawl-word folder and a bidding folder add a folder filter.
                            // Count-word statistics adds none.
                            case TreeItemType.AdversaryCrawlWord:

                                if (!string.IsNullOrEmpty(tree.ItemId))
                                {
                                    wheres.Add(new SqlWhere()
                                         {
                                             ColumnName = EFolderRelation.FolderId.ToString(),
                                             Search = SearchSign.EqualTo,
                                             Value = tree.ItemId
                                         });
                                }
                                break;
                            // A bidding folder's keywords are those of its uuid in the relation table.
                            case TreeItemType.TreeBiddingFolderSub:
                                // Unlike the crawl-word case, this filter is added even when
                                // ItemId is empty.
                                wheres.Add(new SqlWhere()
                                     {
                                         Connection = ConnectionSign.AND,
                                         ColumnName = EFolder.Folderuuid.ToString(),
                                         Search = SearchSign.EqualTo,
                                         Value = tree.ItemId
                                     });
                                break;
                        }

                        switch (quickSearch.Type)
                        {
                            case EQuickSearch.Quality:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.Quality.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.MatchType:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.MatchType.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.BiddingPause:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.PauseData.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.BiddingStatus:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.BaiduBidStatus.ToString(),
                                        Search = SearchSign.In,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.BiddingWay:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.ModuleKey.ToString(),
                                        Search = SearchSign.EqualTo,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.BiddingCompleteStatus:
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        ColumnName = EBidding.Exception.ToString(),
                                        Search = SearchSign.In,
                                        Value = quickSearch.Value
                                    });
                                break;
                            case EQuickSearch.NotBid:
                                // A not-bid quick search is given a custom condition with the text
                                // 1<>1, which is false for every row. The folder view therefore
                                // lists no keywords for this quick search.
                                wheres.Add(new SqlWhere()
                                    {
                                        Connection = ConnectionSign.AND,
                                        Search = SearchSign.Custom,
                                        Tag = "1<>1"
                                    });
                                break;
                        }

                        // Same grouped text search as the other types, on the EBidding keyword
                        // column.
                        if (model.SearchValue != null && model.SearchValue.Count > 0)
                        {
                            GetSearchValueWheres(model, wheres, EBidding.Keyword.ToString());
                        }


                        // Same sort mapping as type 2. rank and mobilerank stay unmapped, so they
                        // can be sorted in memory at the end of the load.
                        string temp2 = string.Empty;
                        if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                        {
                            switch (aSqlSort.ColumnName)
                            {
                                case "keyword":
                                    temp2 = Pro.Model.Bidding.EBidding.Keyword.ToString();
                                    break;
                                case "price":
                                    temp2 = Pro.Model.Bidding.EBidding.CurrentBidingPrice.ToString();
                                    break;

                                case "mobileprice":
                                    temp2 = Pro.Model.Bidding.EBidding.MobilePrice.ToString();
                                    break;
                                case "mobileratio":
                                    temp2 = EBidding.CurrentMobileRatio.ToString();
                                    break;
                                case "initmobileprice":
                                    temp2 = EBidding.InitMobilePrice.ToString();
                                    break;

                                case "initprice":
                                    temp2 = Pro.Model.Bidding.EBidding.InitPrice.ToString();
                                    break;
                                case "onlinestatus":
                                    temp2 = Pro.Model.Bidding.EBidding.WordStatus.ToString();
                                    break;
                                case "quality":
                                    temp2 = Pro.Model.Bidding.EBidding.Quality.ToString();
                                    break;
                                case "mobilessquality":
                                    temp2 = Pro.Model.Bidding.EBidding.Quality.ToString();
                                    break;

                                case "matchtype":
                                    temp2 = Pro.Model.Bidding.EBidding.MatchType.ToString();
                                    break;
                                case "groupname":
                                    temp2 = Pro.Model.Bidding.EBidding.GroupId.ToString();
                                    break;
                                case "planname":
                                    temp2 = Pro.Model.Bidding.EBidding.PlanId.ToString();
                                    break;
                                case "exception":
                                    temp2 = Pro.Model.Bidding.EBidding.Exception.ToString();
                                    break;

                                case "preadurl":
                                    temp2 = Pro.Model.Bidding.EBidding.TitleAndDes.ToString();
                                    break;
                                case "bidurl":
                                    temp2 = Pro.Model.Bidding.EBidding.VisitUrl.ToString();
                                    break;
                                case "lastAdurl":
                                    temp2 = Pro.Model.Bidding.EBidding.MobileDestinationUrl.ToString();
                                    break;
                                case "biddingdevice":
                                    temp2 = Pro.Model.Bidding.EBidding.ModuleKey.ToString();
                                    break;
                                case "mobilepricechangeValue":
                                    temp2 = "mobilepricechangevalue";
                                    break;
                                case "pricechangevalue":
                                    temp2 = "pricechangevalue";
                                    break;
                            }

                            if (!string.IsNullOrEmpty(temp2))
                            {
                                sorts.Add(new SqlSort()
                                {
                                    ColumnName = temp2,
                                    Order = aSqlSort.Order
                                });
                            }
                        }


                        break;
                }


                // Checked again because building the filters can take time, most of all the
                // synchronous bidding lookup for a not-bid search. A request replaced in the
                // meantime starts no thread.
                if (model.LoadDataToken != _loadDataToken)
                {
                    return;
                }

                Pro.ProBiddingAd.Common.Querypara query = new Pro.ProBiddingAd.Common.Querypara();

                // Only type 1 queries the tree node's own database. Types 2 and 3 both query the
                // bidding store aDBKeyBid.
                if (queryType == 1)
                {
                    query.DBKey = tree.DBKey;
                }
                else
                {
                    query.DBKey = aDBKeyBid;
                }

                query.SqlWheres = wheres;
                query.SqlSorts = sorts;
                // The grid's raw sort name is kept even when no database sort was mapped for it.
                query.SortColumnName = aSqlSort.ColumnName;
                query.QueryType = queryType;

                // Runs as a background thread so it does not keep the process alive on exit. The
                // previous loader is left to end: it carries its request's token, so its callbacks
                // do not add ids from an older query to the new list.
                _loadDataThread = new Thread(q => _loadIdList(q, model.LoadDataToken));
                _loadDataThread.IsBackground = true;

                // The query goes in as the thread's start argument. The request's token was
                // captured by the lambda when the thread was created.
                _loadDataThread.Start(query);

            }
        }

        /// <summary>
        /// Builds one grouped condition from the search terms and appends it to wheres, joined with
        /// AND. Inside the group, the terms are joined with OR. Empty terms are skipped, and if
        /// every term is empty nothing is added, so the text search then filters nothing. Example:
        /// terms shoe, empty and bag with IsExact false give Keyword LIKE %shoe% OR Keyword LIKE
        /// %bag%. With IsExact true they give two EqualTo tests instead. tempkeywordcolumn names
        /// the keyword column of the table that the query type reads.
        /// </summary>
        private void GetSearchValueWheres(MDataView model, List<SqlWhere> wheres, string tempkeywordcolumn)
        {
            var where = new SqlWhere();
            where.Wheres = new List<SqlWhere>();
            where.Connection = ConnectionSign.AND;

            foreach (string items in model.SearchValue)
            {
                if (!string.IsNullOrEmpty(items))
                {
                    where.Wheres.Add(new SqlWhere()
                    {
                        Connection = ConnectionSign.OR,
                        ColumnName = tempkeywordcolumn,
                        Search = model.IsExact ? SearchSign.EqualTo : SearchSign.Like,
                        Value = model.IsExact ? items : ("%" + items + "%")
                    });
                }
            }

            if (where.Wheres.Count > 0)
            {
                wheres.Add(where);
            }
        }

        /// <summary>
        /// Runs on the loader thread. It clears the grid's bound data and then hands the query to
        /// the loader for its type. Results arrive through SetDisplay, only while token is still the
        /// page's: once a newer request has replaced it, this loader clears nothing and its ids are
        /// dropped.
        /// </summary>
        private void _loadIdList(object value, string token)
        {
            #region

            // A request replaced before this thread ran returns here, before it can clear the
            // grid's data.
            if (token != _loadDataToken)
            {
                return;
            }
            // Each callback rechecks the token when it fires. Stages from a replaced load
            // therefore never reach SetDisplay, even though its loader keeps running to the end.
            Action<Pro.Common.CommonHandler.CallBackEventArgs, List<string>> display = (e, list) => { if (token == _loadDataToken) SetDisplay(e, list); };
            // Qpar is a shared field, so a newer loader overwrites it. SortVirtualColumn reads
            // whatever value it holds when a load ends.
            Qpar = value as Pro.ProBiddingAd.Common.Querypara;

            if (Qpar == null)
            {
                return;
            }

            // Empties the grid's bound data before the new ids arrive, so the new result is not
            // mixed with the previous one. This runs on the loader thread, before any loader call.
            BiddingSettingsDataHelper.BindingDataClear();

            switch (Qpar.QueryType)
            {
                case 1:

                    // Only type 1 gets the filter KeywordId greater than 0. It is appended to the
                    // filter list that _loadDataView built, so rows with a zero or negative id are
                    // left out.
                    var where1 = new SqlWhere();
                    where1.ColumnName = EKeyWord.KeywordId.ToString();
                    where1.Connection = ConnectionSign.AND;
                    where1.Search = SearchSign.GreaterThan;
                    where1.Value = 0;

                    Qpar.SqlWheres.Add(where1);

                    // The loader reports its ids through display, and SetDisplay handles each
                    // stage. Types 2 and 3 below use the same callback.
                    Pro.Bll.Shenma.BKeyWord.GetKeywordIdsBiding(Qpar.DBKey, Qpar.SqlWheres, Qpar.SqlSorts, display);

                    break;
                case 2:
                    Pro.Bll.Bidding.BBidding.GetKeywordIds(Qpar.DBKey, Qpar.SqlWheres, Qpar.SqlSorts, display);
                    break;
                case 3:
                    Pro.Bll.Bidding.BFolderRelation.GetKeywordIds(Qpar.DBKey, Qpar.SqlWheres, Qpar.SqlSorts, display);
                    break;
            }


            #endregion
        }

        /// <summary>
        /// Applies one loader stage to the grid. Start sets the grid's data index to the first
        /// list. Back appends a batch. End appends any final ids and then hands the full id list to
        /// SortVirtualColumn. The record count always comes from e.AllListId.Count, not from the
        /// size of the batch.
        /// </summary>
        private void SetDisplay(Pro.Common.CommonHandler.CallBackEventArgs e, List<string> currentList)
        {
            #region

            switch (e.LoadState)
            {
                case Pro.Common.CommonHandler.CallBackEnumState.Start:
                    // Invoke blocks the loader until the UI has taken the first list. The index
                    // therefore exists before any later batch is queued for appending. The
                    // selected count is reset to 0 for the new result.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        BiddingSettingsDataHelper.GetBindingDataIndex(currentList);
                        GroupRecordCount.SelectedCountTextStr = 0 + "";
                    }));
                    break;
                case Pro.Common.CommonHandler.CallBackEnumState.Back:
                    // BeginInvoke lets the loader keep fetching while the UI appends this batch.
                    // The grid's back index and the record count are both updated from
                    // e.AllListId.Count.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BiddingSettingsDataHelper.BindingBackDataAdd(currentList);
                        ((MelriRio.Component.ProCustomDataGrid)MyListView).UpdateBackBindingDataIndex(e.AllListId.Count);
                        GroupRecordCount.RecordCountTextStr = e.AllListId.Count.ToString();
                    }));
                    break;
                case Pro.Common.CommonHandler.CallBackEnumState.End:
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // An empty final batch changes nothing on screen.
                        if (currentList.Count > 0)
                        {
                            BiddingSettingsDataHelper.BindingBackDataAdd(currentList);
                            ((MelriRio.Component.ProCustomDataGrid)MyListView).UpdateBackBindingDataIndex(e.AllListId.Count);
                            GroupRecordCount.RecordCountTextStr = e.AllListId.Count.ToString();
                        }
                    }));

                    // Called outside the dispatcher, so any in-memory rank sort runs on the
                    // loader's thread and only the rebinding is sent to the UI.
                    SortVirtualColumn(e.AllListId);
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Orders the full id list in memory for the rank and mobile-rank columns. These names have
        /// no entry in any sort mapping, so their queries reach this point with no SQL sort. It
        /// returns without change when no query has run, when the list is missing or empty, or when
        /// the sort is on any other column. The list is sorted in place, then the grid is rebound
        /// to it on the UI thread and its counters are reset. All three query types take the same
        /// steps.
        /// </summary>
        private void SortVirtualColumn(List<string> list)
        {
            if (Qpar == null || list == null || list.Count <= 0)
            {
                return;
            }

            switch (Qpar.QueryType)
            {
                case 1:
                    // SqlSorts is empty when the sort name found no mapping, which is always the
                    // case for rank. The ids are then ordered with ExCompareRank.
                    if (aSqlSort.ColumnName == "rank" && Qpar.SqlSorts.Count == 0)
                    {
                        list.Sort((x, y) => ExCompareRank(x, y));

                        // Invoke waits until the UI has rebound. The index is reset to the sorted
                        // list, the grid is told the new count, the selected count returns to 0,
                        // and the record count is read back from the grid's TotalCount.
                        Dispatcher.Invoke(new Action(() =>
                            {
                                BiddingSettingsDataHelper.GetBindingDataIndex(list);
                                MyListView.Binding(list.Count);
                                GroupRecordCount.SelectedCountTextStr = 0 + "";
                                GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();
                            }));
                    }

                    // Same steps for the mobile rank, with ExCompareMobileRank as the order.
                    if (aSqlSort.ColumnName == "mobilerank" && Qpar.SqlSorts.Count == 0)
                    {
                        list.Sort((x, y) => ExCompareMobileRank(x, y));

                        Dispatcher.Invoke(new Action(() =>
                        {
                            BiddingSettingsDataHelper.GetBindingDataIndex(list);
                            MyListView.Binding(list.Count);
                            GroupRecordCount.SelectedCountTextStr = 0 + "";
                            GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();
                        }));
                    }
                    break;
                case 2:
                    // Type 2 repeats the type-1 rank steps unchanged.
                    if (aSqlSort.ColumnName == "rank" && Qpar.SqlSorts.Count == 0)
                    {
                        list.Sort((x, y) => ExCompareRank(x, y));

                        Dispatcher.Invoke(new Action(() =>
                        {
                            BiddingSettingsDataHelper.GetBindingDataIndex(list);
                            MyListView.Binding(list.Count);
                            GroupRecordCount.SelectedCountTextStr = 0 + "";
                            GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();
                        }));
                    }

                    // Mobile-rank sort for type 2, the same as for type 1.
                    if (aSqlSort.ColumnName == "mobilerank" && Qpar.SqlSorts.Count == 0)
                    {
                        list.Sort((x, y) => ExCompareMobileRank(x, y));

                        Dispatcher.Invoke(new Action(() =>
                        {
                            BiddingSettingsDataHelper.GetBindingDataIndex(list);
                            MyListView.Binding(list.Count);
                            GroupRecordCount.SelectedCountTextStr = 0 + "";
                            GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();
                        }));
                    }
                    break;
                case 3:
                    // Type 3 repeats the same rank steps.
                    if (aSqlSort.ColumnName == "rank" && Qpar.SqlSorts.Count == 0)
                    {
                        list.Sort((x, y) => ExCompareRank(x, y));

                        Dispatcher.Invoke(new Action(() =>
                        {
                            BiddingSettingsDataHelper.GetBindingDataIndex(list);
                            MyListView.Binding(list.Count);
                            GroupRecordCount.SelectedCountTextStr = 0 + "";
                            GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();
                        }));
                    }

                    // Mobile-rank sort for type 3, the same as for the other types.
                    if (aSqlSort.ColumnName == "mobilerank" && Qpar.SqlSorts.Count == 0)
                    {
                        list.Sort((x, y) => ExCompareMobileRank(x, y));

                        Dispatcher.Invoke(new Action(() =>
                        {
                            BiddingSettingsDataHelper.GetBindingDataIndex(list);
                            MyListView.Binding(list.Count);
                            GroupRecordCount.SelectedCountTextStr = 0 + "";
                            GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();
                        }));
                    }
                    break;
            }
        }

        #endregion
    }
}
