/*
 * A WPF user control that exports a ranking (top-N) Excel report for one chosen 360 ad account.
 * Account settings events fill AccountList, the select dialog sets currentAccount, and the radio
 * buttons or date picker set reportDateType, startTime and endTime. Export builds a TOPConfig from
 * the check boxes, resolves the date range, asks for a save path and runs WorkFun inside a
 * progress dialog. WorkFun downloads plan and keyword data and then writes the workbook, with
 * IsCancel, IsSuccess and ErrorMessage carrying its outcome back to the click handler. A
 * successful export is recorded as a report file entry and a download dialog is shown.
 */
namespace Pro.ProReportCenter.QH360.CenterGrid
{
    using Pro.Bll.QH360Report;
    using Pro.Bll.QH360Report.Common;
    using Pro.Bll.QH360ReportFile;
    using Pro.Common;
    using MelriRio;
    using MelriRio.Progress.ProgressHandler;
    using Pro.Log;
    using Pro.Model;
    using Pro.Model.Enum;
    using Pro.Model.Enum.QH360Enum;
    using Pro.Model.QH360ReportFile;
    using Pro.ProjectInterfaces;
    using Pro.ProReportCenter.QH360.Control;
    using Pro.ProReportCenter.QH360.Manager;
    using Pro.RoutedProtocol;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// RankingTemplateReport.xaml 的交互逻辑
    /// </summary>
    public partial class RankingTemplateReport : UserControlTemplate
    {
        private ObservableCollection<ISettingItem> AccountList;
        private ISettingItem currentAccount;
        private ReportType reportType;
        private ReportDateType reportDateType;
        /// <summary>
        /// Set by WorkFun and shown by the export handler on failure; it keeps its previous text if
        /// WorkFun returns early without a report center.
        /// </summary>
        private string ErrorMessage = "";
        /// <summary>
        /// Raised by CancelCallback and polled by WorkFun between steps; CompleteFun lowers it
        /// again so the next export does not start cancelled.
        /// </summary>
        private bool IsCancel;
        private bool IsSuccess;
        private CancelProgress progressBar;
        private BReportCenterEE ReportCenter;
        private string reportFileName = "";
        private string reportFilePath = "";
        /// <summary>
        /// Report date range; filled from the picker for custom dates and passed by ref to
        /// GetDateRange before each export.
        /// </summary>
        private DateTime startTime;
        private DateTime endTime;
        private TOPConfig topConfig;
        /// <summary>
        /// Wires the event handlers and defaults to a TOP report over last week, with the last-week
        /// radio button checked to match reportDateType.
        /// </summary>
        public RankingTemplateReport()
        {
            this.InitializeComponent();
            this.SettingChanged_Event += MainControl_SettingChanged_Event;
            this.ComboBox_Time.SureEvent += Date_Selected;
            this.Button_SelectAccounts.Click += new RoutedEventHandler(Button_SelectAccounts_Click);
            this.Loaded += new RoutedEventHandler(ReportManage_Loaded);
            this.reportType = ReportType.TOP;
            this.reportDateType = ReportDateType.LastWeek;
            this.Button_ExportReport.Click += new RoutedEventHandler(Button_ExportReport_Click);
            this.RadioButton_LastWeek.IsChecked = true;
        }

        /// <summary>
        ///     选择日期确认后 带出日期计算过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Date_Selected(object sender, RoutedEventArgs e)
        {
            DateOperation(ComboBox_Time.StartDateTime, ComboBox_Time.EndDateTime);
        }

        /// <summary>
        /// Clamps the picker span to 30 days either way, then stores the two dates in ascending
        /// order. Example: a start date with an end 35 days later gives Days = 35, so the end is
        /// reset to start plus 30. The swap test uses the start and end passed in, read before the
        /// clamp, while the stored dates are read back from the picker after it.
        /// </summary>
        private void DateOperation(DateTime start, DateTime end)
        {
            TimeSpan timeSpan = this.ComboBox_Time.EndDateTime.Date - this.ComboBox_Time.StartDateTime.Date;
            if (timeSpan.Days > 30)
            {
                MessageDialog.Show("自定义日期间隔不能超过31天！", "提示信息", MessageBoxButton.OK);
                this.ComboBox_Time.EndDateTime = this.ComboBox_Time.StartDateTime.Date.AddDays(30.0);
            }
            else if (timeSpan.Days < -30)
            {
                MessageDialog.Show("自定义日期间隔不能超过31天！", "提示信息", MessageBoxButton.OK);
                this.ComboBox_Time.EndDateTime = this.ComboBox_Time.StartDateTime.Date.AddDays(-30.0);
            }
            if (DateTime.Compare(start, end) > 0)
            {
                this.endTime = this.ComboBox_Time.StartDateTime.Date;
                this.startTime = this.ComboBox_Time.EndDateTime.Date;
            }
            else
            {
                this.startTime = this.ComboBox_Time.StartDateTime.Date;
                this.endTime = this.ComboBox_Time.EndDateTime.Date;
            }
            // Choosing dates always switches the mode to custom, so GetDateRange receives
            // UserDefined together with these dates.
            this.RadioButton_Custom.IsChecked = true;
        }

        private void Button_ExportReport_Click(object sender, RoutedEventArgs e)
        {
            // The second check below is always true once this return has been passed.
            if (this.currentAccount == null)
            {
                MessageDialog.Show("请选择一个账户", "提示", MessageBoxButton.OK);
                return;
            }
            if (this.currentAccount != null)
            {
                // The new instance is overwritten at once by GetConfig's result.
                this.topConfig = new TOPConfig();
                this.topConfig = this.GetConfig();
                this.ReportCenter = new BReportCenterEE(this.currentAccount);

                // startTime and endTime are passed by ref so the report center can replace them
                // for the chosen date type; they feed both the file name and WorkFun.
                this.ReportCenter.GetDateRange(this.reportDateType, ref this.startTime, ref this.endTime);
                string accountName = this.currentAccount.AccountName;

                // Default file name is account_排行榜报告_start至end, both dates as yyyy-MM-dd; the
                // default folder is the ini-configured root plus an account name_ID subfolder.
                string agoDay = startTime.Date.ToString("yyyy-MM-dd") + "至" + endTime.ToString("yyyy-MM-dd");
                string reportName = "排行榜报告";
                string insFileSavePath = ConfigHelper.ReadIni();
                string accountSavePath = this.currentAccount.AccountName + "_" + this.currentAccount.AccountID;
                string path = System.IO.Path.Combine(insFileSavePath, accountSavePath);
                string InitFileName = accountName + "_" + reportName + "_" + agoDay;
                ConfrimInfo info = new ConfrimInfo(accountName, agoDay, reportName,
                                                        path, InitFileName, ".xlsx");
                info.ShowDialog();
                if (info.RetunResut)
                {
                    this.reportFilePath = info.StrSavePath;
                    this.reportFileName = info.StrSaveName;
                    // WorkFun does the export, CompleteFun runs when it finishes and
                    // CancelCallback runs on cancel; IsSuccess is read right after ShowDialog
                    // returns, so this relies on WorkFun having finished by then.
                    this.progressBar = new CancelProgress(null, "导出报告...", 0L, 0L, -1L, new Action<object[]>(this.WorkFun), new Action<ProgressArgs>(this.CompleteFun), new Action(this.CancelCallback));
                    this.progressBar.IsIndeterminate = true;
                    this.progressBar.ShowDialog(new object[0]);
                    if (this.IsSuccess)
                    {
                        this.ReportFileAdd();
                        // The completion dialog is opened through ThreadContext and owned by the
                        // main window.
                        ThreadContext.Invoke(delegate
                        {
                            DownloadComplete d = new DownloadComplete();
                            d.Owner = Application.Current.MainWindow;
                            d.FileName = this.reportFileName + ".xlsx";
                            d.FilePath = this.reportFilePath;
                            d.ShowDialog();
                        }, null);
                    }
                    else
                    {
                        MessageDialog.Show(this.ErrorMessage, "生成失败", MessageBoxButton.OK);
                    }
                }
            }
        }

        private void Button_SelectAccounts_Click(object sender, RoutedEventArgs e)
        {
            SelectAccount SelectAccount = new SelectAccount();
            SelectAccount.ItemsSource = AccountList;
            // Preselects the current account, which may be null when none has been chosen yet.
            SelectAccount.SelectedAccount = this.currentAccount != null ? this.currentAccount : null;
            SelectAccount.Owner = Application.Current.MainWindow;
            SelectAccount.ShowDialog();
            // The label and currentAccount change only when the dialog confirms; cancelling keeps
            // the old choice.
            if (SelectAccount.ReturnResult)
            {
                this.currentAccount = SelectAccount.SelectedAccount;
                this.Label_AccountName.Content = this.currentAccount.AccountName;
            }
        }

        private void Dates_OnChecked(object sender, RoutedEventArgs e)
        {
            // Before the control has loaded nothing here runs, neither the picker notification nor
            // the switch, so a check that arrives that early leaves reportDateType at its default.
            if (this.IsLoaded)
            {
                ComboBox_Time.DateChangeEvent.Invoke(sender, e);
            }
            var rb = e.OriginalSource as RadioButton;
            if (rb != null && this.IsLoaded)
            {
                // Picks the date type from the button's Name, so the cases must match the XAML
                // names exactly. Only the custom case shows the picker and copies its dates into
                // startTime and endTime, since the other types get their range from GetDateRange.
                switch (rb.Name)
                {
                    case "RadioButton_LastWeek":
                        this.ComboBox_Time.Visibility = System.Windows.Visibility.Collapsed;
                        this.reportDateType = ReportDateType.LastWeek;                       
                        break;
                    case "RadioButton_SevenDays":
                        this.ComboBox_Time.Visibility = System.Windows.Visibility.Collapsed;                       
                        this.reportDateType = ReportDateType.LastSevenDays;
                        break;
                    case "RadioButton_LastMonth":
                        this.ComboBox_Time.Visibility = System.Windows.Visibility.Collapsed;
                        this.reportDateType = ReportDateType.LastMonth;
                        break;
                    case "RadioButton_ThirtyDays":
                        this.ComboBox_Time.Visibility = System.Windows.Visibility.Collapsed;
                        this.reportDateType = ReportDateType.LastThirtyDays;
                        break;
                    case "RadioButton_Custom":
                        this.ComboBox_Time.Visibility = System.Windows.Visibility.Visible;
                        this.reportDateType = ReportDateType.UserDefined;
                        startTime = ComboBox_Time.StartDateTime.Date;
                        endTime = ComboBox_Time.EndDateTime.Date;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps AccountList in step with settings changes, ignoring every platform but QH360; the
        /// list is created lazily on the first event.
        /// </summary>
        private void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            if (this.AccountList == null)
            {
                this.AccountList = new ObservableCollection<ISettingItem>();
            }
            if (!(iSettings.AddItem == null))
            {
                foreach (ISettingItem current in iSettings.AddItem)
                {
                    if (current.Platform == PlatformType.QH360)
                    {
                        // Removing before adding moves an account already present to the end
                        // instead of listing it twice.
                        if (this.AccountList.Contains(current))
                        {
                            this.AccountList.Remove(current);
                        }
                        this.AccountList.Add(current);
                    }
                }
            }
            if (!(iSettings.RemoveItem == null))
            {
                foreach (ISettingItem current in iSettings.RemoveItem)
                {
                    if (current.Platform == PlatformType.QH360 && this.AccountList.Contains(current))
                    {
                        this.AccountList.Remove(current);
                        // Matching by AccountUuid clears the selection when the chosen account is
                        // removed, so export then asks for an account again.
                        if (this.currentAccount != null && this.currentAccount.AccountUuid == current.AccountUuid)
                        {
                            this.currentAccount = null;
                        }
                    }
                }
            }
            if (!(iSettings.UpdateItems == null))
            {
                foreach (ISettingItem current in iSettings.UpdateItems)
                {
                    if (current.Platform == PlatformType.QH360)
                    {
                        // The new item replaces the old one (if any) at the end of the list.
                        ISettingItem iSettingItem = this.AccountList.Where((ISettingItem i) => i.AccountID == current.AccountID).FirstOrDefault<ISettingItem>();
                        // When no item has this AccountID the result is null and the Remove call
                        // removes nothing, so the update simply appends.
                        this.AccountList.Remove(iSettingItem);
                        this.AccountList.Add(current);
                    }
                }
            }
        }

        private void ReportManage_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the current account name, or a prompt when none is chosen.
            this.Label_AccountName.Content = ((this.currentAccount == null) ? "请选择账户" : this.currentAccount.AccountName);
            this.ComboBox_Time.QuickVisible = System.Windows.Visibility.Collapsed;
            // The picker offers dates from 60 days ago up to yesterday, so today cannot be picked.
            this.ComboBox_Time.DisplayStartDateTime = DateTime.Now.AddDays(-60).Date;
            this.ComboBox_Time.DisplayEndDateTime = DateTime.Now.AddDays(-1).Date;
            if (this.RadioButton_Custom.IsChecked == true)
            {
                this.ComboBox_Time.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.ComboBox_Time.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void Label_Report_Model_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Rescales the tiled brush viewport to the label width while keeping its aspect ratio.
            // Example: a 200x100 viewport on a 300-wide label gives num = 1.5 and a 300x150
            // viewport.
            double num = this.Label_Report_Model.ActualWidth / this.Brush_Report_Model.Viewport.Width;
            this.Brush_Report_Model.Viewport = new System.Windows.Rect(0.0, 0.0, this.Label_Report_Model.ActualWidth, this.Brush_Report_Model.Viewport.Height * num);
        }

        #region 下载报告

        public void CancelCallback()
        {
            this.IsCancel = true;
            // Closing the report center is meant to interrupt a download in progress; WorkFun then
            // sees IsCancel at its next check.
            this.ReportCenter.Close();
        }

        public void CompleteFun(ProgressArgs args)
        {
            this.IsCancel = false;
        }

        public void WorkFun(object[] tag)
        {
            // Runs three steps in order: plan data download, keyword data download, then the
            // workbook. IsCancel is checked before each one, so a cancel during a download stops
            // the remaining steps and sets the message to 取消生成.
            this.IsSuccess = false;
            if (this.ReportCenter != null)
            {
                if (this.IsCancel)
                {
                    this.ErrorMessage = "取消生成";
                    this.IsSuccess = false;
                }
                else
                {
                    this.ReportCenter.DownloadReport(ReportType.PlanData, this.startTime, this.endTime, null);
                    if (this.IsCancel)
                    {
                        this.ErrorMessage = "取消生成";
                        this.IsSuccess = false;
                    }
                    else
                    {
                        this.ReportCenter.DownloadReport(ReportType.KeywordData, this.startTime, this.endTime, null);
                        if (this.IsCancel)
                        {
                            this.ErrorMessage = "取消生成";
                            this.IsSuccess = false;
                        }
                        else
                        {
                            // An empty return means success; any other text is the error shown to
                            // the user.
                            this.ErrorMessage = this.CreateTOPReport(this.topConfig);
                            if (string.IsNullOrEmpty(this.ErrorMessage))
                            {
                                this.IsSuccess = true;
                            }
                            else
                            {
                                this.IsSuccess = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the finished export as a ReportFile database entry with the account, date range,
        /// path, name and a new uuid.
        /// </summary>
        private void ReportFileAdd()
        {
            try
            {
                VReportFile vReportFile = new VReportFile();
                vReportFile.AccountID = MyConvert.ToLong(this.currentAccount.AccountID);
                vReportFile.AccountName = this.currentAccount.AccountName;
                vReportFile.CreateTime = DateTime.Now;
                vReportFile.EndData = this.endTime;
                vReportFile.FilePath = this.reportFilePath;
                vReportFile.FileName = this.reportFileName;
                vReportFile.ReportLevel = 2L;
                vReportFile.ReportSummaryType = 2L;
                // reportType is set to TOP in the constructor and is not changed in this class.
                vReportFile.ReportType = (long)((int)this.reportType);
                vReportFile.Reportuuid = MyTools.NewGuid();
                vReportFile.StartDate = this.startTime;
                vReportFile.UpdateTime = DateTime.Now;
                DBKey dBKey = new DBKey();
                dBKey.Type = DBType.ReportFile;
                BReportFile.ReportFileAdd(dBKey, vReportFile);
            }
            catch (Exception ex)
            {
                // A failure here is only logged at debug level; the export still counts as
                // successful and the download dialog still opens.
                MyLog.ProReportCenterQH360.Print.Debug("Error ReportFileAdd : ", ex);
            }
        }

        /// <summary>
        /// Writes the workbook to reportFilePath/reportFileName.xlsx using the dates set by the
        /// export handler; without a report center or account it returns an empty string, which
        /// WorkFun reads as success.
        /// </summary>
        public string CreateTOPReport(TOPConfig Config)
        {
            if (this.ReportCenter != null && this.currentAccount != null)
            {
                string fileName = Path.Combine(reportFilePath, reportFileName + ".xlsx");
                return this.ReportCenter.CreateTOPReport(fileName, this.startTime, this.endTime, Config);
            }
            return "";
        }

        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        public TOPConfig GetConfig()
        {
            // Adds one TOPItem per checked box, in the order plan, group, keyword, idea, each
            // taking its count from the matching number box. Example: plan at 10 and keyword at 50
            // checked gives two items, Plan/10 then Keyword/50.
            TOPConfig topConfig = new TOPConfig();
            //计划
            if (CheckBox_Plan.IsChecked == true)
            {
                TOPItem plan = new TOPItem();
                plan.count = this.NumberUpDown_Plan.Value;
                plan.type = TOPType.Plan;
                topConfig.Items.Add(plan);
            }
            //推广组
            if (CheckBox_Group.IsChecked == true)
            {
                TOPItem plan = new TOPItem();
                plan.count = this.NumberUpDown_Group.Value;
                plan.type = TOPType.Group;
                topConfig.Items.Add(plan);
            }
            //关键词
            if (CheckBox_Keyword.IsChecked == true)
            {
                TOPItem plan = new TOPItem();
                plan.count = this.NumberUpDown_Keyword.Value;
                plan.type = TOPType.Keyword;
                topConfig.Items.Add(plan);
            }
            //创意
            if (CheckBox_Idea.IsChecked == true)
            {
                TOPItem plan = new TOPItem();
                plan.count = this.NumberUpDown_Idea.Value;
                plan.type = TOPType.Idea;
                topConfig.Items.Add(plan);
            }
            return topConfig;
        }

        #endregion 下载报告
    }
}
