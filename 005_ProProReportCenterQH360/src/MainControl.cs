/*
 * A WPF control for one 360 (Qihu) ad account: it builds data, region or monthly analysis reports
 * on worker threads, records each finished file in a per-account store and lists that history in a
 * grid. Picking an account builds the DBKey from its ID, and loads the save folder from an ini
 * keyed the same way. Every create, re-download, delete and refresh works on that key,
 * SelectedAccount and SavePath. A create flow builds an MReportItem from the UI and confirms its
 * name in ConfrimInfo. It then switches the buttons to busy and starts a thread that downloads,
 * calls SaveRecord, refreshes the grid and restores the buttons. BReportCenter.IsCancel is the
 * shared stop flag: each start sets it to 0 and Cancel sets it to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using Pro.ProjectInterfaces;
using Pro.Model;
using MyEnum = Pro.API.QH360.MyEnum;
using Pro.ProReportCenterQH360.Enum;
using Pro.Bll.QH360;
using Pro.ProReportCenterQH360.Control;
using System.IO;
using System.Collections.ObjectModel;
using MelriRio;
using System.Diagnostics;
using Pro.Log;
using Pro.ProReportCenterQH360.Common;
using Pro.ProQH360.Manager;
using System.Threading;
using Pro.Common;
using Pro.Model.QH360;
using Pro.Model.Enum;
using Pro.ProReportCenterQH360.Model;
using BReportCenter = Pro.Bll.Baidu.BReportCenter;

namespace Pro.ProReportCenterQH360
{
    /// <summary>
    /// MainControl.xaml 的交互逻辑
    /// </summary>
    public partial class MainControl : UserControlTemplate
    {
        /// <summary>
        /// Binds the grid and combos once and wires every handler; the grid keeps this same
        /// ReportSource for its whole life.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();
            // RefreshLoadData clears and refills this collection instead of replacing it, so the
            // ItemsSource binding set below stays valid.
            ReportSource = new ObservableCollection<MReportItem>();
            ReportGrid.ItemsSource = ReportSource;
            // The account combo shows AccountName and uses AccountId as its selected value; the
            // handlers read SelectedItem, not SelectedValue.
            ComboBox_Account.DisplayMemberPath = "AccountName";
            ComboBox_Account.SelectedValuePath = "AccountId";
            this.Loaded += MainControl_Loaded;
            // Account add, remove and update notifications arrive through SettingChanged_Event and
            // edit AccountList.
            SettingChanged_Event += MainControl_SettingChanged_Event;
            ComboBox_Account.SelectionChanged += ComboBox_Account_SelectionChanged;
            ComboBox_ReportType.SelectionChanged += ComboBox_ReportType_SelectionChanged;
            ComboBox_LevelSearch.SelectionChanged += ComboBox_LevelSearch_SelectionChanged;
            Button_Check.Click += Button_Check_Click;
            Button_LocatingFile.Click += Button_LocatingFile_Click;
            Button_Set.Click += Button_Set_Click;
            Button_OpenFolder.Click += Button_OpenFolder_Click;
            Button_CreatReport.Click += Button_CreatReport_Click;
            Button_ReDownload.Click += Button_ReDownload_Click;
            Button_Delete.Click += Button_Delete_Click;
            Button_Cancel.Click += Button_Cancel_Click;
            // Both cancel buttons share one handler, because the one IsCancel flag governs either
            // kind of download.
            Button_TemplateCancel.Click += Button_Cancel_Click;
            Button_CreatTemplateReport.Click += Button_CreatTemplateReport_Click;
        }

        /// <summary>
        /// 创建模板报告
        /// </summary>
        private void Button_CreatTemplateReport_Click(object sender, RoutedEventArgs e)
        {
            // Reset to 0 before anything else, so a Cancel pressed during an earlier run does not
            // stop this one.
            BReportCenter.IsCancel = 0;
            try
            {
                // Returns without creating anything when the access-token check fails.
                if (!CheckAccessToken()) { return; }
                bool IsCreat = false;
                MReportItem mItem = null;
                // With no folder, or the placeholder "未设置", the user is asked for one. If the
                // dialog returns no folder, SavePath keeps its old value and the flow goes on.
                if (string.IsNullOrEmpty(SavePath) || SavePath.Equals("未设置"))  //导出之前需要先设置导出路径
                {
                    SetFolder setfoldercontrol = new SetFolder(SelectedAccount, "");
                    setfoldercontrol.Owner = Application.Current.MainWindow;
                    setfoldercontrol.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    setfoldercontrol.ShowDialog();
                    if (setfoldercontrol.ReturnResult && !string.IsNullOrEmpty(setfoldercontrol.FolderPath))
                    {
                        SavePath = setfoldercontrol.FolderPath;
                        CommonMethod.WriteIni(_adbKey, SavePath);
                    }
                }

                // Besides building the item, this sets the fileName and _level fields; the dialog
                // below reads fileName, so this call must come first.
                mItem = GetTemplateReportCondition(ReportTemplateType.Month);

                ConfrimInfo confirm = new ConfrimInfo(mItem, SelectedAccount);
                confirm.Owner = Application.Current.MainWindow;
                // The dialog is seeded with the proposed name. Its FileName is copied into the
                // item only when ReturnResult is true, and nothing starts otherwise.
                confirm.FileName = fileName;
                confirm._reportMainControl = this;
                confirm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                confirm.ShowDialog();
                if (confirm.ReturnResult)
                {
                    mItem.fileName = confirm.FileName;
                    IsCreat = true;
                }
                if (IsCreat)
                {
                    // Busy state is set before the thread starts. The thread is a background
                    // thread, so it does not keep the process alive at exit.
                    IsOnTemplateCreat(true, mItem.fileName);  //更改ui展示
                    var thread = new Thread(CreateTemplateReport) { IsBackground = true };
                    thread.Start(mItem);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the dialogs or thread start are only logged; the user sees no
                // message.
                MyLog.ProReportCenterQH360.Print.Error("CreatReport Error:" + ex);
            }
        }

        /// <summary>
        /// Set by the report-type combo's handler; GetReportCondition and GetReportType read it
        /// when an item is built.
        /// </summary>
        internal ReportEnum _reportType;
        /// <summary>
        /// Qihu accounts shown in the account combo; kept up to date by
        /// MainControl_SettingChanged_Event and bound in MainControl_Loaded.
        /// </summary>
        List<ISettingItem> _accountList = null;
        /// <summary>
        ///全部账户
        /// </summary>
        public List<ISettingItem> AccountList
        {
            get
            {
                return _accountList;
            }
            set
            {
                _accountList = value;
            }
        }

        /// <summary>
        /// Rebuilt on every account selection and passed to the ini, the report store and the token
        /// check. It is null until the first account is picked.
        /// </summary>
        DBKey _adbKey = null;
        /// <summary>
        /// Written as a side effect of GetReportType and GetMonthReportCondition; CreateReport
        /// passes it to DownLoadExportFile.
        /// </summary>
        MyEnum.Level _level;
        string _savePath = null;
        /// <summary>
        /// The setter also pushes the value into TextBox_Address, so it has to run on the UI
        /// thread; every assignment here is in a UI handler.
        /// </summary>
        internal string SavePath
        {
            get
            {
                return _savePath;
            }
            set
            {
                _savePath = value;
                ShowSavePath();
            }
        }
        ObservableCollection<MReportItem> ReportSource;
        ObservableCollection<ReportEnum> ComboBoxTypeSource;
        ObservableCollection<RItemType> ComboBoxSearchSource;
        ISettingItem SelectedAccount;
        /// <summary>
        /// Proposed file name, written by GetReportType or GetMonthReportCondition and handed to
        /// the confirm dialog as its starting text.
        /// </summary>
        private string fileName;
        RItemType selectedSearchItem;
        /// <summary>
        /// False until the first Loaded. It guards the one-time combo setup and stops the
        /// report-type drop-down from popping open during that setup.
        /// </summary>
        private bool isLoadDone;

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Only sets the shared flag; the create and re-download handlers reset it to 0 before
            // their next start.
            BReportCenter.IsCancel = 1;  //停止下载流程
        }

        private void Button_Check_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no row is selected.
            var reportRecord = GetSelectItem();
            if (reportRecord == null) return;
            string filepath = System.IO.Path.Combine(SavePath, reportRecord.fileName);
            // History rows store the name without the extension (.csv, an analysis report's
            // .xlsx); this append keeps a name that already ends in it from getting it twice.
            if (!filepath.ToLower().EndsWith(reportRecord.Extension)) filepath += reportRecord.Extension;        // 校验一下后缀
            //判定文件是否存在
            try
            {
                // Opening and closing the file read-only is a probe. If OpenRead throws (for
                // example on a locked file), the catch logs it and returns without opening
                // anything.
                if (System.IO.File.Exists(filepath))
                {
                    using (FileStream fs = System.IO.File.OpenRead(filepath))
                    {
                        fs.Close();
                    }
                }
                else
                {
                    // A missing file gets a message box rather than a log entry, and nothing is
                    // opened.
                    MessageDialog.Show("文件已经被删除或移动，无法打开", "提示信息", MessageBoxButton.OK);
                    return;
                }
            }
            catch (Exception ex)
            {
                MyLog.ProReportCenterQH360.Print.Error("文件正在使用：" + ex);
                return;
            }


            try
            {
                // A non-null TemplateType marks an analysis report; a data report has none.
                if (reportRecord.TemplateType != null)
                {
                    // An analysis report is a workbook: the shell opens it as a document.
                    Process.Start(new ProcessStartInfo(filepath) { UseShellExecute = true });
                    return;
                }
                //打开文件
                Process p = Process.Start("notepad.exe", filepath);
                // Waits for Notepad to reach idle so its MainWindowHandle exists before the window
                // is moved.
                p.WaitForInputIdle();
                //调整打开文件的窗口的位置与大小
                int windowWidth = Convert.ToInt32(SystemParameters.PrimaryScreenWidth);
                int windowHeight = Convert.ToInt32(SystemParameters.PrimaryScreenHeight);
                DllImportHelper.MoveWindow(p.MainWindowHandle, windowWidth / 4, windowHeight / 3, windowWidth / 2, windowHeight / 2, true);
            }
            catch (Exception ex)
            {
                MyLog.Windows.Print.Error(ex);
            }
        }

        private void Button_CreatReport_Click(object sender, RoutedEventArgs e)
        {

            BReportCenter.IsCancel = 0;
            try
            {
                // Same flow as the analysis-report handler, but for a data or region report, with
                // the normal busy state.
                if (!CheckAccessToken()) { return; }
                bool IsCreat = false;
                MReportItem mItem = null;
                if (string.IsNullOrEmpty(SavePath) || SavePath.Equals("未设置"))  //导出之前需要先设置导出路径
                {
                    SetFolder setfoldercontrol = new SetFolder(SelectedAccount, "");
                    setfoldercontrol.Owner = Application.Current.MainWindow;
                    setfoldercontrol.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    setfoldercontrol.ShowDialog();
                    if (setfoldercontrol.ReturnResult && !string.IsNullOrEmpty(setfoldercontrol.FolderPath))
                    {
                        SavePath = setfoldercontrol.FolderPath;
                        CommonMethod.WriteIni(_adbKey, SavePath);
                    }
                }

                // GetReportCondition calls GetReportType, which sets fileName and _level; the
                // confirm dialog below relies on that fileName.
                mItem = GetReportCondition();

                ConfrimInfo confirm = new ConfrimInfo(mItem, SelectedAccount);
                confirm.Owner = Application.Current.MainWindow;
                confirm.FileName = fileName;
                confirm._reportMainControl = this;
                confirm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                confirm.ShowDialog();
                if (confirm.ReturnResult)
                {
                    mItem.fileName = confirm.FileName;
                    IsCreat = true;
                }
                if (IsCreat)
                {
                    // Only the normal create button and its label change; the template button is
                    // left as is.
                    IsOnCreat(true, mItem.fileName);  //更改ui展示
                    var thread = new Thread(CreateReport) { IsBackground = true };
                    thread.Start(mItem);
                }
            }
            catch (Exception ex)
            {
                MyLog.ProReportCenterQH360.Print.Error("CreatReport Error:" + ex);
            }
        }

        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            var reportRecord = GetSelectItem();
            if (reportRecord == null) return;
            // Nothing is deleted unless the user confirms.
            if (MessageDialog.Show("确定要删除吗？", "提示信息", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                string filepath = System.IO.Path.Combine(SavePath, reportRecord.fileName);
                if (!filepath.ToLower().EndsWith(reportRecord.Extension)) filepath += reportRecord.Extension;        // 校验一下后缀
                try
                {
                    // The read-only probe throws on a file it cannot open, so a file in use is
                    // neither deleted nor dropped from the store.
                    if (System.IO.File.Exists(filepath))
                    {
                        using (FileStream fs = System.IO.File.OpenRead(filepath))
                        {
                            fs.Close();
                        }
                        System.IO.File.Delete(filepath);   //文件删除            
                    }
                    // The store row is removed even when the file is already gone, so history rows
                    // for moved or deleted files can still be cleared.
                    BReport.DeleteByReportUuid(_adbKey, reportRecord.reportUuid);  //存储库中删除
                }
                catch (Exception)
                {
                    // Any exception here, including one from the store delete, is reported to the
                    // user as a file in use.
                    MyLog.ProReportCenterQH360.Print.Error("文件正在使用，请关闭后重试");
                    MessageDialog.Show("文件正在使用，请关闭后重试", "提示信息", MessageBoxButton.OK);
                    return;
                }
                // Reached only after both deletes succeed; the grid is rebuilt from the store.
                RefreshLoadData();
            }
        }

        private void Button_LocatingFile_Click(object sender, RoutedEventArgs e)
        {
            var reportRecord = GetSelectItem();
            if (reportRecord == null) return;
            string filepath = System.IO.Path.Combine(SavePath, reportRecord.fileName);
            if (!filepath.ToLower().EndsWith(reportRecord.Extension)) filepath += reportRecord.Extension;        // 校验一下后缀

            // When the file exists, explorer opens with it highlighted; otherwise just the save
            // folder opens.
            if (System.IO.File.Exists(filepath))
            {
                // The stored name has no extension, so the report's (.csv or .xlsx) is added for
                // explorer's /select.
                OpenFolder(SavePath, reportRecord.fileName + reportRecord.Extension);  //打开文件所在目录，并定位圈选文件
            }
            else
            {
                // OpenFolder does nothing if SavePath is not an existing directory.
                OpenFolder(SavePath);
            }
        }

        private void Button_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            // Uses the path shown in the text box, which the SavePath setter keeps in step.
            string openpath = TextBox_Address.Text.ToString();
            if (!string.IsNullOrEmpty(openpath))
            {
                if (!Directory.Exists(openpath))
                {
                    // The folder is created when missing, so explorer always has something to
                    // open.
                    Directory.CreateDirectory(openpath);
                }
                OpenFolder(openpath);
            }
        }

        private void Button_ReDownload_Click(object sender, RoutedEventArgs e)
        {
            // Clears any earlier cancel before the token check and dialog.
            BReportCenter.IsCancel = 0;
            if (!CheckAccessToken()) { return; }
            MReportItem mItem = null;
            bool IsRedown = false;
            // mItem is the grid's own row object, so the edits below change that row until the
            // refresh at the end of the run replaces it.
            mItem = GetSelectItem();
            if (mItem == null) return;
            //校验地域级别
            MyEnum.Level level = MyEnum.Level.Account;
            SqlWhere where = new SqlWhere()
            {
                ColumnName = EReport.Reportuuid.ToString(),
                Connection = ConnectionSign.And,
                Search = SearchSign.Equal,
                Value = mItem.reportUuid
            };
            List<MReport> list = null;
            try
            {
                // Looks up the stored record by its report uuid and reads back only the ReportName
                // column.
                list = BReport.GetList(_adbKey, new List<SqlWhere>() { where }, null, null, null, EReport.ReportName);
                if (list != null && list.Count > 0)
                {
                    // Enum.Parse turns the stored name (for example "Plan") back into the level.
                    // An empty result leaves Account, and any exception falls back to Account.
                    level = (MyEnum.Level)(System.Enum.Parse(typeof(MyEnum.Level), list[0].ReportName));  //level存在里面的值是英文
                }
            }
            catch
            {
                level = MyEnum.Level.Account;
            }


            ConfrimInfo confirm = new ConfrimInfo(mItem, SelectedAccount);
            confirm.Owner = Application.Current.MainWindow;
            // The dialog starts from the existing name rather than a newly generated one.
            confirm.FileName = mItem.fileName;
            confirm._reportMainControl = this;
            confirm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            confirm.ShowDialog();
            if (confirm.ReturnResult)
            {
                IsRedown = true;
                // Tag keeps the old name before the confirmed name replaces it; the level is
                // applied only on confirm.
                mItem.Tag = mItem.fileName;  //记录原文件名
                mItem.fileName = confirm.FileName;
                mItem.RegionLevel = level;
            }
            if (IsRedown)
            {
                // The normal busy state is used even when the row is an analysis report.
                IsOnCreat(true, mItem.fileName);  //更改ui展示
                var thread = new Thread(ReDownload) { IsBackground = true };
                thread.Start(mItem);
            }
        }

        private void Button_Set_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the create flows, the dialog is seeded with the current folder.
            SetFolder setfoldercontrol = new SetFolder(SelectedAccount, SavePath);
            setfoldercontrol.Owner = Application.Current.MainWindow;
            setfoldercontrol.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            setfoldercontrol.ShowDialog();
            if (setfoldercontrol.ReturnResult && !string.IsNullOrEmpty(setfoldercontrol.FolderPath))
            {
                SavePath = setfoldercontrol.FolderPath;
                CommonMethod.WriteIni(_adbKey, SavePath);
                // Refreshes because each row's found or missing flag depends on the folder.
                RefreshLoadData();
            }
        }


        #region Help Methods

        private bool CheckAccessToken()
        {
            // The check is built on the current account's key; the second argument is passed
            // through unchanged.
            ComandManager manager = new ComandManager(_adbKey, DataType.Report);
            bool isFlag = false;
            isFlag = manager.CheckAccessTokenComand(SelectedAccount, true);
            return isFlag;
        }

        void ComboBox_Account_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            ComboBox cb = sender as ComboBox;
            // A null selection, as when MainControl_Loaded resets ItemsSource, is ignored.
            if (cb.SelectedItem == null) return;
            SelectedAccount = cb.SelectedItem as ISettingItem;
            // The key combines the account ID with this module's DB type; one account maps to one
            // store and one ini entry.
            _adbKey = new DBKey()
            {
                Key = SelectedAccount.AccountID.ToString(),
                Type = DBType.ProReportCenterQH360
            };
            // Runs before SavePath is read, which is fine because RefreshLoadData reads the ini
            // itself.
            RefreshLoadData();  //重新刷新数据源
            SavePath = CommonMethod.ReadIni(_adbKey);  //读取账户对应的保存路径
            // The default path is <largest drive>\MiredorDownload\Report\<AccountID>, or the
            // current directory if no drive is found. It is saved at once, so later reads of the
            // ini see it.
            if (string.IsNullOrEmpty(SavePath) || SavePath == "未设置")   //如果没有保存，则设置为默认，并保存一次
            {
                string letter = ComputerHelper.GetLargestDriver();
                //防止取不到值的时候，用本软件的目录作为保存路径
                if (string.IsNullOrEmpty(letter))
                {
                    // Falls back to the process's current directory when no drive letter is found.
                    letter = Environment.CurrentDirectory;
                }
                if (SelectedAccount != null)
                {
                    string str = System.IO.Path.Combine(letter, "MiredorDownload");
                    string downloadFolder = System.IO.Path.Combine(str, "Report");
                    string accountidFolder = System.IO.Path.Combine(downloadFolder, SelectedAccount.AccountID);
                    SavePath = accountidFolder;
                }
                else
                {
                    SavePath = letter;
                }
                CommonMethod.WriteIni(_adbKey, SavePath);  //写入账户对应的保存路径
            }

        }


        void ComboBox_LevelSearch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            selectedSearchItem = (RItemType)(cb.SelectedItem);
            // The level decides which report types are offered. Account and Plan can have region
            // reports; the other levels get only data reports.
            switch (selectedSearchItem)
            {
                case RItemType.Account:
                case RItemType.Plan:
                    // DataReport is put back at index 0 and RegionReport at the end, keeping
                    // RegionReport at index 1, where the type handler looks for it.
                    if (!ComboBoxTypeSource.Contains(ReportEnum.DataReport))
                    {
                        ComboBoxTypeSource.Insert(0, ReportEnum.DataReport);
                    }
                    if (!ComboBoxTypeSource.Contains(ReportEnum.RegionReport))
                    {
                        ComboBoxTypeSource.Add(ReportEnum.RegionReport);
                    }
                    // After the first load, opening the drop-down lets the user pick between data
                    // and region reports at once.
                    if (isLoadDone) ComboBox_ReportType.IsDropDownOpen = true;  //通过这种方法出发，区域报告
                    CheckBox_DayPart.IsEnabled = true;
                    break;
                case RItemType.Group:
                case RItemType.Keyword:
                case RItemType.Idea:
                case RItemType.Sublink:
                case RItemType.SearchWord:
                    if (!ComboBoxTypeSource.Contains(ReportEnum.DataReport))
                    {
                        ComboBoxTypeSource.Insert(0, ReportEnum.DataReport);
                    }
                    if (ComboBoxTypeSource.Contains(ReportEnum.RegionReport))
                    {
                        // Once RegionReport is removed, only one item remains, and the type
                        // handler then always sets DataReport.
                        ComboBoxTypeSource.Remove(ReportEnum.RegionReport);
                    }
                    // Forces a selection, so _reportType is set again for the reduced list.
                    ComboBox_ReportType.SelectedIndex = 0;
                    if (isLoadDone) ComboBox_ReportType.IsDropDownOpen = true;   //通过这种方法出发，区域报告(没有这个菜单时，就没必要打开了)
                    // Search-word reports cannot be daily: the box is unchecked as well as
                    // disabled, so no stale tick carries into GetReportCondition.
                    if (selectedSearchItem == RItemType.SearchWord)
                    {
                        CheckBox_DayPart.IsEnabled = false;
                        CheckBox_DayPart.IsChecked = false;
                    }
                    else
                    {
                        CheckBox_DayPart.IsEnabled = true;
                    }
                    break;
                default:
                    break;
            }
        }

        void ComboBox_ReportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // The type comes from position, not value. With [DataReport, RegionReport], index 1
            // gives RegionReport and index 0 gives DataReport; with one item or none it is always
            // DataReport.
            if (cb.Items.Count != 0 && cb.Items.Count > 1)
            {
                if (cb.SelectedIndex == 1)
                {
                    _reportType = ReportEnum.RegionReport;
                }
                else
                {
                    _reportType = ReportEnum.DataReport;
                }
            }
            else
            {
                _reportType = ReportEnum.DataReport;
                return;
            }

        }

        /// <summary>
        /// Runs on a worker thread. The account and key are copied once at the start, so the saved
        /// record matches the account the download used even if the selection changes.
        /// </summary>
        void CreateReport(object state)
        {
            var item = state as MReportItem;
            ISettingItem account = SelectedAccount;
            DBKey dbKey = _adbKey;
            // The path has no extension; the name comes from the confirm dialog.
            string filePath = System.IO.Path.Combine(SavePath, item.fileName);
            //启动下载
            DownLoadReport downLoadReport = new DownLoadReport(account);
            downLoadReport.ReportItem = item;
            downLoadReport.reportControl = this;
            bool isContainsRegion = false;
            if (item.isRegion == ReportEnum.RegionReport)
            {
                isContainsRegion = true;
            }
            // Passes the _level field, which GetReportType set when the item was built, rather
            // than item.RegionLevel.
            bool result = downLoadReport.DownLoadExportFile(filePath, item.SearchType, _level, item.startDate, item.endDate
                , isContainsRegion, item.isDaily);
            // A record is saved only on success. The refresh and busy-state reset run after a
            // failure or cancel too.
            if (result)
            {
                SaveRecord(false, item, account, dbKey);
            }
            RefreshLoadData();
            IsOnCreat(false);
        }

        /// <summary>
        /// Worker-thread twin of CreateReport for analysis reports; it picks the download by
        /// template type.
        /// </summary>
        void CreateTemplateReport(object state)
        {
            var item = state as MReportItem;
            ISettingItem account = SelectedAccount;
            DBKey dbKey = _adbKey;
            string filePath = System.IO.Path.Combine(SavePath, item.fileName);
            //启动下载
            DownLoadReport downLoadReport = new DownLoadReport(account);
            downLoadReport.ReportItem = item;
            downLoadReport.reportControl = this;

            bool result = false;
            // Month is the only template handled; any other type returns before the refresh and
            // the busy-state reset.
            switch (item.TemplateType)
            {
                case ReportTemplateType.Month:
                    result = downLoadReport.DownLoadTemplateMonthFile(filePath, item.startDate, item.endDate);
                    break;
                default:
                    return;
            }
            if (result)
            {
                SaveRecord(false, item, account, dbKey);
            }
            RefreshLoadData();
            IsOnTemplateCreat(false);
        }


        /// <summary>
        /// 组装并获取用户选项
        /// </summary>
        MReportItem GetReportCondition()
        {
            // Object-initializer members are evaluated in order: SearchType = GetReportType() runs
            // first and sets _level, so RegionLevel below gets the level just chosen.
            MReportItem returnItem = new MReportItem()
            {
                dateRange = ComboBox_Time.DateTimeString,
                startDate = ComboBox_Time.StartDateTime.Date,
                endDate = ComboBox_Time.EndDateTime.Date,
                isDaily = CheckBox_DayPart.IsChecked ?? false,
                lastModify = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                accountName = SelectedAccount.AccountName,
                SearchType = GetReportType(),
                RegionLevel = _level,
                rDataType = GetReportName(_reportType),
                isRegion = _reportType,
            };
            return returnItem;
        }

        /// <summary>
        /// 组装并获取用户选项
        /// </summary>
        MReportItem GetTemplateReportCondition(ReportTemplateType type)
        {

            // Month is the only template type that yields an item; any other type gives null.
            switch (type)
            {
                case ReportTemplateType.Month:
                    return GetMonthReportCondition();
                default:
                    return null;
            }
        }


        MReportItem GetMonthReportCondition()
        {
            // Run on day D, the window is D−30 through D−1: the last 30 whole days, excluding
            // today. Times are cut to dates below.
            DateTime startTime = DateTime.Now.AddDays(-30);
            DateTime endTime = DateTime.Now.AddDays(-1);
            string dateRange = startTime.ToString("yyyy-MM-dd") + "至" + endTime.ToString("yyyy-MM-dd");
            // Analysis reports are always account level; this also sets the field that
            // CreateReport would read.
            _level = MyEnum.Level.Account;
            // Writes the proposed name into the shared field for the confirm dialog, e.g.
            // "账户分析报告_" followed by the two dates joined by "至".
            fileName = "账户分析报告_" + dateRange;
            MReportItem mitem = new MReportItem()
            {
                dateRange = dateRange,
                startDate = startTime.Date,
                endDate = endTime.Date,
                isDaily = true,
                lastModify = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                accountName = SelectedAccount.AccountName,
                SearchType = QH360Enum.ReportItemType.Account,
                rDataType = "分析报告",
                isRegion = ReportEnum.DataReport,
                TemplateType = ReportTemplateType.Month
            };
            return mitem;
        }




        string GetReportName(ReportEnum type)
        {
            ReportEnum report = type;
            // The text attached to the enum value becomes part of the file name and is stored as
            // rDataType.
            return report.GetAttachBinderData();
        }

        /// <summary>
        /// Maps the chosen level to the API's report type. As side effects it writes fileName
        /// (level prefix + report name + "_" + date string) and _level.
        /// </summary>
        QH360Enum.ReportItemType GetReportType()
        {
            // Only the Plan case changes this, so every level but Plan is sent with Account as its
            // level.
            _level = MyEnum.Level.Account;
            switch (selectedSearchItem)
            {
                case RItemType.Account:
                    _level = MyEnum.Level.Account;
                    fileName = "账户" + GetReportName(_reportType) + "_" + ComboBox_Time.DateTimeString;
                    return QH360Enum.ReportItemType.Account;
                case RItemType.Plan:
                    fileName = "计划" + GetReportName(_reportType) + "_" + ComboBox_Time.DateTimeString;
                    _level = MyEnum.Level.Plan;
                    return QH360Enum.ReportItemType.Plan;
                case RItemType.Group:
                    fileName = "推广组" + GetReportName(_reportType) + "_" + ComboBox_Time.DateTimeString;
                    return QH360Enum.ReportItemType.Group;
                case RItemType.Keyword:
                    fileName = "关键词" + GetReportName(_reportType) + "_" + ComboBox_Time.DateTimeString;
                    return QH360Enum.ReportItemType.Keyword;
                case RItemType.Idea:
                    fileName = "创意" + GetReportName(_reportType) + "_" + ComboBox_Time.DateTimeString;
                    return QH360Enum.ReportItemType.Idea;
                case RItemType.Sublink:
                    fileName = "子链" + GetReportName(_reportType) + "_" + ComboBox_Time.DateTimeString;
                    return QH360Enum.ReportItemType.Sublink;
                case RItemType.SearchWord:
                    fileName = "搜索词" + GetReportName(_reportType) + "_" + ComboBox_Time.DateTimeString;
                    return QH360Enum.ReportItemType.SearchWord;
                default:
                    // The default case leaves fileName as it was.
                    return QH360Enum.ReportItemType.Account;
            }
        }

        MReportItem GetSelectItem()
        {
            if (ReportGrid.SelectedItem != null)
            {
                // Returns null when the selected object is not an MReportItem.
                return ReportGrid.SelectedItem as MReportItem;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Called from UI and worker threads; ThreadContext.Invoke runs the changes with
        /// Button_CreatReport as the target.
        /// </summary>
        void IsOnCreat(bool b, string name = "")
        {
            if (b)
            {
                ThreadContext.Invoke(() =>
                {
                    Button_CreatReport.IsCreat = true;
                    // Re-download stays disabled while a create or re-download runs.
                    Button_ReDownload.IsEnabled = false;
                    Label_ReportName.Content = "正在生成：" + name;
                }, Button_CreatReport);
            }
            else
            {
                ThreadContext.Invoke(() =>
                {
                    Button_CreatReport.IsCreat = false;
                    Button_ReDownload.IsEnabled = true;
                    Label_ReportName.Content = "";
                }, Button_CreatReport);
            }

        }

        /// <summary>
        /// Busy toggle for the analysis-report button and its label; it shares the
        /// Button_ReDownload toggle with IsOnCreat.
        /// </summary>
        void IsOnTemplateCreat(bool b, string name = "")
        {
            if (b)
            {
                ThreadContext.Invoke(() =>
                {
                    Button_CreatTemplateReport.IsCreat = true;
                    Button_ReDownload.IsEnabled = false;
                    Label_TemplateReportName.Content = "正在生成：" + name;
                }, Button_CreatTemplateReport);
            }
            else
            {
                ThreadContext.Invoke(() =>
                {
                    Button_CreatTemplateReport.IsCreat = false;
                    Button_ReDownload.IsEnabled = true;
                    Label_TemplateReportName.Content = "";
                }, Button_CreatTemplateReport);
            }

        }

        void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire each time the control re-enters the visual tree; the combo lists are
            // built only the first time.
            if (!isLoadDone)
            {
                ComboBoxTypeSource = new ObservableCollection<ReportEnum>();
                ComboBox_ReportType.ItemsSource = ComboBoxTypeSource;
                ComboBoxTypeSource.Add(ReportEnum.DataReport);
                ComboBoxTypeSource.Add(ReportEnum.RegionReport);

                ComboBoxSearchSource = new ObservableCollection<RItemType>();
                ComboBox_LevelSearch.ItemsSource = ComboBoxSearchSource;
                ComboBoxSearchSource.Add(RItemType.Account);
                ComboBoxSearchSource.Add(RItemType.Plan);
                ComboBoxSearchSource.Add(RItemType.Group);
                ComboBoxSearchSource.Add(RItemType.Idea);
                ComboBoxSearchSource.Add(RItemType.Keyword);
                ComboBoxSearchSource.Add(RItemType.Sublink);
                ComboBoxSearchSource.Add(RItemType.SearchWord);
                isLoadDone = true;
            }

            if (AccountList == null)
            {
                AccountList = new List<ISettingItem>();
            }
            // AccountList is a plain List with no change notifications; clearing ItemsSource first
            // makes the combo re-read it.
            ComboBox_Account.ItemsSource = null;
            ComboBox_Account.ItemsSource = AccountList;
            // Selecting index 0 fires the account handler, which builds the key, loads the save
            // path and fills the grid. With an empty list nothing is selected.
            ComboBox_Account.SelectedIndex = 0;

        }

        /// <summary>
        /// Only Qihu accounts are kept. The list is changed in place, and in this file only
        /// MainControl_Loaded rebinds the combo to it.
        /// </summary>
        void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            if (AccountList == null)
            {
                AccountList = new List<ISettingItem>();
            }
            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    if (item.Platform == RoutedProtocol.PlatformType.Qihu)
                    {
                        // An equal item is removed and appended again, so an add never duplicates
                        // an account.
                        if (AccountList.Contains(item))
                        {
                            AccountList.Remove(item);
                        }
                        AccountList.Add(item);
                    }
                }
            }
            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem item in iSettings.RemoveItem)
                {
                    if (item.Platform == RoutedProtocol.PlatformType.Qihu)
                    {
                        AccountList.Remove(item);
                    }
                }
            }
            if (iSettings.UpdateItems != null)
            {
                foreach (ISettingItem item in iSettings.UpdateItems)
                {
                    if (item.Platform == RoutedProtocol.PlatformType.Qihu)
                    {
                        // Matches by AccountID. When no match exists, Find returns null,
                        // Remove(null) removes nothing, and the item is still appended.
                        ISettingItem old = AccountList.Find(it => it.AccountID == item.AccountID);
                        AccountList.Remove(old);
                        AccountList.Add(item);
                    }
                }
            }
        }

        void OpenFolder(string path, string fileName = "")
        {
            // Does nothing when the directory does not exist.
            if (System.IO.Directory.Exists(path))
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    Process.Start("explorer.exe", path);
                }
                else
                {
                    // "/select,<full path>" makes explorer open the folder with that file
                    // highlighted.
                    Process.Start("explorer.exe", "/select," + System.IO.Path.Combine(path, fileName));
                }
            }
        }

        /// <summary>
        /// Worker thread for re-downloads. The item already carries the level read back from the
        /// store in RegionLevel.
        /// </summary>
        void ReDownload(object state)
        {
            var item = state as MReportItem;
            ISettingItem account = SelectedAccount;
            DBKey dbKey = _adbKey;
            string filePath = System.IO.Path.Combine(SavePath, item.fileName);
            //启动下载
            DownLoadReport downLoadReport = new DownLoadReport(account);
            downLoadReport.ReportItem = item;
            downLoadReport.reportControl = this;
            bool isContainsRegion = false;
            if (item.isRegion == ReportEnum.RegionReport)
            {
                isContainsRegion = true;
            }
            // An analysis report is written again from its template, a data report as a CSV.
            bool result = item.TemplateType != null ? downLoadReport.DownLoadTemplateMonthFile(filePath, item.startDate, item.endDate)
                : downLoadReport.DownLoadExportFile(filePath, item.SearchType, item.RegionLevel, item.startDate, item.endDate
                , isContainsRegion, item.isDaily);
            if (result)
            {
                // With true, SaveRecord deletes the old row by its uuid before inserting a new one
                // with a fresh uuid.
                SaveRecord(true, item, account, dbKey);
            }
            RefreshLoadData();
            // The normal busy state is reset here, matching the handler that set it, even for
            // analysis reports.
            IsOnCreat(false);
        }

        /// <summary>
        /// 存储账户报告记录
        /// </summary>
        void SaveRecord(bool isRedown, MReportItem item)
        {
            // Uses the current selection and key instead of values captured by a worker thread.
            SaveRecord(isRedown, item, SelectedAccount, _adbKey);
        }

        private void SaveRecord(bool isRedown, MReportItem item, ISettingItem account, DBKey dbKey)
        {
            // The old row is removed before the insert, so one history row stands for the report.
            if (isRedown)
            {
                //为很简单的重新下载，删除原报表
                BReport.DeleteByReportUuid(dbKey, item.reportUuid);
            }
            //存储报表记录
            MReport report = new MReport();
            report.Accountuuid = account.AccountUuid;
            report.StartDate = item.startDate.Date;
            report.EndData = item.endDate.Date;
            report.UpdateTime = DateTime.Now;
            // A new uuid on every save; Delete and ReDownload use this uuid to find the row.
            report.Reportuuid = MyTools.NewGuid();
            report.ReportType = (long)item.SearchType;
            // The level's enum name is stored here; Button_ReDownload_Click parses it back with
            // Enum.Parse.
            report.ReportName = item.RegionLevel.ToString();
            report.IsDaily = item.isDaily;
            report.FileName = item.fileName;
            // Stores the ReportEnum as its integer value.
            report.RegionOrNormal = (int)item.isRegion;
            // An analysis report's template is kept in remark, so its .xlsx is found again.
            report.remark = item.TemplateType?.ToString();
            BReport.Insert(dbKey, report);
            //存储成功，创建下载成功页面
            ThreadContext.Invoke(() =>
            {
                DownloadComplete dc = new DownloadComplete();
                dc.Owner = Application.Current.MainWindow;
                dc.FileName = item.fileName + item.Extension;
                dc.FilePath = SavePath;
                dc.ShowDialog();
            }, null);
        }

        /// <summary>
        /// 更新UI界面显示的位置
        /// </summary>
        void ShowSavePath()
        {
            TextBox_Address.Text = SavePath;
        }

        internal void RefreshLoadData()
        {
            try
            {
                // The folder comes from the ini, not the SavePath field, so the check uses the
                // saved path for this account.
                string tempPath = CommonMethod.ReadIni(_adbKey);
                // History is loaded off the UI thread when called from a worker; only the grid
                // changes go through Invoke.
                List<MReportItem> listr = new DownLoadReport(SelectedAccount).GetHistoryRecord();
                ThreadContext.Invoke(() =>
                {
                    ReportSource.Clear();
                    if (listr != null)
                    {
                        foreach (MReportItem item in listr)
                        {
                            // Stored names have no extension, so each row's Extension is added
                            // before the existence check.
                            string filePath = System.IO.Path.Combine(tempPath, item.fileName + item.Extension);  //校验一下后缀
                            if (System.IO.File.Exists(filePath))
                            {
                                item.IsExist = true;
                                item.TipValue = item.fileName;
                            }
                            else
                            {
                                // Missing files stay in the list, flagged, with a tooltip saying
                                // the file may have been deleted or moved.
                                item.IsExist = false;
                                item.TipValue = "未找到该文件，可能已经被删除或移动";
                                if (string.IsNullOrEmpty(tempPath))
                                {
                                    // An empty ini path is logged, since every row would then show
                                    // as missing.
                                    MyLog.ProReportCenterQH360.Print.Info("CommonMethod.ReadIni 返回为空，filepath=" + filePath);
                                }
                            }
                            ReportSource.Add(item);
                        }
                    }
                    if (ReportSource.Count > 0)
                    {
                        // Selects the first row, so the row buttons have a target right after a
                        // refresh.
                        ReportGrid.SelectedIndex = 0;
                    }
                }, ReportGrid);
            }
            catch (Exception ex)
            {
                // Any failure in the ini or history read is logged, and the grid keeps its
                // previous contents.
                MyLog.ProReportCenterQH360.Print.Error(ex);
            }
        }
        #endregion

       
    }


}
