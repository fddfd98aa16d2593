/*
 * A WPF user control for keyword bid settings: the constructor wires buttons, menus, trees,
 * filters and bidding-manager events to handlers on this class. The main keyword grid (MyListView)
 * is virtualised. It asks this class for index keys and rows by position, and
 * BiddingSettingsDataHelper's BindingDataIndex and DicIndexPos hold the row order and selection.
 * The helper calls back ProClearMateInfo, ProBindingGridData and ProUpdateGridData to reset or
 * refresh the grid and its counters. The left pane has an account tab and a folder tab;
 * isLeftTreeView records which is active and is passed to loadDataView when a sort changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Jwsem.Tracking;
using Microsoft.Windows.Controls;
using Pro.Analytics;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
using MelriRio.Filter;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using Pro.Model.TreeModels;
using Pro.ProBiddingAd;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Sogou;
using Pro.ProBiddingAd.Sogou.Control;
using Pro.ProBiddingAd.Sogou.Model;
using Pro.ProjectInterfaces;
using System.Windows.Threading;

namespace Pro.ProBiddingAd.Sogou.CenterGrid {
    /// <summary>
    /// 锁定关键词
    /// </summary>
    public partial class BiddingSettings : UserControlTemplate {

        #region 变量
        private int setttingNumber = 0;

        /// <summary>
        /// Bid-typed key that the constructor gives to the hidden folder node.
        /// </summary>
        private DBKey aDBKeyBid = new DBKey() { Type = DBType.Bid };

        /// <summary>
        /// Created in the constructor with Timeout.Infinite as both due time and period, so
        /// loadDataViewTask does not fire until the timer is changed.
        /// </summary>
        private Timer timertaskrefresh = null;

        /// <summary>
        /// Replaced in the constructor by a new node that is collapsed and added to LeftRecordView.
        /// </summary>
        private MyTreeViewItem folderTree = new MyTreeViewItem();

        private double leftsearchviewheight = 0;

        /// <summary>
        /// 删除关键词
        /// </summary>
        private DBKey aDBKey = new DBKey();

        /// <summary>
        /// 默认列表右键排序
        /// </summary>
        private SqlSort aSqlSort = new SqlSort();

        private Dictionary<string, MBidKeywordRank> dicRanks = new Dictionary<string, MBidKeywordRank>();

        private Dictionary<string, MBidKeywordRank> dicMobileRanks = new Dictionary<string, MBidKeywordRank>();

        /// <summary>
        /// Bound to ListBox_BiddingInfo and seeded with one header entry in the constructor.
        /// </summary>
        private ProQueue<string> DisplayRecordQueue;

        private bool Treeloaded = false;

        private bool IsCleanInvalidData = false;

        /// <summary>
        /// 项目树结构
        /// </summary>
        private List<MyTreeViewItem> TreeItemList = new List<MyTreeViewItem>();

        /// <summary>
        /// 账户名称字典
        /// </summary>
        private Dictionary<long, string> dicAccountName = new Dictionary<long, string>();

        /// <summary>
        /// 账户最新账户字典
        /// </summary>
        private Dictionary<long, DateTime> dicAccountTime = new Dictionary<long, DateTime>();

        /// <summary>
        /// 下载状态字典
        /// </summary>
        private Dictionary<string, string> loadDataSnaptPath = new Dictionary<string, string>();

        /// <summary>
        /// 下载状态字典
        /// </summary>
        private Dictionary<string, string> loadDataSnaptMobilePath = new Dictionary<string, string>();

        /// <summary>
        /// 关键词正在进行出价的队列
        /// </summary>
        private Dictionary<string, ECompleteStatus> dicRuningBid = new Dictionary<string, ECompleteStatus>();

        /// <summary>
        /// 用于保存计划组字典
        /// </summary>
        private Dictionary<string, List<string>> _dicPlanGroups;

        /// <summary>
        /// 保存排名变化值
        /// </summary>
        private Dictionary<string, string> PCrankchangeDictionary = new Dictionary<string, string>();
        private Dictionary<string, string> mobileRankChangeDictionary = new Dictionary<string, string>();
        private Dictionary<string, long> accountDictionary = new Dictionary<string, long>();

        LastCheckRankBase lastCheckRank = new LastCheckRankBase();

        /// <summary>
        /// 是否为树状菜单视图
        /// </summary>
        private bool isLeftTreeView = true;

        /// <summary>
        /// 当前账户节点
        /// </summary>
        private Control.MyTreeViewItem _currentAccount = null;

        private bool isFirst = true;
        #endregion
        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>
        public BiddingSettings() {
            // Must run first: the named XAML elements used below are null until it completes.
            InitializeComponent();
            _dicPlanGroups = new Dictionary<string, List<string>>();
            Loaded += BiddingSettings_Loaded;
            SettingChanged_Event += BiddingSettings_SettingChanged_Event;
            // The field initializer's node is discarded here; the new hidden node carries the bid
            // DBKey and Folder item type.
            this.folderTree = new MyTreeViewItem();
            this.folderTree.DBKey = aDBKeyBid;
            this.folderTree.ItemType = TreeItemType.Folder;
            this.folderTree.Visibility = Visibility.Collapsed;
            this.LeftRecordView.Items.Add(this.folderTree);

            MyListViewTask.MyScrollBar = myscrollBarTask;
            // The record counter starts as "0 / 0", with "/" as the separator between the selected
            // and total counts.
            GroupRecordCount.RecordLabelStr = "/";
            GroupRecordCount.RecordCountTextStr = "0";
            GroupRecordCount.SelectedCountTextStr = "0";
            QuickSearchManager.LoadingSetting(LeftSearchView);

            // Dormant timer; its callback would run on a thread-pool thread, not the UI thread.
            this.timertaskrefresh = new Timer(loadDataViewTask, null, Timeout.Infinite, Timeout.Infinite);

            // Both the folder tree and the account tree share one selection handler, so a
            // selection in either tab goes through the same path.
            BiddingFolderView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(this.LeftRecordView_SelectedItemChanged);
            LeftRecordView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(this.LeftRecordView_SelectedItemChanged);
            But_Setting.Click += But_Setting_Click;

            // The task list pulls its data through LoadingDataBaseTask.
            MyListViewTask.DataBaseLoading_Evnet = new CustomListView.DataBaseLoading(LoadingDataBaseTask);

            But_Down.Click += But_Down_Click;

            But_Edit.Click += But_Edit_Click;

            But_Pause.Click += But_Pause_Click;

            But_SettingMobile.Click += But_SettingMobile_Click;

            But_EditMobile.Click += But_EditMobile_Click;

            // Bid progress and completion notifications from the shared bidding manager reach this
            // control through these two handlers.
            ProjectMain.BiddingManager.UpdateBidInfo_Event += BiddingManager_UpdateBidInfo_Event;
            ProjectMain.BiddingManager.CompleteBidding_Event += BiddingManager_CompleteBidding_Event;
            Combo_Delete.SelectionChanged += Combo_Delete_SelectionChanged;
            Cbox_Folder.SelectionChanged += Cbox_Folder_SelectionChanged;
            But_FolderRemove.Click += But_FolderRemove_Click;

            Combo_Ranking.SelectionChanged += Combo_Ranking_SelectionChanged;
            // Rank updates from the shared keyword dictionary are routed to RankFresh.
            Pro.ProBiddingAd.BaseSetManager.SetKeywordDictionary.RankHandlerEvent += RankFresh;

            But_Modify.Click += But_Modify_Click;

            But_MathType.Click += But_MathType_Click;

            this.LeftSearchView.SelectedItemChanged += LeftSearchView_SelectedItemChanged;
            ChildMenuClick_Event += BiddingSettings_ChildMenuClick_Event;
            MenuLeaved_Event += BiddingSettings_MenuLeaved_Event;
            // Checked and Unchecked share one handler, so Box_Visible_Checked must read IsChecked
            // itself to know the new state.
            Box_Visible.Checked += Box_Visible_Checked;
            Box_Visible.Unchecked += Box_Visible_Checked;

            MyListViewTask.SelectedIndexsChanged_Evnet = new CustomListView.SelectedIndexsChanged(SelectedIndexsChangedTask);

            Button_Search.Click += Button_Search_Click;

            Button_Insert.Click += Button_Insert_Click;

            Button_Remove.Click += Button_Remove_Click;

            TextBox_SearchValue.KeyUp += TextBox_SearchValue_KeyUp;
            ButtonContinue.Click += ButtonContinue_Click;
            ButtonCancel.Click += ButtonCancel_Click;

            // Context-menu items reuse the toolbar handlers; m_price and m_mathtype run the same
            // code as But_Modify and But_MathType.
            m_lookrankPC.Click += But_RankingPC_Click;
            m_lookrankMB.Click += But_RankingMB_Click;
            m_lookrankAll.Click += But_RankingAll_Click;
            m_copy_keyword.Click += copy_keyword_Click;
            m_price.Click += But_Modify_Click;
            m_mathtype.Click += But_MathType_Click;

            Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;
            Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;
            Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;

            Bidding_TreeSearch.event_DoSearch += Bidding_TreeSearch_event_DoSearch;

            Bidding_TreeSearch.event_Selected += Bidding_TreeSearch_event_Selected;

            BidTemplate.DisplayBiddingLog_Event += BidTemplate_DisplayBiddingLog_Event;
            DisplayRecordQueue = new ProQueue<string>();
            DisplayRecordQueue.Enqueue("调价记录");

            ListBox_BiddingInfo.ItemsSource = DisplayRecordQueue;

            // The grid gets its paging and selection callbacks from this class. It also shares the
            // helper's DicIndexPos, so the grid and the helper count the same selection.
            MyListView.MScrollBar = MyScrollBar;
            MyListView.InitControl();
            MyListView.ProCopyItem = ProCopyItem;
            MyListView.ProGetIndexByPost = ProGetIndexByPost;
            MyListView.ProLoadDataByPost = ProLoadDataByPost;
            MyListView.ProSetSelectValue = ProSetSelectValue;
            MyListView.ProSortBindingDataIndex = ProSortBindingDataIndex;
            MyListView.ProSelectCountChanged = ProSelectCountChanged;
            MyListView.DicIndexPos = BiddingSettingsDataHelper.DicIndexPos;

            // Mouse moves anywhere over this control are forwarded so the grid sees them even
            // outside its own bounds.
            this.PreviewMouseMove += CenterGroup_PreviewMouseMove;

            // The data helper gets these three callbacks to clear, bind and refresh the grid after
            // it changes BindingDataIndex.
            BiddingSettingsDataHelper.ProClearMateInfo = ProClearMateInfo;
            BiddingSettingsDataHelper.ProBindingGridData = ProBindingGridData;
            BiddingSettingsDataHelper.ProUpdateGridData = ProUpdateGridData;

            m_export_keyword.Click += ExportKeywordInfo;
            m_startKeyword.Click += SetStartKeyword;
            m_pauseKeyword.Click += SetPauseKeyword;
            m_mobilerationrice.Click += UpdateMobileRatio;
            m_ImportRule.Click += m_ImportRule_Click;
            m_ExportRule.Click += m_ExportRule_Click;
            BiddingLeftTabControl.SelectionChanged += BiddingLeftTabControl_SelectionChanged;

            Button_Left_Hiden.Click += Button_Left_Hiden_Click;
            Grid_Left_Header.OpenEvent += Grid_Left_Header_OpenEvent;
            Grid_Left_Header.CloseEvent += Grid_Left_Header_CloseEvent;
        }

        /// <summary>
        /// Collapses the tree, the hide button and the splitter, leaving only the header strip
        /// visible with its content hidden.
        /// </summary>
        void Grid_Left_Header_CloseEvent(object sender, RoutedEventArgs e) {
            Button_Left_Hiden.Visibility = Visibility.Collapsed;
            Border_Left_Tree.Visibility = Visibility.Collapsed;
            this.Grid_Left_Header.ContentVisible = Visibility.Collapsed;
            this.Grid_Left_Header.Visibility = Visibility.Visible;
            this.GridSplitter_Left.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Reverses the close steps, but does not reset the header's ContentVisible.
        /// </summary>
        void Grid_Left_Header_OpenEvent(object sender, RoutedEventArgs e) {
            Button_Left_Hiden.Visibility = Visibility.Visible;
            Border_Left_Tree.Visibility = Visibility.Visible;
            this.Grid_Left_Header.Visibility = Visibility.Collapsed;
            this.GridSplitter_Left.Visibility = Visibility.Visible;
        }
        #endregion
        /// <summary>
        /// Unchecks the header toggle instead of collapsing elements here; the collapse steps are
        /// in Grid_Left_Header_CloseEvent.
        /// </summary>
        private void Button_Left_Hiden_Click(object sender, RoutedEventArgs e) {
            Grid_Left_Header.IsChecked = false;
        }
        /// <summary>
        /// Cancel calls InitPause on the bidding manager before hiding the tip; Continue only hides
        /// it.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e) {
            ProjectMain.BiddingManager.InitPause();
            GridTip.Visibility = Visibility.Collapsed;
        }

        private void ButtonContinue_Click(object sender, RoutedEventArgs e) {
            GridTip.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Tab index 0 is the account tree, and any other index is the folder tree; the tooltip and
        /// isLeftTreeView follow the tab.
        /// </summary>
        private void BiddingLeftTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (BiddingLeftTabControl.SelectedIndex == 0) {
                Bidding_TreeSearch.SearchToolTip = "在当前账户内搜索计划或组";
                isLeftTreeView = true;
                TreeItemChanged(LeftRecordView.SelectedItem as MyTreeViewItem);
            }
            else {
                Bidding_TreeSearch.SearchToolTip = "搜索调价文件夹";
                isLeftTreeView = false;
                // Selecting the first folder raises SelectedItemChanged, which the constructor
                // routes to LeftRecordView_SelectedItemChanged, so TreeItemChanged is not called
                // directly in this case.
                if (BiddingFolderView.SelectedItem == null && BiddingFolderView.Items.Count > 0) {
                    (BiddingFolderView.Items[0] as MyTreeViewItem).IsSelected = true;
                }
                else {
                    // Also reached when the folder tree has no items, in which case
                    // TreeItemChanged receives null.
                    TreeItemChanged(BiddingFolderView.SelectedItem as MyTreeViewItem);
                }
            }
        }

        /// <summary>
        /// Sets the grid's row count to the current index count, and runs directly rather than
        /// through ThreadContext.InvokeOnCheck.
        /// </summary>
        public void ProBindingGridData() {
            MyListView.SetBindingDataIndex(BiddingSettingsDataHelper.BindingDataIndex.GetCount());
        }

        /// <summary>
        /// The grid rows are cleared, both counters return to "0" and select-all is unchecked, all
        /// inside one InvokeOnCheck call on this control.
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
        /// Sets select-all to three states: true when every indexed row is selected, false when
        /// none are, and null (indeterminate) otherwise. With 10 rows, 3 selected gives null and 10
        /// selected gives true. Each branch assigns only when the value differs. The
        /// count-equals-total test comes first, so with 0 rows and 0 selected the box becomes true.
        /// </summary>
        public void ProSelectCountChanged() {
            ThreadContext.InvokeOnCheck(() => {
                GroupRecordCount.SelectedCountTextStr = BiddingSettingsDataHelper.DicIndexPos.Count.ToString();
                if (BiddingSettingsDataHelper.DicIndexPos.Count == BiddingSettingsDataHelper.BindingDataIndex.GetCount()) {
                    if (SelectAllCheck.IsChecked == false || SelectAllCheck.IsChecked == null) {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BiddingSettingsDataHelper.DicIndexPos.Count == 0) {
                    if (SelectAllCheck.IsChecked == true || SelectAllCheck.IsChecked == null) {
                        SelectAllCheck.IsChecked = false;
                    }
                }
                else {
                    if (SelectAllCheck.IsChecked != null) {
                        SelectAllCheck.IsChecked = null;
                    }
                }
            }, this);
        }

        /// <summary>
        /// Resizes the grid and updates both counters, but only forces select-all off when nothing
        /// is selected; partial and full states are left to ProSelectCountChanged.
        /// </summary>
        public void ProUpdateGridData() {
            ThreadContext.InvokeOnCheck(() => {
                MyListView.UpdateBindingDataIndex(BiddingSettingsDataHelper.BindingDataIndex.GetCount());
                GroupRecordCount.RecordCountTextStr = BiddingSettingsDataHelper.BindingDataIndex.GetCount().ToString();
                GroupRecordCount.SelectedCountTextStr = BiddingSettingsDataHelper.DicIndexPos.Count.ToString();
                if (BiddingSettingsDataHelper.DicIndexPos.Count == 0) {
                    SelectAllCheck.IsChecked = false;
                }
            }, this);
        }

        private void CenterGroup_PreviewMouseMove(object sender, MouseEventArgs e) {
            MyListView.ParentControl_PreviewMouseMove(sender, e);
        }

        /// <summary>
        /// Both arguments are cast with "as" to MBidKeywordView, and Copy on the source decides
        /// what moves into the target.
        /// </summary>
        private void ProCopyItem(object source, object target) {
            MBidKeywordView s = source as MBidKeywordView;
            MBidKeywordView t = target as MBidKeywordView;
            s.Copy(t);
        }

        /// <summary>
        /// Returns the index keys for grid positions begin to end, read from BindingDataIndex. It
        /// requires end to be below the index count: with 50 entries, end 49 is served, while end
        /// 50 returns an empty list. A null range from the indexer also gives an empty list.
        /// </summary>
        private List<string> ProGetIndexByPost(int begin, int end) {
            List<string> result = new List<string>();
            if ((BiddingSettingsDataHelper.BindingDataIndex != null) && BiddingSettingsDataHelper.BindingDataIndex.GetCount() > end) {
                List<Bll.IndexNode> indexs = BiddingSettingsDataHelper.BindingDataIndex[begin, end];
                if (indexs == null) {
                    return result;
                }
                foreach (var item in indexs) {
                    result.Add(item.Index);
                }
                return result;
            }
            return result;
        }

        /// <summary>
        /// Row objects for a page come from LoadDataByIndex, using the keys produced by
        /// ProGetIndexByPost.
        /// </summary>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs) {
            return LoadDataByIndex(start, count, indexs);
        }

        /// <summary>
        /// Marks a row view as selected or not through its ProSelected property.
        /// </summary>
        private void ProSetSelectValue(object source, bool value) {
            MBidKeywordView marterControl = source as MBidKeywordView;
            marterControl.ProSelected = value;

        }

        /// <summary>
        /// Ascending or descending stores the column name and order in aSqlSort. A null direction
        /// (sort cleared) replaces aSqlSort with a new default SqlSort. In every case the data is
        /// then reloaded for the active left tab, so clicking "Price" descending sets ColumnName to
        /// "Price", Order to Desc, and reloads.
        /// </summary>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection) {
            switch (sortDirection) {
                case ListSortDirection.Ascending: {
                        aSqlSort.ColumnName = name;
                        aSqlSort.Order = Order.Asc;
                        break;
                    }
                case ListSortDirection.Descending: {
                        aSqlSort.ColumnName = name;
                        aSqlSort.Order = Order.Desc;
                        break;
                    }
                default: {
                        aSqlSort = new SqlSort();
                        break;
                    }
            }
            this.loadDataView(this.isLeftTreeView);
        }
    }
}
