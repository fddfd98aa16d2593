using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.Bll.BidData;
using Pro.Bidding.Common;
using Pro.Bidding.BidEnum;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 360 关键词竞价页：页面的构造、状态字段，以及页面其余部分调用的列表与按钮操作。
    /// </summary>
    public partial class BidKeywordSet
    {
        /// <summary>页面的后台任务（按加入的顺序执行）。</summary>
        private readonly FIFOTaskQueueManager taskQueueManager = new FIFOTaskQueueManager();

        /// <summary>保存列设置（只执行最后加入的一次）。</summary>
        private readonly LIFOTaskQueueManager lifoTaskQueue;

        /// <summary>单次与循环出价的统计（出价进度事件的 sender）。</summary>
        private BidStaticDisplay onceStaticDisplay;
        private BidStaticDisplay loopStaticDisplay;

        /// <summary>查排名正在进行；其间要取消时记下。</summary>
        private bool isRankTaskActive;
        private bool isCancelPending;

        /// <summary>监控面板的切换状态。</summary>
        private bool toggleFlag;

        /// <summary>主窗体的后台模式是本页打开的。</summary>
        private static bool backgroundEnabledByUs;

        /// <summary>下一次列布局的变动不保存（按保存的设置重建列时）。</summary>
        private bool skipNextLayoutSave;

        /// <summary>页面已初始化、列布局已载入（此后才保存列的变动）。</summary>
        private bool bIsInit;
        private bool isLayoutLoaded;

        /// <summary>页面已载入（Loaded 只处理一次）。</summary>
        private bool isPageLoaded;

        /// <summary>排序用的主、次列头。</summary>
        private DataGridColumnHeader primarySortHeader;
        private DataGridColumnHeader secondarySortHeader;

        /// <summary>查排名的方式。</summary>
        internal ShowRankTaskModelEnum currentChangeTaskModel = ShowRankTaskModelEnum.BidShowRankModeNormal;

        /// <summary>文件夹列表“全部”行的名称（勾选它即勾选全部文件夹）。</summary>
        private const string _ShowAllCampaign = FolderSearchManager.AllFolderHeader;

        /// <summary>运行日志的段落（清除按钮清空它）。</summary>
        private BlockCollection logMessages => FlowDocument_Log.Document.Blocks;

        public BidKeywordSet()
        {
            DbKey = new DBKey { Type = DBType.BidQH360, Key = string.Empty };
            lifoTaskQueue = new LIFOTaskQueueManager(SaveUserColumnSet);
            InitializeComponent();
            SetMainManager.mCenter = this;
            Tree_QuickSearchTree.ItemsSource = null;
            Tree_AccountPlans.ItemsSource = SetMainManager.treeViewHelper.Nodes;
            BidDisplayTasks.mSingleTasks.Changed += (s, e) => OnStaticDisplayProgress(s, ProgressOf(s as BidStaticDisplay));
            BidDisplayTasks.mLoopTasks.Changed += (s, e) => OnProgressCompleted(s, ProgressOf(s as BidStaticDisplay));
            OperatorUI.UpdateUI_Event += OnBidUpdateUI;
            OperatorLog.BidPrintLog_Event += OnPrintLog;
            BBidKeyword.GridUpdateData = RefreshGridRows;
            bIsInit = true;
        }

        /// <summary>一批出价的进度：已完成数、关键词数与已用的时间。</summary>
        private static Pro.Bidding.BidHandler.BidProgressEvent ProgressOf(BidStaticDisplay display)
        {
            if (display == null) return new Pro.Bidding.BidHandler.BidProgressEvent();
            TimeSpan cost = (display.EndDate ?? DateTime.Now) - display.StartDate;
            return new Pro.Bidding.BidHandler.BidProgressEvent
            {
                AllTask = display.AllKeyword,
                FinishTask = display.FinishCount,
                Value = display.FinishCount,
                MaxValue = display.AllKeyword,
                CostTime = cost.ToString(@"hh\:mm\:ss")
            };
        }

        /// <summary>列表的行：按关键词行的索引读出的关键词，在界面线程上换上；选中的关键词（SelectIndexDic）的行仍选中。</summary>
        private void RefreshGridRows()
        {
            DBKey key = BBidKeyword.BindingDataIndex.indexKey;
            List<long> ids = BBidKeyword.BindingDataIndex.GetAll();
            List<Model.BidData.MBidKeywordView> rows = BBidKeyword.GetKeywordViewList(key, ids);
            BBidKeyword.SetDisplayData(rows);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                HashSet<long> selected = new HashSet<long>(BBidKeyword.SelectIndexDic.Keys);
                GridList.ItemsSource = rows;
                foreach (Model.BidData.MBidKeywordView row in rows) if (selected.Contains(row.KeywordID)) GridList.SelectedItems.Add(row);
            }));
        }

        /// <summary>列表中选中的行即选中的关键词（SelectIndexDic，值为行的位置），各操作按它取关键词。</summary>
        private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (Model.BidData.MBidKeywordView row in e.RemovedItems.OfType<Model.BidData.MBidKeywordView>()) BBidKeyword.SelectIndexDic.TryRemove(row.KeywordID, out _);
            foreach (Model.BidData.MBidKeywordView row in e.AddedItems.OfType<Model.BidData.MBidKeywordView>()) BBidKeyword.SelectIndexDic[row.KeywordID] = GridList.Items.IndexOf(row);
        }

        /// <summary>搜索：按搜索框的文字筛选关键词列表（空为全部）。</summary>
        private void OnKeywordSearchClick(object sender, RoutedEventArgs e)
        {
            SetMainManager.RefreshSearchByFilterControl(ESearchDataType.SearchType, DbKey, string.IsNullOrEmpty(TextBox_Search.Text) ? null : TextBox_Search.Text);
        }

        /// <summary>选中的关键词；没有选中时返回 false。</summary>
        private bool GetSelectIds(out List<long> ids)
        {
            ids = BBidKeyword.SelectIndexDic.Keys.ToList();
            if (ids.Count > 0) return true;
            MessageDialogHelper.ShowSelectTip();
            return false;
        }

        /// <summary>选中的关键词；没有选中时不提示，返回 false。</summary>
        private bool TryGetSelectedIds(out List<long> ids)
        {
            ids = BBidKeyword.SelectIndexDic.Keys.ToList();
            return ids.Count > 0;
        }

        /// <summary>打开列设置（与工具栏的“列设置”相同）。</summary>
        internal void OpenColumnSettings()
        {
            ConfigureColumns(this, new RoutedEventArgs());
        }

        /// <summary>打开竞价系统设置（与工具栏的“系统设置”相同）。</summary>
        internal void OpenSystemSettings()
        {
            OnOpenSystemSetClick(this, new RoutedEventArgs());
        }

        /// <summary>没有账户时（界面线程）：提示先添加竞价账户（神马客户端的同一步）。</summary>
        private void ShowAddAccountPrompt()
        {
            GridList.ItemsSource = null;
            ExControls.Windows.MessageDialog.Show("请先添加竞价账户", "提示");
        }

        /// <summary>换了账户、载入它的设置与文件夹之前（界面线程）：切回关键词列表页签（神马客户端的同一步）。</summary>
        private void preloaded()
        {
            TabControl_AccountFolder.SelectedIndex = 0;
        }

        /// <summary>权限与界面刷新之后：账户的关键词要重新载入时（NeedReload）重载列表（神马客户端的 LoadUnmergeKeyword）。</summary>
        private void LoadUnmergeKeyword()
        {
            if (BBidKeyword.NeedReload) BidKeywordHelper.ToDisplayCenter(DbKey);
        }

        /// <summary>按权限设置界面（神马客户端的 InitPermissionUIWithPanelName）：没有出价线程的权限时不能开始出价。</summary>
        internal void ApplyPermissionUI()
        {
            Button_StartBidTask.IsEnabled = AppGlobal.Permission.ThreadCount > 0;
        }

        /// <summary>出价暂停（取消）后重新允许暂停与取消。</summary>
        private void EnablePauseButtons()
        {
            Button_PauseBidTask.IsEnabled = true;
            Button_CancleBidTask.IsEnabled = true;
        }


        /// <summary>选中列表中某一设备的关键词（All 为全部）；isAppend 为 true 时保留原来的选中。</summary>
        private void SelectByDeviceType(EDeviceType type, bool isAppend)
        {
            if (!isAppend) BBidKeyword.SelectIndexDic.Clear();
            int index = 0;
            foreach (Model.BidData.MBidKeywordView view in BBidKeyword.GetCurrDisplayDataDic().Values.OrderBy(v => v.KeywordID))
            {
                if (type == EDeviceType.All || view.Device == type || view.Device == EDeviceType.All) BBidKeyword.SelectIndexDic[view.KeywordID] = index;
                index++;
            }
            BBidKeyword.BindingDataUpdate(DbKey);
        }

        /// <summary>全选（全部设备）。</summary>
        private void OnPrimarySelectClick(object sender, RoutedEventArgs e)
        {
            OnSelectAllDeviceClick(sender, e);
        }

        /// <summary>选中移动设备的关键词。</summary>
        private void OnTertiarySelectClick(object sender, RoutedEventArgs e)
        {
            SelectByDeviceType(EDeviceType.Mobile, false);
        }

        /// <summary>状态栏进度条上显示当前的步骤。</summary>
        private void UpdateSchedule(string text)
        {
            UserProgressBar_Once.Text = text;
        }

        /// <summary>试用用户使用受限功能时的提示。</summary>
        private void ShowTrialTip()
        {
            ExControls.Windows.MessageDialog.Show("试用版不能使用此功能，请购买正式版后使用。", "提示");
        }

        /// <summary>重新载入关键词列表。</summary>
        private void RefreshLayout()
        {
            BidKeywordHelper.ToDisplayCenter(DbKey);
        }

        /// <summary>重新载入关键词列表（isKeep 为 true 时保留选中）。</summary>
        private void QueryData(bool isKeep)
        {
            if (!isKeep) BBidKeyword.SelectIndexDic.Clear();
            BidKeywordHelper.ToDisplayCenter(DbKey);
        }

        /// <summary>按保存的列设置（显示、宽度、顺序）重建列表的列，此后列的变动才保存。</summary>
        private void InitializeLayout()
        {
            skipNextLayoutSave = true;
            SetMainManager.IsColumnBinding = true;
            try
            {
                foreach (DataGridColumn column in GridList.Columns)
                {
                    MColumnSetItem item;
                    if (string.IsNullOrEmpty(column.SortMemberPath) || !AppSystemCofig.ColumnUserSelfDictionary.TryGetValue(column.SortMemberPath, out item)) continue;
                    column.Visibility = item.Visible ? Visibility.Visible : Visibility.Collapsed;
                    if (item.Width > 0) column.Width = new DataGridLength(item.Width);
                    if (item.Index >= 0 && item.Index < GridList.Columns.Count) column.DisplayIndex = item.Index;
                }
            }
            finally
            {
                SetMainManager.IsColumnBinding = false;
                isLayoutLoaded = true;
            }
        }

        /// <summary>读出账户的文件夹放到文件夹列表中（FolderSearchManager.LoadingFolderTree 的行：“全部”与各文件夹），返回它们的名称。</summary>
        private List<string> LoadFolderList()
        {
            if (DbKey == null || string.IsNullOrEmpty(DbKey.Key)) return new List<string>();
            FolderSearchManager.LoadingFolderTree(DbKey, ListView_BiddingFolder);
            return (BBidFolderBase.GetList(DbKey) ?? new List<Model.BidData.MBidFolder>()).Select(f => f.Name).ToList();
        }

        /// <summary>刷新文件夹列表。</summary>
        private void InvokeShowWorkAction()
        {
            LoadFolderList();
        }

        /// <summary>按名称筛选文件夹列表（空为全部）。</summary>
        private void TextBox_SearchFolder_SearchInfoMessage(string text)
        {
            System.ComponentModel.ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(ListView_BiddingFolder.ItemsSource);
            if (view == null) return;
            view.Filter = string.IsNullOrEmpty(text) ? null : new Predicate<object>(o => o is BidFolderItemEx f && f.Header != null && f.Header.Contains(text));
        }

        /// <summary>载入当前账户的计划/推广组树。</summary>
        private void LoadAccountListAndLeftImgUrl()
        {
            if (DbKey == null || string.IsNullOrEmpty(DbKey.Key)) return;
            SetMainManager.treeViewHelper.Load(DbKey);
        }

        /// <summary>快捷筛选的各组（左侧快捷筛选树的每个顶层项一组）。</summary>
        private Dictionary<string, Expander> ListView_QuikSearchLeftData()
        {
            Dictionary<string, Expander> groups = new Dictionary<string, Expander>();
            Dispatcher.Invoke(() =>
            {
                foreach (object o in Tree_QuickSearchTree.Items)
                {
                    TreeViewItemEx item = o as TreeViewItemEx;
                    if (item == null || string.IsNullOrEmpty(item.Header) || groups.ContainsKey(item.Header)) continue;
                    groups[item.Header] = new Expander { Header = item.Header, Content = new ListBox { ItemsSource = item.Items, DisplayMemberPath = "Header" }, IsExpanded = item.IsExpanded };
                }
            });
            return groups;
        }

        /// <summary>查排名：isBidShowRank 为 true 时随出价查（正常方式），否则临时查一次。</summary>
        private void KeywordShowRankConfig_Change(EDeviceType device, bool isBidShowRank)
        {
            currentChangeTaskModel = isBidShowRank ? ShowRankTaskModelEnum.BidShowRankModeNormal : ShowRankTaskModelEnum.BidShowRankModeTemporary;
            ShowRank(device);
        }

        /// <summary>把各账户选中的关键词交给查排名的队列。</summary>
        private void UpdateRank(bool isBidRegion, Dictionary<long, List<long>> accountKeywords, EDeviceType type)
        {
            foreach (KeyValuePair<long, List<long>> pair in accountKeywords)
                BidShowRankManager.SetKeywordTask(new DBKey { Type = DBType.BidQH360, Key = pair.Key.ToString() }, type, null, pair.Value, true, null);
            SetLookNum(0);
        }

        /// <summary>一轮循环出价完成时在运行日志中提示。</summary>
        private void BidTaskNextNotify(bool isFinish)
        {
            if (isFinish) FlowDocument_Log.OnPrintLog("本轮出价完成，等待下一轮出价");
        }

        /// <summary>出价统计变了：刷新循环出价的监控面板。</summary>
        private void BidStaticStateChanged()
        {
            if (LoopBidMonitor_Control.Visibility == Visibility.Visible)
                LoopBidMonitor_Control.SetLoopBidMonitor(loopStaticDisplay, aCircleProgressBar.IsRunning, false);
        }
    }

    /// <summary>页面的提示。</summary>
    internal static class MessageDialogHelper
    {
        internal static void ShowSelectTip()
        {
            Application app = Application.Current;
            Action show = () => ExControls.Windows.MessageDialog.Show("请先选择关键词", "提示");
            if (app != null) app.Dispatcher.Invoke(show); else show();
        }
    }
}
