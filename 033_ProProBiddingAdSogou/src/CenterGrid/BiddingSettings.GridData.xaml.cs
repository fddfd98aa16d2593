/*
 * Builds the rows of the keyword bidding grid and drives the surrounding view: select-all, rank
 * sorting, filter clearing, first-load setup, the task list and the left-hand trees.
 * LoadDataByIndex turns a window of positions in BiddingSettingsDataHelper.BindingDataIndex into
 * MBidKeywordView rows. It merges keyword records with bidding records, and it fills the dicRanks
 * and dicMobileRanks caches that the rank comparers later read when sorting. Selection is held in
 * BiddingSettingsDataHelper.DicIndexPos and pushed to the grid through BindingDataUpdate. Database
 * reads run on thread-pool threads, and WPF controls and child collections are changed only
 * through Dispatcher.BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Pro.ProjectInterfaces;
using Pro.Model;
using Pro.Model.Sogou;
using DB = Pro.Bll.Sogou;
using PJ = Pro.Model.TreeModels;
using System.Linq;
using Pro.RoutedProtocol;
using Pro.Common;
using MelriRio;
using Pro.Log;
using System.Windows.Input;
using System.IO;
using Pro.ProBiddingAd.Common;
using Pro.Model.Bidding;
using Pro.Bll;
using BLL = Pro.Bll.Bidding;
using Pro.ProBiddingAd.Sogou.Control;
using Pro.ProBiddingAd.Sogou.Model;
using System.Threading;
using Pro.Exceptions;
using MelriRio.Controls;
using System.Windows.Threading;

namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
    public partial class BiddingSettings
    {

        /// <summary>
        /// Reads positions start to start+count-1, stopping at the end of BindingDataIndex, and
        /// returns one row per non-null node found. For example, start 40, count 20 and 50 indexed
        /// items read positions 40 to 49, which gives 10 rows. The collected ids are also appended
        /// to the caller's indexs list, even when no row is produced.
        /// </summary>
        ObservableCollection<object> LoadDataByIndex(int start, int count, List<string> indexs)
        {
            List<string> list = new List<string>();
            for (int i = start; i < start + count; i++)
            {
                if (i >= BiddingSettingsDataHelper.BindingDataIndex.GetCount())
                {
                    break;
                }
                IndexNode node = BiddingSettingsDataHelper.BindingDataIndex[i];
                // The cast to object makes this a plain reference test, so any == operator defined
                // on IndexNode is not used.
                if ((object)node != null)
                {
                    list.Add(node.Index);
                }
            }
            indexs.AddRange(list);
            ObservableCollection<object> myViewsByIndex = new ObservableCollection<object>();
            if (list == null || list.Count == 0)
            {
                return myViewsByIndex;
            }
            // The bidding records for all ids are fetched in one call. They carry the bid settings
            // and, outside single-account mode, the account ids that decide which keyword queries
            // are run.
            List<MBiddingAll> mList = BLL.BBidding.GetMBiddingAllByKeywordIds(new DBKey { Type = DBType.ProjectAccountId }, list);
            List<VKeyWord> mShowList = new List<VKeyWord>();
            // With a single-account key, one keyword query covers every id. Otherwise the keyword
            // details are gathered account by account.
            if (aDBKey.Type == DBType.Account)
            {
                mShowList =  DB.BKeyword.GetBiddingList(aDBKey, list);
            }
            else
            {
                // Groups keyword ids by account. For example, records (A1,K1), (A1,K2) and (A2,K3)
                // give {A1:[K1,K2], A2:[K3]}. Only the keys are used: each per-account query still
                // passes the whole id list. An id with no bidding record adds no account here.
                Dictionary<Int64, List<long>> dicAccount = new Dictionary<long, List<long>>();
                foreach (MBiddingAll item in mList)
                {
                    if (dicAccount.ContainsKey(item.AccountId))
                    {
                        dicAccount[item.AccountId].Add(item.KeywordId);
                    }
                    else
                    {
                        dicAccount[item.AccountId] = new List<long> { item.KeywordId };
                    }
                }
                foreach (long aid in dicAccount.Keys)
                {
                    List<VKeyWord> dbShowList = DB.BKeyword.GetBiddingList(new DBKey { Type = DBType.Account, Key = aid.ToString() }, list);
                    if (dbShowList != null && dbShowList.Count > 0)
                    {
                        mShowList.AddRange(dbShowList);
                    }
                }
            }
            if (mShowList == null)
            {
                return myViewsByIndex;
            }
            // Rows follow the order of the index window, not the order of the query results. An id
            // found in neither source still gets a row, holding only defaults and
            // BiddingPause.Null.
            foreach (string keywordId in list)
            {
                // Convert.ToInt64 throws a FormatException if an index string is not numeric.
                // Nothing here catches it.
                long _id = Convert.ToInt64(keywordId);
                // Both lookups are linear scans, so building a window costs about ids × records
                // comparisons.
                VKeyWord item = mShowList.Find(c => c.KeyWordID == _id);
                MBidKeywordView view = new MBidKeywordView();
                view.BiddingPause = EBiddingPause.Null;
                if (null != item)
                {
                    if (dicAccountName.ContainsKey(item.AccountID))
                    {
                        view.AccountName = dicAccountName[item.AccountID];
                    }
                    view.AccountId = item.AccountID.ToString();

                    view.Keyworduuid = item.KeyWorduuid;
                    view.KeyWordID = item.KeyWordID;
                    view.KeyWord = item.KeyWord;
                    view.PlanId = item.PlanID;
                    view.GroupID = item.GroupID;
                    view.PlanName = item.VPlanName;
                    view.GroupName = item.VGroupName;
                    view.Price = item.Price;
                    view.MatchType = item.MatchType;
                    view.OnlineStatus = item.OnlineStatus;
                    view.Quality = item.Quality;
                    view.GroupPrice = item.GroupPrice;
                    view.SnapShotPath = item.SnapShotPath;
                    view.MobileSnapShotPath = item.MobileSnapShotPath;
                    view.PriceRatio = item.VPriceRate;
                    view.MobilePrice = item.VMobilePrice;
                    view.MobileQuality = item.MobileQuality;
                    // The setting is split on '-', and only the first segment is compared with two
                    // fixed literals. Each match enables exactly one of the two rank views. Any
                    // other value leaves both flags at their defaults.
                    if (!string.IsNullOrEmpty(view.BiddingShowSetting))
                    {
                        string[] showStrings = view.BiddingShowSetting.Split('-');
                        if (showStrings[0] == "\u641c\u7d22")
                        {
                            view.IsLookRankEnabled = true;
                            view.IsLookMobileRankEnabled = false;
                        }
                        else if (showStrings[0] == "\u79fb\u52a8")
                        {
                            view.IsLookRankEnabled = false;
                            view.IsLookMobileRankEnabled = true;
                        }
                    }
                }
                // When a bidding record exists, its account id and name replace the ones taken
                // from the keyword record. Its keyword text, plan and group fill the row only when
                // no keyword record was found.
                MBiddingAll itembid = mList.Find(c => c.KeywordId == _id);
                if (null != itembid)
                {
                    if (dicAccountName.ContainsKey(itembid.AccountId))
                    {
                        view.AccountName = dicAccountName[itembid.AccountId];
                    }
                    view.AccountId = itembid.AccountId.ToString();
                    view.Type = itembid.Type;
                    view.MinBid = itembid.MinBid;
                    view.MaxBid = itembid.MaxBid;
                    view.AdRankBegin = itembid.AdRankBegin;
                    view.AdRankEnd = itembid.AdRankEnd;
                    if (null == item)
                    {
                        view.KeyWordID = itembid.KeywordId;
                        view.KeyWord = itembid.Keyword;
                        view.PlanName = itembid.Campaign;
                        view.GroupName = itembid.AdGroupName;
                    }
                    view.BiddingPause = itembid.BiddingPause;
                    view.BiddingStatus = itembid.BiddingStatus;
                    view.FolderName = itembid.FolderName;
                    // The price-change flag is "0" for no change, "-1" when the price went down
                    // and "1" when it went up. For example, InitPrice 1.20 and CurrentPrice 0.95
                    // give "-1". The mobile flag below uses the same rule.
                    if (itembid.InitPrice == itembid.CurrentPrice)
                    {
                        view.PCPriceChange = "0";
                    }
                    else if (itembid.InitPrice > itembid.CurrentPrice)
                    {
                        view.PCPriceChange = "-1";
                    }
                    else
                    {
                        view.PCPriceChange = "1";
                    }
                    if (itembid.InitMobilePrice == itembid.MobilePrice)
                    {
                        view.MobilePriceChange = "0";
                    }
                    else if (itembid.InitMobilePrice > itembid.MobilePrice)
                    {
                        view.MobilePriceChange = "-1";
                    }
                    else
                    {
                        view.MobilePriceChange = "1";
                    }
                    // Ways decides where the record's current position and rank go. The first pair
                    // of ways (one of them Fixed) writes the PC fields and dicRanks. The second
                    // pair writes the mobile fields and dicMobileRanks. Any other way writes
                    // neither.
                    if (itembid.Ways.Equals(EBiddingWays.PC\u4F18\u5148) || itembid.Ways.Equals(EBiddingWays.Fixed))
                    {
                        view.Price = itembid.CurrentPrice;
                        // A mobile price of 0 keeps the mobile price that came from the keyword
                        // record.
                        if (itembid.MobilePrice != 0)
                        {
                            view.MobilePrice = itembid.MobilePrice;
                        }
                        view.PostionType = itembid.CurrentPostion;
                        view.CurrentRank = itembid.CurrentRank;
                        // A cache entry is written only when absent. An entry already held for
                        // this keyword wins, and it is copied back onto the row further down.
                        if (!dicRanks.ContainsKey(view.KeyWordID.ToString()))
                        {
                            dicRanks[view.KeyWordID.ToString()] = new MBidKeywordRank { PostionType = view.PostionType, Rank = view.CurrentRank };
                        }
                    }
                    else if (itembid.Ways.Equals(EBiddingWays.\u79FB\u52A8\u4F18\u5148) || itembid.Ways.Equals(EBiddingWays.\u79FB\u52A8))
                    {
                        view.Price = itembid.CurrentPrice;
                        if (itembid.MobilePrice != 0)
                        {
                            view.MobilePrice = itembid.MobilePrice;
                        }
                        view.MobilePostionType = itembid.CurrentPostion;
                        view.CurrentMobileRank = itembid.CurrentRank;
                        if (!dicMobileRanks.ContainsKey(view.KeyWordID.ToString()))
                        {
                            dicMobileRanks[view.KeyWordID.ToString()] = new MBidKeywordRank { PostionType = view.MobilePostionType, Rank = view.CurrentMobileRank };
                        }
                    }
                    view.InitPrice = itembid.InitPrice;
                    view.InitMobilePrice = itembid.InitMobilePrice;
                    view.Ways = itembid.Ways;
                    view.Status = itembid.CompleteStatus;
                    view.PreAdUrl = itembid.PreAdUrl;
                    view.BidUrl = itembid.BidUrl;
                    view.LastAdUrl = itembid.LastAdUrl;

                    // Snapshot paths from the keyword record take precedence. The loadDataSnapt
                    // dictionaries fill only paths that are still empty.
                    if (string.IsNullOrEmpty(view.SnapShotPath))
                    {
                        if (loadDataSnaptPath.ContainsKey(itembid.KeywordId.ToString()))
                        {
                            view.SnapShotPath = loadDataSnaptPath[itembid.KeywordId.ToString()];
                        }
                    }
                    if (string.IsNullOrEmpty(view.MobileSnapShotPath))
                    {
                        if (loadDataSnaptMobilePath.ContainsKey(itembid.KeywordId.ToString()))
                        {
                            view.MobileSnapShotPath = loadDataSnaptMobilePath[itembid.KeywordId.ToString()];
                        }
                    }
                    // Rank-change markers are looked up by keyword id. They are applied only to
                    // rows that have a bidding record.
                    if (PCrankchangeDictionary.ContainsKey(view.KeyWordID.ToString()))
                    {
                        view.RankChange = PCrankchangeDictionary[view.KeyWordID.ToString()];
                    }
                    if (mobileRankChangeDictionary.ContainsKey(view.KeyWordID.ToString()))
                    {
                        view.MobileRankChange = mobileRankChangeDictionary[view.KeyWordID.ToString()];
                    }
                }
                // The cached rank is applied to every row, including rows without a bidding
                // record. This lets a keyword keep the position cached for it earlier.
                if (dicRanks.ContainsKey(view.KeyWordID.ToString()))
                {
                    view.PostionType = dicRanks[view.KeyWordID.ToString()].PostionType;
                    view.CurrentRank = dicRanks[view.KeyWordID.ToString()].Rank;
                }
                if (dicMobileRanks.ContainsKey(view.KeyWordID.ToString()))
                {
                    view.MobilePostionType = dicMobileRanks[view.KeyWordID.ToString()].PostionType;
                    view.CurrentMobileRank = dicMobileRanks[view.KeyWordID.ToString()].Rank;
                }
                // A snapshot path is set only inside the keyword-record or bidding-record
                // branches, and both of those set AccountId, so the parse has a value here. The
                // boolean marks the PC entry (false) or the mobile entry (true).
                if (!string.IsNullOrEmpty(view.SnapShotPath))
                {
                    lastCheckRank.UpdateList(long.Parse(view.AccountId), view.KeyWordID, false, view.SnapShotRegion);
                }
                if (!string.IsNullOrEmpty(view.MobileSnapShotPath))
                {
                    lastCheckRank.UpdateList(long.Parse(view.AccountId), view.KeyWordID, true, view.SnapShotRegion);
                }
                // Rows with no account, meaning neither source matched, skip the check-rank lookup
                // instead of parsing an empty string.
                var checkRankRegion = string.IsNullOrEmpty(view.AccountId) ? null : lastCheckRank.GetModel(long.Parse(view.AccountId), view.KeyWordID);
                if (null != checkRankRegion)
                {
                    // An empty value or "-" counts as a missing ad URL, and the one from the last
                    // check-rank model is used instead.
                    if (string.IsNullOrEmpty(view.PreAdUrl) || view.PreAdUrl == "-")
                    {
                        view.PreAdUrl = checkRankRegion.PreAdUrl;
                    }
                    if (string.IsNullOrEmpty(view.LastAdUrl) || view.LastAdUrl == "-")
                    {
                        view.LastAdUrl = checkRankRegion.LastAdUrl;
                    }
                }
                myViewsByIndex.Add(view);
            }
            // The fetched lists are cleared once the rows are built. The rows keep their own
            // copies of the values they need.
            mList.Clear();
            mShowList.Clear();
            return myViewsByIndex;
        }

        private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The select-all command is always available, whatever the grid's current state.
            e.CanExecute = true;
        }

        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SelectAll();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            UnSelectAll();
        }

        /// <summary>
        /// Does nothing when nothing is selected. Otherwise it empties the selection map, rebinds
        /// the grid for aDBKey and unticks the header checkbox through
        /// MelriRio.ThreadContext.InvokeOnCheck.
        /// </summary>
        private void UnSelectAll()
        {
            if (BiddingSettingsDataHelper.DicIndexPos.Count != 0)
            {
                BiddingSettingsDataHelper.DicIndexPos.Clear();
                BiddingSettingsDataHelper.BindingDataUpdate(aDBKey);
                MelriRio.ThreadContext.InvokeOnCheck(delegate
                {
                    this.SelectAllCheck.IsChecked = false;
                }, this);
            }
        }

        /// <summary>
        /// Skips the work when the selection map already has as many entries as the index.
        /// Otherwise it rebuilds the map by walking the linked list from its first node, mapping
        /// each Index to its position. For example, nodes a, b, c give {a:0, b:1, c:2}.
        /// Dictionary.Add throws if the same Index occurs twice.
        /// </summary>
        private void SelectAll()
        {
            if (BiddingSettingsDataHelper.DicIndexPos.Count != BiddingSettingsDataHelper.BindingDataIndex.GetCount())
            {
                BiddingSettingsDataHelper.DicIndexPos.Clear();
                MyLinkedListNode<IndexNode> itemNode = BiddingSettingsDataHelper.BindingDataIndex.ListDynamic.GetFirst();
                for (int i = 0; itemNode != null; i++)
                {
                    BiddingSettingsDataHelper.DicIndexPos.Add(itemNode.Data.Index, i);
                    itemNode = itemNode.Next;
                }
                BiddingSettingsDataHelper.BindingDataUpdate(aDBKey);
                MelriRio.ThreadContext.InvokeOnCheck(delegate
                {
                    this.SelectAllCheck.IsChecked = true;
                }, this);
            }
        }

        /// <summary>
        /// Orders two keyword ids by the PC rank score, giving 1 when x scores higher in ascending
        /// order. A non-zero result is negated for DESC sorting. Ties stay 0 either way.
        /// </summary>
        private int ExCompareRank(string xid, string yid)
        {
            double x = RankToInt(xid);
            double y = RankToInt(yid);
            int com = 0;
            if (x == y)
            {
                com = 0;
            }
            else if (x > y)
            {
                com = 1;
            }
            else
            {
                com = -1;
            }
            if (com != 0)
            {
                if (aSqlSort.Order == Pro.Model.Order.DESC)
                {
                    com = -com;
                }
            }
            return com;
        }

        /// <summary>
        /// The score is a base set by the position type plus 1/rank. The four ranked cases use
        /// bases 4, 3, 2 and 1, and one further case scores a flat 0. A rank of 0 adds nothing, and
        /// an unknown type or an id missing from dicRanks scores -1. For example, the base-4 type
        /// at rank 2 gives 4.5 and at rank 1 gives 5. A lower rank number therefore scores higher
        /// within its type, and rank 1 reaches exactly the next type's base.
        /// </summary>
        private double RankToInt(string itemid)
        {
            double d = 0;
            MBidKeywordRank rank = null;

            if (dicRanks.TryGetValue(itemid, out rank))
            {
                switch (rank.PostionType)
                {
                    case EPostionType.\u5934:
                        d = 0;
                        break;
                    case EPostionType.\u9996:
                        d = 4;
                        double i1 = Convert.ToDouble(rank.Rank);
                        if (i1 == 0)
                        {
                            break;
                        }
                        d = d + 1 / i1;
                        break;
                    case EPostionType.\u4E2D:
                        d = 3;
                        double i2 = Convert.ToDouble(rank.Rank);
                        if (i2 == 0)
                        {
                            break;
                        }
                        d = d + 1 / i2;
                        break;
                    case EPostionType.\u5C3E:
                        d = 2;
                        double i3 = Convert.ToDouble(rank.Rank);
                        if (i3 == 0)
                        {
                            break;
                        }
                        d = d + 1 / i3;
                        break;
                    case EPostionType.\u6216:
                        d = 1;
                        double i4 = Convert.ToDouble(rank.Rank);
                        if (i4 == 0)
                        {
                            break;
                        }
                        d = d + 1 / i4;
                        break;
                    default:
                        d = -1;
                        break;
                }
            }
            else
            {
                d = -1;
            }
            return d;
        }

        /// <summary>
        /// Same ordering as the PC comparer, but scored from the mobile rank cache.
        /// </summary>
        private int ExCompareMobileRank(string xid, string yid)
        {
            double x = MobileRankToInt(xid);
            double y = MobileRankToInt(yid);
            int com = 0;
            if (x == y)
            {
                com = 0;
            }
            else if (x > y)
            {
                com = 1;
            }
            else
            {
                com = -1;
            }
            if (com != 0)
            {
                if (aSqlSort.Order == Pro.Model.Order.DESC)
                {
                    com = -com;
                }
            }
            return com;
        }

        /// <summary>
        /// Same scoring table as RankToInt, read from dicMobileRanks. Ids missing from that cache
        /// score -1 and fall below every ranked keyword.
        /// </summary>
        private double MobileRankToInt(string itemid)
        {
            double d = 0;
            MBidKeywordRank rank = null;

            if (dicMobileRanks.TryGetValue(itemid, out rank))
            {
                switch (rank.PostionType)
                {
                    case EPostionType.\u5934:
                        d = 0;
                        break;
                    case EPostionType.\u9996:
                        d = 4;
                        double i1 = Convert.ToDouble(rank.Rank);
                        if (i1 == 0)
                        {
                            break;
                        }
                        d = d + 1 / i1;
                        break;
                    case EPostionType.\u4E2D:
                        d = 3;
                        double i2 = Convert.ToDouble(rank.Rank);
                        if (i2 == 0)
                        {
                            break;
                        }
                        d = d + 1 / i2;
                        break;
                    case EPostionType.\u5C3E:
                        d = 2;
                        double i3 = Convert.ToDouble(rank.Rank);
                        if (i3 == 0)
                        {
                            break;
                        }
                        d = d + 1 / i3;
                        break;
                    case EPostionType.\u6216:
                        d = 1;
                        double i4 = Convert.ToDouble(rank.Rank);
                        if (i4 == 0)
                        {
                            break;
                        }
                        d = d + 1 / i4;
                        break;
                    default:
                        d = -1;
                        break;
                }
            }
            else
            {
                d = -1;
            }
            return d;
        }

        /// <summary>
        /// Clears both the text filter and the template filter, hides their labels, empties the
        /// search box, reloads the left search settings and then reloads the grid.
        /// </summary>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            Filter_LabelControl.FilterTextContext = string.Empty;
            Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
            Filter_LabelControl.FilterTemplateContext = string.Empty;
            Filter_LabelControl.FilterTemplateVisibility = Visibility.Collapsed;
            TextBox_SearchValue.ClearValue();
            QuickSearchManager.LoadingSetting(LeftSearchView);

            loadDataView(true);
        }

        /// <summary>
        /// Clears only the text filter. The template filter and the left search view are left as
        /// they are.
        /// </summary>
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            Filter_LabelControl.FilterTextContext = string.Empty;
            Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
            TextBox_SearchValue.ClearValue();
            loadDataView(true);
        }

        /// <summary>
        /// Clears only the template filter. It reloads the left search settings, and the search box
        /// text is kept.
        /// </summary>
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            Filter_LabelControl.FilterTemplateContext = string.Empty;
            Filter_LabelControl.FilterTemplateVisibility = Visibility.Collapsed;
            QuickSearchManager.LoadingSetting(LeftSearchView);
            loadDataView(true);
        }

        #region 手动操作
        /// <summary>
        /// Focuses the grid text box and selects its whole content on press. Marking the event
        /// handled stops the TextBox's own mouse handling from replacing that selection with a
        /// caret.
        /// </summary>
        private void GridTextBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }
            tb.Focus();
            tb.SelectAll();
            e.Handled = true;
        }
        #endregion

        #region 数据展示
        private void ColumnRankShow_Click(object sender, RoutedEventArgs e)
        {
            // Passes 0 to the shared rank view.
            CommonViewRank(0);
        }
        #endregion
        #region
        private void BiddingSettings_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree. The flag applies
            // the settings only on the first load of this instance.
            if (!Treeloaded)
            {
                Treeloaded = true;
                ISettings set = new ISettings();
                set.AddItem = Settings;
                BiddingSettings_SettingChanged_Event(set);
            }
            // The account a routed request named (ProjectMain.accountID) is selected once.
            foreach (MyTreeViewItem tree in LeftRecordView.Items)
                if (tree.ItemId == ProjectMain.accountID)
                    tree.IsSelected = true;
            // The routed account id is reset after use, so later loads do not select that account
            // again.
            ProjectMain.accountID = null;
            LoadingSmallAccount();
            // With no usable account, the view shows a message, routes to account management and
            // skips all loading below.
            if (!ProIsEnabled)
            {
                MessageDialog.Show("当前没有合适的搜狗推广账户，请先添加搜狗推广账户！", "提示信息", MessageBoxButton.OK);
                if (Routed_Event != null)
                {
                    Routed_Event(new Routed { Navigation = NavigationType.AccountManagement, Operation = OperationType.Change, Value = "账户管理" });
                }
                return;
            }
            // The keyword counts load on a pool thread. The calls after it either queue their own
            // background work or read the database on this thread.
            System.Threading.ThreadPool.QueueUserWorkItem(Loading);
            loadBiddinguuidData();
            reloadfolder();
            loadDataViewTask();
            // SetAccountInfos runs synchronously before the label check, so dicAccountTime is
            // already filled when the update time is looked up.
            SetAccountInfos();
            CleanInvalidData();
            // The update-time label is filled only when empty, from the selected account's
            // CreateTime in yyyy-MM-dd HH:mm:ss form.
            if (null == label_navigation_updatetime.Content)
            {
                if (null != LeftRecordView)
                {
                    if (null != LeftRecordView.SelectedItem)
                    {
                        MyTreeViewItem myNode = LeftRecordView.SelectedItem as MyTreeViewItem;
                        if (dicAccountTime != null && dicAccountTime.ContainsKey(Convert.ToInt64(myNode.ItemId)))
                        {
                            label_navigation_updatetime.Content = dicAccountTime[Convert.ToInt64(myNode.ItemId)].ToString("yyyy-MM-dd HH:mm:ss");
                        }
                    }
                }
            }
            Grid_Left_Header.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Rebuilds dicAccountTime with one account record per known account. Accounts with no
        /// record are left out. When no account names are known, the previous contents are kept.
        /// </summary>
        private void SetAccountInfos()
        {
            if (dicAccountName.Count <= 0)
            {
                return;
            }
            dicAccountTime.Clear();
            MAccount maccount = new MAccount();
            foreach (long accountid in dicAccountName.Keys)
            {
                maccount = DB.BAccount.GetMAccount(new DBKey { Key = accountid.ToString(), Type = DBType.Account });
                if (null != maccount)
                {
                    dicAccountTime.Add(accountid, maccount.CreateTime);
                }
            }
        }

        /// <summary>
        /// The flag is set before the account check, so the clean-up is attempted at most once per
        /// instance even if no accounts were known at that moment.
        /// </summary>
        private void CleanInvalidData()
        {
            if (IsCleanInvalidData)
            {
                return;
            }
            IsCleanInvalidData = true;
            if (dicAccountName.Count == 0)
            {
                return;
            }
            // One AccountId key is built per known account and handed, with an AccountSet key, to
            // the clean-up job, which Start launches.
            List<DBKey> accountkeys = new List<DBKey>();
            foreach (long accountId in dicAccountName.Keys)
            {
                accountkeys.Add(new DBKey { Type = DBType.AccountId, Key = accountId.ToString() });
            }
            CleanInvalidDataBase ciddb = new CleanInvalidDataBase(accountkeys, new DBKey { Type = DBType.AccountSet });
            ciddb.Start();
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// This overload queues the load with an empty MDataView, so every filter field has its
        /// default value.
        /// </summary>
        private void loadDataViewTask(object value)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(_loadDataViewTask, new MDataView { });
        }
        /// <summary>
        /// The filter state is read here, on the calling UI thread, because WPF controls cannot be
        /// read from the pool thread that runs the load.
        /// </summary>
        private void loadDataViewTask()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(_loadDataViewTask
                    , new MDataView
                    {
                        IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
                        Tree = LeftRecordView.SelectedItem as MyTreeViewItem,
                        Search = LeftSearchView.SelectedItem as MyTreeViewItem,
                        SearchValue = TextBox_SearchValue.GetLines()
                    });
        }
        /// <summary>
        /// The lock makes concurrent loads run one at a time. It covers the query and the posting
        /// of UI work, not the execution of that UI work. Both BeginInvoke calls are queued in
        /// order, so the clear runs before the new binding.
        /// </summary>
        private void _loadDataViewTask(object value)
        {
            MDataView mDataView = value as MDataView;
            if (mDataView == null) return;
            lock (_loadDataViewTask_lock)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.MyListViewTask.Indexs = new List<string>();
                    this.MyListViewTask.MyItemsClear();
                }));

                List<SqlWhere> wheres = new List<SqlWhere>();
                // Keeps only tasks whose 是否下载 column holds neither "0" nor "1".
                wheres.Add(new SqlWhere() { TableName = "Task", ColumnName = ETask.\u662F\u5426\u4E0B\u8F7D.ToString(), Search = SearchSign.NotIn, Value = new string[] { "0", "1" } });
                List<string> indexs = new List<string>();
                indexs = BLL.BTask.GetTaskuuid(aDBKeyBid, wheres);

                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The selected-task count resets to 0 because the list is rebound from
                    // scratch.
                    Lb_SelectedTask.Content = 0;
                    this.MyListViewTask.Indexs = indexs;
                    Lb_TotalTask.Content = this.MyListViewTask.TotalCount.ToString();
                    this.MyListViewTask.Binding();
                }));
            }
        }
        #endregion

        #region 左侧目录
        void reloadfolder()
        {
            // Queues the folder tree for refilling on a pool thread. Its node type chooses the
            // branch that TreeLoading takes.
            ThreadPool.QueueUserWorkItem(TreeLoading, folderTree);
        }

        /// <summary>
        /// Reads the number of bidding keywords and the number of keyword tasks on the pool thread,
        /// then writes both labels on the UI thread.
        /// </summary>
        void Loading(object value)
        {
            int count = BLL.BBidding.GetKeywordBiddingCount(aDBKeyBid);
            int count2 = BLL.BTask.GetKeywordTaskCount(aDBKeyBid);
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Lb_BidKeywordNum.Content = count;
                Lb_BidKeywordNumSuccess.Content = count2;
            }));
        }

        /// <summary>
        /// Fills the children of one tree node on a pool thread: plans under a project, groups
        /// under a campaign, folders under the bid root; the hidden folder node (Folder) refills
        /// the 文件夹 tab and the folder combo on the UI thread. Other node types are ignored. Database
        /// reads happen here, and the child collection is changed only on the UI thread.
        /// </summary>
        void TreeLoading(object value)
        {
            MyTreeViewItem tree = value as MyTreeViewItem;
            if (tree == null)
            {
                return;
            }
            switch (tree.IItemType)
            {
                case PJ.TreeItemType.Project:
                    {
                        List<MPlan> list = DB.BPlan.GetTreePlans(tree.DBKey);
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            tree.ChildsCollection.Clear();
                            if (list != null && list.Count != 0)
                            {
                                foreach (MPlan item in list)
                                {
                                    // Each child's DBKey comes from the plan's own account, while
                                    // ID and OnlyFlag are copied from the parent's account entry
                                    // in AccountInfoDic.
                                    MyTreeViewItem node = new MyTreeViewItem
                                    {
                                        ItemName = item.PlanName,
                                        DBKey = new DBKey { Key = item.AccountID.ToString(), Type = DBType.Account },
                                        ID = AccountInfoDic.GetItem(tree.DBKey.Key).ID,
                                        OnlyFlag = AccountInfoDic.GetItem(tree.DBKey.Key).OnlyFlag,
                                        Platform = (TreeItemPlatform)PlatformType.Sogou,
                                        ItemId = item.PlanId.ToString(),
                                        IItemType = PJ.TreeItemType.Campaign,
                                    };
                                    tree.ChildsCollection.Add(node);
                                    // Each new plan node is queued in turn so its groups load.
                                    // Group nodes are not queued again, so loading stops one level
                                    // below the plans.
                                    ThreadPool.QueueUserWorkItem(TreeLoading, node);
                                }
                            }
                        }));
                    }
                    break;
                case PJ.TreeItemType.Campaign:
                    {
                        List<MGroup> list = DB.BGroup.GetTreeGroups(tree.DBKey, tree.ItemId);
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            tree.ChildsCollection.Clear();
                            if (list != null && list.Count != 0)
                            {
                                foreach (MGroup item in list)
                                {
                                    MyTreeViewItem node = new MyTreeViewItem
                                    {
                                        ItemName = item.GroupName,
                                        DBKey = new DBKey { Key = item.AccountID.ToString(), Type = DBType.Account },
                                        ID = AccountInfoDic.GetItem(tree.DBKey.Key).ID,
                                        OnlyFlag = AccountInfoDic.GetItem(tree.DBKey.Key).OnlyFlag,
                                        Platform = (TreeItemPlatform)PlatformType.Sogou,
                                        ItemId = item.GroupId.ToString(),
                                        IItemType = PJ.TreeItemType.KeyWordGroup
                                    };
                                    tree.ChildsCollection.Add(node);
                                }
                            }
                        }));
                    }
                    break;
                case PJ.TreeItemType.Folder:
                    // No database read is done here. The folder list is rebuilt entirely on the UI
                    // thread.
                    this.Dispatcher.BeginInvoke(new Action(() => GetLocalFolderList(tree.ItemType, tree)));
                    break;
                case PJ.TreeItemType.BidRoot:
                    {
                        try
                        {
                            List<MFolder> list = BLL.BFolder.GetTreeFolders(tree.DBKey);
                            // A null result leaves the existing children untouched, while an empty
                            // list clears them.
                            if (list == null)
                            {
                                return;
                            }
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                tree.ChildsCollection.Clear();
                                if (list != null && list.Count != 0)
                                {
                                    foreach (MFolder item in list)
                                    {
                                        MyTreeViewItem node = new MyTreeViewItem
                                        {
                                            ItemName = item.Name,
                                            DBKey = new DBKey { Key = item.Accountid.ToString(), Type = DBType.Account },
                                            ID = AccountInfoDic.GetItem(tree.DBKey.Key).ID,
                                            OnlyFlag = AccountInfoDic.GetItem(tree.DBKey.Key).OnlyFlag,
                                            Platform = (TreeItemPlatform)PlatformType.Sogou,
                                            ItemId = item.Folderuuid,
                                            IItemType = PJ.TreeItemType.BidFolder
                                        };
                                        tree.ChildsCollection.Add(node);
                                    }
                                }
                            }));
                        }
                        catch (Exception ex)
                        {
                            // Only errors from the folder query are caught here. The queued UI
                            // update runs later on the dispatcher, outside this try block.
                            MyLog.BiddingSogou.Print.Error("加载调价文件夹树异常", ex);
                        }
                    }
                    break;
            }
        }
        #endregion
    }
}
