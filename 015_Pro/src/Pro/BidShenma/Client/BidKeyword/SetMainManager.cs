using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using Pro.Bidding.BidEnum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.Common;
using KeywordBidSync;
using BidTaskCommands;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary>
    /// 主界面管理：持有承载关键词竞价页（BidKeywordSet）的主窗体，把其他窗口、编辑器和后台任务对主界面的请求转给该页。
    /// </summary>
    public static partial class SetMainManager
    {
        /// <summary>
        /// 关键词竞价页（主界面的中心区）。
        /// </summary>
        public static BidKeywordSet mCenter { get; set; }

        /// <summary>
        /// 当前账户的数据库标识。
        /// </summary>
        public static DBKey CurrentDBKey => BidKeywordSet.CurrentDbKey;

        /// <summary>
        /// 计划/推广组树的辅助对象。
        /// </summary>
        public static TreeViewHelper treeViewHelper { get; } = new TreeViewHelper();

        /// <summary>
        /// 正在按保存的列设置重建列时为 true，此时列的变动不再保存。
        /// </summary>
        public static bool IsColumnBinding { get; set; }

        /// <summary>切换到账户：在账户下拉框中选中它。</summary>
        public static void SwitchAccount(long accountId)
        {
            mCenter?.SelectAccount(accountId);
        }

        /// <summary>切换账户后载入账户的计划/推广组树。</summary>
        public static void SwitchAccount(ESearchDataType searchType, DBKey key, object param)
        {
            if (key == null || string.IsNullOrEmpty(key.Key)) return;
            treeViewHelper.Load(key);
        }

        /// <summary>切回关键词列表页签。</summary>
        public static void ToTabCapitainar()
        {
            if (mCenter != null) mCenter.TabControl_AccountFolder.SelectedIndex = 0;
        }

        /// <summary>清空账户的计划/推广组树。</summary>
        public static void ToClearAccountTreeData()
        {
            treeViewHelper.Clear();
        }

        /// <summary>刷新账户的关键词数量显示。</summary>
        public static void RefreshAccountUserCount(string accountKey)
        {
            mCenter?.RefreshAccountKeywordCount(accountKey);
        }

        /// <summary>按权限设置界面（无权限的功能不可用）。</summary>
        public static void InitPermissionUIWithPanelName()
        {
            mCenter?.Dispatcher.Invoke(() => mCenter.ApplyPermissionUI());
        }

        /// <summary>权限变化后刷新界面。</summary>
        public static void ToFreshPermissionControl()
        {
            InitPermissionUIWithPanelName();
        }

        /// <summary>编辑器内嵌启动时隐藏账户行。</summary>
        public static void CloseAccountRow()
        {
            if (mCenter != null) mCenter.accountRow.Visibility = Visibility.Collapsed;
        }

        /// <summary>显示或隐藏出价监控（单次与循环出价）。</summary>
        public static void ToggleBidding(ToggleButton toggleButton)
        {
            if (mCenter == null || toggleButton == null) return;
            Visibility v = toggleButton.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            mCenter.OnceBidMonitor_Control.Visibility = v;
            mCenter.LoopBidMonitor_Control.Visibility = v;
        }

        /// <summary>显示或隐藏排名监控。</summary>
        public static void ToggleShowRank(ToggleButton toggleButton)
        {
            if (mCenter == null || toggleButton == null) return;
            mCenter.ShowRankMonitor_Control.Visibility = toggleButton.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>刷新关键词列表。</summary>
        public static void ToDisplayCenter(DBKey key)
        {
            BidKeywordHelper.ToDisplayCenter(key);
        }

        /// <summary>
        /// 把关键词的出价恢复为价格备份（定时恢复任务调用）：以备份价格任务提交，成功返回 true。
        /// </summary>
        public static bool EditPrice(DBKey key, List<long> keywordIds, string backupuuid)
        {
            if (key == null || keywordIds == null || keywordIds.Count == 0) return false;
            BidCommandArgs args = new BidCommandArgs { backupuuid = backupuuid };
            args.SetTaskKind(BidModuleCode.BidTaskKind.BackupPrice);
            return new BidPriceUpdater(key, keywordIds).StartBidTask(args, "定时恢复价格");
        }

        /// <summary>询问用户，选“是”返回 true。</summary>
        public static bool ShowTip(string message)
        {
            bool result = false;
            Window w = MainForm;
            Action ask = () => result = MessageDialog.Show(message, "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            if (w != null) w.Dispatcher.Invoke(ask); else ask();
            return result;
        }

        /// <summary>
        /// 购买竞价服务：购买要经制造商的支付服务，本程序不能完成支付，因此总是返回 false（未购买）。
        /// </summary>
        public static bool BuyBid(string productCode)
        {
            BidShenmaClientLog.Client.Print.Error("购买竞价服务未完成：" + productCode);
            return false;
        }

        /// <summary>监控面板上的刷新说明，例如“2024-03-05 14:30 刷新 3 次”。</summary>
        public static string FormatRefershAction(object daterange, object refershAction)
        {
            // A date format (EBidDateRange) is no text of its own: only the action is shown then.
            string range = daterange == null || daterange is Enum ? string.Empty : daterange.ToString();
            string action = refershAction == null ? string.Empty : refershAction.ToString();
            if (string.IsNullOrEmpty(range)) return action;
            if (string.IsNullOrEmpty(action)) return range;
            return range + " " + action;
        }

        /// <summary>集合中第一个满足条件的项（没有则 null）。</summary>
        public static object FindInObservableCollection<T>(ObservableCollection<T> items, Func<T, bool> match)
        {
            if (items == null || match == null) return null;
            return items.FirstOrDefault(match);
        }

        /// <summary>
        /// 标签改动成功后的回调：把改过标签的关键词在列表中刷新。
        /// </summary>
        public static void ArrangementRelation(List<long> keywordIds, long tabRelation)
        {
            if (CurrentDBKey != null) BidKeywordHelper.ToDisplayCenter(CurrentDBKey);
        }

        #region 快捷筛选的保存
        private static readonly Dictionary<string, object> QuickSearchStore = new Dictionary<string, object>();

        private static string StoreKey(ESearchDataType type, DBKey key, bool? exact)
        {
            return type + "|" + (key == null ? string.Empty : key.Key) + "|" + (exact == true ? "1" : "0");
        }

        /// <summary>记下一个账户当前的筛选（账户名、搜索文本、是否精确、模板）。</summary>
        public static void KeywordSearch_SetQuickSearchStrList(MBidAccount account, string accountName, string text, bool isExact, string template)
        {
            if (account == null) return;
            DBKey key = new DBKey { Type = CurrentDBKey == null ? DBType.提单中心 : CurrentDBKey.Type, Key = account.AccountId.ToString() };
            KeywordSearch_SetQuickSearchStrList(ESearchDataType.Text, key, string.IsNullOrEmpty(text) ? null : text, isExact);
            KeywordSearch_SetQuickSearchStrList(ESearchDataType.Template, key, string.IsNullOrEmpty(template) ? null : template);
        }

        /// <summary>保存（value 为 null 时清除）某类筛选的文本。</summary>
        public static void KeywordSearch_SetQuickSearchStrList(ESearchDataType type, DBKey key, object value, bool isExact = false)
        {
            lock (QuickSearchStore)
            {
                string k = StoreKey(type, key, type == ESearchDataType.Text ? isExact : (bool?)null);
                if (value == null) QuickSearchStore.Remove(k); else QuickSearchStore[k] = value;
            }
        }

        /// <summary>读出某类筛选的文本（没有为空串）。</summary>
        public static string KeywordSearch_GetQuickSearchStrList(ESearchDataType type, DBKey key, bool isExact, object param)
        {
            lock (QuickSearchStore)
            {
                object value;
                return QuickSearchStore.TryGetValue(StoreKey(type, key, type == ESearchDataType.Text ? isExact : (bool?)null), out value) && value != null ? value.ToString() : string.Empty;
            }
        }

        /// <summary>读出当前账户保存的筛选模板的文本。</summary>
        public static string GetTemplateFilter(ESearchDataType type, DBKey key, bool isExact, object searchItem)
        {
            string text = KeywordSearch_GetQuickSearchStrList(type, key, isExact, null);
            if (!string.IsNullOrEmpty(text)) return text;
            return searchItem == null ? string.Empty : searchItem.ToString();
        }

        /// <summary>载入（清空）当前账户保存的筛选模板。</summary>
        public static void LoadTemplateFilter(ESearchDataType type, DBKey key, object value)
        {
            KeywordSearch_SetQuickSearchStrList(type, key, value);
        }
        #endregion
    }
}
