/*
 * Builds the grid rows and handles user actions for the Sogou bidding settings page.
 * LoadingDataBase and LoadingDataBaseTask turn lists of id strings into row arrays in request
 * order, merging keyword data, bidding records, cached ranks, account names and snapshot paths
 * held in page dictionaries. Selecting a tree node sets aDBKey, updates the navigation labels and
 * reloads the grid. Account add, remove and update notifications keep the tree, accountDictionary,
 * dicAccountName and ProjectMain.Settings in step, then reapply permission limits. The button
 * handlers start, edit and pause PC bidding rules through BBidding and the BiddingRule dialog,
 * then rebind the list and reload the task view.
 */
#region using

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Pro.Analytics;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Permissions;
using Pro.Model.Sogou;
using Pro.Model.TreeModels;
using Pro.ProBiddingAd.Sogou.Control;
using Pro.ProBiddingAd.Sogou.Editor;
using Pro.ProBiddingAd.Sogou.Model;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.API.Sogou;
using BiddingOverflow = Pro.ProBiddingAd.Shenma.Control.BiddingOverflow;

#endregion

namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
    public partial class BiddingSettings
    {
        #region 委托实现

        /// <summary>
        /// Returns one MBidKeywordView per id, in the order of ids, so the array lines up with the
        /// requested rows. A null or empty list gives an empty array. Bidding records are always
        /// read from the User store. Keyword details come from aDBKey when it is an Account key;
        /// otherwise they come from each account that owns one of the bidding records.
        /// </summary>
        private System.Array LoadingDataBase(List<string> ids)
        {
            var result = new List<MBidKeywordView>();
            if (ids == null || ids.Count == 0)
            {
                return result.ToArray();
            }
            //竞价关键词
            var bidList = BBidding.GetMBiddingAllByKeywordIds(new DBKey { Type = DBType.User }, ids);
            //总关键词列表
            List<VKeyWord> kwList = new List<VKeyWord>();
            //判断来源
            if (aDBKey.Type == DBType.Account)
            {
                //账户调价
                kwList = BKeyword.GetBiddingList(aDBKey, ids);
            }
            else
            {
                //用户调价模式
                var biddingAccounts = new Dictionary<long, List<long>>();
                // Groups keyword ids by owning account. For example, records (A,1), (A,2), (B,3)
                // give A→[1,2] and B→[3]. Only the account keys are used below: each account is
                // queried with the full ids list, not with its own group.
                foreach (var bid in bidList)
                {
                    if (biddingAccounts.ContainsKey(bid.AccountId))
                        biddingAccounts[bid.AccountId].Add(bid.KeywordId);
                    else
                        biddingAccounts[bid.AccountId] = new List<long>() { bid.KeywordId };
                }
                foreach (var accId in biddingAccounts.Keys)
                {
                    // Results from the per-account queries are appended to kwList. An account that
                    // returns null or nothing adds no rows.
                    var kwAccount = BKeyword.GetBiddingList(new DBKey { Type = DBType.Account, Key = accId.ToString() }, ids);
                    if (kwAccount != null && kwAccount.Count > 0)
                        kwList.AddRange(kwAccount);
                }
            }
            // When the account query returns null, no rows are built at all, even for ids that
            // have bidding records.
            if (kwList == null)
            {
                return result.ToArray();
            }
            foreach (var strId in ids)
            {
                // Convert.ToInt64 throws on an id that is not numeric or does not fit in a long,
                // so callers must pass numeric keyword ids.
                var id = Convert.ToInt64(strId);
                var keyword = kwList.Find(c => c.KeyWordID == id);
                var model = new MBidKeywordView();
                // Starts at the enum value -1 and is replaced only when a bidding record exists,
                // so rows with no record keep -1.
                model.BiddingPause = (EBiddingPause) (-1);
                if (keyword != null)
                {
                    // The account name is filled only for accounts known to dicAccountName;
                    // otherwise it stays empty.
                    if (dicAccountName.ContainsKey(keyword.AccountID))
                    {
                        model.AccountName = dicAccountName[keyword.AccountID];
                    }
                    model.AccountId = keyword.AccountID.ToString();
                    model.Keyworduuid = keyword.KeyWorduuid;
                    model.KeyWordID = keyword.KeyWordID;
                    model.KeyWord = keyword.KeyWord;
                    model.PlanId = keyword.PlanID;
                    model.GroupID = keyword.GroupID;
                    model.PlanName = keyword.VPlanName;
                    model.GroupName = keyword.VGroupName;
                    model.Price = keyword.Price;
                    model.MatchType = keyword.MatchType;
                    model.OnlineStatus = keyword.OnlineStatus;
                    model.Quality = keyword.Quality;
                    model.GroupPrice = keyword.GroupPrice;
                    model.SnapShotPath = keyword.SnapShotPath;
                    model.MobileSnapShotPath = keyword.MobileSnapShotPath;
                }
                // Bidding record values are applied after keyword values, so for fields both
                // sources set, the bidding record wins. These fields are AccountName, AccountId
                // and Price. For example, a keyword Price of 1.5 and a CurrentPrice of 2.0 give a
                // row price of 2.0.
                var biddingall = bidList.Find(c => c.KeywordId == id);
                if (biddingall != null)
                {
                    if (dicAccountName.ContainsKey(biddingall.AccountId))
                    {
                        model.AccountName = dicAccountName[biddingall.AccountId];
                    }
                    model.AccountId = biddingall.AccountId.ToString();
                    model.Type = biddingall.Type;
                    model.MinBid = biddingall.MinBid;
                    model.MaxBid = biddingall.MaxBid;
                    model.AdRankBegin = biddingall.AdRankBegin;
                    model.AdRankEnd = biddingall.AdRankEnd;
                    //不存在调价关键词
                    if (keyword == null)
                    {
                        // Identity and names come from the bidding record only when no keyword
                        // matched. This way a bidded keyword that is missing from the account data
                        // still shows with its name, plan and group.
                        model.KeyWordID = biddingall.KeywordId;
                        model.KeyWord = biddingall.Keyword;
                        model.PlanName = biddingall.Campaign;
                        model.GroupName = biddingall.AdGroupName;
                    }
                    model.BiddingPause = biddingall.BiddingPause;
                    model.BiddingStatus = biddingall.BiddingStatus;
                    model.FolderName = biddingall.FolderName;
                    model.PostionType = biddingall.CurrentPostion;
                    model.CurrentRank = biddingall.CurrentRank;
                    model.Price = biddingall.CurrentPrice;
                    model.Ways = biddingall.Ways;
                    model.Status = biddingall.CompleteStatus;
                    // The cached snapshot in loadDataSnaptPath, keyed by keyword id text, is used
                    // only when the keyword data supplied no snapshot path.
                    if (string.IsNullOrEmpty(model.SnapShotPath))
                    {
                        if (loadDataSnaptPath.ContainsKey(biddingall.KeywordId.ToString()))
                        {
                            model.SnapShotPath = loadDataSnaptPath[biddingall.KeywordId.ToString()];
                        }
                    }
                }
                else
                {
                    // Without a bidding record, position and rank come from the dicRanks cache.
                    // That cache is cleared after an account download.
                    if (dicRanks.ContainsKey(model.KeyWordID.ToString()))
                    {
                        model.PostionType = dicRanks[model.KeyWordID.ToString()].PostionType;
                        model.CurrentRank = dicRanks[model.KeyWordID.ToString()].Rank;
                    }
                }
                result.Add(model);
            }
            bidList.Clear();
            kwList.Clear();
            return result.ToArray();
        }

        #endregion 委托实现

        #region 营销模块的事件

        /// <summary>
        /// Marking the event handled stops it from bubbling further up the WPF element tree.
        /// </summary>
        private void LeftRecordView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            var newItem = e.NewValue as MyTreeViewItem;
            TreeItemChanged(newItem);
            e.Handled = true;
        }

        /// <summary>
        /// Applies a tree selection. It stores the node's key, resets checked items, updates the
        /// navigation labels from the owning account or folder, and reloads the grid.
        /// </summary>
        private void TreeItemChanged(MyTreeViewItem tree)
        {
            // Passed to loadDataView; it is false only when a folder is selected.
            var tag = true;
            if (tree == null) return;
            tree.BringIntoView();
            // aDBKey is set first because the navigation helpers, the download button state and
            // loadDataView all read it.
            aDBKey = tree.DBKey;
            // The loop only ends if unchecking an item removes it from TreeItemList. Otherwise it
            // keeps reading index 0.
            while (TreeItemList.Count >0)
            {
                var item = TreeItemList[0];
                item.IsChecked = false;;
            }
            switch (tree.ItemType)
            {
                case TreeItemType.Account:
                    Navigation_Account(tree);
                    break;

                // A group node reaches its account by going two MyTreeViewItem ancestors up; a
                // campaign node goes one up. This follows the account, then campaign, then group
                // nesting of the tree.
                case TreeItemType.Group:
                    var tGroup = GetAncestor<MyTreeViewItem>(tree);
                    var tList = GetAncestor<MyTreeViewItem>(tGroup);
                    Navigation_Account(tList);
                    break;

                case TreeItemType.Campaign:
                    var tList1 = GetAncestor<MyTreeViewItem>(tree);
                    Navigation_Account(tList1);
                    break;
                case TreeItemType.Folder:
                    Navigation_Folder(tree);
                    tag = false;
                    break;
            }
            // Download is enabled only for account selections, matching the Account check in
            // But_Down_Click.
            But_Down.IsEnabled = aDBKey.Type == DBType.Account;
            Thread.Sleep(10);
            loadDataView(tag);
        }

        /// <summary>
        /// Walks up the visual tree with VisualTreeHelper until it finds an ancestor of type T. It
        /// starts at the parent, so the reference itself is never returned.
        /// </summary>
        public static T GetAncestor<T>(DependencyObject reference)
            where T : DependencyObject
        {
            var parent = System.Windows.Media.VisualTreeHelper.GetParent(reference);
            while (!(parent is T))
            {
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }

            return (parent != null) ? (T)parent : null;
        }

        /// <summary>
        /// Stores the account node in label_navigation_account.Tag and _currentAccount. The
        /// settings handler compares against that Tag to decide whether to reload. The update time
        /// is shown only when dicAccountTime has an entry for the account; otherwise the time label
        /// keeps its previous visibility and text.
        /// </summary>
        private void Navigation_Account(MyTreeViewItem tree)
        {
            if (tree == null) return;
            LabTs.Content = "当前账户：";
            label_navigation_account.Content = tree.Header;
            label_navigation_account.Tag = tree;
            _currentAccount = tree;
            if (dicAccountTime.ContainsKey(Convert.ToInt64(tree.ItemId)))
            {
                LabTsTime.Visibility = System.Windows.Visibility.Visible;
                label_navigation_updatetime.Content = dicAccountTime[Convert.ToInt64(tree.ItemId)].ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// For a folder, the update-time caption is hidden and the time text is cleared.
        /// </summary>
        private void Navigation_Folder(MyTreeViewItem tree)
        {
            if (tree == null) return;
            LabTs.Content = "当前文件夹：";
            LabTsTime.Visibility = System.Windows.Visibility.Hidden;
            label_navigation_account.Content = tree.Header;
            label_navigation_updatetime.Content = "";
        }

        #region 引擎事件

        /// <summary>
        /// 帐户更改的事件
        /// </summary>
        /// <param name="iSettings">账户集合</param>
        private void BiddingSettings_SettingChanged_Event(ISettings iSettings)
        {
            try
            {
                // Notifications that arrive before Treeloaded is set are ignored entirely.
                if (!Treeloaded)
                {
                    return;
                }
                var tag = false;
                // tag decides whether the first tree item is expanded and selected at the end. It
                // is set when the tree has at most one item, or when the currently selected
                // account is being removed.
                if (LeftRecordView.Items.Count <= 1)
                {
                    tag = true;
                }
                if (iSettings.AddItem != null)
                {
                    // A single added account goes to the top of the tree. Several are each
                    // inserted before the last item, so that item stays last.
                    var tag1 = iSettings.AddItem.Count == 1;
                    foreach (var item in iSettings.AddItem)
                    {
                        if (item.Platform == PlatformType.SogouWeb)
                        {
                            long _id;
                            if (long.TryParse(item.AccountID, out _id))
                            {
                                // The name-to-id map is updated for every numeric id, including
                                // closed accounts, which get no tree node.
                                accountDictionary[item.AccountName] = _id;
                            }
                            if (item.State != StateType.Close)
                            {
                                MyTreeViewItem tree = new MyTreeViewItem
                                {
                                    DBKey = new DBKey { Type = DBType.Account, Key = item.AccountID },
                                    Header = item.AccountName,
                                    ItemId = item.AccountID,
                                    ItemType = TreeItemType.Account,
                                };
                                if (tag1)
                                {
                                    LeftRecordView.Items.Insert(0, tree);
                                }
                                else
                                {
                                    LeftRecordView.Items.Insert(LeftRecordView.Items.Count - 1, tree);
                                }
                                // Loading the node's children runs on the thread pool, so the
                                // handler returns before the subtree is filled.
                                ThreadPool.QueueUserWorkItem(TreeLoading, tree);
                                ProjectMain.Settings.Add(item);
                                // Dictionary.Add throws if the id is already present, and Convert
                                // throws on a non-numeric id. The outer catch logs the error, and
                                // the remaining items and settings are then skipped.
                                dicAccountName.Add(Convert.ToInt64(item.AccountID), item.AccountName);
                                RegionBiddingManager.SetSmallAccount(new[] { item.AccountID });
                            }
                        }
                    }
                }
                if (iSettings.RemoveItem != null)
                {
                    foreach (var item in iSettings.RemoveItem)
                    {
                        if (item.Platform == PlatformType.SogouWeb)
                        {
                            long _id;
                            // The name entry is removed only when the id parses and the name is
                            // present.
                            if (long.TryParse(item.AccountID, out _id) && accountDictionary.ContainsKey(item.AccountName))
                            {
                                accountDictionary.Remove(item.AccountName);
                            }
                            var sourceTree = LeftRecordView.SelectedItem as MyTreeViewItem;
                            if (sourceTree != null && sourceTree.ItemId == item.AccountID)
                            {
                                tag = true;
                            }
                            // The tree is walked backwards so that removing an item does not shift
                            // the indexes still to be visited.
                            for (var i = LeftRecordView.Items.Count - 1; i >= 0; i--)
                            {
                                var tree = LeftRecordView.Items[i] as MyTreeViewItem;
                                if (tree.ItemId == item.AccountID)
                                {
                                    LeftRecordView.Items.Remove(LeftRecordView.Items[i]);
                                    dicAccountName.Remove(Convert.ToInt64(item.AccountID));
                                }
                            }
                        }
                    }
                    // The task view is reloaded once, after all removals are processed.
                    loadDataViewTask();
                }
                if (iSettings.UpdateItems != null)
                {
                    foreach (var item in iSettings.UpdateItems)
                    {
                        if (item.Platform == PlatformType.SogouWeb)
                        {
                            long _id;
                            if (long.TryParse(item.AccountID, out _id))
                            {
                                accountDictionary[item.AccountName] = _id;
                            }
                            // Password and token are copied only when non-empty, so an update
                            // without them keeps the stored credentials.
                            for (var i = 0; i < ProjectMain.Settings.Count; i++)
                            {
                                if (ProjectMain.Settings[i].AccountID == item.AccountID)
                                {
                                    if (!string.IsNullOrEmpty(item.AccountPassword))
                                    {
                                        ProjectMain.Settings[i].AccountPassword = item.AccountPassword;
                                    }
                                    if (!string.IsNullOrEmpty(item.AccessToken))
                                    {
                                        ProjectMain.Settings[i].AccessToken = item.AccessToken;
                                    }
                                }
                            }
                            // The matching node is reloaded in the background. The grid reloads
                            // always in user mode, but in account mode only when the updated
                            // account is the one shown in the navigation label.
                            foreach (MyTreeViewItem tr in LeftRecordView.Items)
                            {
                                if (item.AccountID == tr.ItemId)
                                {
                                    ThreadPool.QueueUserWorkItem(TreeLoading, tr);
                                    if (aDBKey.Type == DBType.User)
                                    {
                                        loadDataView(true);
                                    }
                                    else if (aDBKey.Type == DBType.Account)
                                    {
                                        if (label_navigation_account.Tag is MyTreeViewItem _current && _current.ItemId == tr.ItemId)
                                            loadDataView(true);
                                    }
                                }
                            }
                        }
                    }
                }
                if (LeftRecordView.Items.Count > 0)
                {
                    if (tag)
                    {
                        ((MyTreeViewItem)LeftRecordView.Items[0]).IsExpanded = true;
                        ((MyTreeViewItem)LeftRecordView.Items[0]).IsSelected = true;
                    }
                }
                #region 地域模块 加载城市省

                // flag is false right before the test, so LoadingCity runs on every notification
                // that gets this far.
                var flag = false;
                if (!flag)
                {
                    RegionBiddingManager.LoadingCity();
                    flag = true;
                }

                #endregion

                #region 初始化配置

                // A missing permission falls back to a default PBiddingSogou, so the limits below
                // are always assigned.
                var limit = GetPermission<PBiddingSogou>(ProjectType.ProSogou);
                if (limit == null)
                {
                    limit = new PBiddingSogou();
                }
                // setttingNumber is the keyword cap that But_Setting_Click checks against.
                setttingNumber = limit.SetNumber;
                //投放管理器变量设置
                ProjectMain.BiddingManager.MaxNumber = limit.MaxNumber;
                ProjectMain.BiddingManager.TopspeedMaxNumber = limit.TopspeedMaxNumber;
                // The manager's limits are updated, and StartTimer is called again on every
                // processed notification.
                ProjectMain.BiddingManager.StartTimer();
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the rest of the notification is left unprocessed.
                MyLog.BiddingSogou.Print.Error("BiddingSettings_SettingChanged_Event Erro:", ex);
            }
        }

        #endregion

        /// <summary>
        /// Starts PC bidding for the selected keywords. Those that already have rules are
        /// restarted; the rest go through the BiddingRule dialog, subject to the setttingNumber
        /// quota.
        /// </summary>
        private void But_Setting_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.AdjustPC, 4, "开始设置PC调价");
            // count is the number shown in Lb_BidKeywordNum; if that text is not an integer, count
            // stays 0.
            int.TryParse(Lb_BidKeywordNum.Content.ToString(), out var count);
            var ids = MyListView.SelectedIndexs;
            //前提验证
            if (ids == null || ids.Count <= 0)
            {
                MessageDialog.Show("请选择需要设置的调价关键词！", "提示");
                return;
            }
            // result counts the selected keywords that already have rules, so only new ones use
            // the quota.
            var result = BBidding.GetKeywordBiddingCount(aDBKeyBid, ids);
            // For example, with setttingNumber 100, count 95 and 10 selected ids of which 3
            // already bid, 7 exceeds 5 and the request is refused.
            if ((ids.Count - result) > (setttingNumber - count))
            {
                // Pro786 shows the overflow dialog. Standard, Trial and Enterprise fall through to
                // the message box. Any other type returns without a message.
                switch (ProSystemConfig.ProType)
                {
                    case ProTypeEnum.Pro786:
                        var ofw = new BiddingOverflow(setttingNumber, "调价") { Owner = Application.Current.MainWindow };
                        ofw.ShowDialog();
                        return;
                    case ProTypeEnum.Standard:
                    case ProTypeEnum.Trial:
                    case ProTypeEnum.Enterprise:
                        break;
                    default:
                        return;
                }
                MessageDialog.Show("此版本最大支持" + setttingNumber + "个关键词调价,请重新选择！", "提示");
                return;
            }
            // Ids that already have rules are removed from ids, leaving only keywords that need
            // new rules. The loop also counts how many existing rules are mobile or PC-and-mobile.
            var list = BBidding.GetListSimple(aDBKeyBid, ids.ToArray());
            if (list.Count != 0)
            {
                var mBiddings = 0;
                foreach (var bid in list)
                {
                    ids.Remove(bid.KeywordId.ToString());
                    if (bid.Ways == EBiddingWays.Move || bid.Ways == EBiddingWays.PC_And_Move)
                        mBiddings += 1;
                }
                // If every selected keyword already has a rule and all of those are mobile or
                // PC-and-mobile, the user is sent to mobile bidding instead.
                if (ids.Count <= 0 && mBiddings == list.Count)
                {
                    MessageDialog.Show("所选关键词已设置移动调价规则，请使用开启移动调价启动调价。", "提示");
                    return;
                }
            }
            //控制流程
            var tag = false;
            //修改之前启动的词
            if (list.Count > 0)
            {
                // Existing rules are restarted only for the None and PC ways.
                BBidding.BiddingStart(aDBKeyBid, list, new[] { EBiddingWays.None, EBiddingWays.PC });
                tag = true;
            }
            //设置关键词
            if (ids.Count > 0)
            {
                // The dialog gets the new ids and the existing rules, and passes true where the
                // edit handler passes false.
                BiddingRule br = new BiddingRule(aDBKey, ids, list, true)
                {
                    Owner = Application.Current.MainWindow
                };
                br.ShowDialog();
                if (br.Result.IsComplete)
                {
                    MyListView.Rebinding();
                    // After a completed dialog, Loading is queued on the thread pool. The list is
                    // rebound again below when tag is set.
                    ThreadPool.QueueUserWorkItem(Loading);
                    tag = true;
                }
                if (br.Result.IsFolderNew)
                {
                    // A folder created in the dialog is shown by reloading the folder list.
                    reloadfolder();
                }
            }
            if (tag)
            {
                MyListView.Rebinding();
                loadDataViewTask();
            }
        }

        /// <summary>
        /// Returns one MBidTaskView per task uuid, in input order. An unknown uuid yields an empty
        /// row so that positions still match. Empty input returns an empty array of a different
        /// element type, which is still a System.Array.
        /// </summary>
        private System.Array LoadingDataBaseTask(List<string> ids)
        {
            if (ids == null || ids.Count == 0)
            {
                return new List<VKeyWord>().ToArray();
            }
            var mblist = BTask.GetMTaskAllByTaskuuids(aDBKeyBid, ids);
            List<MBidTaskView> list = new List<MBidTaskView>();
            foreach (var id in ids)
            {
                var model = new MBidTaskView();
                var mfind = mblist.Find(c => c.Taskuuid == id);
                if (mfind == null)
                {
                    list.Add(model);
                    continue;
                }
                model.Taskuuid = mfind.Taskuuid;
                model.KeyWord = mfind.Keyword;
                model.PostionType = mfind.CurrentPostion;
                model.CurrentRank = mfind.CurrentRank;
                model.Price = mfind.CurrentPrice;
                model.Priority = mfind.Priority;
                model.BeginTime = mfind.BeginTime;
                model.Endtime = mfind.EndTime;
                list.Add(model);
            }
            mblist.Clear();
            return list.ToArray();
        }

        /// <summary>
        /// Downloads the selected account through the routed VersionManager AccountAdd operation.
        /// It is allowed only for an account selection that matches a SogouWeb entry in Settings.
        /// </summary>
        private void But_Down_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.AdjustPC, 2, "账户下载");
            if (Settings.Count <= 0)
            {
                MessageDialog.Show("没有适合当前应用的账户，请先选择或添加新账户", "提示信息", MessageBoxButton.OK);
                return;
            }
            if (aDBKey == null || aDBKey.Type != DBType.Account)
                return;
            var accountItem = Settings.Find(u => u.AccountID == aDBKey.Key && u.Platform == PlatformType.SogouWeb);
            if (accountItem == null)
            {
                //不存在该用户
                MessageDialog.Show("没有适合当前应用的账户，请先选择或添加新账户", "提示信息", MessageBoxButton.OK);
                return;
            }
            ResultRouted result = this.Routed_Event(new Routed { Navigation = NavigationType.VersionManager, Operation = OperationType.AccountAdd, Value = accountItem });
            // After a completed download, the account's tree and grid are reloaded (the page's own
            // account-update branch), the shown update time is refreshed and the rank cache is
            // reset, so ranks are read again.
            if (result.State == ResultRouted.EState.Complete)
            {
                BiddingSettings_SettingChanged_Event(new ISettings { UpdateItems = new List<ISettingItem> { accountItem } });
                var aaccount = BAccount.GetMAccount(new DBKey { Key = accountItem.AccountID, Type = DBType.Account });
                if (aaccount != null)
                {
                    // The shown update time is refreshed only when the account already had an
                    // entry in dicAccountTime.
                    if (dicAccountTime.ContainsKey(aaccount.AccountID))
                    {
                        dicAccountTime[aaccount.AccountID] = aaccount.CreateTime;
                        label_navigation_updatetime.Content = aaccount.CreateTime.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }
                dicRanks = new Dictionary<string, MBidKeywordRank>();
            }
            else if (result.Value is string)
            {
                MessageDialog.Show(result.Value.ToString(), "提示信息", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Opens the rule editor only for selected keywords whose rules use the PC or None way.
        /// Other selections get a message.
        /// </summary>
        private void But_Edit_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.AdjustPC, 5, "编辑PC调价规则");
            var ids = MyListView.SelectedIndexs;
            if (ids.Count <= 0)
            {
                MessageDialog.Show("请先选择需要编辑规则的调价关键词！", "提示");
                return;
            }
            //只能修改指定规则
            List<MBidding> mblists = BBidding.GetListSimple(aDBKeyBid, ids.ToArray());
            //进行过滤
            List<MBidding> list = new List<MBidding>();
            foreach (var bid in mblists)
            {
                if (bid.Ways == EBiddingWays.PC || bid.Ways == EBiddingWays.None)
                    list.Add(bid);
            }
            // The two messages tell apart keywords with only mobile rules from keywords with no
            // rule at all.
            if (list.Count <= 0)
            {
                if (mblists.Count > 0)
                {
                    MessageDialog.Show("所选关键词已设置移动调价规则，请使用修改移动调价规则进行修改。", "提示");
                    return;
                }
                MessageDialog.Show("所选关键词未设置调价规则，请使用开启调价功能进行设置。", "提示");
                return;
            }
            if (list.Count > 0)
            { 
                BiddingRule br = new BiddingRule(aDBKey, ids, list, false)
                {
                    Owner = Application.Current.MainWindow
                };
                br.ShowDialog();
                if (br.Result.IsComplete)
                {
                    MyListView.Rebinding();
                    // As in the start handler, a completed edit rebinds the list and queues
                    // Loading in the background.
                    ThreadPool.QueueUserWorkItem(Loading);
                }
                if (br.Result.IsFolderNew)
                {
                    reloadfolder();
                }
            }
        }

        /// <summary>
        /// Pauses bidding for the selected keywords. Results are reported only when
        /// BBidding.BiddingPause returns a positive count.
        /// </summary>
        private void But_Pause_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.AdjustPC, 13, "暂停调价");
            List<string> _biddingIds;
            _biddingIds = MyListView.SelectedIndexs;
            if (_biddingIds.Count <= 0)
            {
                MessageDialog.Show("请先选择需要暂停的调价关键词！", "提示");
                return;
            }
            // Full bidding records are read so that each paused keyword's text can be written to
            // the bidding log.
            var list = BBidding.GetList(aDBKeyBid, _biddingIds);
            var result = BBidding.BiddingPause(aDBKeyBid, list);
            if (result > 0)
            {
                foreach (var bidding in list)
                {
                    // Each entry carries a timestamp to ten-thousandths of a second and log level
                    // 3.
                    BidTemplate_DisplayBiddingLog_Event("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "]关键词“" +
                                bidding.Keyword + "” 请求手动暂停调价", 3);
                }
                Span span = new Span();
                span.Inlines.Add(new Run("已经暂停了"));
                span.Inlines.Add(new Run(result.ToString()) { Foreground = Brushes.Red });
                span.Inlines.Add(new Run("个调价关键词"));
                // The dialog shows the paused count in red and also receives that count.
                MessageDialog.Show(Application.Current.MainWindow,span, "提示", MessageBoxButton.OK, result);
                MyListView.Rebinding();
                loadDataViewTask();
            }
        }
        #endregion 营销模块的事件

    }
}
