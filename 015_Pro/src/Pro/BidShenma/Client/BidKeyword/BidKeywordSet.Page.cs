using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using Pro.Bidding;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using FIFOTaskItem = Pro.BidQH360.Common.FIFOTaskItem;
using FIFOTaskQueueManager = Pro.BidQH360.Common.FIFOTaskQueueManager;
using LIFOTaskQueueManager = Pro.BidQH360.Common.LIFOTaskQueueManager;
using static Pro.Bidding.Enum.BidEnum;
using BidHandler = Pro.Bidding.BidHandler;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary>
    /// 关键词竞价页（竞价神码客户端的主界面）：左侧账户、文件夹与快捷筛选，中间关键词列表，下方出价与日志。
    /// 这一部分是页面的构造、状态与载入；按钮与菜单的处理在 BidKeywordSet.*.xaml.cs 中。
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        #region 页面状态
        /// <summary>
        /// 当前账户的数据库标识（账户竞价库，Key 为账户 id；未选账户时 Key 为空）。切换账户时只改 Key。
        /// </summary>
        public static readonly DBKey CurrentDbKey = new DBKey { Type = DBType.日志账号, Key = string.Empty };

        /// <summary>
        /// 页面的后台任务队列：载入账户、刷新列表、复制关键词等按加入的先后逐个在后台线程执行。
        /// </summary>
        public static readonly FIFOTaskQueueManager TaskQueue = new FIFOTaskQueueManager();

        /// <summary>保存列设置：连续的多次变动只保存最后一次。</summary>
        private readonly LIFOTaskQueueManager taskQueueManager = new LIFOTaskQueueManager(SaveUserColumnSet);

        /// <summary>页面已载入（Loaded 只处理第一次）。</summary>
        private bool isLoaded;

        /// <summary>文件夹刷新的开关：每两次变化排一次刷新。</summary>
        private bool isFolderTaskQueued;

        /// <summary>查看排名的任务在跑时，切换或取消排名要先让它停下。</summary>
        private bool cancelRequested;

        /// <summary>正在查看排名。</summary>
        private bool IsRankTaskRunning;

        /// <summary>文件夹列表按住 Shift 多选时的起点（-1 为没有起点）。</summary>
        private int _index = -1;

        /// <summary>剩余排名任务的提示是否显示。</summary>
        private bool visibleRank;

        /// <summary>快捷筛选区的高度随拖动保存（载入完成后才保存）。</summary>
        private bool isCommonStatusBar = true;

        /// <summary>载入后的第一次高度变化来自布局，不保存。</summary>
        private bool isFistQuick = true;

        /// <summary>底部快捷菜单的各项。</summary>
        private readonly QuickMenuCache qmcCache = new QuickMenuCache();

        /// <summary>测速列的列头（刷新图标挂在它上面）。</summary>
        internal System.Windows.Controls.Primitives.DataGridColumnHeader FirstHeaderControl;

        /// <summary>创意质量列的列头。</summary>
        internal System.Windows.Controls.Primitives.DataGridColumnHeader SecondHeaderControl;

        /// <summary>运行日志：列表显示其中的行，最多保留 LogQueue.MaxLines 行。</summary>
        internal readonly LogQueue PendingLogs = new LogQueue();

        /// <summary>账户搜索框的搜索：在账户下拉框中选中名称含有该文字的第一个账户。</summary>
        private Action<string> BuiltInSearch
        {
            get { return SearchAccount; }
        }

        /// <summary>文件夹搜索框的搜索：只显示名称含有该文字的文件夹。</summary>
        private Action<string> BuiltInFolderSearch
        {
            get { return text => FolderSearchManager.SearchFolder(text, ListView_BiddingFolder); }
        }
        #endregion

        public BidKeywordSet()
        {
            InitializeComponent();

            SetMainManager.mCenter = this;
            Loaded += (sender, e) => { Window host = Window.GetWindow(this); if (host != null) SetMainManager.MainForm = host; };
            ListBox_DisplayLog.ItemsSource = PendingLogs;
            ComboBox_ShowRank.ItemsSource = new List<CommonControlItem>
            {
                new CommonControlItem { Id = 0, Text = "查看电脑排名", Value = EDeviceType.PC },
                new CommonControlItem { Id = 1, Text = "查看移动排名", Value = EDeviceType.Mobile },
                new CommonControlItem { Id = 2, Text = "关闭实时排名", Value = EDeviceType.PC }
            };
            Menu_Left.ItemsSource = qmcCache.LeftMenu;
            Menu_Second.ItemsSource = qmcCache.SecondMenu;
            Menu_Third.ItemsSource = qmcCache.ThirdMenu;
            Menu_Fourth.ItemsSource = qmcCache.FourthMenu;
            Tree_AccountPlans.ItemsSource = SetMainManager.treeViewHelper.Nodes;

            // 关键词列表：索引变化后重新读出显示的行。
            BBidKeyword.GridUpdateData = () => InvokeHelper.BeginInvokeOnCheck(this, LoaDKeywordDatatoDataGrid, "");
            BBidKeyword.GridClearMateInfo = () => InvokeHelper.BeginInvokeOnCheck(this, () => GridList.SelectedItems.Clear(), "");

            // 出价进度、排名任务、日志与界面更新。
            BidDisplayTasks.BidProgressChanged += OnBidProgressChanged;
            BidDisplayTasks.BidProgressFinished += OnBidProgressFinished;
            BidShowRankManager.TaskChanged = ShowRank_TaskChange;
            OperatorUI.UpdateUI_Event += OnBidUpdateUI;
            OperatorLog.BidPrintLog_Event += OnBidPrintLog;

            // 账户的添加、删除（来自下载与账户管理）。
            AppGlobal.AccountAddUIHandler = RaiseAccountAdded;
            AppGlobal.AccountDeleteUIHandler = DeleteAccountHandler;
            AppGlobal.UserAccountChanger = () => TaskQueue.AddTask(new FIFOTaskItem(LoadAccountListTask, null));
            ComboBox_Account.SelectionChanged += OnAccountSelectionChanged;

            SystemEvents.PowerModeChanged += OnPowerModeChanged;
            Unloaded += (s, e) => SystemEvents.PowerModeChanged -= OnPowerModeChanged;
        }

        #region 账户
        /// <summary>
        /// 载入账户列表：把已加入的竞价账户放进账户下拉框，然后载入当前（或默认）账户。
        /// </summary>
        void LoadAccountListTask(object[] args)
        {
            try
            {
                Dispatcher.Invoke(() =>
                {
                    ComboBox_Account.ItemsSource = AppGlobal.ListFolderAccount;
                    m_AccountsSearchBytxtMainText.QSCMyItems = AppGlobal.ListFolderAccount;
                });
                LoadAccount(args);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("载入账户列表出错", ex);
            }
        }

        /// <summary>
        /// 重新载入当前账户的数据（切换、添加或删除账户后）：Key 为空时选默认或第一个账户。
        /// </summary>
        void LoadClientData(object[] args)
        {
            LoadAccount(args);
            DelayedDisplayRefresh();
        }

        /// <summary>用户在下拉框中换了账户（程序选中当前账户时不重复载入）。</summary>
        private void OnAccountSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MBidAccount account = ComboBox_Account.SelectedItem as MBidAccount;
            if (account == null) return;
            ComboBox_Account.SelectedText = account.AccountName;
            if (CurrentDbKey.Key == account.AccountId.ToString()) return;
            AccountList_SelectedChanged_Event(this, new AccountEventArgs { Account = account });
        }

        /// <summary>在账户下拉框中选中账户（不在列表中的不选）。</summary>
        internal void SelectAccount(long accountId)
        {
            MBidAccount account = AppGlobal.GetCurrentAccount(accountId);
            if (account == null) return;
            if (ComboBox_Account.ItemsSource == null) ComboBox_Account.ItemsSource = AppGlobal.ListFolderAccount;
            foreach (object item in ComboBox_Account.Items)
            {
                MBidAccount row = item as MBidAccount;
                if (row != null && row.AccountId == accountId)
                {
                    ComboBox_Account.SelectedItem = row;
                    break;
                }
            }
            ComboBox_Account.SelectedText = account.AccountName;
            Tbx_AccountName.Text = account.AccountName;
        }

        private void SearchAccount(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return;
            MBidAccount account = AppGlobal.ListFolderAccount.FirstOrDefault(a => a.AccountName != null && a.AccountName.Contains(text.Trim()));
            if (account == null)
            {
                ShowMessageTip((int)EResultCode.Fail, "没有找到账户：" + text);
                return;
            }
            ComboBox_Account.SelectedItem = account;
        }

        /// <summary>在账户名旁显示账户的关键词数。</summary>
        internal void RefreshAccountKeywordCount(string accountKey)
        {
            if (string.IsNullOrEmpty(accountKey)) return;
            long count = 0;
            try
            {
                DBKey key = new DBKey { Type = CurrentDbKey.Type, Key = accountKey };
                List<MBidKeyword> all = BBidKeyword.GetList(key, (List<long>)null, EBidKeyword.KeywordID);
                count = all == null ? 0 : all.Count;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("读取关键词数出错", ex);
            }
            InvokeHelper.BeginInvokeOnCheck(this, () =>
            {
                if (CurrentDbKey.Key == accountKey) Label_KeywordCount.Content = "关键词：" + count;
            }, "");
        }

        /// <summary>“添加/下载账户”：重新载入当前账户的数据。</summary>
        internal void Button_Grab_Note(object param)
        {
            TaskQueue.AddTask(new FIFOTaskItem(LoadClientData, null));
        }
        #endregion

        #region 列表
        /// <summary>按当前的索引读出关键词，放进列表。</summary>
        private void LoaDKeywordDatatoDataGrid()
        {
            ObservableCollection<object> rows = BBidKeyword.LoadDataByPost(0, BBidKeyword.BindingDataIndex.GetCount());
            GridList.ItemsSource = rows;
            Label_KeywordCount.Content = "关键词：" + rows.Count;
        }

        /// <summary>列表选中的行变了：选中的关键词（id → 在列表中的位置）放进 SelectIndexDic，各关键词操作从那里读。</summary>
        private void OnGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index;
            foreach (MBidKeywordView row in e.RemovedItems.OfType<MBidKeywordView>()) BBidKeyword.SelectIndexDic.TryRemove(row.KeywordID, out index);
            foreach (MBidKeywordView row in e.AddedItems.OfType<MBidKeywordView>()) BBidKeyword.SelectIndexDic[row.KeywordID] = GridList.Items.IndexOf(row);
        }

        /// <summary>列表重新显示（数据不变）。</summary>
        private void RefreshList()
        {
            GridList.Items.Refresh();
        }

        /// <summary>
        /// 本地有改动、还没重新载入的关键词：索引被标为需要重载时按当前条件重新载入列表。
        /// </summary>
        private void LoadUnmergeKeyword()
        {
            if (BBidKeyword.NeedReload) BidKeywordHelper.ToDisplayCenter(CurrentDbKey);
        }

        /// <summary>
        /// 列表的当前条件：选中的文件夹（不含“全部”）、左侧树选中的计划/推广组、搜索框的文字（精确或包含）。
        /// </summary>
        internal List<SqlWhere> GetCurrentWheres()
        {
            List<SqlWhere> wheres = new List<SqlWhere>();
            Func<List<SqlWhere>> read = () =>
            {
                List<SqlWhere> list = new List<SqlWhere>();
                if (TabControl_AccountFolder.SelectedIndex == 1)
                {
                    List<long> keywordIds = new List<long>();
                    foreach (string folderuuid in FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(ListView_BiddingFolder))
                    {
                        List<MBidKeywordRules> rules = BBidKeywordRules.GetKeywordRulesByFolder(CurrentDbKey, folderuuid);
                        if (rules != null) keywordIds.AddRange(rules.Select(r => r.KeyWordID));
                    }
                    if (FolderSearchManager.GetSelectedFolderNoIncludedAllUuids(ListView_BiddingFolder).Count > 0)
                        list.Add(new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.In, Connection = ConnectionSign.AND, Value = keywordIds.Distinct().ToArray() });
                }
                else
                {
                    List<long> groupIds, planIds;
                    SetMainManager.treeViewHelper.GetSelectPlans(out planIds, out groupIds, false);
                    if (groupIds != null && groupIds.Count > 0)
                        list.Add(new SqlWhere { ColumnName = EBidKeyword.GroupID.ToString(), Search = SearchSign.In, Connection = ConnectionSign.AND, Value = groupIds.ToArray() });
                    else if (planIds != null && planIds.Count > 0)
                        list.Add(new SqlWhere { ColumnName = EBidKeyword.PlanID.ToString(), Search = SearchSign.In, Connection = ConnectionSign.AND, Value = planIds.ToArray() });
                }
                string text = TextBox_Search.Text == null ? string.Empty : TextBox_Search.Text.Trim();
                if (text.Length > 0)
                    list.Add(new SqlWhere { ColumnName = EBidKeyword.Keyword.ToString(), Search = TextBox_Search.IsExact ? SearchSign.Equal : SearchSign.Like, Connection = ConnectionSign.AND, Value = text });
                return list;
            };
            if (Dispatcher.CheckAccess()) wheres = read();
            else wheres = Dispatcher.Invoke(read);
            return wheres;
        }
        #endregion

        #region 提示与状态
        /// <summary>在页面下方显示一条提示（成功为绿色，其余为红色）。</summary>
        internal void ShowMessageTip(int code, string message)
        {
            TextBlock_MessageTips.Inlines.Clear();
            TextBlock_MessageTips.Inlines.Add(new Run(message)
            {
                Foreground = code == (int)EResultCode.Success ? Brushes.Green : Brushes.Red
            });
        }

        /// <summary>试用版的提示：试用版只能查看，不能出价。</summary>
        private void AccountTo_BiddingTip(string message)
        {
            string text = string.IsNullOrEmpty(message) ? "试用版不能启动竞价，请购买正式版后使用。" : message;
            ShowMessageTip((int)EResultCode.Fail, text);
            MessageDialog.Show(text, "提示");
        }

        /// <summary>
        /// 新用户引导：还没有竞价账户时提示先添加账户，返回 true（调用处就此停下）。
        /// </summary>
        private bool ShowUserGuide()
        {
            if (AppGlobal.CurrentAccounts.Count > 0) return false;
            MessageDialog.Show("请先添加竞价账户", "提示");
            return true;
        }

        /// <summary>试用版查看排名前的提示：试用版时提示并返回 true。</summary>
        private bool showPopup()
        {
            if (!AppGlobal.IsTrial) return false;
            Dispatcher.Invoke(() => AccountTo_BiddingTip("试用版不能查看实时排名，请购买正式版后使用。"));
            return true;
        }

        /// <summary>
        /// 启动时有未恢复的出价任务：问用户是否马上恢复。恢复为 true，不恢复为 false，关闭提示为 null。
        /// </summary>
        private bool? IsLingDanContinue()
        {
            MessageBoxResult result = MessageDialog.Show("检测到您有出价任务未恢复!是否马上恢复出价进行!", "提示", MessageBoxButton.YesNoCancel);
            if (result == MessageBoxResult.Yes) return true;
            if (result == MessageBoxResult.No) return false;
            return null;
        }

        /// <summary>关闭账户数据的载入进度。</summary>
        private void CancleLoading()
        {
            aProgressBarMainSearch.HideProgressBar();
        }

        /// <summary>可用内存不足 200M 时提示并返回 true（不再开始查看排名等耗内存的任务）。</summary>
        private bool CheckMemoryLow()
        {
            long used = Process.GetCurrentProcess().WorkingSet64;
            long limit = Environment.Is64BitProcess ? long.MaxValue : 1200L * 1024 * 1024;
            if (used < limit) return false;
            Dispatcher.Invoke(() => MessageDialog.Show("程序占用内存过多，请关闭部分任务后再试。", "提示"));
            return true;
        }

        /// <summary>清除本地缓存（排名快照等临时文件）。</summary>
        private void DeleteAllCache()
        {
            BidDeleteDataOper.AsyDeleteCache();
        }

        /// <summary>按权限设置界面：没有取得竞价权限（或已过期）时不能启动竞价。</summary>
        internal void ApplyPermissionUI()
        {
            bool canBid = !AppGlobal.IsExpried && AppGlobal.Permission.ThreadCount > 0;
            Button_StartBidTask.IsEnabled = canBid;
            Button_AddOneButton.Visibility = Visibility.Visible;
            if (!canBid) ShowMessageTip((int)EResultCode.Fail, "没有取得竞价权限，不能启动竞价");
        }
        #endregion

        #region 出价规则
        /// <summary>出价设置：修改选中关键词的出价（KeywordPriceEdit）。</summary>
        private void OpenKeywordPriceSet(object sender, RoutedEventArgs e)
        {
            List<long> ids;
            if (!TryGetSelectedKeywordIds(out ids)) return;
            KeywordPriceEdit dialog = new KeywordPriceEdit(CurrentDbKey, ids);
            dialog.Owner = SetMainManager.MainForm;
            dialog.ShowDialog();
        }
        #endregion

        #region 日志与界面更新
        /// <summary>出价核心的日志：写入运行日志，有提示文字时显示在下方。</summary>
        private void OnBidPrintLog(object sender, BidPrintLogEvent e)
        {
            if (e == null) return;
            if (!string.IsNullOrEmpty(e.log))
            {
                PrintLogContext context = new PrintLogContext { Owner = this, PrintEvent = e };
                InvokeHelper.BeginInvokeOnCheck(this, context.AppendLog, "");
            }
            if (!string.IsNullOrEmpty(e.Log)) OnPrintLog(sender, e);
        }

        /// <summary>
        /// 运行日志的行：新行加在末尾，超过 MaxLines 行时去掉最早的。
        /// </summary>
        internal sealed class LogQueue : ObservableCollection<string>
        {
            public const int MaxLines = 500;

            public void Enqueue(string line)
            {
                Add(line);
                while (Count > MaxLines) RemoveAt(0);
            }
        }
        #endregion

        #region 快捷筛选
        private sealed partial class QuickSearchLoader
        {
            public BidKeywordSet Owner;
            public string advid;
            public List<string> expandItems;
            public int height;
        }
        #endregion
    }
}
