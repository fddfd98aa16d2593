/*
 * Code-behind for a WPF control that lists bidding keywords and lets the user manage their bids.
 * The constructor wires the control to outside sources: the bidding manager's update and
 * completion events, rank refresh, the shared bidding log, two trees, a virtual list view and a
 * set of buttons and menu items. It also hands grid callbacks to BiddingSettingsDataHelper.
 * Restoring prices starts from the list view's selected ids. Those ids are turned into per-account
 * batches of keyword prices, sent to a remote keyword service, and the returned values are written
 * back to the local keyword and bidding stores. The grid is then rebound. Folder actions and price
 * restores both use the bidding-store key in aDBKeyBid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.API.Shenma.MyEnum;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using MelriRio.Controls;
using MelriRio.Progress;
using ProgressHandler = MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.ProBiddingAd.Shenma.Editor.View;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.ProjectInterfaces;
using MelriRio.Component;
using Pro.ProBiddingAd.BaseSetManager;
using Pro.API.Shenma;
using Pro.Model.Enum;
using Pro.Log;
using Jwsem.Tracking;
using Microsoft.Windows.Controls;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingSettings.xaml 的互动逻辑

    /// </summary>
    public partial class BiddingSettings : UserControlTemplate
    {
        #region SoftALL

        #region 变量访问列表
        private int setttingNumber;
        private Thread _loadDataThread;

        //左侧搜索age高度
        private double leftsearchviewheight;

        private DBKey aDBKey = new DBKey();
        /// <summary>
        /// Key for the bidding store; the hidden folder tree node, folder saves and the keyword
        /// lookup for price restores all use it.
        /// </summary>
        private DBKey aDBKeyBid = new DBKey() { Type = DBType.Bidding };

        private SqlSort aSqlSort = new SqlSort(); // 排序

        private List<SqlWhere> wheres = new List<SqlWhere>();
        private List<MyTreeViewItem> TreeItemList = new List<MyTreeViewItem>();
        private Dictionary<string, MBidKeywordRank> dicRanks = new Dictionary<string, MBidKeywordRank>();
        private Dictionary<string, MBidKeywordRank> dicMobileRanks = new Dictionary<string, MBidKeywordRank>();
        private Dictionary<string, ECompleteStatus> dicExceptions = new Dictionary<string, ECompleteStatus>();
        private Dictionary<string, ECompleteStatus> dicRuningBid = new Dictionary<string, ECompleteStatus>();

        /// <summary>
        /// Created with due time and period of -1, so loadDataViewTask does not run until something
        /// calls Change on this timer.
        /// </summary>
        private System.Threading.Timer timertaskrefresh;
        private MyTreeViewItem folderTree = new MyTreeViewItem();
        private List<Pro.ProBiddingAd.Shenma.Model.MBidKeywordView> tempviews = new List<MBidKeywordView>();

        private Dictionary<long, string> dicAccountName = new Dictionary<long, string>();
        private Dictionary<long, DateTime> dicAccountTime = new Dictionary<long, DateTime>();

        private Dictionary<string, string> loadDataSnaptPath = new Dictionary<string, string>();
        private Dictionary<string, string> loadDataSnaptMobilePath = new Dictionary<string, string>();

        //上次检查排名
        private Dictionary<string, string> PCrankchangeDictionary = new Dictionary<string, string>();
        private Dictionary<string, string> mobileRankChangeDictionary = new Dictionary<string, string>();
        private Dictionary<string, long> accountDictionary = new Dictionary<string, long>();
        private LastCheckRankBase lastCheckRank = new LastCheckRankBase();
        /// <summary>
        /// Bound as ListBox_BiddingInfo's ItemsSource in the constructor and seeded there with a
        /// heading entry.
        /// </summary>
        private ProQueue<string> DisplayRecordQueue;

        private bool Treeloaded;
        private ProgressHandler.MyProgressBar progressBar;
        /// <summary>
        /// Fires SetSearchView once, right away, on a thread-pool thread; a period of -1 means it
        /// never repeats.
        /// </summary>
        private System.Threading.Timer _myTimer;
        private MyTreeViewItem _treenode;
        private MouseButtonEventArgs _ebtnup;
        private Querypara Qpar;
        private int ii;
        /// <summary>
        /// Replaced by a fresh dictionary in the constructor.
        /// </summary>
        private Dictionary<string, List<string>> _dicPlanGroups;
        private List<MBiddingAll> bidAll = new List<MBiddingAll>();
        private bool isFirst = true;
        #endregion

        /// <summary>
        /// True while the first tab of BiddingLeftTabControl, the account tree, is active, and
        /// false while the folder tab is active; only the tab handler sets it.
        /// </summary>
        private bool isLeftTreeView = true;

        public BiddingSettings()
        {
            InitializeComponent();
            // Each new instance adds its own handlers to these events on
            // ProjectMain.BiddingManager and SetKeywordDictionary.
            ProjectMain.BiddingManager.UpdateBidInfo_Event += new BidTemplate.DelegateUpdateBidInfo(BiddingManager_UpdateBidInfo_Event);
            ProjectMain.BiddingManager.CompleteBidding_Event += new BiddingShenmaManager.DelegateCompleteBidding(BiddingManager_CompleteBidding_Event);
            SetKeywordDictionary.RankHandlerEvent += new BaseSetManager.FindRankHandler(RankFresh);
            this.Loaded += new RoutedEventHandler(BiddingSettings_Loaded);
            this.LeftRecordView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(LeftRecordView_SelectedItemChanged);
            // Both trees share one selection handler, so selecting a folder reaches the same code
            // path as selecting a tree node.
            this.BiddingFolderView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(LeftRecordView_SelectedItemChanged);
            this.SettingChanged_Event += new SettingChanged_Event(BiddingSettings_SettingChanged_Event);
            this.ChildMenuClick_Event += new RoutedEventHandler(BiddingSettings_ChildMenuClick_Event);
            this.MenuLeaved_Event += new IsNullDelegate(BiddingSettings_MenuLeaved_Event);
            // Checked and Unchecked go to one handler, so that handler has to read the box's
            // current state rather than assume which one fired.
            this.Box_Visible.Checked += new RoutedEventHandler(Box_Visible_Checked);
            this.Box_Visible.Unchecked += new RoutedEventHandler(Box_Visible_Checked);
            this.MyListViewTask.MyScrollBar = myscrollBarTask;
            this.MyListViewTask.SelectedIndexsChanged_Evnet = new CustomListView.SelectedIndexsChanged(SelectedIndexsChangedTask);
            this.MyListViewTask.DataBaseLoading_Evnet = new CustomListView.DataBaseLoading(LoadingDataBaseTask);
            this.But_SettingMobile.Click += new RoutedEventHandler(But_SettingMobile_Click);
            this.But_Down.Click += new RoutedEventHandler(But_Down_Click);
            this.But_EditMobile.Click += new RoutedEventHandler(But_EditMobile_Click);
            this.But_Pause.Click += new RoutedEventHandler(But_Pause_Click);
            this.Combo_Delete.SelectionChanged += new SelectionChangedEventHandler(Combo_Delete_SelectionChanged);
            this.But_FolderRemove.Click += new RoutedEventHandler(But_FolderRemove_Click);
            this.Cbox_Folder.SelectionChanged += new SelectionChangedEventHandler(Cbox_Folder_SelectionChanged);
            this.But_Ranking.Click += new RoutedEventHandler(But_Ranking_Click);
            this.But_Modify.Click += new RoutedEventHandler(But_Modify_Click);
            this.Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            this.But_MathType.Click += new RoutedEventHandler(But_MathType_Click);
            this.Button_Insert.Click += new RoutedEventHandler(Button_Insert_Click);
            this.Button_Remove.Click += new RoutedEventHandler(Button_Remove_Click);
            this.TextBox_SearchValue.KeyUp += new KeyEventHandler(TextBox_SearchValue_KeyUp);
            this.ButtonContinue.Click += new RoutedEventHandler(ButtonContinue_Click);
            this.ButtonCancel.Click += new RoutedEventHandler(ButtonCancel_Click);
            // The record counter shows "selected / total", starting at 0 and 0.
            GroupRecordCount.RecordLabelStr = "/";
            GroupRecordCount.RecordCountTextStr = "0";
            GroupRecordCount.SelectedCountTextStr = "0";
            // Replaces the instance from the field initializer with a hidden folder node tied to
            // the bidding store, which becomes a child of the account tree.
            folderTree = new MyTreeViewItem();
            folderTree.DBKey = aDBKeyBid;
            folderTree.ItemType = Pro.Model.TreeModels.TreeItemType.TreeBiddingFolder;
            folderTree.Visibility = Visibility.Collapsed;

            this.LeftRecordView.Items.Add(folderTree);

            QuickSearchManager quickSearchManager = new QuickSearchManager();
            quickSearchManager.LoadingSetting(this.LeftSearchView);
            timertaskrefresh = new System.Threading.Timer(new TimerCallback(loadDataViewTask), null, -1, -1);
            m_copy_keyword.Click += new RoutedEventHandler(copy_keyword_Click);
            // These context menu items reuse the button handlers, so menu and button behave the
            // same way.
            m_price.Click += new RoutedEventHandler(But_Modify_Click);
            m_mathtype.Click += new RoutedEventHandler(But_MathType_Click);

            this.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);
            this.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);
            this.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);


            _dicPlanGroups = new Dictionary<string, List<string>>();
            this.Bidding_TreeSearch.event_DoSearch += new RoutedEventHandler(Binding_TreeSearch_event_DoSearch);
            this.Bidding_TreeSearch.event_Selected += new EventHandler(Binding_TreeSearch_event_Selected);

            // Bidding log lines arrive through a static event on BidTemplate rather than through
            // the bidding manager.
            BidTemplate.DisplayBiddingLog_Event += new Action<string, byte>(BidTemplate_DisplayBiddingLog_Event);

            DisplayRecordQueue = new ProQueue<string>();
            DisplayRecordQueue.Enqueue("调价记录");
            this.ListBox_BiddingInfo.ItemsSource = DisplayRecordQueue;

            // The search view setup runs once on a timer thread right after construction, not on
            // the UI thread inside the constructor.
            _myTimer = new System.Threading.Timer(SetSearchView, null, 0, -1);

            // The list view is virtual: it calls back into these Pro* methods to copy items, map
            // positions to indexes, load rows, set selection, sort and report selection counts.
            MyListView.MScrollBar = MyScrollBar;
            MyListView.InitControl();
            MyListView.ProCopyItem = ProCopyItem;//项复制
            MyListView.ProGetIndexByPost = ProGetIndexByPost;//获取索引信息
            MyListView.ProLoadDataByPost = ProLoadDataByPost;
            MyListView.ProSetSelectValue = ProSetSelectValue;
            MyListView.ProSortBindingDataIndex = ProSortBindingDataIndex;
            MyListView.ProSelectCountChanged = ProSelectCountChanged;
            MyListView.DicIndexPos = BiddingSettingsDataHelper.DicIndexPos;
            this.PreviewMouseMove += new MouseEventHandler(CenterGroup_PreviewMouseMove);
            // These callbacks let the data helper clear, bind and update this control's grid.
            BiddingSettingsDataHelper.ProClearMateInfo = ProClearMateInfo;//清理界面数据
            BiddingSettingsDataHelper.ProBindingGridData = ProBindingGridData;
            BiddingSettingsDataHelper.ProUpdateGridData = ProUpdateGridData;

            m_export_keyword.Click += new RoutedEventHandler(ExportKeywordInfo);
            m_startKeyword.Click += new RoutedEventHandler(SetStartKeyword);
            m_lookrank.Click += new RoutedEventHandler(But_Ranking_Click);
            m_pauseKeyword.Click += new RoutedEventHandler(SetPauseKeyword);
            this.m_ImportRule.Click += new RoutedEventHandler(m_ImportRule_Click);
            this.m_ExportRule.Click += new RoutedEventHandler(m_ExportRule_Click);

            this.BiddingLeftTabControl.SelectionChanged += new SelectionChangedEventHandler(BiddingLeftTabControl_SelectionChanged);
            this.Button_Left_Hiden.Click += new RoutedEventHandler(Button_Left_Hiden_Click);
            this.Grid_Left_Header.OpenEvent += new RoutedEventHandler(Grid_Left_Header_OpenEvent);
            this.Grid_Left_Header.CloseEvent += new RoutedEventHandler(Grid_Left_Header_CloseEvent);
        }

        /// <summary>
        /// Collapses the tree pane and its splitter but keeps the header strip visible with its
        /// content hidden, so the pane can be reopened from the header.
        /// </summary>
        void Grid_Left_Header_CloseEvent(object sender, RoutedEventArgs e)
        {
            Button_Left_Hiden.Visibility = Visibility.Collapsed;
            this.Border_Left_Tree.Visibility = Visibility.Collapsed;
            Grid_Left_Header.ContentVisible = Visibility.Collapsed;
            this.Grid_Left_Header.Visibility = Visibility.Visible;
            GridSplitter_Left.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Reverses the close handler: the tree and splitter come back and the header strip is
        /// collapsed.
        /// </summary>
        void Grid_Left_Header_OpenEvent(object sender, RoutedEventArgs e)
        {
            Button_Left_Hiden.Visibility = Visibility.Visible;
            this.Border_Left_Tree.Visibility = Visibility.Visible;
            this.Grid_Left_Header.Visibility = Visibility.Collapsed;
            GridSplitter_Left.Visibility = Visibility.Visible;
        }

        void Button_Left_Hiden_Click(object sender, RoutedEventArgs e)
        {
            // Hides the pane through the header's checked state instead of setting visibility
            // here.
            Grid_Left_Header.IsChecked = false;
        }

        /// <summary>
        /// Unlike Continue, this calls InitPause on the bidding manager before restarting its
        /// timer, and it has no error handling around the restart.
        /// </summary>
        void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            GridTip.Visibility = Visibility.Collapsed;
            ProjectMain.BiddingManager.InitPause();
            ProjectMain.BiddingManager.StartTimer();
            // The current Settings are wrapped in an ISettings as AddItem and queued for their
            // account, as Continue also does.
            ISettings temp = new ISettings();
            temp.AddItem = Settings;
            UpdQueueAccount(temp);
        }

        /// <summary>
        /// Hides the tip and restarts the bidding manager's timer without the InitPause step; any
        /// failure is logged instead of thrown.
        /// </summary>
        void ButtonContinue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GridTip.Visibility = Visibility.Collapsed;
                ProjectMain.BiddingManager.StartTimer();
                ISettings temp = new ISettings();
                temp.AddItem = Settings;
                UpdQueueAccount(temp);
            }
            catch (System.Exception ex1)
            {
                MyLog.BiddingShenma.Print.Error("启动神马后台调价错误：", ex1);
            }
        }

        private void BiddingLeftTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 is the account tree; any other index is the folder tree, and the search
            // tooltip and isLeftTreeView follow the choice.
            if (BiddingLeftTabControl.SelectedIndex == 0)
            {
                Bidding_TreeSearch.SearchToolTip = "在当前账户内搜索计划或组";
                isLeftTreeView = true;
                TreeItemChanged(LeftRecordView.SelectedItem as MyTreeViewItem);
            }
            else
            {
                Bidding_TreeSearch.SearchToolTip = "搜索调价文件夹";
                isLeftTreeView = false;
                // Selecting the first folder raises SelectedItemChanged, which reaches
                // TreeItemChanged through the shared handler, so only the else branch calls it
                // directly.
                if (BiddingFolderView.SelectedItem == null && BiddingFolderView.Items.Count > 0)
                {
                    (BiddingFolderView.Items[0] as MyTreeViewItem).IsSelected = true;
                }
                else
                {
                    TreeItemChanged(BiddingFolderView.SelectedItem as MyTreeViewItem);
                }

            }
        }
        #region 到文件夹的菜单操作
        //到文件夹的菜单操作
        private void m_RemoveFold_Click(object sender, RoutedEventArgs e)
        {
            // Passes the selected folder, which may be null when nothing is selected.
            DeleteFolderExcute(BiddingFolderView.SelectedItem);
        }

        private void m_EditFold_Click(object sender, RoutedEventArgs e)
        {
            EditFolderExcute(BiddingFolderView.SelectedItem);
        }

        private void m_AddFold_Click(object sender, RoutedEventArgs e)
        {
            // A new, empty folder, saved as 添加至调价文件夹's 新建调价文件夹 saves one.
            MFolder folder = new MFolder();
            // The dialog fills the given MFolder in place; it is owned by the main window so it
            // stays over the application.
            AddBiddingFolder addBidFolder = new AddBiddingFolder(folder);
            addBidFolder.Owner = System.Windows.Application.Current.MainWindow;
            addBidFolder.ShowDialog();
            if (addBidFolder.DialogResult.Value)
            {
                bool isEditor = false;
                // The folder is stamped with the current user id before saving.
                folder.Serverid = base.CurrentUserId;
                // Saved with an empty keyword-id list, so the new folder holds no keywords;
                // isEditor reports whether the save took effect.
                new BFolder().SaveFolder(aDBKeyBid, folder, new List<string>(), out isEditor);
                if (isEditor)
                {
                    // The folder tree is reloaded only when the save reports a change.
                    reloadfolder();
                }
            }
        }
        #endregion
        private void But_Restore_Click(object sender, RoutedEventArgs e)
        {
            // Restores prices for the list view's selected keyword ids.
            SetRestorePrice(MyListView.SelectedIndexs);
        }

        /// <summary>
        /// Restores each selected keyword to its InitPrice, grouped by account. Example: A (account
        /// 1, InitPrice 2.5, ratio 1.2), B (account 1, InitPrice 0) and C (account 2, paused) give
        /// _temp {1: [A at 2.5]} and ratios {1: {A: 1.2}}; B and C are dropped.
        /// </summary>
        private void SetRestorePrice(List<string> ids)
        {
            // A null or empty selection stops with a prompt before any lookup.
            if (ids == null || ids.Count <= 0)
            {
                MessageDialog.Show("选择需要更改的关键词", "提示信息", MessageBoxButton.OK);
                return;
            }
            var _temp = new Dictionary<long, List<API.Shenma.Model.MKeywordInfo>>();
            var _temppriceratio = new Dictionary<long, Dictionary<long, double>>();
            var t = BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, ids);
            if (t == null || t.Count <= 0)
            {
                MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                return;
            }
            // Keeps only keywords that have a recorded initial price and are neither paused nor
            // about to pause.
            t = t.FindAll(p =>
            {
                if (p.InitPrice != 0 && p.BiddingStatus != EBiddingStatus.ToPause && p.BiddingStatus != EBiddingStatus.Pause) return true;
                return false;
            });
            if (t == null || t.Count <= 0)
            {
                MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                return;
            }
            // The limit of 500 counts the filtered keywords across all accounts together, not per
            // account.
            if (t.Count > 500)
            {
                MessageDialog.Show("需要更改的关键词超过500,重新选择", "提示信息", MessageBoxButton.OK);
                return;
            }
            foreach (var itemmodel in t)
            {
                // The keyword list and the ratio map for an account are created together, so every
                // account in _temp also has a ratio map.
                if (!_temp.ContainsKey(itemmodel.AccountId))
                {
                    _temp[itemmodel.AccountId] = new List<API.Shenma.Model.MKeywordInfo>();
                    _temppriceratio[itemmodel.AccountId] = new Dictionary<long, double>();
                }
                var _keywordinfo = new API.Shenma.Model.MKeywordInfo();
                _keywordinfo.keywordId = itemmodel.KeywordId;
                _keywordinfo.price = (double)itemmodel.InitPrice;
                _temp[itemmodel.AccountId].Add(_keywordinfo);
                // A duplicate keyword id adds a second price entry but only overwrites its ratio.
                _temppriceratio[itemmodel.AccountId][itemmodel.KeywordId] = itemmodel.PriceRatio;
            }
            UpdKeywordPrices(_temp, _temppriceratio);

        }

        /// <summary>
        /// 更改神马关键词对应的价格
        /// </summary>
        private void UpdKeywordPrices(Dictionary<long, List<API.Shenma.Model.MKeywordInfo>> _temp, Dictionary<long, Dictionary<long, double>> _temppriceratio)
        {
            // Each account is updated separately with its own auth header; an exception for one
            // account is logged and reported, and the loop goes on to later accounts.
            foreach (var item3 in _temp.Keys)
            {
                List<API.Shenma.Model.MKeywordInfo> _keywords = _temp[item3];
                // An account with no keywords is skipped without calling the service.
                if (_keywords == null || _keywords.Count == 0)
                {
                    continue;
                }
                try
                {
                    // Each account needs its own auth header and service instance.
                    var _authHeader = BiddingShenmaInstance.getAuthHeader(item3);
                    var keywordService = new KeywordService(_authHeader);
                    List<API.Shenma.Model.MKeywordInfo> _updatekeywords = null;
                    // The service returns a status and fills _updatekeywords by ref with the
                    // keywords it reports as updated; only those are written locally.
                    var up = keywordService.updateKeyword(_keywords, ref _updatekeywords);
                    //更改策略中修改的数据
                    if (up != null && up.Status == ResultStatus.SUCESS && _updatekeywords != null && _updatekeywords.Count > 0)
                    {
                        var _mkwList = new List<MKeyWord>();
                        var listMBid = new List<MBidding>();
                        _updatekeywords.ForEach(mm =>
                        {
                            var _keywordupdate = new MKeyWord();
                            // keywordId.Value throws if the service returns a keyword without an
                            // id; that exception lands in the catch below.
                            _keywordupdate.SetKeyWordID(mm.keywordId.Value);
                            if (mm.price != null)
                                _keywordupdate.SetPrice(mm.price.Value);
                            // Each Is* flag is set together with the field it names, and is set
                            // even when the returned price is null.
                            _keywordupdate.IsPrice = true;
                            if (mm.price != null)
                                _keywordupdate.PriceBackup = mm.price.Value;
                            if (mm.status != null)
                                _keywordupdate.OnlineStatus = ShenmaEnumConvert.ConvertStatusToOnlineStatus(ShenmaEnumConvert.OnlineType.Keyword, mm.status.Value);
                            _mkwList.Add(_keywordupdate);
                            var _biddingupdate = new MBidding();
                            _biddingupdate.KeywordId = mm.keywordId.Value;
                            if (mm.price != null)
                                _biddingupdate.CurrentPrice = mm.price.Value;
                            _biddingupdate.IsCurrentPrice = true;
                            // After the price change, the stored position is set to Unknown and
                            // the rank to 0.
                            _biddingupdate.CurrentPostion = EPostionType.Unknown;
                            _biddingupdate.IsCurrentPostion = true;
                            _biddingupdate.CurrentRank = 0;
                            _biddingupdate.IsCurrentRank = true;
                            if (mm.price != null)
                                _biddingupdate.MobilePrice = Math.Round(mm.price.Value * _temppriceratio[item3][mm.keywordId.Value], 2, MidpointRounding.AwayFromZero);
                            listMBid.Add(_biddingupdate);
                        });
                        // Keyword rows are written to a per-account table whose key is the account
                        // id as text; bidding rows go to the shared bidding store.
                        BKeyWord.UpdateByKeywordid(new DBKey() { Type = DBType.MyShenmaTableMIS, Key = item3.ToString() }, _mkwList);
                        BBidding.UpdatePrice(new DBKey() { Type = DBType.Bidding }, listMBid);
                        // The grid is rebound after each account that succeeds, so earlier
                        // accounts show their new prices even if a later one fails.
                        MyListView.Rebinding();
                    }
                    else
                    {
                        MessageDialog.Show("关键词价格更新失败", "提示信息", MessageBoxButton.OK);
                    }
                }
                catch (System.Exception ex)
                {
                    MyLog.ShenmaAPI.Print.Error("ServiceKeyword.UpdateKeywordPrice错误：", ex);
                    // The error is logged with its original trace and reported, and the loop goes
                    // on to the next account.
                    MessageDialog.Show("关键词价格更新失败", "提示信息", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Tells the virtual list view how many rows the helper's binding index now holds, so it
        /// can size itself and fetch rows on demand.
        /// </summary>
        public void ProBindingGridData()
        {
            int count = BiddingSettingsDataHelper.BindingDataIndex.GetCount();
            MyListView.SetBindingDataIndex(count);
        }

        public void ProClearMateInfo()
        {
            // This touches UI elements and is handed to BiddingSettingsDataHelper as a callback,
            // so it runs through ThreadContext.InvokeOnCheck with this control.
            ThreadContext.InvokeOnCheck(() =>
            {
                MyListView.BindingDataClear();//清空列表
                GroupRecordCount.RecordCountTextStr = "0";//总条数
                GroupRecordCount.SelectedCountTextStr = "0";//选中数
                SelectAllCheck.IsChecked = false;//是否全选选中

            }, this);
        }
    }
    #endregion
}
