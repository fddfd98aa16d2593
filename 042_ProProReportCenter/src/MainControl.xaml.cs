/*
 * Drives a WPF report panel: the user picks an account, a query level, a report type and a date
 * range, then a report file is downloaded on a background thread into a per-account folder and
 * recorded in a local table whose rows fill the history grid. Selecting an account sets
 * _selectAccount and _reportInitializeInfo, which later steps use to read the stored folder, check
 * the access token and read or write records. GetItemType must run, through GetReportitem, before
 * the confirm dialog, because it fills _filePath2 and, for some levels, _level. Worker threads end
 * by calling HistoryRecord and CalsOrSetBtnCreateOrDet, which route their UI changes through
 * ThreadContext.Invoke.
 */
using Microsoft.Windows.Controls;
using Pro.API.QH360.MyEnum;
using Pro.Bll.QH360;
using Pro.ProjectInterfaces;
using Pro.ProQH360.Manager;
using Pro.ProReportCenter.Common;
using Pro.ProReportCenter.Control;
using Pro.ProReportCenter.Model;
using Pro.ProReportCenter.Properties;
using Pro.RoutedProtocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Common.Utils;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using static Pro.Model.Enum.QH360Enum;
using Pro.Model.QH360;

namespace Pro.ProReportCenter
{
    /// <summary>
    /// 报表
    /// </summary>
    public partial class MainControl : UserControlTemplate
    {
        #region 变量(1)
        /// <summary>
        /// 账户类型
        /// </summary>
        public List<ISettingItem> AccountList { get; set; }
        /// <summary>
        /// 下拉框数据是否已初始化
        /// </summary>
        private bool _isAccountListRebind;
        #endregion
        #region 属性(12)
        /// <summary>
        /// 文件存储地址
        /// </summary>
        string _filePath;
        /// <summary>
        /// 账户level
        /// </summary>
        Level _level;
        /// <summary>
        /// 文件路径
        /// </summary>
        string _filePath2;
        /// <summary>
        /// 报表类型 
        /// </summary>
        internal ReportEnum ReportType;
        /// <summary>
        /// 查询类型
        /// </summary>
        RItemType _searchType;
        /// <summary>
        /// 帐户
        /// </summary>
        ISettingItem _selectAccount;
        /// <summary>
        /// 参数
        /// </summary>
        DBKey _reportInitializeInfo;
        /// <summary>
        /// 报表组件
        /// </summary>
        ObservableCollection<MReportItem> _reportItemCollection;
        /// <summary>
        /// 报表类型循环items
        /// </summary>
        ObservableCollection<ReportEnum> _items1;
        /// <summary>
        /// 查询类型循环Items
        /// </summary>
        ObservableCollection<RItemType> _items2;
        /// <summary>
        /// 文件保存路径
        /// </summary>
        internal string FilePath
        {
            // Returns only the stored field; the text box is not read back, so typing into
            // TextBox_Address does not change FilePath.
            get { return _filePath; }
            set
            {
                // Every assignment also rewrites TextBox_Address, so FilePath can only be set from
                // the UI thread; in this file it is set only from click and selection handlers.
                _filePath = value;
                TextBox_Address.Text = FilePath;
            }
        }
        #endregion
        #region 构造函数(1)
        /// <summary>
        /// 构造实例
        /// </summary>
        public MainControl()
        {
            // The grid is bound once to _reportItemCollection. HistoryRecord later clears and
            // refills that same collection instead of replacing it, so the binding stays valid.
            InitializeComponent();
            _reportItemCollection = new ObservableCollection<MReportItem>();
            ReportGrid.ItemsSource = _reportItemCollection;

            // The account combo box shows and keys its items by the property names stored in the
            // resources; SelectedItem is what the handlers actually read.
            ComboBox_Account.DisplayMemberPath = Properties.Resources.DisplayName;
            ComboBox_Account.SelectedValuePath = Properties.Resources.SettingItemKey;
            // Loaded can fire more than once, so elementLoaded_Event guards its one-time setup
            // with _isAccountListRebind.
            Loaded += elementLoaded_Event;
            SettingChanged_Event += MainControl_SettingChanged_Event;

            ComboBox_Account.SelectionChanged += clickAccountChanged_Event;
            ComboBox_ReportType.SelectionChanged += comboBoxReportType_SelectionChanged;
            ComboBox_LevelSearch.SelectionChanged += comboBoxLevelSearch_SelectionChanged;
            Button_Check.Click += clickCheck_Event;
            Button_LocatingFile.Click += clickLocatingFile_Event;
            Button_Set.Click += clickSet_Event;
            Button_OpenFolder.Click += clickOpenFolder_Event;
            Button_CreatReport.Click += clickCreatReport_Event;
            Button_ReDownload.Click += clickReDownload_Event;
            Button_Delete.Click += clickDelete_Event;
            Button_Cancel.Click += Button_Cancel_Click;
        }

        /// <summary>
        /// Sets the shared flag BReportCenter.IsCancel to 1. Both download paths reset it to 0
        /// before they start, so a cancel only affects a download that is already running.
        /// </summary>
        void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            BReportCenter.IsCancel = 1;
           
        }
        #endregion
        #region 控件事件(17)
        /// <summary>
        /// 页面加载调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void elementLoaded_Event(object sender, RoutedEventArgs e)
        {
            // _items1 and _items2 are built only on the first Loaded. The flag also lets
            // comboBoxLevelSearch_SelectionChanged open the report-type drop-down only after this
            // setup, so it stays closed while the lists are first filled.
            if (!_isAccountListRebind)
            {
                // _items1 keeps DataReport at index 0 and RegionReport at index 1;
                // comboBoxReportType_SelectionChanged relies on that order when it maps
                // SelectedIndex 1 to RegionReport.
                _items1 = new ObservableCollection<ReportEnum>();
                ComboBox_ReportType.ItemsSource = _items1;
                _items1.Add(ReportEnum.DataReport);
                _items1.Add(ReportEnum.RegionReport);


                _items2 = new ObservableCollection<RItemType>();
                ComboBox_LevelSearch.ItemsSource = _items2;
                _items2.Add(RItemType.Account);
                _items2.Add(RItemType.Plan);
                _items2.Add(RItemType.Group);
                _items2.Add(RItemType.Idea);
                _items2.Add(RItemType.Keyword);
                _items2.Add(RItemType.Sublink);
                _items2.Add(RItemType.SearchWord);

                _isAccountListRebind = true;
            }
            
            // AccountList may still be null if no settings event has arrived yet; an empty list
            // lets the combo box bind without error.
            if (AccountList == null)
            {
                AccountList = new List<ISettingItem>();
            }
            // AccountList is a plain List without change notification. Clearing ItemsSource and
            // setting it again makes the combo box show accounts added or removed by
            // MainControl_SettingChanged_Event since the last load.
            this.ComboBox_Account.ItemsSource = null;
            this.ComboBox_Account.ItemsSource = AccountList;
            // Selecting index 0 raises clickAccountChanged_Event when the list has items, which
            // loads that account's folder and history.
            ComboBox_Account.SelectedIndex = 0;
        }
        #region 报表
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        MReportItem GetReportitem()
        {
            var item = new MReportItem();
            // Start and end are cut to their date parts, so time of day never reaches the download
            // or the stored record.
            item.dateRange = ComboBox_Time.DateTimeString;
            item.startDate = ComboBox_Time.StartDateTime.Date;
            item.endDate = ComboBox_Time.EndDateTime.Date;
            item.isDaily = CheckBox_DayPart.IsChecked.GetValueOrDefault();
            item.lastModify = DateTime.Now.ToString(Properties.Resources.FormatStringDate);
            // _selectAccount must already be set by clickAccountChanged_Event; this method is only
            // reached after CheckAccessToken, which also uses it.
            item.accountName = _selectAccount.AccountName;
            // GetItemType sets _filePath2 and _level as a side effect, so this call must come
            // before clickCreatReport_Event reads _filePath2 for the confirm dialog.
            item.SearchType = GetItemType();
            // The same binder string is stored here and also placed inside the default file name
            // built by GetItemType.
            item.rDataType = GetAttachBinderDataToString(ReportType);
            item.isRegion = ReportType;
            return item;
        }
        /// <summary>
        /// 获取类获绑定参数包含索引
        /// </summary>
        /// <param name="reportEnum"></param>
        /// <returns></returns>
        string GetAttachBinderDataToString(ReportEnum reportEnum)
        {
            // Thin wrapper over EnumExtensions.GetAttachBinderData, so the report type's binder
            // text is read in one place.
            return EnumExtensions.GetAttachBinderData(reportEnum);
        }
        /// <summary>
        /// 获取查询类型
        /// </summary>
        /// <returns></returns>
        private ReportItemType GetItemType()
        {
            // Maps the level chosen in ComboBox_LevelSearch to the download's ReportItemType and
            // builds the default file name. For Plan the name is Resources.Plan + binder text +
            // Resources.Dash + ComboBox_Time.DateTimeString. RItemType.None and any unknown value
            // fall to Account and leave _filePath2 as it was.
            switch (_searchType)
            {
                case RItemType.Account:
                    // Only the Account and Plan branches assign _level; the other branches leave
                    // whatever value _level already held, and threadCreatReport_Event passes that
                    // value on.
                    _level = Level.Account;
                    _filePath2 = Properties.Resources.Account + GetAttachBinderDataToString(ReportType) + Properties.Resources.Dash +
                                     ComboBox_Time.DateTimeString;
                    return ReportItemType.Account;
                case RItemType.Plan:
                    _filePath2 = Properties.Resources.Plan + GetAttachBinderDataToString(ReportType) + Properties.Resources.Dash +
                                     ComboBox_Time.DateTimeString;
                    _level = Level.Plan;
                    return ReportItemType.Plan;
                case RItemType.Group:
                    _filePath2 = Properties.Resources.Group + GetAttachBinderDataToString(ReportType) + Properties.Resources.Dash +
                                     ComboBox_Time.DateTimeString;
                    return ReportItemType.Group;
                case RItemType.Keyword:
                    _filePath2 = Properties.Resources.Keyword + GetAttachBinderDataToString(ReportType) + Properties.Resources.Dash +
                                     ComboBox_Time.DateTimeString;
                    return ReportItemType.Keyword;
                case RItemType.Idea:
                    _filePath2 = Properties.Resources.Idea + GetAttachBinderDataToString(ReportType) + Properties.Resources.Dash +
                                     ComboBox_Time.DateTimeString;
                    return ReportItemType.Idea;
                case RItemType.Sublink:
                    _filePath2 = Properties.Resources.Sublink + GetAttachBinderDataToString(ReportType) + Properties.Resources.Dash +
                                     ComboBox_Time.DateTimeString;
                    return ReportItemType.Sublink;
                case RItemType.SearchWord:
                    _filePath2 = Properties.Resources.SearchWord + GetAttachBinderDataToString(ReportType) + Properties.Resources.Dash +
                                     ComboBox_Time.DateTimeString;
                    return ReportItemType.SearchWord;
                default:
                    return ReportItemType.Account;
            }
        }
        /// <summary>
        /// 检查token是否过期
        /// </summary>
        /// <returns></returns>
        private bool CheckAccessToken()
        {
            // Builds a command manager for this account's report key; CheckAccessTokenComand's
            // result decides whether create and re-download go ahead.
            var cm = new ComandManager(_reportInitializeInfo, DataType.MReport);
            bool flag = false;
            flag = cm.CheckAccessTokenComand(_selectAccount, true);
            return flag;
        }
        /// <summary>
        /// 创建报表按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clickCreatReport_Event(object sender, RoutedEventArgs e)
        {
            // Clears any earlier cancel request before a new download starts.
            BReportCenter.IsCancel = 0;
            try
            {
                // A false result ends the click with no dialog and no download.
                if (!CheckAccessToken())
                {
                    return;
                }
                bool flag = false;
                MReportItem reportItem=null;
                // With no stored folder, or with the placeholder text still in place, the user is
                // asked for one first. The flow continues even if that dialog is dismissed without
                // a folder.
                if (string.IsNullOrEmpty(FilePath) || FilePath.Equals(Properties.Resources.PlaceModifyFilePath))
                {
                    var setFolder = new SetFolder(_selectAccount, "");
                    setFolder.Owner = Application.Current.MainWindow;
                    setFolder.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    setFolder.ShowDialog();
                    if (setFolder.ReturnResult && !string.IsNullOrEmpty(setFolder.FolderPath))
                    {
                        FilePath = setFolder.FolderPath;
                        // The chosen folder is saved under this account's DBKey, so the next
                        // account selection reads it back.
                        CommonMethod.WriteIni(_reportInitializeInfo, FilePath);
                    }
                }
                // Builds the report item and, through GetItemType, the default name in _filePath2
                // that the confirm dialog shows next.
                reportItem = GetReportitem();

                var confrimInfo = new ConfrimInfo(reportItem, _selectAccount);
                confrimInfo.Owner = System.Windows.Application.Current.MainWindow;
                confrimInfo.FileName = _filePath2;
                // The dialog gets a back-reference to this control.
                confrimInfo.mainControl = this;
                confrimInfo.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                confrimInfo.ShowDialog();
                // The name the user confirmed replaces the default; if the dialog is cancelled,
                // nothing downloads and the buttons keep their state.
                if (confrimInfo.ReturnResult)
                {
                    reportItem.fileName = confrimInfo.FileName;
                    flag = true;
                }

                if (flag)
                {
                    //创建报表按钮 可点击状态
                    CalsOrSetBtnCreateOrDet(true, reportItem.fileName);

                    #region 添加下载后台
                    // The worker reads FilePath and _level when it runs, not when the click
                    // happened, so changing the save path during a download changes where it is
                    // saved. The account and its key are taken as it starts.
                    Thread thread = new Thread(threadCreatReport_Event);
                    // Background threads do not keep the process alive, so closing the application
                    // ends an unfinished download.
                    thread.IsBackground = true;
                    // The report item is handed to the worker as its start parameter; the worker
                    // reads the account, key and folder from fields.
                    thread.Start(reportItem);
                    #endregion
                }


            }
            catch (Exception ex)
            {
                // Any exception in the click path, including from the dialogs, is only logged; the
                // button state is not reset here.
                MyLog.Windows.Print.Error("创建资源组报表--" + ex);
            }
        }

        /// <summary>
        /// 创建报表线程
        /// </summary>
        /// <param name="o"></param>
        private void threadCreatReport_Event(object o)
        {
            // Copies the account and DB key at thread start, so a later account switch does not
            // change which records this download writes.
            MReportItem report = o as MReportItem;
            ISettingItem account = _selectAccount;
            DBKey dbKey = _reportInitializeInfo;
            // FilePath is read once here, at thread start. DownloadSuccess reads FilePath again
            // for its completion dialog after the download ends.
            string fileName = Path.Combine(FilePath, report.fileName);

            var downLoadReport = new DownLoadReport(account);
            downLoadReport.ReportItem = report;
            downLoadReport.reportControl = this;
            // isProv is true only for RegionReport; every other report type downloads without it.
            bool isProv = false;
            if (report.isRegion == ReportEnum.RegionReport)
            {
                isProv = true;
            }
            // Blocks this worker thread until DownLoadExportFile returns; its bool result decides
            // whether a record is written.
            bool flag = downLoadReport.DownLoadExportFile(fileName, report.SearchType, _level, report.startDate, report.endDate, isProv, report.isDaily);


            if (flag)
            {
                // false tells DownloadSuccess not to delete an old record, because a first
                // download has none.
                DownloadSuccess(false, report, account, dbKey);
            }


            // The history refresh and button reset run whether the download succeeded or failed,
            // so the UI always leaves the busy state.
            HistoryRecord();
            CalsOrSetBtnCreateOrDet(false,"");
        }

        /// <summary>
        /// 计数或者设置button创建下载状态
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="name"></param>
        private void CalsOrSetBtnCreateOrDet(bool flag ,string name ="")
        {
            // true puts the panel into the busy state: the create button is flagged as creating,
            // re-download is disabled, and the label shows the file name. false undoes all three.
            // The changes go through ThreadContext.Invoke because the method is also called from
            // worker threads.
            if (flag)
            {
                ThreadContext.Invoke(delegate()
                {
                    Button_CreatReport.IsCreat = true;
                    Button_ReDownload.IsEnabled = false;
                    Label_ReportName.Content = "正在下载报表  " +name;
                },Button_CreatReport);
            }
            else
            {
                ThreadContext.Invoke(delegate()
                {


                    Button_CreatReport.IsCreat = false;
                    Button_ReDownload.IsEnabled = true;
                    Label_ReportName.Content = "";
                }, Button_CreatReport);
            }
        }
        /// <summary>
        /// 下载成功添加记录
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="report"></param>
        private void DownloadSuccess(bool flag, MReportItem report, ISettingItem account, DBKey dbKey)
        {
            
            //先进行删除操作
            if (flag)
            {
                // For a re-download the old row is deleted by its reportUuid before the new one is
                // inserted, so the history keeps one row for that report.
                BReport.DeleteByReportUuid(dbKey,report.reportUuid);
            }
            
          

            //添加记录  
            var model = new MReport();
            model.Accountuuid = account.AccountUuid;
            model.StartDate = report.startDate.Date;
            model.EndData = report.endDate.Date;
            model.UpdateTime = DateTime.Now;
            // Each insert gets a new GUID, so a re-downloaded report appears under a different
            // reportUuid than before.
            model.Reportuuid = MyTools.NewGuid();
            // Search level and region flag are stored as their enum integer values; changing
            // either enum's numbering would change how stored rows read back.
            model.ReportType = (int)report.SearchType;
            model.IsDaily = report.isDaily;
            model.FileName = report.fileName;
            model.RegionOrNormal = (int)report.isRegion;
            BReport.Insert(dbKey, model);

            //创建完成后后提示
            ThreadContext.Invoke(delegate()
            {
                var downloadComplete = new DownloadComplete();
                downloadComplete.Owner = Application.Current.MainWindow;
                downloadComplete.FileName = report.fileName + Pro.ProReportCenter.Properties.Resources.Files;
                // FilePath is read at completion time, so it shows the folder current when the
                // download ends.
                downloadComplete.FilePath = FilePath;
                downloadComplete.ShowDialog();
            });
        }
        #region 报表历史
        /// <summary>
        /// 报表历史记录
        /// </summary>
        internal void HistoryRecord()
        {
            try
            {
                // The folder comes from the stored ini value for this key, not from FilePath, so
                // the history can be built before FilePath is set.
                string tempPath = CommonMethod.ReadIni(_reportInitializeInfo);
                var listr = new DownLoadReport(_selectAccount).GetHistoryRecord();
                ThreadContext.Invoke(delegate()
                {
                    // The list is rebuilt from scratch on every call; row selection and any edits
                    // made to row objects are lost.
                    _reportItemCollection.Clear();
                    if (listr != null)
                    {
                        foreach (var item in listr)
                        {
                            // Each record counts as present only if folder + fileName + ".zip"
                            // exists. For example, a record named r1 with folder D:\x is checked
                            // as D:\x\r1.zip.
                            string fileName = System.IO.Path.Combine(tempPath, item.fileName + ".zip");
                            if (File.Exists(fileName))
                            {
                                item.IsExist = true;
                                item.TipValue = item.fileName;
                            }
                            else
                            {
                                item.IsExist = false;
                                // Missing files stay in the grid with IsExist false and a tooltip
                                // telling the user to use re-download.
                                item.TipValue = "本地文件被删除，请使用重新下载！";
                            }
                            _reportItemCollection.Add(item);
                        }
                    }
                    if (_reportItemCollection.Count > 0)
                    {
                        // Selecting the first row gives the row buttons a target without a click.
                        ReportGrid.SelectedIndex = 0;
                    }
                    
                }, ReportGrid);

            }
            catch (Exception ex)
            {
                // A failure while loading records is logged and leaves the grid as it was before.
                MyLog.Windows.Print.Error(ex);
            }
        }

        #endregion
        #endregion
        #region 文件设置
        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clickOpenFolder_Event(object sender, RoutedEventArgs e)
        {
            // The text box mirrors FilePath through its setter, so this is the current save
            // folder.
            string address = TextBox_Address.Text.ToString();
            if (!string.IsNullOrEmpty(address))
            {
                if (!Directory.Exists(address))
                {
                    // The folder is created if missing so the explorer window always has something
                    // to open.
                    Directory.CreateDirectory(address);
                }
                fileOpenFolder(address);
            }
        }
        /// <summary>
        /// 更改文件路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clickSet_Event(object sender, RoutedEventArgs e)
        {
            // Opens the folder dialog pre-filled with the current folder.
            var setFolder = new SetFolder(_selectAccount, FilePath);
            setFolder.Owner = Application.Current.MainWindow;
            setFolder.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            setFolder.ShowDialog();
            if (setFolder.ReturnResult && !string.IsNullOrEmpty(setFolder.FolderPath))
            {
                FilePath = setFolder.FolderPath;
                // A new folder is stored for this account and the history is reloaded, since file
                // presence is checked against the new folder.
                CommonMethod.WriteIni(_reportInitializeInfo, FilePath);
                HistoryRecord();
            }
        
        }

        #endregion
        #region 报表组件按钮
        /// <summary>
        /// 打开文件夹或定位文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        private void fileOpenFolder(string filePath,string fileName="")
        {
            // Nothing happens if the folder does not exist. Without a file name explorer opens the
            // folder; with one it receives "/n /root," plus the combined file path.
            if (System.IO.Directory.Exists(filePath))
            {
                if(string.IsNullOrEmpty(fileName))
                System.Diagnostics.Process.Start("explorer.exe", filePath);
                else
                    System.Diagnostics.Process.Start("explorer.exe","/n /root," + Path.Combine(filePath, fileName));
            }
        }
        /// <summary>
        /// Button 定位文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clickLocatingFile_Event(object sender, RoutedEventArgs e)
        {

            // All row buttons act on the grid's selected item and do nothing when no row is
            // selected.
            var model = GetReportItemModel();
            if (model == null)
            {
                return;
            }
            string fileName = Path.Combine(FilePath, model.fileName);
            // Adds the zip extension only when the lower-cased path does not already end with it,
            // so a name already ending in .zip is not doubled.
            if (!fileName.ToLower().EndsWith(Properties.Resources.Zip))
            {
                fileName += Properties.Resources.ZipEnd;
            }
            if (File.Exists(fileName))
            {
                // The file exists, so explorer is pointed at that file. If it is missing, the code
                // falls back to opening just the folder.
                fileOpenFolder(FilePath, model.fileName+Properties.Resources.ZipEnd);
            }
            else
            {
                fileOpenFolder(FilePath);
            }
        }
        /// <summary>
        /// Button查看文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clickCheck_Event(object sender, RoutedEventArgs e)
        {

            var model = GetReportItemModel();
            if (model == null)
            {
                return;
            }
            string fileName = Path.Combine(FilePath, model.fileName);
            if (!fileName.ToLower().EndsWith(Properties.Resources.Zip))
            {
                fileName += Properties.Resources.ZipEnd;
            }
            try
            {
                if (File.Exists(fileName))
                {
                    // Opening the file for reading and closing it at once checks that it can be
                    // read; an exception here is logged and the view is skipped.
                    using (FileStream fs = System.IO.File.OpenRead(fileName))
                    {
                        fs.Close();
                    }
                }
                else
                {
                    // A missing file shows a message and stops before explorer is started.
                    MessageDialog.Show(Properties.Resources.MessageDialog2, Properties.Resources.OpenFile, System.Windows.MessageBoxButton.OK);
                    return;
                }
            }
            catch (Exception ex)
            {
                MyLog.Windows.Print.Error(Properties.Resources.OpenFile + ex);
                return;
            }


            try
            {
                System.Diagnostics.Process process = System.Diagnostics.Process.Start("Explorer.exe", fileName);
                // WaitForInputIdle blocks the UI thread until the started process is idle, so
                // MainWindowHandle can be read.
                process.WaitForInputIdle();
                int window_Width = Convert.ToInt32(System.Windows.SystemParameters.PrimaryScreenWidth);
                int window_Height = Convert.ToInt32(System.Windows.SystemParameters.PrimaryScreenHeight);
                // Moves the window to half the primary screen's size, offset a quarter across and
                // a third down. On a 1920×1080 screen it is placed at (480, 360) with size
                // 960×540.
                DllImportHelper.MoveWindow(process.MainWindowHandle, window_Width / 4, window_Height / 3, window_Width / 2, window_Height / 2, true);
            }
            catch (Exception ex)
            {
                MyLog.Windows.Print.Error(ex);
            }
        }
        /// <summary>
        /// Button重新下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clickReDownload_Event(object sender, RoutedEventArgs e)
        {
            // Clears any earlier cancel request, as in clickCreatReport_Event.
            BReportCenter.IsCancel = 0;
            if (!CheckAccessToken())
            {
                return;
            }
            MReportItem reportItem = null;
            bool flag = false;
            // The selected grid row itself is reused as the download item, so its dates, level and
            // report type are those of the earlier report.
            reportItem = GetReportItemModel();
            if (reportItem == null)
            {
                return;
            }
            //创建文件confrimInfo
            var confrimInfo = new ConfrimInfo(reportItem, _selectAccount);
            confrimInfo.Owner = System.Windows.Application.Current.MainWindow;
            confrimInfo.FileName = reportItem.fileName;
            confrimInfo.mainControl = this;
            confrimInfo.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            confrimInfo.ShowDialog();
            if (confrimInfo.ReturnResult)
            {
                flag = true;
                // The previous file name is kept in Tag before the confirmed name overwrites
                // fileName.
                reportItem.Tag = reportItem.fileName;
                reportItem.fileName = confrimInfo.FileName;
            }

            if (flag)
            {

                //创建报表按钮 可点击状态
                CalsOrSetBtnCreateOrDet(true, reportItem.fileName);

                #region 添加下载后台
                // Same background-thread pattern as a first download, but with the re-download
                // worker, which replaces the old record.
                Thread thread = new Thread(threadReCreatReport_Event);
                thread.IsBackground = true;
                thread.Start(reportItem);
                #endregion
            }
        }
        /// <summary>
        /// 重新下载报表线程
        /// </summary>
        /// <param name="o"></param>
        private void threadReCreatReport_Event(object o)
        {
            MReportItem report = o as MReportItem;
            ISettingItem account = _selectAccount;
            DBKey dbKey = _reportInitializeInfo;
            // FilePath is read once at thread start, as in threadCreatReport_Event.
            string fileName = Path.Combine(FilePath, report.fileName);

            var downLoadReport = new DownLoadReport(account);
            downLoadReport.ReportItem = report;
            downLoadReport.reportControl = this;
            bool isProv = false;
            if (report.isRegion == ReportEnum.RegionReport)
            {
                isProv = true;
            }
            // The level comes from the stored search type, not from _level: Plan reports use
            // Level.Plan and every other type uses Level.Account.
            Level level = report.SearchType == ReportItemType.Plan ? Level.Plan : Level.Account;
            bool flag = downLoadReport.DownLoadExportFile(fileName, report.SearchType, level, report.startDate, report.endDate, isProv, report.isDaily);
            //先删除原理的报表重新添加记录
            if (flag)
            {
                // true makes DownloadSuccess delete the row with this reportUuid before inserting
                // the new one.
                DownloadSuccess(true, report, account, dbKey);
            }

            // Runs on success or failure so the grid and buttons are always refreshed.
            HistoryRecord();
            CalsOrSetBtnCreateOrDet(false);
        }

        /// <summary>
        /// Button删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clickDelete_Event(object sender, RoutedEventArgs e)
        {
            var model = GetReportItemModel();
            if (model == null)
            {
                return;
            }
            // Nothing is deleted unless the user confirms with OK.
            if(MessageDialog.Show( Properties.Resources.MessageDialog, Properties.Resources.Warm,MessageBoxButton.OKCancel)== MessageBoxResult.OK)
            {
                string fileName = Path.Combine(FilePath, model.fileName);
                if (!fileName.ToLower().EndsWith(Properties.Resources.Zip))
                {
                    fileName += Properties.Resources.ZipEnd;
                }
                try
                {
                    if (File.Exists(fileName))
                    {
                        // The read probe throws if the file cannot be opened, which skips both the
                        // file delete and the record delete.
                        using (FileStream fs = System.IO.File.OpenRead(fileName))
                        {
                            fs.Close();
                        }
                        File.Delete(fileName);
                    }
                    // The record is removed even when the file was already gone, so a row for a
                    // missing file can still be cleared.
                    BReport.DeleteByReportUuid(_reportInitializeInfo, model.reportUuid);
                }
                catch (Exception)
                {
                    MyLog.QH360.Print.Error("删除报表失败！");
                    MessageDialog.Show(Properties.Resources.MessageDialog3,Properties.Resources.MessageDialog4,MessageBoxButton.OK);
                   
                    // On failure the history is not reloaded, so the grid still shows the row.
                    return;
                }
                
                 HistoryRecord();
            }
        }
        #endregion
        #region 报表类型选择
        /// <summary>
        /// 账户选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clickAccountChanged_Event(object sender, SelectionChangedEventArgs e)
        {
            var combobox = sender as ComboBox;
            // SelectedItem is null while the list is rebound in elementLoaded_Event; the handler
            // ignores that change.
            if (combobox.SelectedItem == null)
            {
                return;
            }
            _selectAccount = combobox.SelectedItem as ISettingItem;// get model
            // Each account gets its own report key, built from its AccountID, which separates both
            // the stored folder and the history rows.
            _reportInitializeInfo = new DBKey() { Key =_selectAccount.AccountID.ToString(),Type=DBType.Report};
            // History loads before FilePath is set; HistoryRecord reads the folder from the ini
            // itself, so this order works.
            HistoryRecord();
            FilePath = CommonMethod.ReadIni(_reportInitializeInfo);
            //当文件目录为空时设置如过只有一个文件目录时自动设置
            if (string.IsNullOrEmpty(FilePath)|| FilePath == Properties.Resources.PlaceModifyFilePath)
            {
                // Default folder: the largest drive, or the current directory if none is returned,
                // then Resources.FileSave, Resources.ReportCenter and the AccountID. With drive
                // D:\ and AccountID 42 that is D:\FileSave-value\ReportCenter-value\42.
                string str = ComputerHelper.GetLargestDriver();
                if (string.IsNullOrEmpty(str))
                {
                    str = System.Environment.CurrentDirectory;
                }
                if (_selectAccount != null)
                {
                    string str2 = System.IO.Path.Combine(str, Properties.Resources.FileSave);
                    string str3 = System.IO.Path.Combine(str2, Properties.Resources.ReportCenter);
                    string str4 = System.IO.Path.Combine(str3, _selectAccount.AccountID);
                    FilePath = str4;
                }
                else
                {
                    FilePath = str;
                }
                // The default is saved at once, so the next selection of this account finds a
                // stored folder.
                CommonMethod.WriteIni(_reportInitializeInfo, FilePath);
            }

        }

        /// <summary>
        /// Keeps AccountList in step with settings changes, filtered to one platform value. The
        /// combo box only shows these changes after elementLoaded_Event rebinds it.
        /// </summary>
        void MainControl_SettingChanged_Event(ISettings settings)
        {
            //绑定账户控件的数据源
            if (AccountList == null)
            {
                AccountList = new List<ISettingItem>();  
            }

            #region 根据设置事件的内容判断进行操作
            // Each of the three lists may be null; only non-null ones are applied, in the order
            // add, remove, update.
            if (settings.AddItem != null)
            {
                foreach (var item in settings.AddItem)
                {
                    if (item.Platform == PlatformType.QH360)
                    {
                        AccountList.Add(item);
                    }
                }
            }

            if (settings.RemoveItem != null)
            {
                foreach (var item in settings.RemoveItem)
                {
                    if (item.Platform == PlatformType.QH360)
                    {
                        AccountList.Remove(item);
                    }
                }
            }

            if (settings.UpdateItems != null)
            {
                foreach (var item in settings.UpdateItems)
                {
                    if (item.Platform == PlatformType.QH360)
                    {
                        // Matches by AccountID rather than by reference. If no entry matches, Find
                        // returns null, Remove does nothing and the updated item is simply added.
                        var itemT = AccountList.Find(it => it.AccountID == item.AccountID);
                        AccountList.Remove(itemT);
                        // An updated account is appended, so it moves to the end of the combo box
                        // list.
                        AccountList.Add(item);
                    }
                }
            }


            #endregion
        }
        /// <summary>
        /// 获取选中 ReportItemModel
        /// </summary>
        /// <returns></returns>
        MReportItem GetReportItemModel()
        {
            if (ReportGrid.SelectedItem != null)
            {
                // A selected item that is not an MReportItem also yields null, which every caller
                // treats as nothing selected.
                var model = ReportGrid.SelectedItem as MReportItem;
                return model;
            }
            return null;
        }

        #endregion

        #region 下拉框

        /// <summary>
        /// 报表类型选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxReportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (sender as ComboBox);
            // With zero or one items the only possible type is DataReport. Otherwise index 1 means
            // RegionReport, and anything else, including -1 during rebinding, means DataReport.
            if (comboBox.Items.Count == 0||comboBox.Items.Count<=1)
            {
                ReportType = ReportEnum.DataReport;
            }
            else
            {
                if (comboBox.SelectedIndex == 1)
                {
                    ReportType = ReportEnum.RegionReport;
                }
                else
                {
                    ReportType = ReportEnum.DataReport;
                }
            }
        }
        /// <summary>
        /// 查询类型选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxLevelSearch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (sender as ComboBox);
            //当前选择的类型
            var _comBoBoxItemType = (RItemType)comboBox.SelectedItem;
            _searchType = _comBoBoxItemType;
            //搜索字词类型选择数据报表后不进补充
            switch (_comBoBoxItemType)
            {
                case RItemType.Account:
                case RItemType.Plan:
                    // Account and Plan allow both report types. DataReport is re-inserted at index
                    // 0 and RegionReport appended, keeping the order
                    // comboBoxReportType_SelectionChanged expects.
                    if (!_items1.Contains(ReportEnum.DataReport))
                    {
                        _items1.Insert(0, ReportEnum.DataReport);
                    }
                    if (!_items1.Contains(ReportEnum.RegionReport))
                    {
                        _items1.Add(ReportEnum.RegionReport);
                    }
                    if(_isAccountListRebind)
                    {
                        ComboBox_ReportType.IsDropDownOpen = true;
                    }
                    
                    // Account and Plan always allow the daily breakdown checkbox.
                    CheckBox_DayPart.IsEnabled = true;
                    break;
                case RItemType.Group:
                case RItemType.Keyword:
                case RItemType.Idea:
                case RItemType.Sublink:
                case RItemType.SearchWord:
                    if (!_items1.Contains(ReportEnum.DataReport))
                    {
                        _items1.Insert(0, ReportEnum.DataReport);
                    }
                    // Lower levels only offer DataReport. Removing RegionReport can raise the
                    // report-type selection event, and selecting index 0 then sets ReportType to
                    // DataReport.
                    if (_items1.Contains(ReportEnum.RegionReport))
                    {
                        _items1.Remove(ReportEnum.RegionReport);
                    }
                    ComboBox_ReportType.SelectedIndex = 0;
                    if (_isAccountListRebind)
                    {
                        ComboBox_ReportType.IsDropDownOpen = true;
                    }
                   
                    // Among the lower levels only SearchWord disables the daily checkbox; its
                    // checked state is left as it was, so GetReportitem still reads it.
                    if(_searchType == RItemType.SearchWord)
                    {
                        CheckBox_DayPart.IsEnabled = false;
                    }else
                    {
                        CheckBox_DayPart.IsEnabled = true;
                    }
                    break;
                // None and unknown values change neither the report-type list nor the checkbox;
                // _searchType is still updated above.
                case RItemType.None:
                default:
                    break;
            }

        }
        #endregion
        #endregion
    }
}
