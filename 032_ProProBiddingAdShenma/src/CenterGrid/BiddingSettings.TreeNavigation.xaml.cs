/*
 * Keeps the Shenma bidding page's left-hand navigation in step with account settings and user
 * choices, and starts the background loads that fill the record grid. Account add, remove and
 * update batches change the shared ProjectMain.Settings list, the account name maps and the
 * LeftRecordView tree. TreeLoading fills account nodes with plans, plan nodes with groups, and the
 * folder node with folders on pool threads, then hands the results to the UI thread. Selecting a
 * node, clicking a quick-search entry or pressing search sets the header labels and filter text,
 * then calls loadDataView. loadDataView copies the current selection into an MDataView and queues
 * it to a loader thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using MelriRio.Component;
using MelriRio;
using System.Threading;
using Pro.ProjectInterfaces;
using Pro.Log;
using Pro.Bll.Bidding;
using Pro.RoutedProtocol;
using Pro.Model;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Model.Bidding;
using Pro.Model.Permissions;
using Pro.Model.TreeModels;
using System.IO;
using Pro.Exceptions;
using Jwsem.Tracking;
using System.Windows.Media;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.ProBiddingAd.Shenma.Model;
using MPlan = Pro.Model.Shenma.MPlan;
using MGroup = Pro.Model.Shenma.MGroup;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings : UserControlTemplate
    {
        #region 异步更新设置账户
        /// <summary>
        /// 异步更新设置账户
        /// </summary>
        /// <param name="objArr"></param>
        private void BiddingSettingLoad(object[] objArr)
        {
            // An empty array carries no settings, so nothing is loaded.
            if (objArr.Length <= 0)
                return;
            // Only the first element is used, and IsAsyncCall is false, so each new account's tree
            // is filled on the UI thread before the call returns.
            BiddingSettingLoad(objArr[0], false);
        }

        /// <summary>
        /// 异步更新设置账户
        /// </summary>
        /// <param name="obj"></param> 
        private void BiddingSettingLoad(object obj, bool IsAsyncCall)
        {
            // Handles one settings batch in a fixed order: added accounts, then removed accounts,
            // then updated accounts, and finally the first-row selection.
            ISettings settings = obj as ISettings;
            bool firstShow = false;
            // When the tree holds at most one row, the first row is expanded and selected at the
            // end; removing the selected account sets this flag as well.
            if (LeftRecordView.Items.Count <= 1)
                firstShow = true;
            if (settings.AddItem != null)
            {
                // A batch of exactly one account is placed at the top of the tree. Larger batches
                // go just before the last row, in batch order. For example, adding B and C to [A,
                // Z] gives [A, B, Z] and then [A, B, C, Z].
                bool isInsert = settings.AddItem.Count == 1;
                // Items for other platforms are skipped in the add, remove and update loops alike.
                foreach (ISettingItem item in settings.AddItem)
                {
                    if (item.Platform == PlatformType.Shenma)
                    {
                        long accountid = 0;
                        // The name-to-id map is updated for every Shenma item whose id parses as a
                        // long, including released or already-known accounts that get no tree
                        // node.
                        if (long.TryParse(item.AccountID, out accountid))
                        {
                            accountDictionary[item.AccountName] = accountid;
                        }
                        // Released accounts are not added to the tree or to ProjectMain.Settings.
                        if (item.State != StateType.Release)
                        {
                            bool isAdd = true;
                            // An AccountID already in ProjectMain.Settings counts as a duplicate
                            // and is not added again.
                            for (int i = 0; i < ProjectMain.Settings.Count; i++)
                            {
                                if (ProjectMain.Settings[i].AccountID == item.AccountID)
                                {
                                    isAdd = false;
                                    break;
                                }
                            }

                            if (isAdd)
                            {
                                // Invoke runs the node work on the UI thread and waits for it, so
                                // the node exists before the account goes into
                                // ProjectMain.Settings.
                                this.Dispatcher.Invoke(() =>
                                {
                                    MyTreeViewItem node = new MyTreeViewItem();
                                    // Plans, groups and the data view of this account all read
                                    // from the Bidding database under this account's id.
                                    node.DBKey = new DBKey() { Type = DBType.Bidding, Key = item.AccountID };
                                    node.Header = item.AccountName;
                                    node.ItemId = item.AccountID;
                                    node.ItemType = Pro.Model.TreeModels.TreeItemType.TreeAccount;
                                    if (isInsert)
                                        this.LeftRecordView.Items.Insert(0, node);
                                    else
                                        this.LeftRecordView.Items.Insert(this.LeftRecordView.Items.Count - 1, node);

                                    // On the async path, plans are fetched on a pool thread.
                                    // Otherwise TreeLoading runs here on the UI thread, and it
                                    // still posts the child nodes back through BeginInvoke.
                                    if (IsAsyncCall)
                                        ThreadPool.QueueUserWorkItem(new WaitCallback(TreeLoading), node);
                                    else
                                        TreeLoading(node);
                                });

                                // Once the account is in this list, later batches treat it as a
                                // duplicate, and the remove and update loops can find it.
                                ProjectMain.Settings.Add(item);
                                dicAccountName.Add(System.Convert.ToInt64(item.AccountID), item.AccountName);
                            }
                        }
                    }
                }
            }
            if (settings.RemoveItem != null)
            {
                foreach (ISettingItem item in settings.RemoveItem)
                {
                    if (item.Platform == PlatformType.Shenma)
                    {
                        long accountid = 0;
                        // The name map entry goes away only when the id parses as a long, matching
                        // how it was added.
                        if (long.TryParse(item.AccountID, out accountid))
                        {
                            if (accountDictionary.ContainsKey(item.AccountName))
                                accountDictionary.Remove(item.AccountName);
                        }
                        // Only the first settings entry with this id is removed.
                        for (int i = 0; i < ProjectMain.Settings.Count; i++)
                        {
                            if (ProjectMain.Settings[i].AccountID == item.AccountID)
                            {
                                ProjectMain.Settings.RemoveAt(i);
                                break;
                            }
                        }
                        this.Dispatcher.Invoke(() =>
                        {
                            MyTreeViewItem selectedItem = LeftRecordView.SelectedItem as MyTreeViewItem;
                            if (selectedItem != null && selectedItem.ItemId == item.AccountID)
                            {
                                firstShow = true;
                            }
                            // The loop walks backwards so that removing a row does not shift the
                            // rows still to be checked; every row with this id is removed.
                            for (int i = this.LeftRecordView.Items.Count - 1; i >= 0; i--)
                            {
                                MyTreeViewItem tree = this.LeftRecordView.Items[i] as MyTreeViewItem;
                                if (tree.ItemId == item.AccountID)
                                {
                                    this.LeftRecordView.Items.Remove(this.LeftRecordView.Items[i]);
                                    dicAccountName.Remove(System.Convert.ToInt64(item.AccountID));
                                }
                            }
                        });
                    }
                }
                //所有加载完成
                loadDataViewTask();
            }
            if (settings.UpdateItems != null)
            {
                foreach (ISettingItem item in settings.UpdateItems)
                {
                    if (item.Platform == PlatformType.Shenma)
                    {
                        long accountid = 0;
                        if (long.TryParse(item.AccountID, out accountid))
                        {
                            accountDictionary[item.AccountName] = accountid;
                        }
                        for (int i = 0; i < ProjectMain.Settings.Count; i++)
                        {
                            if (ProjectMain.Settings[i].AccountID == item.AccountID)
                            {
                                // Empty name, password or token fields in the update leave the
                                // stored values unchanged.
                                if (!string.IsNullOrEmpty(item.AccountName))
                                {
                                    ProjectMain.Settings[i].AccountName = item.AccountName;
                                }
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
                        this.Dispatcher.Invoke(() =>
                        {
                            // The header of every row with this id is set to the incoming account
                            // name.
                            foreach (MyTreeViewItem _i in LeftRecordView.Items)
                            {
                                if (item.AccountID == _i.ItemId)
                                {
                                    _i.Header = item.AccountName;
                                }
                            }
                        });
                    }
                }
            }
            this.Dispatcher.Invoke(() =>
            {
                // After adds or removes, the top row is expanded and selected when the tree was
                // nearly empty or when the selected account was removed.
                if (LeftRecordView.Items.Count > 0)
                {
                    if (firstShow)
                    {
                        ((MyTreeViewItem)LeftRecordView.Items[0]).IsExpanded = true;
                        ((MyTreeViewItem)LeftRecordView.Items[0]).IsSelected = true;
                    }
                }
            });
        }
        #endregion

        #region 调价界面
        /// <summary>
        /// 调价界面
        /// </summary>
        private bool IniBiddingManager()
        {
            // Without a permission record, a default PBiddingShenma supplies the set count and the
            // bidding manager limits.
            PBiddingShenma shenma = base.GetPermission<PBiddingShenma>(ProjectType.ShenmaBidding);
            if (shenma == null)
            {
                shenma = new PBiddingShenma();
            }
            // Copies the permission limits into the shared bidding manager before it decides
            // whether a run is pending.
            setttingNumber = shenma.SetNumber;
            ProjectMain.BiddingManager.IsRankApi = shenma.IsApi;
            ProjectMain.BiddingManager.MaxNumber = shenma.MaxNumber;
            ProjectMain.BiddingManager.TopspeedMaxNumber = shenma.TopspeedMaxNumber;
            ProjectMain.BiddingManager.IsPreview = shenma.IsView;
            string bidCount;
            // When the manager reports a bidding run that can continue, the tip shows its count
            // and the method returns true without starting the timer. Otherwise the timer starts
            // and the method returns false.
            if (ProjectMain.BiddingManager.ShowContinueControl(out bidCount))
            {
                this.Dispatcher.Invoke(() =>
                {
                    this.Text_WordNum.Text = bidCount;
                    this.GridTip.Visibility = Visibility.Visible;
                });
                return true;
            }
            else
            {
                ProjectMain.BiddingManager.StartTimer();
            }
            return false;
        }
        #endregion

        #region 队列账户
        /// <summary>
        /// 队列账户
        /// </summary>
        /// <param name="obj"></param>
        private void UpdQueueAccount(object obj)
        {
            // A missing batch or a batch with no added accounts does nothing. Each added Shenma
            // account is handed to setQueueAccount on its own pool thread.
            ISettings settings = obj as ISettings;
            if (settings == null || settings.AddItem == null)
                return;
            foreach (ISettingItem item in settings.AddItem)
            {
                if (item.Platform == PlatformType.Shenma)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(setQueueAccount), item);
                }
            }
        }

        #endregion

        #region 账户树加载
        /// <summary>
        /// eg.Tree control
        /// </summary>
        /// <param name="value"></param>
        private void TreeLoading(object value)
        {
            // Anything other than a MyTreeViewItem is ignored. Data is fetched on the calling
            // thread, and nodes are only built inside BeginInvoke on the UI thread.
            var tree = value as MyTreeViewItem;
            if (tree == null)
                return;
            // The switch reads IItemType, while the nodes built below set ItemType.
            switch (tree.IItemType)
            {
                case Pro.Model.TreeModels.TreeItemType.TreeAccount:
                    {
                        // Plans are read from the database named by the account node's DBKey, and
                        // every child plan node inherits that key.
                        List<MPlan> list = Pro.Bll.Shenma.BPlan.GetTreePlans(tree.DBKey);
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // A null result leaves the node's current children in place. A
                            // non-null list replaces them all, so a reload does not duplicate
                            // plans.
                            if (list != null)
                            {
                                tree.Items.Clear();
                                foreach (MPlan n in list)
                                {
                                    MyTreeViewItem node = new MyTreeViewItem();
                                    node.ItemId = n.Id;
                                    node.Header = n.Name;
                                    node.DBKey = tree.DBKey;
                                    node.ItemType = Pro.Model.TreeModels.TreeItemType.TreePlan;
                                    // Paused and deleted plans get a bracketed status text; other
                                    // states get an empty one.
                                    if (n.State == Pro.Model.Enum.ShenmaEnum.EPlanState.Pause)
                                        node.State = "(推广计划已暂停)";
                                    else if (n.State == Pro.Model.Enum.ShenmaEnum.EPlanState.Delete)
                                        node.State = "(推广计划已删除)";
                                    else
                                        node.State = "";
                                    tree.Items.Add(node);
                                    node.IsExpanded = false;
                                    node.IsChecked = false;
                                    // Each plan then loads its groups, as the analysis page's tree does.
                                    ThreadPool.QueueUserWorkItem(new WaitCallback(TreeLoading), node);
                                }
                            }
                        }), null);
                        // The plan loads queued above run one per plan, so a whole account fills
                        // in as pool threads finish.
                        break;
                    }
                case Pro.Model.TreeModels.TreeItemType.TreePlan:
                    {
                        // Groups are fetched by the plan's id inside the account database, with
                        // EGroup.Special passed as the group kind.
                        List<MGroup> list = Pro.Bll.Shenma.BGroup.GetTreeGroups(tree.DBKey, tree.ItemId, Pro.Model.Shenma.EGroup.Special);
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (list != null)
                            {
                                tree.Items.Clear();
                                foreach (MGroup n in list)
                                {
                                    MyTreeViewItem node = new MyTreeViewItem();
                                    node.ItemId = n.Id;
                                    node.Header = n.Name;
                                    node.DBKey = tree.DBKey;
                                    node.ItemType = Pro.Model.TreeModels.TreeItemType.TreeGroup;
                                    // Deleted and paused groups get a bracketed status text; every
                                    // other state clears it.
                                    switch (n.State)
                                    {
                                        case Pro.Model.Enum.ShenmaEnum.EGroupState.Delete:
                                            node.State = "(推广组已删除)";
                                            break;
                                        case Pro.Model.Enum.ShenmaEnum.EGroupState.Pause:
                                            node.State = "(推广组已暂停)";
                                            break;
                                        default:
                                            node.State = "";
                                            break;
                                    }
                                    tree.Items.Add(node);
                                    node.IsExpanded = false;
                                    node.IsChecked = false;
                                }
                            }
                        }), null);
                        break;
                    }
                case TreeItemType.TreeBiddingFolder:
                    {
                        // Only the database read is inside the try: the UI delegate runs later on
                        // the dispatcher, so its exceptions are not logged here.
                        try
                        {
                            List<MBiddingFolder> list = BFolder.GetTreeFolders(tree.DBKey);
                            // The folders are the 文件夹 tab's nodes and the 添加至调价文件夹 choices
                            // (after them the choice of a new folder).
                            if (list != null) this.Dispatcher.BeginInvoke(new Action(() =>
                             {
                                 // The folder tab and the folder combo box are rebuilt together,
                                 // so they list the same folders in the same order.
                                 BiddingFolderView.Items.Clear();
                                 Cbox_Folder.Items.Clear();
                                 foreach (MBiddingFolder n in list)
                                 {
                                     MyTreeViewItem node = new MyTreeViewItem();
                                     node.ItemId = n.Id;
                                     node.Header = n.Name;
                                     // Folder nodes take aDBKeyBid rather than the parent node's
                                     // key, and keep their parent id in ParentItemId.
                                     node.DBKey = aDBKeyBid;
                                     node.ParentItemId = n.ParentId;
                                     node.ItemType = TreeItemType.TreeBiddingFolderSub;
                                     BiddingFolderView.Items.Add(node);
                                     Cbox_Folder.Items.Add(new MFolder { Folderuuid = n.Id, Name = n.Name });
                                     node.IsExpanded = false;
                                     node.IsChecked = false;
                                 }
                                 // The extra entry is a ComboBoxItem tagged "newfolder" rather
                                 // than an MFolder, so code that reads the selection can tell it
                                 // apart from a real folder.
                                 Cbox_Folder.Items.Add(new ComboBoxItem { Content = "新建调价文件夹", Tag = "newfolder" });
                             }), null);
                        }
                        catch (Exception ex)
                        {
                            // Errors from the folder read are logged and the folder views keep
                            // their old contents.
                            MyLog.BiddingShenma.Print.Error(string.Empty, ex);
                        }
                        break;
                    }
            }
        }
        #endregion

        #region 删除文件夹
        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="sender"></param>
        public void DeleteFolderExcute(object sender)
        {
            // Only folder nodes below the folder root can be deleted, and only after the user
            // answers Yes.
            MyTreeViewItem item = sender as MyTreeViewItem;
            if (item == null || item.ItemType != TreeItemType.TreeBiddingFolderSub)
                return;
            if (MessageDialog.Show("是否要删除文件夹[" + item.Header + "]?", "提示", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;
            // Nothing is refreshed when the delete fails. On success the folder list is reloaded,
            // then the grid is refreshed.
            if (BFolder.Delete(aDBKeyBid, item.ItemId))
            {
                reloadfolder();
                // With an account selected, the grid is only rebound; otherwise the folder view is
                // reloaded.
                if (aDBKey.Type == DBType.Bidding)
                {
                    MyListView.Rebinding();
                }
                else
                {
                    loadDataView(true);
                }
            }
        }
        #endregion
        #region 左侧记录树 点击事件
        /// <summary>
        /// The event is marked handled after the new node has been processed.
        /// </summary>
        private void LeftRecordView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null new value, such as when the selection is cleared, makes TreeItemChanged
            // return at once.
            MyTreeViewItem treeItem = e.NewValue as MyTreeViewItem;
            TreeItemChanged(treeItem);
            e.Handled = true;
        }
        private void TreeItemChanged(MyTreeViewItem currentTreeItem)
        {
            if (currentTreeItem == null)
                return;
            // The chosen node's DBKey becomes aDBKey, which the delete, reload and download paths
            // check later.
            currentTreeItem.BringIntoView();
            aDBKey = currentTreeItem.DBKey;

            #region
            // The loop ends only when TreeItemList is empty. It relies on clearing IsChecked to
            // take the item out of that list, since the loop never removes items itself.
            while (TreeItemList.Count > 0)
            {
                MyTreeViewItem item = TreeItemList[0];
                item.IsChecked = false;
            }
            #endregion

            switch (currentTreeItem.ItemType)
            {
                // Only account and folder nodes set isLeftTreeView. Plan, group and folder-root
                // nodes keep the last value.
                case Pro.Model.TreeModels.TreeItemType.TreeAccount:
                    {
                        Navigation_Account(currentTreeItem);
                        isLeftTreeView = true;
                        break;
                    }
                case Pro.Model.TreeModels.TreeItemType.TreeGroup:
                    {
                        // A group's first MyTreeViewItem ancestor is its plan, and the plan's
                        // ancestor is the account. The header then names the account.
                        MyTreeViewItem account = GetAncestor<MyTreeViewItem>(currentTreeItem);
                        MyTreeViewItem accountItem = GetAncestor<MyTreeViewItem>(account);
                        Navigation_Account(accountItem);
                        break;
                    }
                case Pro.Model.TreeModels.TreeItemType.TreePlan:
                    {
                        MyTreeViewItem parentAccount = GetAncestor<MyTreeViewItem>(currentTreeItem);
                        Navigation_Account(parentAccount);
                        break;
                    }
                // The folder root shows the all-folders caption and clears the account name and
                // update time.
                case TreeItemType.TreeBiddingFolder:
                    {
                        LabTs.Content = "全部文件夹";
                        label_navigation_account.Content = "";
                        LabTsTime.Visibility = Visibility.Hidden;
                        label_navigation_updatetime.Content = "";
                        break;
                    }
                case TreeItemType.TreeBiddingFolderSub:
                    {
                        Navigation_Folder(currentTreeItem);
                        isLeftTreeView = false;
                        break;
                    }
            }
            // Download is enabled only while the selected node reads from the Bidding or
            // BiddingFolder database, and its Tag records which one.
            But_Down.IsEnabled = aDBKey.Type == DBType.Bidding || aDBKey.Type == DBType.BiddingFolder;
            But_Down.Tag = aDBKey.Type.ToString();
            Thread.Sleep(10);
            // The argument is replaced inside loadDataView by isLeftTreeView, as set above.
            loadDataView(isLeftTreeView);
        }
        /// <summary>
        /// 账户切换
        /// </summary>
        /// <param name="tree"></param>
        private void Navigation_Account(MyTreeViewItem tree)
        {
            // Header labels show the account name. The node is kept in the Tag so ReLoadDataView
            // can tell which account is on screen.
            if (tree == null)
                return;
            LabTs.Content = "当前账户：";
            label_navigation_account.Content = tree.Header;
            label_navigation_account.Tag = tree;
            // ItemId must hold a numeric id. The update time is shown only when dicAccountTime has
            // an entry for it; otherwise the time label is hidden and cleared.
            if (dicAccountTime.ContainsKey(Convert.ToInt64(tree.ItemId)))
            {
                LabTsTime.Visibility = Visibility.Visible;
                label_navigation_updatetime.Content = dicAccountTime[Convert.ToInt64(tree.ItemId)].ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                LabTsTime.Visibility = Visibility.Hidden;
                label_navigation_updatetime.Content = "";
            }
        }
        private static T GetAncestor<T>(DependencyObject reference) where T : DependencyObject
        {
            // Walks the visual parents from the reference and returns the first one that is a T.
            // The reference itself is never returned.
            DependencyObject parent = VisualTreeHelper.GetParent(reference);
            while (!(parent is T)) parent = VisualTreeHelper.GetParent(parent);
            if (parent != null) return (T)parent;
            return default(T);
        }
        /// <summary>
        /// 文件夹过滤
        /// </summary>
        /// <param name="tree"></param>
        private void Navigation_Folder(MyTreeViewItem tree)
        {
            // The folder name goes into the account label, and the time label is hidden because
            // folders have no update time.
            if (tree == null)
                return;
            LabTs.Content = "当前文件夹：";
            LabTsTime.Visibility = Visibility.Hidden;
            label_navigation_account.Content = tree.Header;
            label_navigation_updatetime.Content = "";
        }
        #endregion

        #region 左侧 账户/计划/文件夹树 右键搜索菜单
        private void treeViewItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The node and event are stored under objblock because _myTimer's callback reads them
            // on another thread.
            lock (objblock)
            {
                _treenode = e.Source as MyTreeViewItem;
                _ebtnup = e;
            }
            // Each click schedules a single timer run 100 ms later. A second click within that
            // time replaces the pending run, so only the last click is acted on.
            this._myTimer.Change(100, Timeout.Infinite);
        }
        #endregion
        #region 账号快速列表 选择事件
        private void LeftSearchView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The sender is passed on, but the filter is built from _treenode, the node stored by
            // the last click.
            SetSearchView(sender);
        }
        private void SetSearchView(object obj)
        {
            // The whole update runs on the UI thread, because it reads tree nodes and sets filter
            // controls.
            this.Dispatcher.Invoke(() =>
            {
                if (_treenode == null)
                    return;

                string filterStr = string.Empty;
                // Only account and plan quick-search nodes give filter text. Any other node clears
                // it, and the grid still reloads.
                switch (_treenode.ItemType)
                {
                    case TreeItemType.BiddingAccountQS:
                    case TreeItemType.BiddingPlanQS:
                        switch (_treenode.QuickSearch.Type)
                        {
                            case EQuickSearch.HaveBid:
                                filterStr = "已设置调价规则";
                                break;
                            case EQuickSearch.NotBid:
                                filterStr = "未设置调价规则";
                                break;
                            case EQuickSearch.BiddingPause:
                                // The quick-search Value is cast to int and then to the matching
                                // enum, whose bound text is appended. For example, a quality
                                // search with Value 3 gives "质量度 3".
                                filterStr = "调价" + ((EBiddingPause)(int)_treenode.QuickSearch.Value).GetAttachBinderData();
                                break;
                            case EQuickSearch.BiddingStatus:
                                // Status, detail and run-mode searches use the clicked node's
                                // header as the filter text.
                                filterStr = "调价状态 " + _treenode.Header;
                                break;
                            case EQuickSearch.Quality:
                                filterStr = "质量度 " + (int)_treenode.QuickSearch.Value;
                                break;
                            case EQuickSearch.MatchType:
                                filterStr = "匹配模式 " + ((Pro.Model.Enum.ShenmaEnum.MatchType)(int)_treenode.QuickSearch.Value).GetAttachBinderData();
                                break;
                            case EQuickSearch.BiddingCompleteStatus:
                                filterStr = "调价详情 " + _treenode.Header;
                                break;
                            case EQuickSearch.BiddingWay:
                                filterStr = "运行方式 " + _treenode.Header;
                                break;
                        }
                        break;
                }
                Filter_LabelControl.FilterTemplateContext = filterStr;
                // The stored mouse-up event is marked handled before the grid reloads with the new
                // filter.
                _ebtnup.Handled = true;
                loadDataView(true);
            });
        }
        #endregion
        #region 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // One line shows as the filter text itself. Several lines show as a count, e.g. 3
            // lines give "已输入3个关键词". With no lines the label is left as it was, but the grid still
            // reloads.
            List<string> lines = TextBox_SearchValue.GetLines();
            if (lines != null && lines.Count > 0)
            {
                if (lines.Count == 1)
                {
                    Filter_LabelControl.FilterTextContext = lines[0];
                }
                else if (lines.Count > 1)
                {
                    Filter_LabelControl.FilterTextContext = "已输入" + lines.Count + "个关键词";
                }
            }
            this.loadDataView(true);
        }
        #endregion

        #region 加载记录
        /// <summary>
        /// 加载记录
        /// </summary>
        private void loadDataView(bool isLeftTree = true)
        {
            //isLeftTreeView 当点击树节点的时候 左侧树还是文件夹 树来设置
            isLeftTree = isLeftTreeView;
            // Each call stores a new token in _loadDataToken and in the request, so the field
            // always holds the token of the latest request.
            _loadDataToken = MyTools.NewGuid();
            MDataView dataview;
            // When nodes are checked, every checked node is sent along, and the first one is the
            // request's Tree. Without checked nodes, the selection of the account tree or the
            // folder tree is used instead.
            if (TreeItemList != null && TreeItemList.Count > 0)
            {
                if (isLeftTree)
                {
                    // The plan-group map is copied, including each list, so the loader thread
                    // works on a snapshot that later UI edits to _dicPlanGroups do not change.
                    dataview = new MDataView()
                    {
                        LoadDataToken = _loadDataToken,
                        IsExact = CheckBox_ExactSearch.IsChecked.HasValue ? CheckBox_ExactSearch.IsChecked.Value : false,
                        Tree = TreeItemList[0],
                        Search = LeftSearchView.SelectedItem as MyTreeViewItem,
                        SearchValue = TextBox_SearchValue.GetLines(),
                        PlanGroups = _dicPlanGroups.ToDictionary(p => p.Key, p => new List<string>(p.Value)),
                        TreeItems = new List<MyTreeViewItem>(TreeItemList)
                    };
                }
                else
                {
                    // For checked nodes the folder branch builds the same request as the account
                    // branch.
                    dataview = new MDataView()
                    {
                        LoadDataToken = _loadDataToken,
                        IsExact = CheckBox_ExactSearch.IsChecked.HasValue ? CheckBox_ExactSearch.IsChecked.Value : false,
                        Tree = TreeItemList[0],
                        Search = LeftSearchView.SelectedItem as MyTreeViewItem,
                        SearchValue = TextBox_SearchValue.GetLines(),
                        PlanGroups = _dicPlanGroups.ToDictionary(p => p.Key, p => new List<string>(p.Value)),
                        TreeItems = new List<MyTreeViewItem>(TreeItemList)
                    };
                }
                // Multi-node requests go to _loadMultiDataView; single-selection requests below go
                // to _loadDataView.
                ThreadPool.QueueUserWorkItem(new WaitCallback(_loadMultiDataView), dataview);
            }
            else
            {
                // A null selection is passed through as a null Tree.
                if (isLeftTree)
                {
                    dataview = new MDataView()
                    {
                        LoadDataToken = _loadDataToken,
                        IsExact = CheckBox_ExactSearch.IsChecked.HasValue ? CheckBox_ExactSearch.IsChecked.Value : false,
                        Tree = LeftRecordView.SelectedItem as MyTreeViewItem,
                        Search = LeftSearchView.SelectedItem as MyTreeViewItem,
                        SearchValue = TextBox_SearchValue.GetLines()
                    };
                }
                else
                {
                    dataview = new MDataView()
                    {
                        LoadDataToken = _loadDataToken,
                        IsExact = CheckBox_ExactSearch.IsChecked.HasValue ? CheckBox_ExactSearch.IsChecked.Value : false,
                        Tree = BiddingFolderView.SelectedItem as MyTreeViewItem,
                        Search = LeftSearchView.SelectedItem as MyTreeViewItem,
                        SearchValue = TextBox_SearchValue.GetLines()
                    };
                }

                // The request is built on the calling thread and loaded on a pool thread, so the
                // UI is not blocked while records load.
                ThreadPool.QueueUserWorkItem(new WaitCallback(_loadDataView), dataview);
            }
        }
        #endregion
        #region 重新加载单帐户
        /// <summary>
        /// Finds every account row with this id, queues a reload of its plans and groups, and
        /// decides whether the grid must also be reloaded.
        /// </summary>
        public void ReLoadDataView(ISettingItem item)
        {
            foreach (MyTreeViewItem _i in LeftRecordView.Items)
            {
                if (item.AccountID == _i.ItemId)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(TreeLoading), _i);
                    // In folder view any account can appear, so both rank caches are replaced and
                    // the grid reloads.
                    if (aDBKey.Type == DBType.BiddingFolder)
                    {
                        dicMobileRanks = new Dictionary<string, MBidKeywordRank>();
                        dicRanks = new Dictionary<string, MBidKeywordRank>();
                        this.loadDataView(true);
                    }
                    else if (aDBKey.Type == DBType.Bidding)
                    {
                        // In account view the grid reloads only when the header's account is the
                        // one that changed. The check runs through the label's dispatcher because
                        // it reads the label's Tag.
                        label_navigation_account.Dispatcher.Invoke(() =>
                        {
                            MyTreeViewItem item2 = label_navigation_account.Tag as MyTreeViewItem;
                            if (item2 != null && item2.ItemId == _i.ItemId)
                            {
                                dicMobileRanks = new Dictionary<string, MBidKeywordRank>();
                                dicRanks = new Dictionary<string, MBidKeywordRank>();
                                this.loadDataView(true);
                            }
                        });
                    }
                }
            }
        }
        #endregion
    }
}
