/*
 * Lists stored QH360 report-file records in a virtualized grid, with search by account name and
 * report name, and lets the user open, locate in Explorer or delete the selected file. The
 * constructor links the grid and BReportFile through delegate callbacks in both directions. The
 * grid asks for row ids by position and then row objects, and BReportFile pushes clear, count,
 * scroll and busy updates back to the grid. Search state is held in two SqlWhere fields that
 * filter labels set or clear, and DoSearchEvent rebuilds the index from whichever are set. The
 * keys of BReportFile.DicIndexPos are the ids of the selected records; the grid and every button
 * handler share this dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Windows.Controls;
using Pro.Bll.QH360CampaignReport;
using Pro.Bll.QH360Campaigns;
using Pro.Bll.QH360GroupReport;
using Pro.Bll.QH360KeywordReport;
using Pro.Bll.QH360Keywords;
using Pro.Bll.QH360RealtimeMatchReport;
using Pro.Bll.QH360RealtimeQueryReport;
using Pro.Bll.QH360RealtimeReport;
using Pro.Bll.QH360ReportFile;
using Pro.Bll.QH360SolutionReport;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using MelriRio.Component.DataGridComponent;
using MelriRio.Component.TreeGridComponent;
using Pro.Log;
using Pro.Model;
using Pro.Model.QH360CampaignReport;
using Pro.Model.QH360Campaigns;
using Pro.Model.QH360GroupReport;
using Pro.Model.QH360KeywordReport;
using Pro.Model.QH360Keywords;
using Pro.Model.QH360RealtimeMatchReport;
using Pro.Model.QH360RealtimeQueryReport;
using Pro.Model.QH360RealtimeReport;
using Pro.Model.QH360ReportFile;
using Pro.Model.QH360SolutionReport;
using Pro.Model.QH360SolutionReport.View;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformQH360;
using Pro.ProReportCenter.QH360.Global;
using Pro.ProReportCenter.QH360.Manager;
using Pro.RoutedProtocol;
using Pro.Model.Enum;

namespace Pro.ProReportCenter.QH360.CenterGrid
{
    public partial class ReportManage : UserControlTemplate 
    {
        /// <summary>
        /// Created on the first settings event and kept to QH360 accounts only, updated by
        /// MainControl_SettingChanged_Event.
        /// </summary>
        private ObservableCollection<ISettingItem> AccountList = null;      //账户源

        private ListCollectionView listView;
        /// <summary>
        /// Names the QH360ReportFile table; every BReportFile query and LoadReportFileHelper here
        /// is given this key.
        /// </summary>
        private DBKey currentKey;

        #region 构造函数和局部变量

        /// <summary>
        /// Filter chip for the account-name condition; its FilterContext text later tells the close
        /// handler which condition to drop.
        /// </summary>
        private FilterLabel flabel_Account;
        /// <summary>
        /// Filter chip for the report-name condition, paired with ReportWhere.
        /// </summary>
        private FilterLabel flabel_Name;
        public ReportManage()
        {
            InitializeComponent();

            //登陆成功以后，该界面会收到该事件
            this.SettingChanged_Event += MainControl_SettingChanged_Event;

            // Both text boxes react only to the Return key; the buttons beside them run the same
            // search on click.
            this.TextBox_NameSearch.KeyDown += TextBox_NameSearch_KeyDown;
            this.TextBox_NameSearch_Account.KeyDown += TextBox_NameSearch_Account_KeyDown;
            this.Button_NameSearch_Account.Click += Button_NameSearch_Account_Click;
            this.Button_NameSearch.Click += Button_NameSearch_Click;
            // The first index load waits for Loaded, after all callbacks below are wired.
            this.Loaded += DataReport_Loaded;

            // Set before any handler can run, because every load and query below passes this key.
            currentKey = new DBKey() { Type = DBType.QH360ReportFile };
            this.Button_Open.Click += Button_Open_Click;
            this.Button_LocatingFile.Click += Button_LocatingFile_Click;
            this.Button_Delete.Click += Button_Delete_Click;

            #region 报告文件列表控件初始化
            // The grid does not hold a full collection: it asks for ids by position range and then
            // for row objects, through the delegates set here.
            ReportFileGrid.MScrollBar = ReportFileScrollBar;
            ReportFileGrid.InitControl();
            ReportFileGrid.ProCopyItem = ReportFileProCopyItem;
            ReportFileGrid.ProGetIndexByPost = ReportFileProGetIndexByPost;
            ReportFileGrid.ProLoadDataByPost = ReportFileProLoadDataByPost;
            ReportFileGrid.ProSetSelectValue = ReportFileProSetSelectValue;
            ReportFileGrid.ProSortBindingDataIndex = ReportFileProSortBindingDataIndex;
            ReportFileGrid.ProSelectCountChanged = ReportFileProSelectCountChanged;
            // The grid writes selections into this dictionary, and the Open, Locate and Delete
            // handlers read its keys as record ids.
            ReportFileGrid.DicIndexPos = BReportFile.DicIndexPos;
            // Mouse moves anywhere over the control are forwarded to the grid via
            // ReportFileGrid_PreviewMouseMove.
            this.PreviewMouseMove += this.ReportFileGrid_PreviewMouseMove;

            // Reverse direction: BReportFile calls these when it clears, rebinds, updates, scrolls
            // or becomes busy.
            BReportFile.ProClearMateInfo = ReportFileProClearMateInfo;
            BReportFile.ProBindingGridData = ReportFileProBindingGridData;
            BReportFile.ProUpdateGridData = ReportFileProUpdateGridData;
            BReportFile.ProUpdateGridSrcoll = ReportFileProUpdateGridSrcoll;
            BReportFile.ProUpdateGridBusy = ReportFileProUpdateGridBusy;
            #endregion

            // Filter chips are built after the grid so their close events can trigger
            // DoSearchEvent safely.
            InitFilterLabel();
        }

        #endregion
        #region 查询功能

        /// <summary>
        /// Both chips start collapsed and are inserted at index 0, so flabel_Name ends up in front
        /// of flabel_Account. Registering them in HeaderList lets FilterHeaderVisibilityAll hide
        /// both together.
        /// </summary>
        private void InitFilterLabel()
        {
            flabel_Account = new FilterLabel()
            {
                FilterHeader = "文本搜索",
                Visibility = Visibility.Collapsed,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 15, 0),
                Height = 25,
                Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fceee9"))
            };
            Filter_LabelControl.MainStackPanel.Children.Insert(0, flabel_Account);
            Filter_LabelControl.HeaderList.Add(flabel_Account);

            // Closing either chip and the control's own text-close event all go to the same
            // handler.
            flabel_Account.ConditionCloseEvent += new System.Windows.RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);

            flabel_Name = new FilterLabel()
            {
                FilterHeader = "文本搜索",
                Visibility = Visibility.Collapsed,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Margin = new Thickness(0, 0, 15, 0),
                Height = 25,
                Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#fceee9"))
            };
            Filter_LabelControl.MainStackPanel.Children.Insert(0, flabel_Name);
            Filter_LabelControl.HeaderList.Add(flabel_Name);

            flabel_Name.ConditionCloseEvent += new System.Windows.RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);

            Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);
            Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);
        }
        /// <summary>
        /// The condition to drop is picked by the prefix ShowFilterLabel wrote into FilterContext,
        /// not by which label sent the event. When sender is not a FilterLabel, nothing is cleared
        /// but the search still reruns.
        /// </summary>
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            var _filtrate = sender as FilterLabel;
            if (_filtrate != null)
            {
                if (_filtrate.FilterContext.Contains("帐户名称"))
                {
                    TextBox_NameSearch_Account.Text = "";
                    ClearAccountWhere();
                }
                else if (_filtrate.FilterContext.Contains("报告名称"))
                {
                    TextBox_NameSearch.Text = "";
                    ClearReportWhere();
                }
                // Emptying the context means a later close on this chip matches neither prefix.
                _filtrate.FilterContext = "";
            }
            Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;

            // Reloads with whichever condition is still set, or with no condition at all.
            DoSearchEvent();
        }
        /// <summary>
        /// Clears everything: hides all chips, empties both text boxes, drops both conditions and
        /// reloads the index with only BReportFile's stored sorts.
        /// </summary>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            this.Filter_LabelControl.FilterHeaderVisibilityAll(Visibility.Collapsed);
            this.Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
            TextBox_NameSearch_Account.Text = "";
            TextBox_NameSearch.Text = "";

            ClearAccountWhere();
            ClearReportWhere();

            DoSearchEvent();
        }
        /// <summary>
        /// Builds the chip text and the matching SqlWhere from the trimmed text box, then reloads.
        /// Example: account text " abc " gives context "帐户名称：abc" and the condition AccountName
        /// LIKE "%abc%". Empty text gives "%%", which matches every non-null value.
        /// </summary>
        private void ShowFilterLabel(FilterLabel label)
        {
            label.Visibility = Visibility.Visible;
            if (label == flabel_Account)
            {
                label.FilterContext = "帐户名称：" + this.TextBox_NameSearch_Account.Text.Trim();
                SetAccountWhere(this.TextBox_NameSearch_Account.Text.Trim());
            }
            if (label == flabel_Name)
            {
                flabel_Name.FilterContext = "报告名称：" + this.TextBox_NameSearch.Text.Trim();
                SetReportWhere(this.TextBox_NameSearch.Text.Trim());
            }

            this.Filter_LabelControl.SetClearVisibility();

            DoSearchEvent();
        }

        /// <summary>
        /// Account search by click; ShowFilterLabel builds the condition and runs the reload.
        /// </summary>
        private void Button_NameSearch_Account_Click(object sender, RoutedEventArgs e)
        {
            SearchEvent_Event(sender, e);
            ShowFilterLabel(flabel_Account);
        }
        private void TextBox_NameSearch_Account_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchEvent_Event(sender, e);
                ShowFilterLabel(flabel_Account);
            }
        }
        /// <summary>
        /// Report-name search; same path as the account search but for flabel_Name and ReportWhere.
        /// </summary>
        private void Button_NameSearch_Click(object sender, RoutedEventArgs e)
        {
            ShowFilterLabel(flabel_Name);
        }
        private void TextBox_NameSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ShowFilterLabel(flabel_Name);
            }
        }
        /// <summary>
        /// 激活资源管理器
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="fileName">文件名,可选参数，如果没有，定位到文件夹</param>
        private void OpenFolder(string path, string fileName = "")
        {
            // Does nothing when the folder does not exist. With a file name, Explorer gets /select
            // so it opens the folder with that file highlighted, and the quotes keep paths with
            // spaces intact.
            if (Directory.Exists(path))
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    Process.Start("explorer.exe", "\"" + path + "\"");
                }
                else
                {
                    // Path.Combine returns fileName unchanged when it is already a rooted path,
                    // which is how Button_LocatingFile_Click passes it.
                    Process.Start("explorer.exe", "/select,\"" + Path.Combine(path, fileName) + "\"");
                }
            }
        }
        /// <summary>
        /// Collects the ids of every selected record. Delete accepts several at once, because the
        /// button stays enabled when more than one row is selected.
        /// </summary>
        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {

            List<string> used = new List<string>();
            if (BReportFile.DicIndexPos.Count > 0)
            {
                foreach (string item in BReportFile.DicIndexPos.Keys)
                {
                    used.Add(item);
                }
            }
            if (used.Count > 0)
            {
                 // Cancel does nothing, No removes only the records, and Yes deletes the files on
                 // disk and then the records.
                 var result = MelriRio.MessageDialog.Show("是否连同文件一起删除?", "删除", MessageBoxButton.YesNoCancel);
                 ConfigHelper.ReadIni();
                if (result == MessageBoxResult.Cancel)
                {
                }
                else if (result == MessageBoxResult.No)
                {
                    BReportFile.ReportFileDelete(currentKey, used);
                }
                else if (result == MessageBoxResult.Yes)
                {
                    // One IN condition on Id selects all chosen records in a single query.
                    var wheres = new List<SqlWhere>();
                    var where = new SqlWhere();
                    where.ColumnName = EReportFile.Id.ToString();
                    where.Connection = ConnectionSign.And;
                    where.Search = SearchSign.In;
                    where.Value = used.ToArray();
                    wheres.Add(where);

                    // Only FileName, FilePath and ReportType are read, and they are enough to
                    // rebuild each file's path on disk.
                    BReportFile.GetDataReader(currentKey, wheres, null, null, null, new IDbDataReaderCallBack((reader) =>
                    {
                        while (reader.Read())
                        {
                            // Each row has its own try/catch, so a locked or missing file does not
                            // stop the other files from being deleted.
                            try
                            {
                                string name = reader[EReportFile.FileName.ToString()].ToString();
                                string filePath = reader[EReportFile.FilePath.ToString()].ToString();
                                string suffix = "";
                                // ReportType is read as a long and narrowed to int before the enum
                                // cast.
                                var st = MyConvert.ToLong(reader[EReportFile.ReportType.ToString()]);
                                var reportType = (QH360Enum.ReportType)(int)st;
                                // Five types map to .csv and the Solution types map to .xlsx. Any
                                // other type keeps an empty suffix, so the bare name is tested.
                                // Example: FilePath "C:\Reports", FileName "k1", type Keyword
                                // gives "C:\Reports\k1.csv".
                                switch (reportType)
                                {
                                    case QH360Enum.ReportType.Campaign:
                                    case QH360Enum.ReportType.Group:
                                    case QH360Enum.ReportType.Keyword:
                                    case QH360Enum.ReportType.Creative:
                                    case QH360Enum.ReportType.DeleteKeyword:
                                        suffix = ".csv";
                                        break;
                                    case QH360Enum.ReportType.SolutionAccount:
                                    case QH360Enum.ReportType.SolutionPlan:
                                    case QH360Enum.ReportType.SolutionUnit:
                                    case QH360Enum.ReportType.SolutionIdea:
                                    case QH360Enum.ReportType.SolutionWord:
                                        suffix = ".xlsx";
                                        break;
                                    default:
                                        break;
                                }
                                var fileSavepath = Path.Combine(filePath, name + suffix);
                                if (File.Exists(fileSavepath))
                                {
                                    File.Delete(fileSavepath);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }), EReportFile.FileName, EReportFile.FilePath, EReportFile.ReportType);

                    // Runs after the reader pass, because the paths come from the rows that this
                    // call removes.
                    BReportFile.ReportFileDelete(currentKey, used);
                }
                
            }
        }
        /// <summary>
        /// Locate acts on the first selected id. The button is enabled only when exactly one record
        /// is selected (see ReportFileProSelectCountChanged).
        /// </summary>
        private void Button_LocatingFile_Click(object sender, RoutedEventArgs e)
        {
            List<string> used = new List<string>();
            if (BReportFile.DicIndexPos.Count > 0)
            {
                foreach (string item in BReportFile.DicIndexPos.Keys)
                {
                    used.Add(item);
                }
            }

            if (used.Count > 0)
            {
                var wheres = new List<SqlWhere>();
                var where = new SqlWhere();
                where.ColumnName = EReportFile.Id.ToString();
                where.Connection = ConnectionSign.And;
                where.Search = SearchSign.Eq;
                where.Value = used[0];
                wheres.Add(where);

                // The list is null-checked and then indexed at 0 for the single record matching
                // the id.
                var result = BReportFile.GetList(currentKey, wheres);
                if (result != null)
                {
                    var entity = result[0];
                    var name = entity.FileName;
                    var filePath = entity.FilePath;
                    var suffix = "";
                    var reportType = (QH360Enum.ReportType)(int)entity.ReportType;
                    // Unlike delete, every type outside the five CSV types falls back to .xlsx.
                    switch (reportType)
                    {
                        case QH360Enum.ReportType.Campaign:
                        case QH360Enum.ReportType.Group:
                        case QH360Enum.ReportType.Keyword:
                        case QH360Enum.ReportType.Creative:
                        case QH360Enum.ReportType.DeleteKeyword:
                            suffix = ".csv";
                            break;
                        default:
                            suffix = ".xlsx";
                            break;
                    }
                    var fileSavepath = Path.Combine(filePath, name + suffix);
                    if (File.Exists(fileSavepath))
                    {
                        // The full file path is passed as fileName and the folder is checked by
                        // OpenFolder; the message below appears only when the file is gone.
                        OpenFolder(filePath, fileSavepath);
                    }
                    else
                    {
                        MelriRio.MessageDialog.Show("文件已经被删除或移动，无法打开", "提示信息", MessageBoxButton.OK);
                    }
                }

            }
        }
        /// <summary>
        /// Same lookup and suffix rule as Locate, but the file itself is opened.
        /// </summary>
        private void Button_Open_Click(object sender, RoutedEventArgs e)
        {
            List<string> used = new List<string>();
            if (BReportFile.DicIndexPos.Count > 0)
            {
                foreach (string item in BReportFile.DicIndexPos.Keys)
                {
                    used.Add(item);
                }
            }
            if (used.Count > 0)
            {
                var wheres = new List<SqlWhere>();
                var where = new SqlWhere();
                where.ColumnName = EReportFile.Id.ToString();
                where.Connection = ConnectionSign.And;
                where.Search = SearchSign.Eq;
                where.Value = used[0];
                wheres.Add(where);

                var result = BReportFile.GetList(currentKey, wheres);
                if (result != null)
                {
                    var entity = result[0];
                    var name = entity.FileName;
                    var filePath = entity.FilePath;
                    var suffix = "";
                    var reportType = (QH360Enum.ReportType)(int)entity.ReportType;
                    switch (reportType)
                    {
                        case QH360Enum.ReportType.Campaign:
                        case QH360Enum.ReportType.Group:
                        case QH360Enum.ReportType.Keyword:
                        case QH360Enum.ReportType.Creative:
                        case QH360Enum.ReportType.DeleteKeyword:
                            suffix = ".csv";
                            break;
                        default:
                            suffix = ".xlsx";
                            break;
                    }
                    var fileSavepath = Path.Combine(filePath, name + suffix);
                    if (File.Exists(fileSavepath))
                    {
                        // Process.Start with a file path hands it to the shell, which opens it
                        // with the program registered for .csv or .xlsx.
                        Process.Start(fileSavepath);
                    }
                    else
                    {
                        MelriRio.MessageDialog.Show("文件已经被删除或移动，无法打开", "提示信息", MessageBoxButton.OK);
                    }
                }

            }
        }
        private void Button_ReDownload_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Selection count drives the buttons: with 0 all are disabled, with more than 1 only
        /// Delete is enabled, and with exactly 1 all are enabled. Runs through
        /// ThreadContext.InvokeOnCheck with this control, like the other callbacks that touch
        /// controls.
        /// </summary>
        public void ReportFileProSelectCountChanged()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                int selectCount = BReportFile.DicIndexPos.Count;
                if (selectCount == 0)
                {
                    Button_Open.IsEnabled = false;
                    Button_LocatingFile.IsEnabled = false;
                    Button_ReDownload.IsEnabled = false;
                    Button_Delete.IsEnabled = false;
                }
                else if (selectCount > 1)
                {
                    Button_Open.IsEnabled = false;
                    Button_LocatingFile.IsEnabled = false;
                    Button_ReDownload.IsEnabled = false;
                    Button_Delete.IsEnabled = true;
                }
                else
                {
                    Button_Open.IsEnabled = true;
                    Button_LocatingFile.IsEnabled = true;
                    Button_ReDownload.IsEnabled = true;
                    Button_Delete.IsEnabled = true;
                }
            }, this);
        }

        /// <summary>
        /// Called by the grid to mark a row selected or not; source must be a VReportFile.
        /// </summary>
        private void ReportFileProSetSelectValue(object source, bool value)
        {
            var target = source as VReportFile;
            target.ProSelected = value;
        }
        /// <summary>
        /// Passes the current count of BindingDataIndex to the grid's binding.
        /// </summary>
        public void ReportFileProBindingGridData()
        {
            ReportFileGrid.SetBindingDataIndex(BReportFile.BindingDataIndex.GetCount());
        }
        /// <summary>
        /// Empties the grid's bound rows before BReportFile loads a new index.
        /// </summary>
        public void ReportFileProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                ReportFileGrid.BindingDataClear();
            }, ReportFileGrid);
        }
        /// <summary>
        /// Queued with BeginInvoke rather than InvokeOnCheck, and any exception while setting
        /// IsBusy is swallowed so it does not reach BReportFile.
        /// </summary>
        public void ReportFileProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    ReportFileGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {
                }
            }, ReportFileGrid);
        }
        /// <summary>
        /// Refreshes the grid's scroll range from the current index count; errors are swallowed the
        /// same way.
        /// </summary>
        public void ReportFileProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    ReportFileGrid.UpdateBindingScroll(BReportFile.BindingDataIndex.GetCount());
                }
                catch (Exception)
                {
                }
            }, ReportFileGrid);
        }
        /// <summary>
        /// After updating the data index, this reruns the selection-count callback
        /// (ReportFileProSelectCountChanged) so the buttons match the selection left after a
        /// reload.
        /// </summary>
        public void ReportFileProUpdateGridData()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                ReportFileGrid.UpdateBindingDataIndex(BReportFile.BindingDataIndex.GetCount());
                if (ReportFileGrid.ProSelectCountChanged != null)
                {
                    ReportFileGrid.ProSelectCountChanged();
                }
            }, ReportFileGrid);
        }
        private void ReportFileGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            this.ReportFileGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        /// <summary>
        /// Calls Copy on the source row with the target row; both must be VReportFile.
        /// </summary>
        private void ReportFileProCopyItem(object source, object target)
        {
            var s = source as VReportFile;
            var t = target as VReportFile;
            s.Copy(t);
        }
        /// <summary>
        /// Returns the ids at positions begin to end only when the index holds more than end
        /// entries. Example: with 50 rows, begin 40 and end 49 are served, but end 50 returns an
        /// empty list rather than a partial one.
        /// </summary>
        private List<string> ReportFileProGetIndexByPost(int begin, int end)
        {
            List<string> list = new List<string>();
            if (BReportFile.BindingDataIndex != null && BReportFile.BindingDataIndex.GetCount() > end)
            {
                var nodelist = BReportFile.BindingDataIndex[begin, end];
                if (nodelist == null)
                {
                    return list;
                }
                foreach (var index in nodelist)
                {
                    list.Add(index.Index);
                }
                return list;
            }
            return list;
        }
        /// <summary>
        /// Row objects come from BReportFile by start position and count.
        /// </summary>
        private ObservableCollection<object> ReportFileProLoadDataByPost(int start, int count, List<string> indexs)
        {
            return BReportFile.LoadDataByIndex(start, count);
        }


        /// <summary>
        /// A missing column or direction restores the default order: DicIndexPos is reattached and
        /// the index reloads with BReportFile's stored wheres and sorts. Otherwise a single-column
        /// sort replaces the stored sorts. Example: header "FileName" descending gives FileName
        /// Desc.
        /// </summary>
        private void ReportFileProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                this.ReportFileGrid.DicIndexPos = BReportFile.DicIndexPos;
                LoadReportFileHelper loadReportFileHelper = new LoadReportFileHelper(this.currentKey, BReportFile.SourceWheres, BReportFile.SourceLoadSorts);
                loadReportFileHelper.LoadIndex();
            }
            else
            {
                var sqlsort = new SqlSort();
                sqlsort.ColumnName = name;

                switch (sortDirection.GetValueOrDefault())
                {
                    case ListSortDirection.Ascending:
                        sqlsort.Order = Order.Asc;
                        break;
                    case ListSortDirection.Descending:
                        sqlsort.Order = Order.Desc;
                        break;
                    default:
                        sqlsort.Order = Order.Asc;
                        break;
                }
                // The stored wheres are kept, so sorting does not change which rows are listed.
                var loadReportFileHelper = new LoadReportFileHelper(this.currentKey, BReportFile.SourceWheres, new List<SqlSort> { sqlsort });
                loadReportFileHelper.LoadIndex();
            }
        }
        #endregion

        #region Search

        #region 全局共享
        /// <summary>
        /// Combines the account and report conditions with And, using an empty list when neither is
        /// set, and keeps BReportFile's stored sort order.
        /// </summary>
        public void DoSearchEvent()
        {
            //按照账户名称查询
            //按照文件名称查询
            List<SqlWhere> wheres = new List<SqlWhere>();
            if (AccountWhere != null)
            {
                wheres.Add(AccountWhere);
            }
            if (ReportWhere != null)
            {
                wheres.Add(ReportWhere);
            }
             
            LoadReportFileHelper loadReportFileHelper = new LoadReportFileHelper(this.currentKey, wheres, BReportFile.SourceLoadSorts);
            loadReportFileHelper.LoadIndex();
        }
        #endregion
        #region LocalSearch
        /// <summary>
        /// 帐户名称查询条件
        /// </summary>
        private SqlWhere AccountWhere;
        /// <summary>
        /// Report-name condition; null means no filter on FileName.
        /// </summary>
        private SqlWhere ReportWhere;
        /// <summary>
        /// Builds a LIKE condition on AccountName with % on both sides, so any substring matches.
        /// Example: "abc" gives "%abc%". Any % or _ typed by the user also acts as a LIKE wildcard.
        /// </summary>
        public void SetAccountWhere(string name)
        {
            AccountWhere = new SqlWhere();
            AccountWhere.ColumnName = EReportFile.AccountName.ToString();
            AccountWhere.Connection = ConnectionSign.And;
            AccountWhere.Search = SearchSign.Like;
            AccountWhere.Value = "%" + name.Trim() + "%";
        }
        /// <summary>
        /// Dropping the condition to null leaves it out of the next DoSearchEvent.
        /// </summary>
        public void ClearAccountWhere()
        {
            AccountWhere = null;
        }
        /// <summary>
        /// Same pattern on the FileName column, which stores the name without its extension.
        /// </summary>
        public void SetReportWhere(string name)
        {
            ReportWhere = new SqlWhere();
            ReportWhere.ColumnName = EReportFile.FileName.ToString();
            ReportWhere.Connection = ConnectionSign.And;
            ReportWhere.Search = SearchSign.Like;
            ReportWhere.Value = "%" + name.Trim() + "%";
        }
        /// <summary>
        /// Null removes the report-name filter from the next search.
        /// </summary>
        public void ClearReportWhere()
        {
            ReportWhere = null;
        }
        /// <summary>
        /// The account-name search path calls this before ShowFilterLabel; it reads the trimmed
        /// account text into a local.
        /// </summary>
        private void SearchEvent_Event(object sender, RoutedEventArgs e)
        {
            
            var strNameSearch_Account = this.TextBox_NameSearch_Account.Text.Trim();
        }
        #endregion



        #endregion

        #region 初始化
        //初始化数据
        private void DataReport_Loaded(object sender, RoutedEventArgs e)
        {
            // The first load uses the wheres and sorts BReportFile already holds, not the local
            // AccountWhere and ReportWhere.
            LoadReportFileHelper loadReportFileHelper = new LoadReportFileHelper(this.currentKey, BReportFile.SourceWheres, BReportFile.SourceLoadSorts);
            loadReportFileHelper.LoadIndex();
        }

        /// <summary>
        /// 登陆状态变化，更新账户源
        /// </summary>
        /// <param name="iSettings"></param>
        private void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            // Created lazily, so the list exists once the first settings event has arrived.
            if (this.AccountList == null)
                this.AccountList = new ObservableCollection<ISettingItem>();

            // Only QH360 items are kept. An equal item already present is removed first, so the
            // new instance replaces it and moves to the end.
            if (iSettings.AddItem != null)
                foreach (var item in iSettings.AddItem)
                {
                    if (item.Platform == PlatformType.QH360)
                    {
                        if (this.AccountList.Contains(item))
                        {
                            this.AccountList.Remove(item);
                        }
                        this.AccountList.Add(item);
                    }
                }

            // Removing an item not in the list just returns false from ObservableCollection.Remove
            // and changes nothing.
            if (iSettings.RemoveItem != null)
                foreach (var item in iSettings.RemoveItem)
                {
                    if (item.Platform == PlatformType.QH360)
                    {
                        this.AccountList.Remove(item);
                    }
                }

            // Updates match by AccountID rather than by equality, and the replacement is appended
            // at the end of the list.
            if (iSettings.UpdateItems != null)
                foreach (var it in iSettings.UpdateItems)
                {
                    if (it.Platform == PlatformType.QH360)
                    {
                        // An account never added to the list is simply added.
                        var item = this.AccountList.Where(i => i.AccountID == it.AccountID).FirstOrDefault();
                        this.AccountList.Remove(item);
                        this.AccountList.Add(it);
                    }

                }

        }
        #endregion
    }
}
