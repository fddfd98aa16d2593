using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using Pro.Bidding.BidEnum;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 主界面管理：持有 360 关键词竞价页（BidKeywordSet）与承载它的主窗体，把其他窗口、编辑器和后台任务对主界面的请求转给该页。
    /// 备份与云文件的成员在 SetMainManager.Backup.cs。
    /// </summary>
    public static partial class SetMainManager
    {
        private static Window mainForm;

        /// <summary>关键词竞价页（主界面的中心区）。</summary>
        public static BidKeywordSet mCenter { get; set; }

        /// <summary>
        /// 主窗体：承载关键词竞价页的窗口（设置过的，否则页面所在的窗口，否则应用程序的主窗口）。弹出窗口以它为所有者。
        /// </summary>
        public static Window MainForm
        {
            get
            {
                if (mainForm != null) return mainForm;
                Window host = mCenter == null ? null : Window.GetWindow(mCenter);
                return host ?? Application.Current?.MainWindow;
            }
            set { mainForm = value; }
        }

        /// <summary>当前账户的数据库标识。</summary>
        public static DBKey CurrentDBKey => BidKeywordSet.DbKey;

        /// <summary>当前登录用户（云备份按用户计容量）。</summary>
        public static string CurrentLogicSetId => Jw.Login.V4.Login.Mobile;

        /// <summary>计划/推广组树的辅助对象。</summary>
        public static TreeViewHelper treeViewHelper { get; } = new TreeViewHelper();

        /// <summary>正在按保存的列设置重建列时为 true，此时列的变动不再保存。</summary>
        public static bool IsColumnBinding { get; set; }

        /// <summary>各账户当前的关键词筛选（键：筛选类别|账户），清空即取消全部筛选。</summary>
        public static Dictionary<string, object> DataSearchKeyword { get; } = new Dictionary<string, object>();

        private static string SearchKey(ESearchDataType type, DBKey key)
        {
            return type + "|" + (key == null ? string.Empty : key.Key);
        }

        /// <summary>显示主窗体。</summary>
        public static void ShowPopupWindow()
        {
            Window w = MainForm;
            if (w == null) return;
            w.Dispatcher.Invoke(() =>
            {
                if (w.WindowState == WindowState.Minimized) w.WindowState = WindowState.Normal;
                w.Show();
                w.Activate();
            });
        }

        /// <summary>隐藏主窗体。</summary>
        public static void HidePopupWindow()
        {
            Window w = MainForm;
            w?.Dispatcher.Invoke(() => w.Hide());
        }

        /// <summary>
        /// 记下（param 为 null 时清除）账户某类筛选的内容，再按账户的筛选重载关键词列表。
        /// 列头筛选（HeaderType）以被取消的列为 param：清除该类筛选。
        /// </summary>
        public static void RefreshSearchByFilterControl(ESearchDataType type, DBKey key, object param)
        {
            lock (DataSearchKeyword)
            {
                string k = SearchKey(type, key);
                if (param == null || type == ESearchDataType.HeaderType) DataSearchKeyword.Remove(k); else DataSearchKeyword[k] = param;
            }
            if (key != null && !string.IsNullOrEmpty(key.Key)) BidKeywordHelper.ToDisplayCenter(key);
        }

        /// <summary>账户某类筛选的文字（没有为空串）；精确搜索时前加“精确：”。</summary>
        public static string RefreshFilterAndGetString(ESearchDataType type, DBKey key, bool isExact = false)
        {
            object value;
            lock (DataSearchKeyword)
            {
                if (!DataSearchKeyword.TryGetValue(SearchKey(type, key), out value) || value == null) return string.Empty;
            }
            string text = value.ToString();
            return isExact && text.Length > 0 ? "精确：" + text : text;
        }

        /// <summary>切换账户后重载账户保存的筛选：没有保存的筛选时清除该类筛选。</summary>
        public static void ReloadRefreshProgram(ESearchDataType type, DBKey key)
        {
            if (key == null) return;
            lock (DataSearchKeyword)
            {
                string k = SearchKey(type, key);
                if (DataSearchKeyword.ContainsKey(k) && DataSearchKeyword[k] == null) DataSearchKeyword.Remove(k);
            }
        }

        /// <summary>切换账户后按账户的转化权限重设报表列：交给页面按报表时间段重新显示。</summary>
        public static void ReloadConvTableProgram(string accountKey)
        {
            if (mCenter == null || string.IsNullOrEmpty(accountKey)) return;
            mCenter.Dispatcher.Invoke(() => mCenter.DateFrame_ReportRange.RaiseEvent(new RoutedEventArgs(ExControls.Controls.ReportDateFrame.SelectedChangedEvent, mCenter.DateFrame_ReportRange)));
        }

        /// <summary>编辑器内嵌启动时主窗体的标题带上当前账户。</summary>
        public static void UpdateTitle()
        {
            Window w = MainForm;
            if (w == null) return;
            w.Dispatcher.Invoke(() =>
            {
                string account = CurrentDBKey == null ? string.Empty : CurrentDBKey.Key;
                w.Title = string.IsNullOrEmpty(account) ? "360竞价" : "360竞价 - " + account;
            });
        }

        /// <summary>权限变化后重新读出用户的竞价权限（AppGlobal.Permission，页面按它判断）。</summary>
        public static void ToFreshPermissionControl()
        {
            AppGlobal.UpdateUserRight();
        }

        /// <summary>按权限设置界面（神马客户端的 InitPermissionUIWithPanelName）。</summary>
        public static void InitPermissionUIWithPanelName()
        {
            mCenter?.Dispatcher.Invoke(() => mCenter.ApplyPermissionUI());
        }

        /// <summary>清空账户的计划/推广组树。</summary>
        public static void ToClearAccountTreeData()
        {
            treeViewHelper.Clear();
        }

        /// <summary>询问用户，选“确定”返回 true（定时恢复任务在竞价中时调用）。</summary>
        public static bool ShowTip(string message)
        {
            bool result = false;
            Window w = MainForm;
            Action ask = () => result = MessageDialog.Show(message, "提示", MessageButton.OKCancel) == MessageResult.OK;
            if (w != null) w.Dispatcher.Invoke(ask); else ask();
            return result;
        }

        /// <summary>
        /// 把关键词的出价恢复为价格备份（定时恢复任务调用）：以恢复备份价格的任务提交，成功返回 true。
        /// </summary>
        public static bool EditPrice(DBKey key, List<long> keywordIds, string backupuuid)
        {
            if (key == null || keywordIds == null || keywordIds.Count == 0 || string.IsNullOrEmpty(backupuuid)) return false;
            BidTaskOptions options = new BidTaskOptions { backupuuid = backupuuid };
            options.SetModuleCode(BidModuleCode.Backup);
            return new BidSync.BidUpdater(key, keywordIds).StartKeywordUpdate(options, backupuuid);
        }

        /// <summary>调价分析按钮：显示或隐藏排名监控。</summary>
        public static void DoIsAnalyse(ToggleButton toggleButton)
        {
            if (mCenter == null || toggleButton == null) return;
            mCenter.ShowRankMonitor_Control.Visibility = toggleButton.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>出价动态按钮：显示或隐藏出价监控（单次与循环出价）。</summary>
        public static void DoBidActivity(ToggleButton toggleButton)
        {
            if (mCenter == null || toggleButton == null) return;
            Visibility v = toggleButton.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            mCenter.OnceBidMonitor_Control.Visibility = v;
            mCenter.LoopBidMonitor_Control.Visibility = v;
        }

        /// <summary>标签改动成功后的回调：把改过标签的关键词在列表中刷新。</summary>
        public static void ArrangementRelation(object tabs, long tabsIndex)
        {
            if (CurrentDBKey != null && !string.IsNullOrEmpty(CurrentDBKey.Key)) BidKeywordHelper.ToDisplayCenter(CurrentDBKey);
        }
    }

    /// <summary>
    /// 主窗体的排名提示（排名更新开始/结束时由页面设置）：存在窗体的附加属性上，页面的状态栏显示它。
    /// </summary>
    public static class MainFormRankMessage
    {
        public static readonly DependencyProperty RankMessageProperty = DependencyProperty.RegisterAttached("RankMessage", typeof(string), typeof(MainFormRankMessage), new PropertyMetadata(string.Empty));

        public static string GetRankMessage(DependencyObject d) { return (string)d.GetValue(RankMessageProperty); }

        public static void SetRankMessage(DependencyObject d, string value) { d.SetValue(RankMessageProperty, value); }

        extension(Window window)
        {
            /// <summary>排名提示。</summary>
            public string RankMessage
            {
                get { return GetRankMessage(window); }
                set { SetRankMessage(window, value); }
            }
        }
    }
}
