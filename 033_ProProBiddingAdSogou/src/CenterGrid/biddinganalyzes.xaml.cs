/*
 * Shows a grid of Sogou bidding analysis records for keywords, filtered by a left-hand account or
 * folder tree, a quick-filter tree and typed keyword lines, and lets the user select, export or
 * copy rows. A selection or filter change calls loadDataView, which snapshots the UI state into an
 * MDataView and queues _loadDataView on the thread pool. The worker builds SQL where and sort
 * lists, asks the business layer for the ordered record ids and hands them to
 * BiddingAnalyzesDataHelper, which holds the shared row index and selection map. MyListView then
 * pages rows in through the Pro* callbacks wired in the constructor, and LoadDataByIndex fetches
 * each page's records by id. Bidding-manager events patch rows already on screen under the same
 * lock the reload worker uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;

namespace Pro.ProBiddingAd.Sogou.CenterGrid {
    /// <summary>
    /// BiddingAnalyzes.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingAnalyzes : Pro.ProjectInterfaces.UserControlTemplate {
        /// <summary>
        /// Token of the newest reload request. Every loadDataView call replaces it, and a worker
        /// whose captured token no longer matches stops before binding results, so only the latest
        /// request reaches the grid. It is static, so every instance of this control shares one
        /// token.
        /// </summary>
        static string _loadDataToken = Pro.Common.MyTools.NewGuid();

        /// <summary>
        /// Last expanded height of the search panel, remembered so the panel can be restored after
        /// being shrunk to 30 pixels.
        /// </summary>
        private double leftsearchviewheight;

        /// <summary>
        /// Lock object shared by the reload worker and the bid update handlers. Row patches
        /// therefore wait while a reload rebinds the list, and two reloads never run at once.
        /// </summary>
        static object _loadDataView_lock = "_loaddataview_lock_biddingtasklist_sogou";

        /// <summary>
        /// Snapshot of the filter state, taken on the UI thread in loadDataView and read by
        /// _loadDataView on a pool thread, so the worker does not have to read the controls itself.
        /// </summary>
        private class MDataView {
            /// <summary>
            /// True when the exact-search box is checked: typed values are then matched with
            /// equality instead of a surrounding-wildcard LIKE.
            /// </summary>
            public bool IsExact {
                get;
                set;
            }
            /// <summary>
            /// Lines typed into the search box. Each non-empty line becomes one OR'ed keyword
            /// condition.
            /// </summary>
            public List<string> SearchValue {
                get;
                set;
            }
            /// <summary>
            /// Item selected in the active left tree (accounts or folders). It decides the scope
            /// conditions, and a null value makes the worker return without loading.
            /// </summary>
            public Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem Tree {
                get;
                set;
            }
            /// <summary>
            /// Selected quick-filter item, or null. Its QuickSearch supplies the extra condition.
            /// </summary>
            public Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem Search {
                get;
                set;
            }
            /// <summary>
            /// Value of _loadDataToken when this snapshot was taken. It is compared again before
            /// and after the id query.
            /// </summary>
            public string LoadDataToken {
                get;
                set;
            }
        }


        /// <summary>
        /// Raised by the bid update and bid completion handlers with counter increments, and only
        /// when a handler is attached.
        /// </summary>
        event Pro.ProBiddingAd.Common.BidAnalyticHandler UpdateBidAnalyticEvent;

        /// <summary>
        /// Hidden folder root placed in the account tree. The constructor collapses it, and the
        /// Loaded handler passes it to TreeLoading so its Folder case fills BiddingFolderView.
        /// </summary>
        Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem folderTree = new Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem();
        /// <summary>
        /// Database key used for all record, folder and keyword queries in this control. It is
        /// built once with the BiddingSogou type.
        /// </summary>
        Pro.Model.DBKey aDBKeyBid = new Pro.Model.DBKey() {
            Type = Pro.Model.DBType.BiddingSogou
        };
        /// <summary>
        /// Root of the account tree. Accounts from the settings are added under it, and selecting
        /// it loads every account's records.
        /// </summary>
        Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem userTree = new Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem();

        /// <summary>
        /// Current sort. It starts as FinishDate descending, is changed by column-header sorting in
        /// ProSortBindingDataIndex, and is split into SqlSort entries by the worker.
        /// </summary>
        Pro.Model.SqlSort aSqlSort = new Pro.Model.SqlSort() {
            ColumnName = "FinishDate",
            Order = Pro.Model.Order.DESC
        };

        /// <summary>
        /// Key of the tree item selected last. The details button uses it to look up the account
        /// name.
        /// </summary>
        Pro.Model.DBKey dbKey = new Pro.Model.DBKey();
        /// <summary>
        /// Account id to account name, kept in step with the account nodes added and removed by the
        /// settings handler.
        /// </summary>
        Dictionary<string, string> AccountNameDic = new Dictionary<string, string>();
        /// <summary>
        /// Whether the details button may open its dialog. TreeItemChanged sets it to true, and
        /// folder selections set it back to false.
        /// </summary>
        bool IsPop = true;
        /// <summary>
        /// True while the account tab is shown, false for the folder tab. loadDataView reads it to
        /// choose which tree's selection goes into the snapshot.
        /// </summary>
        bool isLeftTreeView = true;
        /// <summary>
        /// Set on the first Loaded event so the initial settings are applied only once. The
        /// settings handler ignores calls until it is set.
        /// </summary>
        bool Treeloaded;
        /// <summary>
        /// The constructor builds the two roots of the left tree and wires every handler. It also
        /// hands MyListView its paging callbacks and gives the data helper the callbacks it uses to
        /// clear, bind and refresh the grid. The roots must exist before the settings handler runs,
        /// because account nodes are added under userTree.
        /// </summary>
        public BiddingAnalyzes() {
            InitializeComponent();
            Loaded += BiddingTaskList_Loaded;
            userTree = new Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem();
            userTree.DBKey = new Pro.Model.DBKey() {
                Type = Pro.Model.DBType.BiddingSogou
            };
            // Root label for all accounts. An empty ItemId and the User type make the worker add
            // no scope condition for it.
            userTree.Header = "全部账户";
            userTree.ItemId = string.Empty;
            userTree.ItemType = Pro.Model.TreeModels.TreeItemType.User;
            LeftRecordView.Items.Add(userTree);

            folderTree = new Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem();
            folderTree.DBKey = aDBKeyBid;
            folderTree.ItemType = Pro.Model.TreeModels.TreeItemType.Folder;
            // The folder root stays hidden in this tree. Folders are shown in BiddingFolderView on
            // the second tab.
            folderTree.Visibility = System.Windows.Visibility.Collapsed;
            LeftRecordView.Items.Add(folderTree);

            SettingChanged_Event += BiddingTaskList_SettingChanged_Event;
            // Both trees share one selection handler. TreeItemChanged tells them apart by
            // ItemType.
            BiddingFolderView.SelectedItemChanged += LeftRecordView_SelectedItemChanged;
            LeftRecordView.SelectedItemChanged += LeftRecordView_SelectedItemChanged;
            //新增左侧快捷筛选
            QuickSearchManager.LoadingAnalyzes(LeftSearchView);
            LeftSearchView.SelectedItemChanged += LeftSearchView_SelectedItemChanged;

            ChildMenuClick_Event += BiddingSettings_ChildMenuClick_Event;
            MenuLeaved_Event += BiddingSettings_MenuLeaved_Event;

            Box_Visible.Checked += Box_Visible_Checked;
            Box_Visible.Unchecked += Box_Visible_Checked;

            Button_Search.Click += Button_Search_Click;
            TextBox_SearchValue.KeyUp += TextBox_SearchValue_KeyUp;

            // Subscribes to the bidding manager so that rows on screen are patched while bidding
            // runs, without reloading the grid.
            ProjectMain.BiddingManager.UpdateBidInfo_Event += BiddingManager_UpdateBidInfo_Event;
            ProjectMain.BiddingManager.CompleteBidding_Event += BiddingManager_CompleteBidding_Event;

            // The counter starts as zero selected out of zero records until the first bind.
            GroupRecordCount.RecordLabelStr = "/";
            GroupRecordCount.RecordCountTextStr = "0";
            GroupRecordCount.SelectedCountTextStr = "0";
            Button_Export.Click += Button_Export_Click;
            m_copy_keyword.Click += copy_keyword_Click;

            Button_BiddingDetails.Click += Button_BiddingDetails_Click;
            Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;
            Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;
            // The list view takes its scroll bar and its callbacks before any data is bound.
            // ProGetIndexByPost and ProLoadDataByPost supply id ranges and row objects, and
            // DicIndexPos is the selection map it shares with the data helper.
            MyListView.MScrollBar = MyScrollBar;
            MyListView.InitControl();
            MyListView.ProCopyItem = ProCopyItem;
            MyListView.ProGetIndexByPost = ProGetIndexByPost;
            MyListView.ProLoadDataByPost = ProLoadDataByPost;
            MyListView.ProSetSelectValue = ProSetSelectValue;
            MyListView.ProSortBindingDataIndex = ProSortBindingDataIndex;
            MyListView.ProSelectCountChanged = ProSelectCountChanged;
            MyListView.DicIndexPos = BiddingAnalyzesDataHelper.DicIndexPos;
            // Mouse moves over the whole control are forwarded to the list view, which receives
            // them through ParentControl_PreviewMouseMove.
            PreviewMouseMove += CenterGroup_PreviewMouseMove;
            // These callbacks let BiddingAnalyzesDataHelper clear, bind or refresh the grid after
            // it changes the index or the selection.
            BiddingAnalyzesDataHelper.ProClearMateInfo = ProClearMateInfo;
            BiddingAnalyzesDataHelper.ProBindingGridData = ProBindingGridData;
            BiddingAnalyzesDataHelper.ProUpdateGridData = ProUpdateGridData;

            BiddingLeftTabControl.SelectionChanged += BiddingLeftTabControl_SelectionChanged;
            Button_Left_Hiden.Click += Button_Left_Hiden_Click;
            Grid_Left_Header.OpenEvent += Grid_Left_Header_OpenEvent;
            Grid_Left_Header.CloseEvent += Grid_Left_Header_CloseEvent;
        }
        /// <summary>
        /// Collapses the left panel: it hides the tree border, its splitter and the hide button,
        /// and leaves only the header strip showing with its content collapsed.
        /// </summary>
        void Grid_Left_Header_CloseEvent(object sender, RoutedEventArgs e) {
            Button_Left_Hiden.Visibility = System.Windows.Visibility.Collapsed;
            Border_Left_Tree.Visibility = System.Windows.Visibility.Collapsed;
            Grid_Left_Header.ContentVisible = System.Windows.Visibility.Collapsed;
            Grid_Left_Header.Visibility = System.Windows.Visibility.Visible;
            GridSplitter_Left.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Reopens the left panel. The tree, the splitter and the hide button come back, and the
        /// collapsed header strip is hidden.
        /// </summary>
        void Grid_Left_Header_OpenEvent(object sender, RoutedEventArgs e) {
            Button_Left_Hiden.Visibility = System.Windows.Visibility.Visible;
            Border_Left_Tree.Visibility = System.Windows.Visibility.Visible;
            Grid_Left_Header.Visibility = System.Windows.Visibility.Collapsed;
            GridSplitter_Left.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Hides the left panel by unchecking the header toggle.
        /// </summary>
        void Button_Left_Hiden_Click(object sender, RoutedEventArgs e) {
            Grid_Left_Header.IsChecked = false;
        }


        /// <summary>
        /// Switches the data source between the account tab (index 0) and the folder tab, then
        /// reloads for that tab's selected item.
        /// </summary>
        void BiddingLeftTabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            if (BiddingLeftTabControl.SelectedIndex == 0) {
                isLeftTreeView = true;
                TreeItemChanged(LeftRecordView.SelectedItem as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem);
            }
            else {
                isLeftTreeView = false;
                // On the folder tab with nothing selected, the first folder is selected. Selecting
                // it also fires SelectedItemChanged, so two reloads may be queued; the token keeps
                // only the later one.
                if (BiddingFolderView.SelectedItem == null && BiddingFolderView.Items.Count > 0) {
                    (BiddingFolderView.Items[0] as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem).IsSelected = true;
                }
                TreeItemChanged(BiddingFolderView.SelectedItem as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem);

            }
        }


        /// <summary>
        /// Opens the bidding details dialog for the last selected key. Folder selections clear
        /// IsPop, so the button does nothing for them.
        /// </summary>
        void Button_BiddingDetails_Click(object sender, RoutedEventArgs e) {
            if (IsPop) {
                // The account name stays empty when the key is null or the account is no longer in
                // AccountNameDic.
                string name = "";
                if (dbKey.Key != null) {
                    if (AccountNameDic.ContainsKey(dbKey.Key)) {
                        name = AccountNameDic[dbKey.Key];
                    }
                }
                new Pro.ProBiddingAd.Sogou.Editor.BiddingDetails(dbKey, name) {
                    Owner = Application.Current.MainWindow
                }.ShowDialog();
            }
        }
        /// <summary>
        /// Called by the data helper after it builds a new index. It resizes the list view to the
        /// index's row count.
        /// </summary>
        public void ProBindingGridData() {
            MyListView.SetBindingDataIndex(BiddingAnalyzesDataHelper.BindingDataIndex.GetCount());
        }
        /// <summary>
        /// Empties the list view and resets both counters and the select-all box.
        /// </summary>
        public void ProClearMateInfo() {
            ThreadContext.InvokeOnCheck(() => {
                MyListView.BindingDataClear();
                GroupRecordCount.RecordCountTextStr = "0";
                GroupRecordCount.SelectedCountTextStr = "0";
                SelectAllCheck.IsChecked = false;
            }, this);
        }

        /// <summary>
        /// Keeps the tri-state select-all box in step with the selection map. Example: with 10
        /// rows, 10 selected gives checked, 0 gives unchecked, and 3 gives the indeterminate null
        /// state. Each branch writes only when the state differs.
        /// </summary>
        public void ProSelectCountChanged() {
            ThreadContext.InvokeOnCheck(() => {
                GroupRecordCount.SelectedCountTextStr = BiddingAnalyzesDataHelper.DicIndexPos.Count.ToString();
                if (BiddingAnalyzesDataHelper.DicIndexPos.Count == BiddingAnalyzesDataHelper.BindingDataIndex.GetCount()) {
                    if (!SelectAllCheck.IsChecked.GetValueOrDefault() || !SelectAllCheck.IsChecked.HasValue) {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BiddingAnalyzesDataHelper.DicIndexPos.Count == 0) {
                    if (SelectAllCheck.IsChecked.GetValueOrDefault() || !SelectAllCheck.IsChecked.HasValue) {
                        SelectAllCheck.IsChecked = false;
                    }
                }
                else {
                    if (SelectAllCheck.IsChecked.HasValue) {
                        SelectAllCheck.IsChecked = null;
                    }
                }
            }, this);
        }

        /// <summary>
        /// Refreshes the list after the index or the selection changes, shows the new record and
        /// selection counts, and unchecks select-all when nothing is selected.
        /// </summary>
        public void ProUpdateGridData() {
            ThreadContext.InvokeOnCheck(() => {
                MyListView.UpdateBindingDataIndex(BiddingAnalyzesDataHelper.BindingDataIndex.GetCount());
                GroupRecordCount.RecordCountTextStr = BiddingAnalyzesDataHelper.BindingDataIndex.GetCount().ToString();
                GroupRecordCount.SelectedCountTextStr = BiddingAnalyzesDataHelper.DicIndexPos.Count.ToString();
                if (BiddingAnalyzesDataHelper.DicIndexPos.Count == 0) {
                    SelectAllCheck.IsChecked = false;
                }
            }, this);
        }

        void CenterGroup_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            MyListView.ParentControl_PreviewMouseMove(sender, e);
        }

        /// <summary>
        /// Copies one row view into another for the list view's recycling. Both objects must be
        /// BidSogouAnalyticView.
        /// </summary>
        private void ProCopyItem(object source, object target) {
            var a = source as Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView;
            var b = target as Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView;
            a.Copy(b);
        }
        /// <summary>
        /// Returns the ids stored at positions begin to end of the row index. It returns an empty
        /// list unless the index count is greater than end. Example: with 100 rows, a range of 90
        /// to 99 returns ids, but a range ending at 100 returns nothing.
        /// </summary>
        private List<string> ProGetIndexByPost(int begin, int end) {
            var value = new List<string>();
            if (BiddingAnalyzesDataHelper.BindingDataIndex != null && BiddingAnalyzesDataHelper.BindingDataIndex.GetCount() > end) {
                var items = BiddingAnalyzesDataHelper.BindingDataIndex[begin, end];
                if (items == null) {
                    return value;
                }
                foreach (var vi in items) {
                    value.Add(vi.Index);
                }
                return value;
            }
            return value;
        }

        /// <summary>
        /// The list view's page loader. It passes straight to LoadDataByIndex, which also appends
        /// the page's ids to indexs.
        /// </summary>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs) {
            return LoadDataByIndex(start, count, indexs);
        }

        /// <summary>
        /// Sets the selected flag on a row view when the list view checks or unchecks it.
        /// </summary>
        private void ProSetSelectValue(object source, bool value) {
            var a = source as Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView;
            a.ProSelected = value;
        }

        /// <summary>
        /// Stores the column and direction from a header click, then reloads, because the sort is
        /// applied in the id query rather than in memory.
        /// </summary>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection) {
            switch (sortDirection) {
                case ListSortDirection.Ascending:
                    aSqlSort.ColumnName = name;
                    aSqlSort.Order = Pro.Model.Order.ASC;
                    break;
                case ListSortDirection.Descending:
                    aSqlSort.ColumnName = name;
                    aSqlSort.Order = Pro.Model.Order.DESC;
                    break;
                default:
                    // A cleared sort replaces the object. If the new one has no column name, the
                    // worker sends an empty sort list.
                    aSqlSort = new Pro.Model.SqlSort();
                    break;
            }
            loadDataView();
        }

        /// <summary>
        /// Loads one page of rows. It reads ids at positions start to start+count-1 from the shared
        /// index and stops at its end, then fetches the analysis records for those ids in one call.
        /// Example: with 12 rows, start 10 and count 5, only positions 10 and 11 are read.
        /// </summary>
        ObservableCollection<object> LoadDataByIndex(int start, int count, List<string> indexs) {
            var ids = new List<string>();
            Bll.IndexNode item;
            for (int i = start; i < start + count; i++) {
                if (i >= BiddingAnalyzesDataHelper.BindingDataIndex.GetCount()) {
                    break;
                }
                item = BiddingAnalyzesDataHelper.BindingDataIndex[i];
                if (item != null) {
                    ids.Add(item.Index);
                }
            }
            // The caller's list gets the ids even when no records come back, so the list view
            // knows which ids the page asked for.
            indexs.AddRange(ids);
            var value = new ObservableCollection<object>();
            if (ids == null || ids.Count == 0) {
                return value;
            }
            List<Pro.Model.Bidding.BidAnalyticView> list = Pro.Bll.Bidding.BTask.GetAnalyticList(aDBKeyBid, ids);
            if (list == null) {
                return value;
            }
            Pro.Model.Bidding.BidAnalyticView found;
            Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView adSogou;

            // The output keeps the index order, not the order returned by the query. Each id is
            // matched to its record by KeywordId, and ids with no record are left out.
            foreach (var vi in ids) {
                // Ids in the index are numeric strings. A non-numeric id would make
                // Convert.ToInt64 throw here.
                long _id = Convert.ToInt64(vi);
                found = list.Find((c) => { return c.KeywordId == _id; });
                if (found != null) {
                    adSogou = new Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView();
                    adSogou.Copy(found);
                    value.Add(adSogou);
                }
            }
            // The fetched records are no longer needed, because every record found has already
            // been copied into a new view.
            list.Clear();

            return value;
        }

        /// <summary>
        /// The select-all command is always enabled.
        /// </summary>
        void binding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        void binding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            SelectAll();
        }

        void CheckBox_Checked(object sender, RoutedEventArgs e) {
            SelectAll();
        }

        void CheckBox_Unchecked(object sender, RoutedEventArgs e) {
            UnSelectAll();
        }

        /// <summary>
        /// Clears the selection and refreshes the bound rows. It does nothing when nothing is
        /// selected.
        /// </summary>
        void UnSelectAll() {
            if (BiddingAnalyzesDataHelper.DicIndexPos.Count != 0) {
                BiddingAnalyzesDataHelper.DicIndexPos.Clear();
                BiddingAnalyzesDataHelper.BindingDataUpdate(aDBKeyBid);
                ThreadContext.InvokeOnCheck(() => {
                    SelectAllCheck.IsChecked = false;
                }, this);
            }
        }

        /// <summary>
        /// Selects every row. It rebuilds the selection map from the index's linked list, mapping
        /// each id to its position. Example: ids 7, 3, 9 map to 0, 1, 2. It does nothing when the
        /// selection count already equals the row count.
        /// </summary>
        void SelectAll() {
            if (BiddingAnalyzesDataHelper.DicIndexPos.Count != BiddingAnalyzesDataHelper.BindingDataIndex.GetCount()) {
                BiddingAnalyzesDataHelper.DicIndexPos.Clear();
                var first = BiddingAnalyzesDataHelper.BindingDataIndex.ListDynamic.GetFirst();
                int index = 0;
                while (first != null) {
                    BiddingAnalyzesDataHelper.DicIndexPos.Add(first.Data.Index, index);
                    index++;
                    first = first.Next;
                }
                // Rows already on screen have to be refreshed so their check boxes show the new
                // selection.
                BiddingAnalyzesDataHelper.BindingDataUpdate(aDBKeyBid);
                ThreadContext.InvokeOnCheck(() => {
                    SelectAllCheck.IsChecked = true;
                }, this);
            }
        }

        /// <summary>
        /// Closing the text-filter label clears the search box and reloads without the keyword
        /// condition.
        /// </summary>
        void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e) {
            TextBox_SearchValue.ClearValue();
            loadDataView();
        }

        /// <summary>
        /// Closing the quick-filter label reloads the quick-filter tree, which drops its selection,
        /// and then reloads the grid.
        /// </summary>
        void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e) {
            QuickSearchManager.LoadingAnalyzes(LeftSearchView);
            loadDataView();
        }

        /// <summary>
        /// Opens the optimization task dialog for the id held in the clicked button's Tag. Senders
        /// that are not buttons, and empty tags, are ignored.
        /// </summary>
        void ColumnShowLog_Click(object sender, RoutedEventArgs e) {
            var button = sender as System.Windows.Controls.Button;
            if (button == null) {
                return;
            }
            var obj = Convert.ToString(button.Tag);
            if (string.IsNullOrEmpty(obj)) {
                return;
            }
            new Editor.OptimizationTaskInfo(obj) {
                Owner = Application.Current.MainWindow
            }.ShowDialog();
        }


        #region MyRegion 多线程

        /// <summary>
        /// On the first load it registers the accounts from this control's Settings as a batch of
        /// added items. Treeloaded is set before that call, because the settings handler returns
        /// early while it is false. Every load then refreshes the folder list and the totals and
        /// reloads the grid.
        /// </summary>
        void BiddingTaskList_Loaded(object sender, RoutedEventArgs e) {
            if (!Treeloaded) {
                Treeloaded = true;
                Pro.ProjectInterfaces.ISettings iSettings = new Pro.ProjectInterfaces.ISettings();
                iSettings.AddItem = this.Settings;
                BiddingTaskList_SettingChanged_Event(iSettings);
                Grid_Left_Header.Visibility = System.Windows.Visibility.Collapsed;
            }
            System.Threading.ThreadPool.QueueUserWorkItem(TreeLoading, folderTree);
            System.Threading.ThreadPool.QueueUserWorkItem(Loading);
            loadDataView();
        }

        /// <summary>
        /// Fills one tree node from the database on a pool thread, then adds the children on the UI
        /// thread through the dispatcher. Account nodes get plan children, and each plan is queued
        /// again so its groups load. Plan nodes get group children. The folder root fills
        /// BiddingFolderView instead of its own items.
        /// </summary>
        void TreeLoading(object value) {
            var tree = value as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem;
            if (tree == null) {
                return;
            }
            switch (tree.IItemType) {
                case Pro.Model.TreeModels.TreeItemType.BaiduAccount:
                    var plans = Pro.Bll.Sogou.BPlan.GetTreePlans(tree.DBKey);
                    base.Dispatcher.BeginInvoke((Action)(() => {
                        // The old children are cleared inside the dispatched action, so a repeated
                        // load for the same account replaces its plans instead of adding them
                        // twice.
                        tree.Items.Clear();
                        foreach (var item in plans) {
                            var _t = new Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem();
                            _t.DBKey = tree.DBKey;
                            _t.Header = item.PlanName;
                            _t.ItemId = item.PlanId.ToString();
                            // A plan whose PauseBackup is Yes shows as paused; any other value
                            // shows as running.
                            _t.Pause = item.PauseBackup == Pro.Model.Enum.SogouEnum.PauseState.Yes ? Pro.Model.Enum.TreeEnum.StatusType.Pause : Pro.Model.Enum.TreeEnum.StatusType.Begin;
                            _t.ItemType = Pro.Model.TreeModels.TreeItemType.BaiduPlan;
                            tree.Items.Add(_t);
                            System.Threading.ThreadPool.QueueUserWorkItem(TreeLoading, _t);
                        }
                    }));
                    break;
                case Pro.Model.TreeModels.TreeItemType.BaiduPlan:
                    var groups = Pro.Bll.Sogou.BGroup.GetTreeGroups(tree.DBKey, tree.ItemId);
                    base.Dispatcher.BeginInvoke((Action)(() => {
                        tree.Items.Clear();
                        foreach (var item in groups) {
                            var _t = new Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem();
                            _t.DBKey = tree.DBKey;
                            _t.Header = item.GroupName;
                            _t.ItemId = item.GroupID.ToString();
                            _t.ItemType = Pro.Model.TreeModels.TreeItemType.BaiduGroup;
                            _t.Pause = item.PauseBackup == Pro.Model.Enum.SogouEnum.PauseState.Yes ? Pro.Model.Enum.TreeEnum.StatusType.Pause : Pro.Model.Enum.TreeEnum.StatusType.Begin;
                            tree.Items.Add(_t);
                        }
                    }));
                    break;
                // Folder loading is the only case wrapped in a try block. A failure is logged and
                // the folder list is left as it was.
                case Pro.Model.TreeModels.TreeItemType.Folder:
                    try {
                        var folders = Pro.Bll.Bidding.BFolder.GetTreeFolders(tree.DBKey);
                        if (folders != null) {
                            base.Dispatcher.BeginInvoke((Action)(() => {
                                BiddingFolderView.Items.Clear();
                                foreach (var item in folders) {
                                    var _t = new Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem();
                                    _t.DBKey = tree.DBKey;
                                    _t.Header = item.Name;
                                    _t.ItemId = item.Folderuuid;
                                    _t.ItemType = Pro.Model.TreeModels.TreeItemType.Folder_Child;
                                    BiddingFolderView.Items.Add(_t);
                                }
                            }));
                        }
                    }
                    catch (Exception ex) {
                        Log.MyLog.BiddingSogou.Print.Error("", ex);
                    }
                    break;
            }
        }

        /// <summary>
        /// Loads the total number of bidding keywords and of keyword tasks on a pool thread, then
        /// shows them in the two count labels.
        /// </summary>
        void Loading(object value) {
            int count = Pro.Bll.Bidding.BBidding.GetKeywordBiddingCount(new Pro.Model.DBKey() {
                Type = Pro.Model.DBType.BiddingSogou
            }, null);
            int count2 = Pro.Bll.Bidding.BTask.GetKeywordTaskCount(new Pro.Model.DBKey() {
                Type = Pro.Model.DBType.BiddingSogou
            });
            base.Dispatcher.BeginInvoke((Action)(() => {
                Lb_BidKeywordNum.Content = count;
                Lb_BidKeywordNumSuccess.Content = count2;
            }));
        }

        /// <summary>
        /// Computes the keyword and task counts for a newly selected tree item and writes them to
        /// the count labels. A move to another node in the same account reuses the numbers already
        /// shown. A different account is counted with an AccountId condition, where the task query
        /// uses table alias B. Folder items are counted through the folder relation queries, and a
        /// single folder adds a Folderuuid condition on alias F for keywords and FFR for tasks.
        /// </summary>
        void DisplayBiddingCount(Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem olItem, Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem newitem) {
            var newTreeModel = newitem as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem;
            if (newTreeModel == null) {
                return;
            }
            int vIntBiddingCount = 0;
            int vIntBiddingSuccessCount = 0;
            List<Pro.Model.SqlWhere> vLisSqlWheres = new List<Pro.Model.SqlWhere>();
            List<Pro.Model.SqlWhere> vLisSqlWheres2 = new List<Pro.Model.SqlWhere>();
            switch (newTreeModel.ItemType) {
                case Pro.Model.TreeModels.TreeItemType.User:
                    vIntBiddingCount = Pro.Bll.Bidding.BBidding.GetKeywordBiddingCountByWhere(new Pro.Model.DBKey() {
                        Type = Pro.Model.DBType.BiddingSogou
                    }, vLisSqlWheres);
                    vIntBiddingSuccessCount = Pro.Bll.Bidding.BTask.GetKeywordTaskCount(new Pro.Model.DBKey() {
                        Type = Pro.Model.DBType.BiddingSogou
                    });
                    break;
                case Pro.Model.TreeModels.TreeItemType.BaiduAccount:
                case Pro.Model.TreeModels.TreeItemType.BaiduPlan:
                case Pro.Model.TreeModels.TreeItemType.BaiduGroup:
                    // Same account as before: the labels already hold that account's counts, so no
                    // query is run.
                    if (olItem != null &&
                        olItem.DBKey.Key == newitem.DBKey.Key) {
                        vIntBiddingCount = Convert.ToInt32(Lb_BidKeywordNum.Content);
                        vIntBiddingSuccessCount = Convert.ToInt32(Lb_BidKeywordNumSuccess.Content);
                    }
                    else {
                        Pro.Model.SqlWhere vSqlWhere;
                        vSqlWhere = new Pro.Model.SqlWhere() {
                            Connection = Pro.Model.ConnectionSign.And,
                            ColumnName = Pro.Model.Bidding.EBidding.AccountId.ToString(),
                            Search = Pro.Model.SearchSign.IsEqual,
                            Value = Convert.ToInt64(newTreeModel.DBKey.Key)
                        };
                        vLisSqlWheres.Add(vSqlWhere);
                        vIntBiddingCount = Pro.Bll.Bidding.BBidding.GetKeywordBiddingCountByWhere(new Pro.Model.DBKey() {
                            Type = Pro.Model.DBType.BiddingSogou
                        }, vLisSqlWheres);
                        vSqlWhere = new Pro.Model.SqlWhere() {
                            Connection = Pro.Model.ConnectionSign.And,
                            Search = Pro.Model.SearchSign.IsEqual,
                            TableName = "B",
                            Value = Convert.ToInt64(newTreeModel.DBKey.Key),
                            ColumnName = Pro.Model.Bidding.EBidding.AccountId.ToString()
                        };
                        vLisSqlWheres2.Add(vSqlWhere);
                        vIntBiddingSuccessCount = Pro.Bll.Bidding.BTask.GetKeywordTaskCountByWhere(new Pro.Model.DBKey() {
                            Type = Pro.Model.DBType.BiddingSogou
                        }, vLisSqlWheres2);
                    }
                    break;
                case Pro.Model.TreeModels.TreeItemType.Folder:
                    vIntBiddingCount = Pro.Bll.Bidding.BFolderRelation.GetKeywordBiddingCountOnFoldByWhere(new Pro.Model.DBKey() {
                        Type = Pro.Model.DBType.BiddingSogou
                    }, vLisSqlWheres);
                    vIntBiddingSuccessCount = Pro.Bll.Bidding.BTask.GetKeywordTaskCountForFoldByWhere(new Pro.Model.DBKey() {
                        Type = Pro.Model.DBType.BiddingSogou
                    }, vLisSqlWheres2);
                    break;
                case Pro.Model.TreeModels.TreeItemType.Folder_Child:
                    var sqlWhere1 = new Pro.Model.SqlWhere();
                    sqlWhere1.Connection = Pro.Model.ConnectionSign.And;
                    sqlWhere1.Search = Pro.Model.SearchSign.IsEqual;
                    sqlWhere1.ColumnName = Pro.Model.Bidding.EFolder.Folderuuid.ToString();
                    sqlWhere1.TableName = "F";
                    sqlWhere1.Value = newTreeModel.ItemId;
                    vLisSqlWheres.Add(sqlWhere1);
                    vIntBiddingCount = Pro.Bll.Bidding.BFolderRelation.GetKeywordBiddingCountOnFoldByWhere(new Pro.Model.DBKey() {
                        Type = Pro.Model.DBType.BiddingSogou
                    }, vLisSqlWheres);

                    var sqlWhere2 = new Pro.Model.SqlWhere();
                    sqlWhere2.Connection = Pro.Model.ConnectionSign.And;
                    sqlWhere2.Search = Pro.Model.SearchSign.IsEqual;
                    sqlWhere2.TableName = "FFR";
                    sqlWhere2.ColumnName = Pro.Model.Bidding.EFolder.Folderuuid.ToString();
                    sqlWhere2.Value = newTreeModel.ItemId;
                    vLisSqlWheres2.Add(sqlWhere2);
                    vIntBiddingSuccessCount = Pro.Bll.Bidding.BTask.GetKeywordTaskCountForFoldByWhere(new Pro.Model.DBKey() {
                        Type = Pro.Model.DBType.BiddingSogou
                    }, vLisSqlWheres2);
                    break;
            }
            Lb_BidKeywordNum.Content = vIntBiddingCount;
            Lb_BidKeywordNumSuccess.Content = vIntBiddingSuccessCount;
        }

        /// <summary>
        /// Starts a reload. It takes a new token, snapshots the current tree selection, quick
        /// filter, search lines and exact flag, and queues the worker. The tree is taken from the
        /// account tab or the folder tab according to isLeftTreeView.
        /// </summary>
        void loadDataView(bool isLeftTree = true) {
            // The tree choice follows the isLeftTreeView field, so callers' arguments do not
            // change which tree is read.
            isLeftTree = isLeftTreeView;
            _loadDataToken = Pro.Common.MyTools.NewGuid();
            MDataView data;
            if (isLeftTree) {
                data = new MDataView() {
                    LoadDataToken = _loadDataToken,
                    IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
                    Tree = LeftRecordView.SelectedItem as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem,
                    Search = LeftSearchView.SelectedItem as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem,
                    SearchValue = TextBox_SearchValue.GetLines()
                };
            }
            else {
                data = new MDataView() {
                    LoadDataToken = _loadDataToken,
                    IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
                    Tree = BiddingFolderView.SelectedItem as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem,
                    Search = LeftSearchView.SelectedItem as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem,
                    SearchValue = TextBox_SearchValue.GetLines()
                };
            }
            System.Threading.ThreadPool.QueueUserWorkItem(_loadDataView, data);
        }

        /// <summary>
        /// Reload worker. Under the shared lock it turns the snapshot into where conditions for the
        /// tree scope, the quick filter and the keyword lines, plus a sort list. It then fetches
        /// the ordered ids and rebuilds the shared index. It stops early when no tree item is
        /// selected or when a newer reload has replaced its token.
        /// </summary>
        void _loadDataView(object value) {
            MDataView data = value as MDataView;
            if (data == null) {
                return;
            }
            lock (_loadDataView_lock) {
                // Without a quick-filter selection, the None type adds no condition in the switch
                // below.
                Pro.ProBiddingAd.Sogou.Control.MSearch search = new Pro.ProBiddingAd.Sogou.Control.MSearch() {
                    Type = Pro.ProBiddingAd.Sogou.Control.EQuickSearch.None
                };
                var tree = data.Tree;
                if (tree == null) {
                    return;
                }
                var qTree = data.Search;
                if (qTree != null) {
                    search = qTree.QuickSearch;
                }
                var wheres = new List<Pro.Model.SqlWhere>();
                // The scope depends on the node type. Plans and groups filter on their campaign or
                // ad group id, and accounts on their account id. Folders become an IN list of the
                // keyword ids related to the folder. The User root adds nothing and so covers
                // every account.
                switch (tree.IItemType) {
                    case Pro.Model.TreeModels.TreeItemType.BaiduPlan:
                        if (!string.IsNullOrEmpty(tree.ItemId)) {
                            wheres.Add(new Pro.Model.SqlWhere {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = Pro.Model.Bidding.EBidding.CampaignId.ToString(),
                                Search = Pro.Model.SearchSign.IsEqual,
                                Value = tree.ItemId
                            });
                        }
                        break;
                    case Pro.Model.TreeModels.TreeItemType.BaiduGroup:
                        if (!string.IsNullOrEmpty(tree.ItemId)) {
                            wheres.Add(new Pro.Model.SqlWhere {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = Pro.Model.Bidding.EBidding.AdgroupId.ToString(),
                                Search = Pro.Model.SearchSign.IsEqual,
                                Value = tree.ItemId
                            });
                        }
                        break;
                    case Pro.Model.TreeModels.TreeItemType.BaiduAccount:
                        wheres.Add(new Pro.Model.SqlWhere {
                            Connection = Pro.Model.ConnectionSign.And,
                            ColumnName = Pro.Model.Bidding.EBidding.AccountId.ToString(),
                            Search = Pro.Model.SearchSign.IsEqual,
                            Value = tree.ItemId
                        });
                        break;
                    case Pro.Model.TreeModels.TreeItemType.Folder:
                        // The root folder item looks up keyword ids with an empty where list, so
                        // it covers keywords in any folder.
                        var foldkws = Pro.Bll.Bidding.BFolderRelation.GetKeywordIds(aDBKeyBid, new List<Pro.Model.SqlWhere>(), null);
                        wheres.Add(new Pro.Model.SqlWhere {
                            Connection = Pro.Model.ConnectionSign.And,
                            ColumnName = Pro.Model.Bidding.EBidding.Id.ToString(),
                            Search = Pro.Model.SearchSign.IsIn,
                            Value = foldkws.ToArray()
                        });
                        break;
                    case Pro.Model.TreeModels.TreeItemType.Folder_Child:
                        if (!string.IsNullOrEmpty(tree.ItemId)) {
                            List<Pro.Model.SqlWhere> vLisSqlWhere = new List<Pro.Model.SqlWhere>();
                            vLisSqlWhere.Add(new Pro.Model.SqlWhere {
                                ColumnName = Pro.Model.Bidding.EFolder.Folderuuid.ToString(),
                                Search = Pro.Model.SearchSign.IsEqual,
                                Value = tree.ItemId
                            });
                            List<string> childFoldkws = Pro.Bll.Bidding.BFolderRelation.GetKeywordIds(aDBKeyBid, vLisSqlWhere, null);
                            wheres.Add(new Pro.Model.SqlWhere {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = Pro.Model.Bidding.EBidding.Id.ToString(),
                                Search = Pro.Model.SearchSign.IsIn,
                                Value = childFoldkws.ToArray()
                            });
                        }
                        break;
                }
                // Quick filters: price and rank filters test the change column for positive,
                // negative or zero according to the sign of the value. The device filter with
                // value 1 keeps Ways 2 or 3, and any other value excludes them. The other filters
                // compare their column with the raw value.
                switch (search.Type) {
                    case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.PriceOrder:
                        if ((int)search.Value > 0) {
                            wheres.Add(new Pro.Model.SqlWhere() {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = "PcPriceChange",
                                Search = Pro.Model.SearchSign.Bigger,
                                Value = 0
                            });
                        }
                        else if ((int)search.Value < 0) {
                            wheres.Add(new Pro.Model.SqlWhere() {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = "PcPriceChange",
                                Search = Pro.Model.SearchSign.Smaller,
                                Value = 0
                            });
                        }
                        else {
                            wheres.Add(new Pro.Model.SqlWhere() {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = "PcPriceChange",
                                Search = Pro.Model.SearchSign.IsEqual,
                                Value = 0
                            });
                        }
                        break;
                    case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.RankOrder:
                        if ((int)search.Value > 0) {
                            wheres.Add(new Pro.Model.SqlWhere() {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = "PostionChange",
                                Search = Pro.Model.SearchSign.Bigger,
                                Value = 0
                            });
                        }
                        else if ((int)search.Value < 0) {
                            wheres.Add(new Pro.Model.SqlWhere() {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = "PostionChange",
                                Search = Pro.Model.SearchSign.Smaller,
                                Value = 0
                            });
                        }
                        else {
                            wheres.Add(new Pro.Model.SqlWhere() {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = "PostionChange",
                                Search = Pro.Model.SearchSign.IsEqual,
                                Value = 0
                            });
                        }
                        break;
                    case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.BiddingDevice:
                        if ((int)search.Value == 1) {
                            wheres.Add(new Pro.Model.SqlWhere() {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = "Ways",
                                Search = Pro.Model.SearchSign.IsIn,
                                Value = new string[] { "2", "3" }
                            });
                        }
                        else {
                            wheres.Add(new Pro.Model.SqlWhere() {
                                Connection = Pro.Model.ConnectionSign.And,
                                ColumnName = "Ways",
                                Search = Pro.Model.SearchSign.NotIn,
                                Value = new string[] { "2", "3" }
                            });
                        }
                        break;
                    case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.MatchType:
                        wheres.Add(new Pro.Model.SqlWhere() {
                            Connection = Pro.Model.ConnectionSign.And,
                            ColumnName = Pro.Model.Bidding.EBidding.MatchType.ToString(),
                            Search = Pro.Model.SearchSign.IsEqual,
                            Value = search.Value
                        });
                        break;
                    case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.BiddingPause:
                        wheres.Add(new Pro.Model.SqlWhere() {
                            Connection = Pro.Model.ConnectionSign.And,
                            ColumnName = Pro.Model.Bidding.EBidding.PauseStatus.ToString(),
                            Search = Pro.Model.SearchSign.IsEqual,
                            Value = search.Value
                        });
                        break;
                    case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.BiddingCompleteStatus:
                        wheres.Add(new Pro.Model.SqlWhere() {
                            Connection = Pro.Model.ConnectionSign.And,
                            ColumnName = "CompleteStatus",
                            Search = Pro.Model.SearchSign.IsIn,
                            Value = search.Value
                        });
                        break;
                }
                // Keyword lines go into one nested condition group joined by AND. Inside it each
                // line is OR'ed, either as an exact match or as a contains pattern. Example: lines
                // "shoe" and "bag" match keywords containing either word. Blank lines are skipped,
                // and a group with no conditions is not added.
                if (data.SearchValue != null && data.SearchValue.Count > 0) {
                    Pro.Model.SqlWhere vSqlWhereSub = new Pro.Model.SqlWhere();
                    vSqlWhereSub.Connection = Pro.Model.ConnectionSign.And;
                    vSqlWhereSub.Wheres = new List<Pro.Model.SqlWhere>();
                    vSqlWhereSub.Connection = Pro.Model.ConnectionSign.And;
                    foreach (var keyvalue in data.SearchValue) {
                        if (!string.IsNullOrEmpty(keyvalue)) {
                            vSqlWhereSub.Wheres.Add(new Pro.Model.SqlWhere {
                                Connection = Pro.Model.ConnectionSign.Or,
                                ColumnName = Pro.Model.Bidding.EBidding.KeywordBidding.ToString(),
                                Search = data.IsExact ? Pro.Model.SearchSign.IsEqual : Pro.Model.SearchSign.Likely,
                                Value = data.IsExact ? keyvalue : "%" + keyvalue + "%"
                            });
                        }
                    }
                    if (vSqlWhereSub.Wheres.Count > 0) {
                        wheres.Add(vSqlWhereSub);
                    }
                }
                // The sort column may list several names separated by commas. Each name is
                // lower-cased and gets the same direction. Example: "A,B" descending gives a and
                // b, both descending.
                var sort = new List<Pro.Model.SqlSort>();
                if (!string.IsNullOrEmpty(aSqlSort.ColumnName)) {
                    var names = aSqlSort.ColumnName.ToLower();
                    string[] strs = names.Split(new char[] { ',', });
                    foreach (var item in strs) {
                        sort.Add(new Pro.Model.SqlSort {
                            ColumnName = item,
                            Order = aSqlSort.Order
                        });
                    }
                }
                // A newer loadDataView call has replaced the token, so this result is discarded
                // before the query runs.
                if (data.LoadDataToken != _loadDataToken) {
                    return;
                }
                var items = Pro.Bll.Bidding.BTask.GetKeywordAnsylistIds(aDBKeyBid, wheres, sort);
                // Checked again after the query, because the query may run long enough for a newer
                // request to arrive.
                if (data.LoadDataToken != _loadDataToken) {
                    return;
                }
                // Rebuilds the shared row index from the ordered ids, then sizes the list view to
                // that many rows. Rows are fetched later, page by page, through LoadDataByIndex.
                BiddingAnalyzesDataHelper.GetBindingDataIndex(items);
                MyListView.Binding(items.Count);
                // The counters are control properties, so they are set on the UI thread. The
                // selection count is reset to 0 because the new index starts with no selection.
                base.Dispatcher.Invoke(() => {
                    GroupRecordCount.SelectedCountTextStr = 0 + "";
                    GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();
                });

            }
        }

        #endregion

        #region 同步设置

        /// <summary>
        /// Applies account changes from the settings. It returns until the first load has run.
        /// Certified Sogou SEM accounts are added under the all-accounts root, recorded in
        /// AccountNameDic and queued for plan loading. Removed accounts are deleted from the tree
        /// and the map, and the grid reloads. Updated accounts have their subtree reloaded. The
        /// root is selected when it had no children or when the selected account was removed.
        /// </summary>
        void BiddingTaskList_SettingChanged_Event(Pro.ProjectInterfaces.ISettings iSettings) {
            if (!Treeloaded) {
                return;
            }
            bool flag = false;
            if (userTree == null) {
                return;
            }
            // An empty root means nothing was selectable before, so the root is selected at the
            // end to start the first load.
            if (userTree.Items.Count <= 0) {
                flag = true;
            }
            if (iSettings.AddItem != null) {
                foreach (var item in iSettings.AddItem) {
                    if (item.State != Pro.ProjectInterfaces.StateType.Uncertified && item.Platform == Pro.RoutedProtocol.PlatformType.SougouSem) {
                        var tree = new Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem();
                        tree.DBKey = new Pro.Model.DBKey() {
                            Type = Pro.Model.DBType.SogouSubaccount,
                            Key = item.AccountID
                        };
                        tree.Header = item.AccountName;
                        tree.ItemId = item.AccountID;
                        tree.ItemType = Pro.Model.TreeModels.TreeItemType.BaiduAccount;
                        userTree.Items.Add(tree);
                        if (!AccountNameDic.ContainsKey(item.AccountID)) {
                            AccountNameDic.Add(item.AccountID, item.AccountName);
                        }
                        System.Threading.ThreadPool.QueueUserWorkItem(TreeLoading, tree);
                    }
                }
            }
            if (iSettings.RemoveItem != null) {
                foreach (var item in iSettings.RemoveItem) {
                    var checkTree = LeftRecordView.SelectedItem as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem;
                    if (checkTree != null && checkTree.ItemId == item.AccountID) {
                        flag = true;
                    }
                    // The loop runs backwards, so removing a child does not shift the indexes of
                    // children not yet visited.
                    for (int i = userTree.Items.Count - 1; i >= 0; i--) {
                        var _item = userTree.Items[i] as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem;
                        if (_item.ItemId == item.AccountID) {
                            userTree.Items.Remove(userTree.Items[i]);
                            if (AccountNameDic.ContainsKey(item.AccountID)) {
                                AccountNameDic.Remove(item.AccountID);
                            }
                        }
                    }
                }
                // Reloads after any removal batch, even an empty one, so rows of removed accounts
                // disappear.
                loadDataView();
            }
            if (iSettings.UpdateItems != null) {
                foreach (var item in iSettings.UpdateItems) {
                    foreach (Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem _item in userTree.Items) {
                        if (item.AccountID == _item.ItemId) {
                            System.Threading.ThreadPool.QueueUserWorkItem(TreeLoading, _item);
                        }
                    }
                }
            }
            if (flag) {
                userTree.IsExpanded = true;
                userTree.IsSelected = true;
            }
        }

        #endregion

        /// <summary>
        /// Shared selection handler for the account tree and the folder tree.
        /// </summary>
        void LeftRecordView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            var tree = e.NewValue as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem;
            TreeItemChanged(tree);
        }

        /// <summary>
        /// Updates the navigation label and the details flag for the selected node, then reloads.
        /// The key of any selected node is kept for the details dialog. Groups and plans show their
        /// owning account, found by walking up the visual tree. The roots and folders show their
        /// own label, and folders disable the details dialog.
        /// </summary>
        void TreeItemChanged(Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem tree) {
            bool isSearch = true;
            if (tree == null) {
                return;
            }
            dbKey = tree.DBKey;
            IsPop = true;
            switch (tree.ItemType) {
                case Pro.Model.TreeModels.TreeItemType.BaiduAccount:
                    Navigation_Account(tree);
                    break;
                case Pro.Model.TreeModels.TreeItemType.BaiduGroup:
                    // A group's nearest ancestor item is its plan, and the plan's nearest is the
                    // account.
                    var parent = GetAncestor<Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem>(tree);
                    var plan = GetAncestor<Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem>(parent);
                    Navigation_Account(plan);
                    break;
                case Pro.Model.TreeModels.TreeItemType.BaiduPlan:
                    var planparent = GetAncestor<Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem>(tree);
                    Navigation_Account(planparent);
                    break;
                case Pro.Model.TreeModels.TreeItemType.User:
                    LabTs.Content = "";
                    label_navigation_account.Content = tree.Header;
                    label_navigation_account.Tag = tree;
                    break;
                case Pro.Model.TreeModels.TreeItemType.Folder_Child:
                    Navigation_Folder(tree);
                    isSearch = false;
                    break;
                case Pro.Model.TreeModels.TreeItemType.Folder:
                    LabTs.Content = "";
                    label_navigation_account.Content = "全部文件夹";
                    label_navigation_account.Tag = tree;
                    IsPop = false;
                    break;
            }
            loadDataView(isSearch);
        }

        void Navigation_Account(Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem tree) {
            if (tree == null) {
                return;
            }
            LabTs.Content = "账户名称:";
            label_navigation_account.Content = tree.Header;
            label_navigation_account.Tag = tree;
        }

        /// <summary>
        /// Walks up the visual tree until it reaches an element of type T and returns it. The start
        /// element itself is never returned.
        /// </summary>
        static T GetAncestor<T>(DependencyObject reference) where T : DependencyObject {
            var parent = VisualTreeHelper.GetParent(reference);
            while (!(parent is T)) {
                parent = VisualTreeHelper.GetParent(parent);
            }
            if (parent != null) {
                return (T)parent;
            }
            else {
                return null;
            }
        }

        void Navigation_Folder(Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem tree) {
            if (tree == null) {
                return;
            }
            LabTs.Content = "文件夹名称:";
            label_navigation_account.Content = tree.Header;
            label_navigation_account.Tag = tree;
            IsPop = false;
        }

        /// <summary>
        /// Shows a readable label for the chosen quick filter and reloads. The filter value is
        /// parsed as an integer for the enum-based labels and stays 0 when it is missing or not
        /// numeric. Node types outside the three filter types leave the label empty.
        /// </summary>
        void LeftSearchView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            var tree = e.NewValue as Pro.ProBiddingAd.Sogou.Control.MyTreeViewItem;
            if (tree == null) {
                return;
            }
            string mername = "";
            int value = 0;
            if (tree.QuickSearch.Value != null) {
                int.TryParse(tree.QuickSearch.Value.ToString(), out value);
            }
            switch (tree.ItemType) {
                case Pro.Model.TreeModels.TreeItemType.QSearch:
                case Pro.Model.TreeModels.TreeItemType.QSearch_Child:
                case Pro.Model.TreeModels.TreeItemType.ParamName:
                    switch (tree.QuickSearch.Type) {
                        case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.PriceOrder:
                            mername = "价格 " + tree.Header;
                            break;
                        case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.RankOrder:
                            mername = "排名 " + tree.Header;
                            break;
                        case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.BiddingDevice:
                            mername = "调价设备 " + tree.Header;
                            break;
                        case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.MatchType:
                            mername = "匹配模式 " + ((Pro.Model.Enum.BaiduEnum.MatchType)value).GetAttachBinderData();
                            break;
                        case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.BiddingPause:
                            mername = "调价" + ((Pro.Model.Bidding.EBiddingPause)value).GetAttachBinderData();
                            break;
                        case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.BiddingCompleteStatus:
                            mername = "调价状态 " + tree.Header.ToString();
                            break;
                        case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.BiddingStatus:
                            mername = "调价状态 " + ((Pro.Model.Bidding.EBiddingStatus)value).GetAttachBinderData();
                            break;
                        case Pro.ProBiddingAd.Sogou.Control.EQuickSearch.Quality:
                            mername = "质量度 " + value.ToString();
                            break;
                    }
                    break;
            }
            Filter_LabelControl.FilterTemplateContext = mername;
            loadDataView();
        }

        void BiddingSettings_ChildMenuClick_Event(object sender, RoutedEventArgs e) {
        }

        void BiddingSettings_MenuLeaved_Event() {
        }

        /// <summary>
        /// Handles both check and uncheck. It records the panel's current height when it is over 30
        /// pixels, then sets the row to that height when checked and to 30 when unchecked.
        /// </summary>
        void Box_Visible_Checked(object sender, RoutedEventArgs e) {
            var height = SearchPanel.RenderSize;
            if (height.Height > 30) {
                leftsearchviewheight = SearchPanel.RenderSize.Height;
            }
            Search_Row.Height = Box_Visible.IsChecked.HasValue && Box_Visible.IsChecked.Value ? new GridLength(leftsearchviewheight) : new GridLength(30);
        }

        /// <summary>
        /// Shows a selection count passed in by the caller.
        /// </summary>
        void SelectedIndexsChanged(int count) {
            GroupRecordCount.SelectedCountTextStr = count + "";
        }

        /// <summary>
        /// Shows the search lines, joined with commas, in the filter label and reloads. With no
        /// lines the label keeps its old text, but the reload still runs.
        /// </summary>
        void Button_Search_Click(object sender, RoutedEventArgs e) {
            var value = string.Empty;
            var vListSearchValue = TextBox_SearchValue.GetLines();
            if (vListSearchValue != null && vListSearchValue.Count > 0) {
                value = string.Join(",", vListSearchValue);
                Filter_LabelControl.FilterTextContext = value;
            }
            loadDataView();
        }

        /// <summary>
        /// Enter in the search box runs the same path as the search button.
        /// </summary>
        void TextBox_SearchValue_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == System.Windows.Input.Key.Return) {
                Button_Search_Click(Button_Search, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Patches a row already on screen with live bidding progress: its position, rank and task
        /// status, and its prices once the initial bid phase has passed. The event then counts one
        /// step, plus one new task for an initial bid. Keywords not on screen are ignored entirely.
        /// </summary>
        void BiddingManager_UpdateBidInfo_Event(Pro.ProBiddingAd.Common.BidTemplate.MUpdateInfo info) {
            lock (_loadDataView_lock) {
                var adBaidu = MyListView.GetItem<Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView>(info.KeywordId.ToString());
                if (adBaidu == null) {
                    return;
                }
                adBaidu.CurrentPostion = (int)info.AdPostion.Postion;
                adBaidu.CurrentRank = info.AdPostion.Ranking;
                adBaidu.TaskStatus = 1;
                if (!info.IsIniBid) {
                    adBaidu.CurrentPrice = info.Price;
                    adBaidu.InitPrice = info.InitPrice;
                    adBaidu.MobilePrice = info.MobilePrice;
                    adBaidu.PriceRatio = info.MobileRatio;
                }
                if (UpdateBidAnalyticEvent != null) {
                    var _event = new Pro.ProBiddingAd.Common.BidAnalyticEvent();
                    if (info.IsIniBid) {
                        _event.AddTaskCount += 1;
                    }
                    _event.AddStepCount += 1;
                    UpdateBidAnalyticEvent.Invoke(_event);
                }
            }
        }

        /// <summary>
        /// Writes the final status and finish time into the row on screen when there is one. Even
        /// when the row is not on screen, one price change and one rank change are tallied into the
        /// event. Rank counts as up when either PC or mobile rose, and that check comes first.
        /// Example: PC "-1" with mobile "1" counts as up.
        /// </summary>
        void BiddingManager_CompleteBidding_Event(BiddingSogouManager.CompleteBiddingInfo biddingInfo) {
            lock (_loadDataView_lock) {
                var adBaidu = MyListView.GetItem<Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView>(biddingInfo.KeywordId.ToString());
                if (adBaidu != null) {
                    adBaidu.TaskStatus = (int)biddingInfo.Bidding.Status;
                    adBaidu.EndTime = biddingInfo.Bidding.FinishDate;
                }
                if (UpdateBidAnalyticEvent != null) {
                    var _event = new Pro.ProBiddingAd.Common.BidAnalyticEvent();
                    if (biddingInfo.PCPriceChange == "1") {
                        _event.PriceUpCount += 1;
                    }
                    else if (biddingInfo.PCPriceChange == "-1") {
                        _event.PriceDownCount += 1;
                    }
                    else {
                        _event.PriceUnChangeCount += 1;
                    }
                    if (biddingInfo.PCRankChange == "1" || biddingInfo.MobileRankChange == "1") {
                        _event.RankUpCount += 1;
                    }
                    else if (biddingInfo.PCRankChange == "-1" || biddingInfo.MobileRankChange == "-1") {
                        _event.RankDownCount += 1;
                    }
                    else {
                        _event.RankUnChangeCount += 1;
                    }
                    UpdateBidAnalyticEvent.Invoke(_event);
                }
            }
        }

        /// <summary>
        /// Exports the selected records to a file the user chooses. Each record is copied into a
        /// view for its display fields, then written as one tab-separated line under a header row,
        /// using Unicode encoding. It asks before opening the file.
        /// </summary>
        void Button_Export_Click(object sender, RoutedEventArgs e) {
            var lisIndex = MyListView.SelectedIndexs;
            // Nothing is exported without a selection. The user is told to select keywords first.
            if (lisIndex.Count <= 0) {
                MelriRio.MessageDialog.Show("请选择需要导出的调价关键词！", "提示");
                return;
            }
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            //设置文件后缀格式
            sfd.AddExtension = true;
            // 保存对话框是否记忆上次打开的目录 
            sfd.RestoreDirectory = true;
            // 设置保存对话框的标题 
            sfd.Title = "请选择文件";
            // 设置保存对话框的文件类型 
            sfd.Filter = "所有文件(*.csv)|*.csv";
            // 默认保存名 
            sfd.FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".CSV";
            // 默认保存路径 
            sfd.InitialDirectory = "D:\\";
            // 弹出保存对话框 
            var result = sfd.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK) {
                return;
            }
            var filePath = sfd.FileName;
            string line = string.Empty;
            line += "状态\t完成时间\t关键词\t调价设备\t调价地域\t计算机原始出价\t计算机出价\t原始排名\t当前排名\t";
            line += "排名变化\t移动原始出价\t移动出价\t计算机出价变化\t所属推广组\t所属推广计划";
            // The records are fetched again by the selected ids instead of being taken from the
            // visible rows, so rows never scrolled into view are included.
            var items = Pro.Bll.Bidding.BTask.GetAnalyticList(aDBKeyBid, lisIndex);
            try {
                using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.Unicode)) {
                    sw.WriteLine(line);
                    Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView view;
                    foreach (var kv in items) {
                        view = new Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView();
                        view.Copy(kv);
                        var ss = "";
                        // Rank change 1 and -1 get the up and down words. Any other value leaves
                        // the cell empty.
                        if (view.PostionChange == 1) {
                            ss = "上升";
                        }
                        else if (view.PostionChange == -1) {
                            ss = "下降";
                        }
                        var sb = new StringBuilder();
                        sb.Append(view.ShowStatus + "\t" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", view.EndTime) + "\t" + view.Keyword + "\t" + view.ShowDevice + "\t" + view.ShowRegion + "\t");
                        sb.Append(view.InitPrice.ToString("f2") + "\t" + view.CurrentPrice.ToString("f2") + "\t" + view.ShowOrgRank + "\t" + view.ShowCurrentRank + "\t");
                        sb.Append(ss + "\t" + view.InitMobilePrice.ToString("f2") + "\t" + view.MobilePrice.ToString("f2") + "\t" + view.PcPriceChange.ToString("f2") + "\t");
                        sb.Append(view.AdGroupName + "\t" + view.CampaignName);
                        sw.WriteLine(sb.ToString());
                    }
                }
                // The file is opened through the shell, so it opens in whatever program is
                // registered for its extension.
                if (MelriRio.MessageDialog.Show("数据导出成功！是否直接打开查看", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes) {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filePath) { UseShellExecute = true });
                }
            }
            catch (Exception ex) {
                Log.MyLog.BiddingBaidu.Print.Error("导出调价记录失败！", ex);
                MelriRio.MessageDialog.Show("导出调价记录失败！", "提示");
            }
        }

        /// <summary>
        /// Copies the keyword text of the selected rows to the clipboard, one per line, each ending
        /// with CRLF. The source table depends on the key type. The clipboard is left untouched
        /// when no text results.
        /// </summary>
        void copy_keyword_Click(object sender, RoutedEventArgs e) {
            var lisIndex = MyListView.SelectedIndexs;
            if (lisIndex.Count <= 0) {
                return;
            }
            string ret = string.Empty;
            List<string> keywords = new List<string>();
            if (aDBKeyBid.Type == Pro.Model.DBType.SogouSubaccount) {
                keywords = Pro.Bll.Sogou.BKeyword.GetKeyword(aDBKeyBid, lisIndex.ToArray());
            }
            else {
                keywords = Pro.Bll.Bidding.BBidding.GetKeywords(aDBKeyBid, lisIndex.ToArray());
            }
            if (keywords != null) {
                foreach (var item in keywords) {
                    ret = ret + item + "\r\n";
                }
            }
            if (!string.IsNullOrEmpty(ret)) {
                Clipboard.SetText(ret);
            }
        }
    }
}
