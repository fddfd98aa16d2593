/*
 * A WPF user control that charts an account's daily report data for the current user, with up to
 * two metrics drawn at once. A date change in ComboBox_ReportDate raises CustomDataChangedEvent.
 * Its handler stores the arguments in currentArgs, and DoReportDisplay then fills daysSource,
 * either on a worker thread through BReportDay or synchronously through ComandManager.
 * DisplayChart then builds one or two ChartViewHelper series from that list. The metric checkboxes
 * share the firstCheckBox, secodeCheckBox and ignore fields, which keep at least one and at most
 * two metrics checked. The toolbar buttons hand DataType.Account to shared MiredorCommands, and
 * the two getters return the current account's uuid as a one-item list.
 */
using Jwsem.Tracking;
using Pro.Analytics;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProShenma.ChartView.View;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Command;
using Pro.RoutedProtocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Pro.Model.ShenmaReport;

namespace Pro.ProShenma.CenterGrid {
    /// <summary>
    /// CenterAccount.xaml 的交互逻辑
    /// </summary>
    public partial class CenterAccount : UserControl {
        /// <summary>
        /// 选中数据
        /// </summary>
        private SelectedData oldSelectedDatas = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public CenterAccount() {
            // InitializeComponent has to run first, because InitReportControl reads and wires the
            // named XAML elements (the date combo box, checkboxes and buttons), which are only
            // created by it.
            InitializeComponent();
            InitReportControl();
        }

        #region 获取账户数据
        /// <summary>
        /// 获取当前账户
        /// </summary>
        /// <returns></returns>
        public SelectedData GetCurrentAllData() {
            // The previously returned SelectedData is cleared before a new one replaces it, so a
            // caller should not keep a result across calls to either getter.
            if (oldSelectedDatas != null) {
                oldSelectedDatas.Clear();
            }
            oldSelectedDatas = new SelectedData();
            oldSelectedDatas.Uuids = new List<string>();
            // With no current account the result still has a non-null Uuids list, just an empty
            // one, so callers can iterate it without a null check.
            if (BAccount.CurrentAccount != null) {
                oldSelectedDatas.Uuids.Add(BAccount.CurrentAccount.Accountuuid);
            }
            return oldSelectedDatas;
        }

        /// <summary>
        /// 获得当前账户下拉框选中数据
        /// </summary>
        /// <returns></returns>
        public SelectedData GetSelectedData() {
            // This getter builds exactly what GetCurrentAllData builds and shares the same field:
            // a list holding only the current account uuid, or an empty list.
            if (oldSelectedDatas != null) {
                oldSelectedDatas.Clear();
            }
            oldSelectedDatas = new SelectedData();
            oldSelectedDatas.Uuids = new List<string>();
            if (BAccount.CurrentAccount != null) {
                oldSelectedDatas.Uuids.Add(BAccount.CurrentAccount.Accountuuid);
            }
            return oldSelectedDatas;
        }
        #endregion

        #region 报告
        /// <summary>
        /// 用户下报告数据
        /// </summary>
        private List<MReportDay> daysSource = new List<MReportDay>();

        /// <summary>
        /// 字典
        /// </summary>
        private Dictionary<string, string> dicAccountUuid = new Dictionary<string, string>();

        /// <summary>
        /// 添加账户下整个账户报告刷新按钮的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Refresh_Click(object sender, RoutedEventArgs e) {
            // The click is tracked before any guard, so it is recorded even when the refresh then
            // returns without loading anything.
            TrackingManager.Click(TrackingModuleCode.ShenmaAccountReport, 18, "账户更新报告", EDepth.Second);
            // The refresh does nothing until the control is loaded, a user is set and a date item
            // is selected; it leaves daysSource and the chart unchanged in those cases.
            if (!this.IsLoaded) {
                return;
            }

            if (ShenmaGlobal.CurrentUser == null) {
                return;
            }

            if (ComboBox_ReportDate.SelectedItem == null) {
                return;
            }

            #region 获取时间
            // The range comes from the combo box's StartDate and EndDate, not from currentArgs, so
            // this path works even if no CustomDataChangedEvent has been received yet.
            DateTime date1 = ComboBox_ReportDate.StartDate;
            DateTime date2 = ComboBox_ReportDate.EndDate;
            #endregion

            #region 获取数据
            List<MReportDay> tempRs = new List<MReportDay>();
            ComandManager comandManager = new ComandManager(ShenmaGlobal.CurrentDBKey, DataType.Account);
            // This call runs synchronously on the UI thread and passes true as its last argument,
            // while the calls in DoReportDisplay leave that argument at its default; the out list
            // then replaces daysSource as a whole.
            comandManager.GetAccountReportComand(ShenmaGlobal.CurrentUser, date1, date2, out tempRs, true);
            daysSource = tempRs;
            #endregion

            #region 显示报告
            // DisplayChart returns at once on an empty list, so a refresh that yields no rows
            // leaves the previous chart on screen rather than blanking it.
            DisplayChart();
            #endregion
        }

        /// <summary>
        /// 日期下拉框加载命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_ReportDate_Loaded(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// 初始化报告
        /// </summary>
        private void InitReportControl() {
            #region 初始化下拉框
            // 报告日期下拉框
            ComboBox_ReportDate.Loaded += ComboBox_ReportDate_Loaded;
            ComboBox_ReportDate.CustomDataChangedEvent += ComboBox_ReportDate_CustomDataChangedEvent;
            // The start bound keeps the current time of day because it starts from DateTime.Now,
            // while the end bound is midnight of yesterday because it uses .Date before
            // subtracting a day.
            ComboBox_ReportDate.SelectableDateStart = DateTime.Now.AddDays(-89);
            ComboBox_ReportDate.SelectableDateEnd = DateTime.Now.Date.AddDays(-1);
            ComboBox_ReportDate.Message = "注:自定义日期仅能查看最近90天内的报告数据";
            #endregion

            #region 初始化事件
            // 设置事件
            this.CheckBox_RClick.Checked += CheckBox_Checked;
            this.CheckBox_RClick.Unchecked += CheckBox_Unchecked;
            this.CheckBox_RCost.Checked += CheckBox_Checked;
            this.CheckBox_RCost.Unchecked += CheckBox_Unchecked;
            this.CheckBox_RCpc.Checked += CheckBox_Checked;
            this.CheckBox_RCpc.Unchecked += CheckBox_Unchecked;
            this.CheckBox_RImpression.Checked += CheckBox_Checked;
            this.CheckBox_RImpression.Unchecked += CheckBox_Unchecked;
            this.CheckBox_RCtr.Checked += CheckBox_Checked;
            this.CheckBox_RCtr.Unchecked += CheckBox_Unchecked;
            this.Button_Refresh.Click += Button_Refresh_Click;
            // Each toolbar lambda ignores its event arguments and passes DataType.Account as the
            // command parameter, so the shared command acts on account-level data.
            this.Button_UploadAll.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.Account);
            this.Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.Account);
            this.Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.Account);
            this.Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.Account);
            #endregion

            #region 设置报告初始值
            // The selection state is reset here and firstCheckBox is set by hand after checking
            // RCost, because the control is not loaded yet during construction, so
            // CheckBox_Checked returns early and would not record the box itself.
            firstCheckBox = null;
            ignore = false;
            secodeCheckBox = null;
            CheckBox_RCost.IsChecked = true;
            firstCheckBox = CheckBox_RCost;
            #endregion
        }

        /// <summary>
        /// 选中的最早的check
        /// </summary>
        private CheckBox firstCheckBox = null;

        /// <summary>
        /// 忽略事件
        /// </summary>
        private bool ignore = false;

        /// <summary>
        /// 选中的第二个check
        /// </summary>
        private CheckBox secodeCheckBox = null;

        /// <summary>
        /// 清空报告数据
        /// </summary>
        public void ClearReport() {
            // Only the date list and the chart are reset; daysSource keeps its rows, so a later
            // DisplayChart call, for example from toggling a checkbox, draws the old data again.
            ComboBox_ReportDate.SetCustomDateList();
            ChartView_Account.ClearControl();
        }

        /// <summary>
        /// 报表筛选组件显示数据
        /// </summary>
        private CustomDataChangedEventArgs currentArgs = null;

        /// <summary>
        /// 报表筛选组件显示数据
        /// </summary>
        public void DoReportDisplay() {
            // currentArgs is copied into a local first so that the worker-thread delegate below
            // keeps the selection it started with, even if the event stores newer arguments
            // meanwhile.
            var args = currentArgs;
            if (ShenmaGlobal.CurrentDBKey == null || args == null)
                return;

            try {
                // A new item only rebuilds the combo box list around that item; no report data is
                // loaded and the chart is not redrawn in this branch.
                if (args.IsNew) {
                    InitReportDateComboBoxSource(args.Item);
                }
                else if (args.Item.ItemType == MReportDateComboBoxItemType.Timing) {
                    // dicAccountUuid is used only as a set of account uuids (its values are always
                    // empty), filled by the custom-date branch below; a Timing item for an account
                    // not yet in it loads in the background, otherwise it loads synchronously.
                    string time = "";
                    // CurrentUser must be non-null here; the event handler checks this, but
                    // DoReportDisplay is public, and a null user would throw and be swallowed by
                    // the outer catch with nothing displayed.
                    if (!dicAccountUuid.TryGetValue(ShenmaGlobal.CurrentUser.AccountUuid, out time)) {
                        // On the worker thread daysSource is assigned directly, and only the
                        // tooltip and chart update are marshalled back through
                        // ThreadContext.Invoke onto MainManager.MainTree; any exception is
                        // swallowed, so a failed load leaves the chart as it was.
                        ThreadPool.QueueUserWorkItem(delegate {
                            try {
                            DateTime date1 = args.Item.StartDateTime;
                            DateTime date2 = args.Item.EndDateTime;
                            daysSource = BReportDay.GetReportDaysData(ShenmaGlobal.CurrentDBKey, ShenmaGlobal.CurrentUser, date1, date2, ShenmaEnum.ReportItemType.All);
                            ThreadContext.Invoke(() => {
                                // The tooltip shows the loaded range as year-month-day, with
                                // Chinese unit characters, for both ends.
                                ComboBox_ReportDate.ToolTip = $"{date1.ToString("yyyy年MM月dd日")} - {date2.ToString("yyyy年MM月dd日")}";
                                DisplayChart();
                            }, MainManager.MainTree);
                            } catch (Exception) {
                            }
                        });
                    } else {
                        // This synchronous branch is taken only after the account has been
                        // recorded by a custom-date selection, and it loads through ComandManager
                        // rather than BReportDay.
                        DateTime date1 = args.Item.StartDateTime;
                        DateTime date2 = args.Item.EndDateTime;
                        ComboBox_ReportDate.ToolTip = $"{date1.ToString("yyyy年MM月dd日")} - {date2.ToString("yyyy年MM月dd日")}";
                        List<MReportDay> tempRs = new List<MReportDay>();
                        ComandManager comandManager = new ComandManager(ShenmaGlobal.CurrentDBKey, DataType.Account);
                        comandManager.GetAccountReportComand(ShenmaGlobal.CurrentUser, date1, date2, out tempRs);
                        daysSource = tempRs;
                        DisplayChart();
                    }
                } else {
                    // Any non-new, non-Timing item records the current account uuid the first time
                    // it is seen, which sends later Timing selections for that account to the
                    // synchronous ComandManager path.
                    string time = "";
                    if (!dicAccountUuid.TryGetValue(ShenmaGlobal.CurrentUser.AccountUuid, out time)) {
                        // Add is only reached after TryGetValue fails, so a repeated custom
                        // selection for the same account never hits a duplicate-key exception.
                        dicAccountUuid.Add(ShenmaGlobal.CurrentUser.AccountUuid, "");
                    }
                    DateTime date1 = args.Item.StartDateTime;
                    DateTime date2 = args.Item.EndDateTime;
                    ComboBox_ReportDate.ToolTip = $"{date1.ToString("yyyy年MM月dd日")} - {date2.ToString("yyyy年MM月dd日")}";
                    List<MReportDay> tempRs = new List<MReportDay>();
                    ComandManager comandManager = new ComandManager(ShenmaGlobal.CurrentDBKey, DataType.Account);
                    comandManager.GetAccountReportComand(ShenmaGlobal.CurrentUser, date1, date2, out tempRs);
                    daysSource = tempRs;
                    DisplayChart();
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// 设置报告数据
        /// </summary>
        /// <param name="item"></param>
        public void InitReportDateComboBoxSource(MReportDateComboBoxItem item = null) {
            // A null item resets the combo box to its default list; otherwise the list holds just
            // this item and its Uuid is passed along with it; the catch rethrows unchanged, so
            // failures reach the caller.
            try {
                if (item == null) {
                    ComboBox_ReportDate.SetCustomDateList();
                } else {
                    ComboBox_ReportDate.SetCustomDateList(new List<MReportDateComboBoxItem>() { item }, item.Uuid);
                }
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// 复选框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e) {
            // Until the control is loaded, checking a box neither updates the first/second
            // tracking nor redraws, which is why InitReportControl records RCost as first by hand.
            if (!this.IsLoaded) {
                return;
            }

            // ignore is raised around programmatic IsChecked changes so that the handlers they
            // fire skip the tracking logic; DisplayChart below still runs in that case.
            if (!ignore) {
                CheckBox checkBox = e.OriginalSource as CheckBox;
                if (firstCheckBox == null) {
                    firstCheckBox = checkBox;
                }
                else if (secodeCheckBox == null) {
                    secodeCheckBox = checkBox;
                }
                else {
                    // Checking a third box unchecks the oldest one and shifts the pair: with RCost
                    // first and RClick second, checking RCtr unchecks RCost, leaving first RClick
                    // and second RCtr, so at most two metrics stay checked.
                    ignore = true;
                    firstCheckBox.IsChecked = false;
                    ignore = false;
                    firstCheckBox = secodeCheckBox;
                    secodeCheckBox = checkBox;
                }
            }
            DisplayChart();
        }

        /// <summary>
        /// 点击复选框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e) {
            if (!this.IsLoaded) {
                return;
            }

            if (!ignore) {
                // 如果已经没有选中值则强行选中当前
                CheckBox checkBox = e.OriginalSource as CheckBox;
                // Unchecking the last checked metric re-checks it with ignore set, so at least one
                // metric always stays selected; the return skips the redraw here, although the
                // Checked handler fired by the re-check still calls DisplayChart.
                if (CheckBox_RClick.IsChecked == false
&& CheckBox_RCost.IsChecked == false
&& CheckBox_RCpc.IsChecked == false
&& CheckBox_RImpression.IsChecked == false
&& CheckBox_RCtr.IsChecked == false) {
                    ignore = true;
                    checkBox.IsChecked = true;
                    ignore = false;
                    return;
                }
                // When the second box is unchecked, the first one stays; when the first is
                // unchecked, the second is promoted. For example, with first RClick and second
                // RCtr, unchecking RClick leaves first RCtr and second null.
                if (secodeCheckBox != null && checkBox.Name.Equals(secodeCheckBox.Name)) {
                    secodeCheckBox = null;
                }
                else if (firstCheckBox != null && checkBox.Name.Equals(firstCheckBox.Name)) {
                    firstCheckBox = secodeCheckBox;
                    secodeCheckBox = null;
                }
            }
            DisplayChart();
        }

        /// <summary>
        /// 报表筛选组件选中时间回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ComboBox_ReportDate_CustomDataChangedEvent(object sender, CustomDataChangedEventArgs args) {
            // The arguments are stored before the guards, so a selection made while another data
            // type is active can still be shown later by a direct DoReportDisplay call.
            currentArgs = args;
            if (ShenmaGlobal.CurrentUser == null) {
                return;
            }
            // Only the account view reacts to date changes here; other data types skip loading
            // entirely.
            if (MainManager.CurrentDataType != DataType.Account) {
                return;
            }
            DoReportDisplay();
        }

        /// <summary>
        /// 报告显示
        /// </summary>
        void DisplayChart() {
            try {
                // A null or empty daysSource leaves the chart untouched instead of clearing it,
                // and it also keeps the Max calls below from throwing on an empty sequence.
                if (daysSource == null || daysSource.Count == 0) {
                    return;
                }

                #region 两个报告显示参数
                ChartViewHelper helper1 = null;
                ChartViewHelper helper2 = null;
                #endregion

                #region 选中值选择
                // The first tracked checkbox always feeds helper1 and the second feeds helper2;
                // the case labels are the checkboxes' XAML names, so renaming a checkbox means its
                // metric silently stops matching.
                if (firstCheckBox != null && firstCheckBox.IsChecked == true) {
                    switch (firstCheckBox.Name) {
                        case "CheckBox_RCost":
                            helper1 = new ChartViewHelper();
                            helper1.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E67E22"));
                            helper1.Data = daysSource;
                            helper1.LineName = "RCost";
                            // The decimal maximum is rounded up to a whole number for the axis: a
                            // maximum RCost of 12.3 truncates to 12, which differs from 12.3, so
                            // the result is 13; a maximum of 12.0 stays 12.
                            long maxValue = 0;
                            double maxNum = 0;
                            maxNum = daysSource.Max(x => x.RCost);
                            if (maxNum == (long)maxNum) {
                                maxValue = (long)maxNum;
                            }
                            else {
                                maxValue = (long)maxNum + 1;
                            }
                            helper1.Maximum = maxValue;
                            helper1.ValueBindName = "RCost";
                            helper1.ValueMeaasge = "消费";
                            helper1.ValueUnit = "元";
                            break;
                        case "CheckBox_RCpc":
                            helper1 = new ChartViewHelper();
                            helper1.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F1C40F"));
                            helper1.Data = daysSource;
                            helper1.LineName = "RCpc";
                            long maxValue1 = 0;
                            double maxNum1 = 0;
                            maxNum1 = daysSource.Max(x => x.RCpc);
                            if (maxNum1 == (long)maxNum1) {
                                maxValue1 = (long)maxNum1;
                            }
                            else {
                                maxValue1 = (long)maxNum1 + 1;
                            }
                            helper1.Maximum = maxValue1;
                            helper1.ValueBindName = "RCpc";
                            helper1.ValueMeaasge = "平均点击价格";
                            helper1.ValueUnit = "元";
                            break;
                        case "CheckBox_RCpm":
                            helper1 = new ChartViewHelper();
                            helper1.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#95A5A6"));
                            helper1.Data = daysSource;
                            helper1.LineName = "RCpm";
                            long maxValue2 = 0;
                            double maxNum2 = 0;
                            maxNum2 = daysSource.Max(x => x.RCpm);
                            if (maxNum2 == (long)maxNum2) {
                                maxValue2 = (long)maxNum2;
                            }
                            else {
                                maxValue2 = (long)maxNum2 + 1;
                            }
                            helper1.Maximum = maxValue2;
                            helper1.ValueBindName = "RCpm";
                            helper1.ValueMeaasge = "千次展示消费";
                            helper1.ValueUnit = "元";
                            break;
                        case "CheckBox_RConversion":
                            helper1 = new ChartViewHelper();
                            helper1.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#9B59B6"));
                            helper1.Data = daysSource;
                            helper1.LineName = "RConversion";
                            long maxValue3 = 0;
                            // Count metrics are assigned straight to a long maximum, so no
                            // rounding step is needed for them.
                            maxValue3 = daysSource.Max(x => x.RConversion);
                            helper1.Maximum = maxValue3;
                            helper1.ValueBindName = "RConversion";
                            helper1.ValueMeaasge = "转化(网页)";
                            helper1.ValueUnit = "次";
                            break;
                        case "CheckBox_RClick":
                            helper1 = new ChartViewHelper();
                            helper1.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3498DB"));
                            helper1.Data = daysSource;
                            helper1.LineName = "RClick";
                            long maxValue4 = 0;
                            maxValue4 = daysSource.Max(x => x.RClick);
                            helper1.Maximum = maxValue4;
                            helper1.ValueBindName = "RClick";
                            helper1.ValueMeaasge = "点击";
                            helper1.ValueUnit = "次";
                            break;
                        case "CheckBox_RImpression":
                            helper1 = new ChartViewHelper();
                            helper1.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2ECC71"));
                            helper1.Data = daysSource;
                            helper1.LineName = "RImpression";
                            long maxValue5 = 0;
                            maxValue5 = daysSource.Max(x => x.RImpression);
                            helper1.Maximum = maxValue5;
                            helper1.ValueBindName = "RImpression";
                            helper1.ValueMeaasge = "展示";
                            helper1.ValueUnit = "次";
                            break;
                        case "CheckBox_RCtr":
                            helper1 = new ChartViewHelper();
                            helper1.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1ABC9C"));
                            helper1.Data = daysSource;
                            helper1.LineName = "RCtr";
                            long maxValue6 = 0;
                            // The raw click-rate maximum is first converted by
                            // MyTools.ConvertCtrToPer, and the converted value is then rounded up
                            // the same way, so the axis bound is in the percentage unit shown.
                            maxValue6 = daysSource.Max(x => x.RCtr);
                            // 转换
                            double max6 = MyTools.ConvertCtrToPer(maxValue6);
                            if (max6 == (long)max6) {
                                maxValue6 = (long)max6;
                            }
                            else {
                                maxValue6 = (long)max6 + 1;
                            }
                            helper1.Maximum = maxValue6;
                            helper1.ValueBindName = "RCtr";
                            helper1.ValueMeaasge = "点击率";
                            helper1.ValueUnit = "%";
                            break;
                    }
                }
                #endregion

                #region 第二个选中值选择
                // The second series is built only while its checkbox is still checked, and it uses
                // the same colours, names and rounding rules as the first, so both lists of cases
                // must be kept in step.
                if (secodeCheckBox != null && secodeCheckBox.IsChecked == true) {
                    switch (secodeCheckBox.Name) {
                        case "CheckBox_RCost":
                            helper2 = new ChartViewHelper();
                            helper2.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E67E22"));
                            helper2.Data = daysSource;
                            helper2.LineName = "RCost";
                            long maxValue = 0;
                            double maxNum = 0;
                            maxNum = daysSource.Max(x => x.RCost);
                            if (maxNum == (long)maxNum) {
                                maxValue = (long)maxNum;
                            }
                            else {
                                maxValue = (long)maxNum + 1;
                            }
                            helper2.Maximum = maxValue;
                            helper2.ValueBindName = "RCost";
                            helper2.ValueMeaasge = "消费";
                            helper2.ValueUnit = "元";
                            break;
                        case "CheckBox_RCpc":
                            helper2 = new ChartViewHelper();
                            helper2.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F1C40F"));
                            helper2.Data = daysSource;
                            helper2.LineName = "RCpc";
                            long maxValue1 = 0;
                            double maxNum1 = 0;
                            maxNum1 = daysSource.Max(x => x.RCpc);
                            if (maxNum1 == (long)maxNum1) {
                                maxValue1 = (long)maxNum1;
                            }
                            else {
                                maxValue1 = (long)maxNum1 + 1;
                            }
                            helper2.Maximum = maxValue1;
                            helper2.ValueBindName = "RCpc";
                            helper2.ValueMeaasge = "平均点击价格";
                            helper2.ValueUnit = "元";
                            break;
                        case "CheckBox_RCpm":
                            helper2 = new ChartViewHelper();
                            helper2.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#95A5A6"));
                            helper2.Data = daysSource;
                            helper2.LineName = "RCpm";
                            long maxValue2 = 0;
                            double maxNum2 = 0;
                            maxNum2 = daysSource.Max(x => x.RCpm);
                            if (maxNum2 == (long)maxNum2) {
                                maxValue2 = (long)maxNum2;
                            }
                            else {
                                maxValue2 = (long)maxNum2 + 1;
                            }
                            helper2.Maximum = maxValue2;
                            helper2.ValueBindName = "RCpm";
                            helper2.ValueMeaasge = "千次展示消费";
                            helper2.ValueUnit = "元";
                            break;
                        case "CheckBox_RConversion":
                            helper2 = new ChartViewHelper();
                            helper2.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#9B59B6"));
                            helper2.Data = daysSource;
                            helper2.LineName = "RConversion";
                            long maxValue3 = 0;
                            maxValue3 = daysSource.Max(x => x.RConversion);
                            helper2.Maximum = maxValue3;
                            helper2.ValueBindName = "RConversion";
                            helper2.ValueMeaasge = "转化(网页)";
                            helper2.ValueUnit = "次";
                            break;
                        case "CheckBox_RClick":
                            helper2 = new ChartViewHelper();
                            helper2.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3498DB"));
                            helper2.Data = daysSource;
                            helper2.LineName = "RClick";
                            long maxValue4 = 0;
                            maxValue4 = daysSource.Max(x => x.RClick);
                            helper2.Maximum = maxValue4;
                            helper2.ValueBindName = "RClick";
                            helper2.ValueMeaasge = "点击";
                            helper2.ValueUnit = "次";
                            break;
                        case "CheckBox_RImpression":
                            helper2 = new ChartViewHelper();
                            helper2.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2ECC71"));
                            helper2.Data = daysSource;
                            helper2.LineName = "RImpression";
                            long maxValue5 = 0;
                            maxValue5 = daysSource.Max(x => x.RImpression);
                            helper2.Maximum = maxValue5;
                            helper2.ValueBindName = "RImpression";
                            helper2.ValueMeaasge = "展示";
                            helper2.ValueUnit = "次";
                            break;
                        case "CheckBox_RCtr":
                            helper2 = new ChartViewHelper();
                            helper2.Color = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1ABC9C"));
                            helper2.Data = daysSource;
                            helper2.LineName = "RCtr";
                            long maxValue6 = 0;
                            maxValue6 = daysSource.Max(x => x.RCtr);
                            // 转换
                            helper2.Maximum = maxValue6;
                            double max6 = MyTools.ConvertCtrToPer(maxValue6);
                            if (max6 == (long)max6) {
                                maxValue6 = (long)max6;
                            }
                            else {
                                maxValue6 = (long)max6 + 1;
                            }
                            helper2.Maximum = maxValue6;
                            helper2.ValueBindName = "RCtr";
                            helper2.ValueMeaasge = "点击率";
                            helper2.ValueUnit = "%";
                            break;
                    }
                }
                #endregion

                #region 设置显示
                // Two helpers draw a two-metric chart and helper1 alone draws one metric; helper2
                // is never drawn alone, which relies on the tracking logic keeping firstCheckBox
                // set whenever secodeCheckBox is set.
                if (helper1 != null && helper2 != null) {
                    ChartView_Account.SetDisplay(helper1, helper2);
                }
                else if (helper1 != null) {
                    ChartView_Account.SetDisplay(helper1);
                }
                #endregion
            } catch (Exception) {
                // Exceptions are rethrown: DoReportDisplay swallows them in its own catch, but
                // when DisplayChart is called from the refresh button or checkbox handlers they
                // reach the WPF event dispatch.
                throw;
            }
        }
        #endregion
    }
}
