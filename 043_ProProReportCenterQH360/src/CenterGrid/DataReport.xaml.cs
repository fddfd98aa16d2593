/*
 * Shows and exports account performance reports in five scrolling grids: keyword, idea, sublink,
 * search-word and region. The constructor pairs each grid with its business class through
 * delegates. The grid asks for row copies, index keys, row pages, sorting and selection. The
 * business class calls back to clear, rebind, update, rescroll and mark the grid busy. A change of
 * account, confirmed dates, level, type or daily split goes through RefreshReportView. It
 * downloads data under a progress dialog, builds a grouped SQL query from reportType, reportLevel
 * and reportSummaryType, and loads its index. Export writes a CSV through BReportCenterEE and
 * records the file.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Pro.Bll;
using Pro.Bll.QH360Report;
using Pro.Bll.QH360ReportFile;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
using MelriRio.Progress;
using MelriRio.Progress.ProgressHandler;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum.QH360Enum;
using Pro.Model.QH360Report;
using Pro.Model.QH360ReportFile;
using Pro.ProjectInterfaces;
using Pro.ProReportCenter.QH360.Control;
using Pro.ProReportCenter.QH360.Manager;
using Pro.RoutedProtocol;
using Microsoft.Windows.Controls;
using MelriRio.Progress.ProgressHandlerV2;
using System.Collections.Generic;

namespace Pro.ProReportCenter.QH360.CenterGrid
{
    /// <summary>
    ///     DataReport.xaml 的交互逻辑
    /// </summary>
    public partial class DataReport
    {
        /// <summary>
        /// Business object for the selected account. It is replaced when the account changes, on
        /// each export and after a cancelled download; the account-change and cancel paths close
        /// the old one first.
        /// </summary>
        private BReportCenterEE ReportCenter;

        /// <summary>
        /// Name without extension, chosen in the export confirmation dialog; ExportReportWorkFun
        /// appends ".csv" and ReportFileAdd stores it.
        /// </summary>
        private string reportFileName = "";
        /// <summary>
        /// Folder chosen in the export confirmation dialog, joined with reportFileName to form the
        /// CSV path.
        /// </summary>
        private string reportFilePath = "";
        /// <summary>
        /// Progress dialog of the running download or export; each run creates a new one.
        /// </summary>
        private CancelProgress progressBar;
        /// <summary>
        /// QH360 accounts known to this page, kept in step by MainControl_SettingChanged_Event and
        /// shown in the account picker; null until the first settings event.
        /// </summary>
        private ObservableCollection<ISettingItem> AccountList = null;
        /// <summary>
        /// Database key built from the selected account's ID; RefreshReportView does nothing while
        /// it is null, and every sort callback passes it to LoadIndexHelper.
        /// </summary>
        private DBKey currentKey;
        /// <summary>
        /// Start of the selected range at day precision; read by the download, the SQL date filter,
        /// the summary date label, the file name and the file record.
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// End of the selected range; DateOperation stores it so that it is not before startTime.
        /// </summary>
        private DateTime endTime;
        /// <summary>
        /// Account the reports are for; null until one is picked, and reset to null when a settings
        /// change removes it, after which export asks for an account.
        /// </summary>
        private ISettingItem currentAccount = null;

        // value是(int)ReportType.
        private ReportType reportType;
        // value是(int)ReportLevel.
        private ReportLevel reportLevel;
        // value是(int)ReportSummaryType.
        private ReportSummaryType reportSummaryType;

        // 忽略汇总按天和全部数据的复选框事件 
        private bool IgnoreCheck = false;
        private bool IsCancel = false;
        /// <summary>
        /// Text shown in the "导出失败" dialog when an export does not succeed.
        /// </summary>
        private string ErrorMessage = "";
        /// <summary>
        /// Result of the last export, written by ExportReportWorkFun and read by the export click
        /// handler after the progress dialog returns.
        /// </summary>
        private bool IsSuccess = false;

        /// <summary>
        /// The first view is the account-level idea report, summed over the whole range.
        /// </summary>
        public DataReport()
        {
            InitializeComponent();

            Loaded += DataReport_Loaded;
            Button_ExportReport.Click += Button_ExportReport_Click;
            SettingChanged_Event += MainControl_SettingChanged_Event;
            Button_Account.Click += Button_Account_Click;
            CheckBox_DayPart.Checked += CheckBox_DayPart_Checked;
            CheckBox_DayPart.Unchecked += CheckBox_DayPart_Unchecked;
            ComboBox_Time.SureEvent += Date_Selected;

            reportType = ReportType.ReportIdea;
            reportLevel = ReportLevel.ReportAccount;
            reportSummaryType = ReportSummaryType.TotalSummary;

            #region  报表列表
            // Each grid gets its scroll bar before InitControl, and the scroll event rebinds rows
            // for the new position. The Pro* delegates let the grid copy rows, map positions to
            // index keys, load a page of rows, sort and set selection. DicIndexPos is set to the
            // business class's position map.
            DataKeywordGrid.MScrollBar = DataKeywordScrollBar;
            DataKeywordGrid.MScrollBar.Scroll += KeywordMScrollBar_Scroll;
            DataKeywordGrid.InitControl();
            DataKeywordGrid.ProCopyItem = DataKeywordProCopyItem;
            DataKeywordGrid.ProGetIndexByPost = DataKeywordProGetIndexByPost;
            DataKeywordGrid.ProLoadDataByPost = DataKeywordProLoadDataByPost;
            DataKeywordGrid.ProSortBindingDataIndex = DataKeywordProSortBindingDataIndex;
            DataKeywordGrid.ProSetSelectValue = DataKeywordSetSelectValue;
            DataKeywordGrid.DicIndexPos = BReportKeyword.DicIndexPos;
            // All five grids hook this page's PreviewMouseMove; each handler forwards only while
            // its own report type is active.
            PreviewMouseMove += DataKeywordGrid_PreviewMouseMove;
            // These use "=", so each assignment replaces whatever handler the business class held
            // before. The business class calls them to clear rows, bind a new index, update rows,
            // resize the scroll range and toggle the busy state.
            BReportKeyword.ProClearMateInfo = DataKeywordProClearMateInfo;
            BReportKeyword.ProBindingGridData = DataKeywordProBindingGridData;
            BReportKeyword.ProUpdateGridData = DataKeywordProUpdateGridData;
            BReportKeyword.ProUpdateGridSrcoll = DataKeywordProUpdateGridSrcoll;
            BReportKeyword.ProUpdateGridBusy = DataKeywordProUpdateGridBusy;


            DataIdeaGrid.MScrollBar = DataIdeaScrollBar;
            DataIdeaGrid.MScrollBar.Scroll += IdeaMScrollBar_Scroll;
            DataIdeaGrid.InitControl();
            DataIdeaGrid.ProCopyItem = DataIdeaProCopyItem;
            DataIdeaGrid.ProGetIndexByPost = DataIdeaProGetIndexByPost;
            DataIdeaGrid.ProLoadDataByPost = DataIdeaProLoadDataByPost;
            DataIdeaGrid.ProSortBindingDataIndex = DataIdeaProSortBindingDataIndex;
            DataIdeaGrid.ProSetSelectValue = DataIdeaSetSelectValue;
            DataIdeaGrid.DicIndexPos = BReportIdea.DicIndexPos;
            PreviewMouseMove += DataIdeaGrid_PreviewMouseMove;
            BReportIdea.ProClearMateInfo = DataIdeaProClearMateInfo;
            BReportIdea.ProBindingGridData = DataIdeaProBindingGridData;
            BReportIdea.ProUpdateGridData = DataIdeaProUpdateGridData;
            BReportIdea.ProUpdateGridSrcoll = DataIdeaProUpdateGridSrcoll;
            BReportIdea.ProUpdateGridBusy = DataIdeaProUpdateGridBusy;

            DataSublinkGrid.MScrollBar = DataSublinkScrollBar;
            DataSublinkGrid.MScrollBar.Scroll += SublinkMScrollBar_Scroll;
            DataSublinkGrid.InitControl();
            DataSublinkGrid.ProCopyItem = DataSublinkProCopyItem;
            DataSublinkGrid.ProGetIndexByPost = DataSublinkProGetIndexByPost;
            DataSublinkGrid.ProLoadDataByPost = DataSublinkProLoadDataByPost;
            DataSublinkGrid.ProSortBindingDataIndex = DataSublinkProSortBindingDataIndex;
            DataSublinkGrid.ProSetSelectValue = DataSublinkSetSelectValue;
            DataSublinkGrid.DicIndexPos = BReportSublink.DicIndexPos;
            PreviewMouseMove += DataSublinkGrid_PreviewMouseMove;
            BReportSublink.ProClearMateInfo = DataSublinkProClearMateInfo;
            BReportSublink.ProBindingGridData = DataSublinkProBindingGridData;
            BReportSublink.ProUpdateGridData = DataSublinkProUpdateGridData;
            BReportSublink.ProUpdateGridSrcoll = DataSublinkProUpdateGridSrcoll;
            BReportSublink.ProUpdateGridBusy = DataSublinkProUpdateGridBusy;

            // The search-word and region grids get no DicIndexPos here; their sort callbacks
            // assign it when a sort is cleared.
            QuerywordReportGrid.MScrollBar = QuerywordReportScrollBar;
            QuerywordReportGrid.MScrollBar.Scroll += QuerywordMScrollBar_Scroll;
            QuerywordReportGrid.InitControl();
            QuerywordReportGrid.ProCopyItem = QuerywordReportProCopyItem;
            QuerywordReportGrid.ProGetIndexByPost = QuerywordReportProGetIndexByPost;
            QuerywordReportGrid.ProLoadDataByPost = QuerywordReportProLoadDataByPost;
            QuerywordReportGrid.ProSortBindingDataIndex = QuerywordReportProSortBindingDataIndex;
            QuerywordReportGrid.ProSetSelectValue = QuerywordSetSelectValue;
            PreviewMouseMove += QuerywordReportGrid_PreviewMouseMove;
            BReportQueryword.ProClearMateInfo = QuerywordReportProClearMateInfo;
            BReportQueryword.ProBindingGridData = QuerywordReportProBindingGridData;
            BReportQueryword.ProUpdateGridData = QuerywordReportProUpdateGridData;
            BReportQueryword.ProUpdateGridSrcoll = QuerywordReportProUpdateGridSrcoll;
            BReportQueryword.ProUpdateGridBusy = QuerywordReportProUpdateGridBusy;


            RegionReportGrid.MScrollBar = RegionReportScrollBar;
            RegionReportGrid.MScrollBar.Scroll += RegionMScrollBar_Scroll;
            RegionReportGrid.InitControl();
            RegionReportGrid.ProCopyItem = RegionReportProCopyItem;
            RegionReportGrid.ProGetIndexByPost = RegionReportProGetIndexByPost;
            RegionReportGrid.ProLoadDataByPost = RegionReportProLoadDataByPost;
            RegionReportGrid.ProSortBindingDataIndex = RegionReportProSortBindingDataIndex;
            RegionReportGrid.ProSetSelectValue = RegionSetSelectValue;
            PreviewMouseMove += RegionReportGrid_PreviewMouseMove;
            BReportRegion.ProClearMateInfo = RegionReportProClearMateInfo;
            BReportRegion.ProBindingGridData = RegionReportProBindingGridData;
            BReportRegion.ProUpdateGridData = RegionReportProUpdateGridData;
            BReportRegion.ProUpdateGridSrcoll = RegionReportProUpdateGridSrcoll;
            BReportRegion.ProUpdateGridBusy = RegionReportProUpdateGridBusy;
            #endregion





        }

        #region 列表滚动条

        /// <summary>
        /// Rebinds the visible keyword rows for the scroll bar's new position.
        /// </summary>
        private void KeywordMScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            DataKeywordGrid.BindindDataByScrolIndex();
        }

        /// <summary>
        /// Sets a row's selection flag for the grid; the row must be a VReportKeyword, because the
        /// cast result is used directly.
        /// </summary>
        private void DataKeywordSetSelectValue(object source, bool value)
        {
            VReportKeyword c = source as VReportKeyword;
            c.ProSelected = value;
        }

        /// <summary>
        /// Sizes the grid to the count of a newly built index. Unlike the other callbacks, it runs
        /// on the caller's thread without going through ThreadContext.
        /// </summary>
        public void DataKeywordProBindingGridData()
        {
            DataKeywordGrid.SetBindingDataIndex(
                BReportKeyword.BindingDataIndex.GetCount());
        }

        public void DataKeywordProClearMateInfo()
        {
            // The clear goes through ThreadContext.InvokeOnCheck, with the grid as target.
            ThreadContext.InvokeOnCheck(() =>
           {
               DataKeywordGrid.BindingDataClear();
           }, DataKeywordGrid);
        }

        public void DataKeywordProUpdateGridBusy(bool isbusy)
        {
            // Queued with ThreadContext.BeginInvoke, so the caller does not wait; an exception
            // while setting IsBusy stops inside the lambda.
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    DataKeywordGrid.IsBusy = isbusy;
                }
                catch (Exception ex2)
                {

                }
            }, DataKeywordGrid);
        }

        public void DataKeywordProUpdateGridSrcoll()
        {
            // Resizes the grid's scroll range to the current index count, queued without waiting.
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    DataKeywordGrid.UpdateBindingScroll(BReportKeyword.BindingDataIndex.GetCount());
                }
                catch (Exception ex2)
                {

                }
            }, DataKeywordGrid);
        }

        public void DataKeywordProUpdateGridData()
        {
            // Updates the grid to the new index count, then raises ProSelectCountChanged if anyone
            // listens, so selection totals follow the new rows.
            ThreadContext.InvokeOnCheck(() =>
            {
                DataKeywordGrid.UpdateBindingDataIndex(
                  BReportKeyword.BindingDataIndex.GetCount());
                if (DataKeywordGrid.ProSelectCountChanged != null)
                {
                    DataKeywordGrid.ProSelectCountChanged();
                }
            }, DataKeywordGrid);
        }

        private void DataKeywordGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // The keyword grid reacts to mouse moves only while the keyword report is shown.
            if (this.reportType == ReportType.ReportKeyword)
            {
                DataKeywordGrid.ParentControl_PreviewMouseMove(sender, e);
            }

        }

        /// <summary>
        /// 复制item
        /// </summary>
        private void DataKeywordProCopyItem(object source, object target)
        {
            // Copies the source row into the target with VReportKeyword.Copy; both objects must be
            // VReportKeyword.
            VReportKeyword data = source as VReportKeyword;
            VReportKeyword newData = target as VReportKeyword;
            data.Copy(newData);
        }

        /// <summary>
        /// 根据索引获取postion
        /// </summary>
        private List<string> DataKeywordProGetIndexByPost(int begin, int end)
        {
            // Collects the index keys of the nodes from begin to end. It reads only when the index
            // holds more than end entries: with 100 entries, end 99 is read and end 100 gives an
            // empty list. A null node range also gives an empty list.
            List<string> indexs = new List<string>();
            if (BReportKeyword.BindingDataIndex != null
                && BReportKeyword.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> Nodes = BReportKeyword.BindingDataIndex[begin, end];
                if (Nodes == null)
                {
                    return indexs;
                }

                foreach (IndexNode I in Nodes)
                {
                    indexs.Add(I.Index);
                }
                return indexs;
            }
            else
            {
                return indexs;
            }
        }

        /// <summary>
        /// 根据索引重新Load数据
        /// </summary>
        private ObservableCollection<object> DataKeywordProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Loads rows by position from BReportKeyword; the indexs argument is not passed on, so
            // the rows follow the business class's current index.
            return BReportKeyword.LoadDataByIndex(start, count);
        }


        /// <summary>
        /// 排序Index
        /// </summary>
        private void DataKeywordProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // A missing column or direction means the sort was cleared. The grid gets the original
            // position map back, and the index is rebuilt from the original SQL and its original
            // sorts.
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                DataKeywordGrid.DicIndexPos = BReportKeyword.DicIndexPos;
                LoadIndexHelper helper = new LoadIndexHelper(this.currentKey, BReportKeyword.SourceSql, BReportKeyword.SourceLoadSorts, ReportType.ReportKeyword);
                helper.LoadIndex();
                return;
            }

            // Otherwise a single SqlSort on the clicked column takes the place of the original
            // sorts; any direction other than the two named ones is treated as ascending.
            SqlSort t_qhSort = new SqlSort();
            t_qhSort.ColumnName = name;

            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    t_qhSort.Order = Order.Asc;
                    break;

                case ListSortDirection.Descending:
                    t_qhSort.Order = Order.Desc;
                    break;

                default:
                    t_qhSort.Order = Order.Asc;
                    break;
            }


            // Reruns the keyword SQL for the current account key with this one sort, rebuilding
            // the index that positions are read from.
            LoadIndexHelper helper1 = new LoadIndexHelper(this.currentKey, BReportKeyword.SourceSql, new List<SqlSort>() { t_qhSort }, ReportType.ReportKeyword);
            helper1.LoadIndex();
        }

        /// <summary>
        /// The idea callbacks below follow the keyword pattern, using DataIdeaGrid, BReportIdea and
        /// VReportIdea rows.
        /// </summary>
        private void IdeaMScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            DataIdeaGrid.BindindDataByScrolIndex();
        }

        private void DataIdeaSetSelectValue(object source, bool value)
        {
            VReportIdea c = source as VReportIdea;
            c.ProSelected = value;
        }

        public void DataIdeaProBindingGridData()
        {
            // Sizes the idea grid to the count of a newly built index, on the caller's thread.
            DataIdeaGrid.SetBindingDataIndex(
                BReportIdea.BindingDataIndex.GetCount());
        }

        public void DataIdeaProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                DataIdeaGrid.BindingDataClear();
            }, DataIdeaGrid);
        }

        public void DataIdeaProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    DataIdeaGrid.IsBusy = isbusy;
                }
                catch (Exception ex2)
                {

                }
            }, DataIdeaGrid);
        }

        public void DataIdeaProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    DataIdeaGrid.UpdateBindingScroll(BReportIdea.BindingDataIndex.GetCount());
                }
                catch (Exception ex2)
                {

                }
            }, DataIdeaGrid);
        }

        public void DataIdeaProUpdateGridData()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                // After the count update, selection listeners are told, as with the keyword grid.
                DataIdeaGrid.UpdateBindingDataIndex(
                  BReportIdea.BindingDataIndex.GetCount());
                if (DataIdeaGrid.ProSelectCountChanged != null)
                {
                    DataIdeaGrid.ProSelectCountChanged();
                }
            }, DataIdeaGrid);
        }

        private void DataIdeaGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // The idea grid also serves the account, plan and group data reports, because those
            // levels keep reportType at ReportIdea.
            if (this.reportType == ReportType.ReportIdea)
            {
                DataIdeaGrid.ParentControl_PreviewMouseMove(sender, e);
            }

        }

        /// <summary>
        /// 复制item
        /// </summary>
        private void DataIdeaProCopyItem(object source, object target)
        {
            VReportIdea data = source as VReportIdea;
            VReportIdea newData = target as VReportIdea;
            data.Copy(newData);
        }

        /// <summary>
        /// 根据索引获取postion
        /// </summary>
        private List<string> DataIdeaProGetIndexByPost(int begin, int end)
        {
            List<string> indexs = new List<string>();
            // Keys are returned only when end is a valid position in the idea index; otherwise the
            // list is empty.
            if (BReportIdea.BindingDataIndex != null
                && BReportIdea.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> Nodes = BReportIdea.BindingDataIndex[begin, end];
                if (Nodes == null)
                {
                    return indexs;
                }

                foreach (IndexNode I in Nodes)
                {
                    indexs.Add(I.Index);
                }
                return indexs;
            }
            else
            {
                return indexs;
            }
        }

        /// <summary>
        /// 根据索引重新Load数据
        /// </summary>
        private ObservableCollection<object> DataIdeaProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Pages idea rows by start and count from BReportIdea's current index.
            return BReportIdea.LoadDataByIndex(start, count);
        }


        /// <summary>
        /// 排序Index
        /// </summary>
        private void DataIdeaProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // Clearing the sort restores BReportIdea's position map and reloads its index with the
            // original SQL and sorts.
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                DataIdeaGrid.DicIndexPos = BReportIdea.DicIndexPos;
                LoadIndexHelper helper = new LoadIndexHelper(this.currentKey, BReportIdea.SourceSql, BReportIdea.SourceLoadSorts, ReportType.ReportIdea);
                helper.LoadIndex();
                return;
            }

            SqlSort t_qhSort = new SqlSort();
            t_qhSort.ColumnName = name;

            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    t_qhSort.Order = Order.Asc;
                    break;

                case ListSortDirection.Descending:
                    t_qhSort.Order = Order.Desc;
                    break;

                default:
                    t_qhSort.Order = Order.Asc;
                    break;
            }


            // A header sort rebuilds the idea index ordered by the clicked column alone.
            LoadIndexHelper helper1 = new LoadIndexHelper(this.currentKey, BReportIdea.SourceSql, new List<SqlSort>() { t_qhSort }, ReportType.ReportIdea);
            helper1.LoadIndex();
        }

        /// <summary>
        /// The sublink callbacks follow the same pattern, using DataSublinkGrid, BReportSublink and
        /// VReportSublink rows.
        /// </summary>
        private void SublinkMScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            DataSublinkGrid.BindindDataByScrolIndex();
        }

        private void DataSublinkSetSelectValue(object source, bool value)
        {
            VReportSublink c = source as VReportSublink;
            c.ProSelected = value;
        }

        public void DataSublinkProBindingGridData()
        {
            DataSublinkGrid.SetBindingDataIndex(
                BReportSublink.BindingDataIndex.GetCount());
        }

        public void DataSublinkProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                DataSublinkGrid.BindingDataClear();
            }, DataSublinkGrid);
        }

        public void DataSublinkProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    DataSublinkGrid.IsBusy = isbusy;
                }
                catch (Exception ex2)
                {

                }
            }, DataSublinkGrid);
        }

        public void DataSublinkProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    DataSublinkGrid.UpdateBindingScroll(BReportSublink.BindingDataIndex.GetCount());
                }
                catch (Exception ex2)
                {

                }
            }, DataSublinkGrid);
        }

        public void DataSublinkProUpdateGridData()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                DataSublinkGrid.UpdateBindingDataIndex(
                  BReportSublink.BindingDataIndex.GetCount());
                if (DataSublinkGrid.ProSelectCountChanged != null)
                {
                    DataSublinkGrid.ProSelectCountChanged();
                }
            }, DataSublinkGrid);
        }

        private void DataSublinkGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Forwards only after the sublink button has set reportType to ReportSublink.
            if (this.reportType == ReportType.ReportSublink)
            {
                DataSublinkGrid.ParentControl_PreviewMouseMove(sender, e);
            }

        }

        /// <summary>
        /// 复制item
        /// </summary>
        private void DataSublinkProCopyItem(object source, object target)
        {
            VReportSublink data = source as VReportSublink;
            VReportSublink newData = target as VReportSublink;
            data.Copy(newData);
        }

        /// <summary>
        /// 根据索引获取postion
        /// </summary>
        private List<string> DataSublinkProGetIndexByPost(int begin, int end)
        {
            List<string> indexs = new List<string>();
            // An empty list comes back when the sublink index is missing or holds no more than end
            // entries.
            if (BReportSublink.BindingDataIndex != null
                && BReportSublink.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> Nodes = BReportSublink.BindingDataIndex[begin, end];
                if (Nodes == null)
                {
                    return indexs;
                }

                foreach (IndexNode I in Nodes)
                {
                    indexs.Add(I.Index);
                }
                return indexs;
            }
            else
            {
                return indexs;
            }
        }

        /// <summary>
        /// 根据索引重新Load数据
        /// </summary>
        private ObservableCollection<object> DataSublinkProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Pages sublink rows by start and count; the index key list is not used.
            return BReportSublink.LoadDataByIndex(start, count);
        }


        /// <summary>
        /// 排序Index
        /// </summary>
        private void DataSublinkProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // Clearing the sort reloads the sublink index in its original order and restores the
            // position map.
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                DataSublinkGrid.DicIndexPos = BReportSublink.DicIndexPos;
                LoadIndexHelper helper = new LoadIndexHelper(this.currentKey, BReportSublink.SourceSql, BReportSublink.SourceLoadSorts, ReportType.ReportSublink);
                helper.LoadIndex();
                return;
            }

            SqlSort t_qhSort = new SqlSort();
            t_qhSort.ColumnName = name;

            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    t_qhSort.Order = Order.Asc;
                    break;

                case ListSortDirection.Descending:
                    t_qhSort.Order = Order.Desc;
                    break;

                default:
                    t_qhSort.Order = Order.Asc;
                    break;
            }


            // A header sort reloads the sublink index ordered by the clicked column.
            LoadIndexHelper helper1 = new LoadIndexHelper(this.currentKey, BReportSublink.SourceSql, new List<SqlSort>() { t_qhSort }, ReportType.ReportSublink);
            helper1.LoadIndex();
        }

        /// <summary>
        /// The search-word callbacks follow the same pattern, using QuerywordReportGrid,
        /// BReportQueryword and VReportQueryword rows.
        /// </summary>
        private void QuerywordMScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            QuerywordReportGrid.BindindDataByScrolIndex();
        }

        private void QuerywordSetSelectValue(object source, bool value)
        {
            VReportQueryword c = source as VReportQueryword;
            c.ProSelected = value;
        }

        public void QuerywordReportProBindingGridData()
        {
            QuerywordReportGrid.SetBindingDataIndex(
                BReportQueryword.BindingDataIndex.GetCount());
        }

        public void QuerywordReportProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                QuerywordReportGrid.BindingDataClear();
            }, QuerywordReportGrid);
        }

        public void QuerywordReportProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    QuerywordReportGrid.IsBusy = isbusy;
                }
                catch (Exception ex2)
                {

                }
            }, QuerywordReportGrid);
        }

        public void QuerywordReportProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    QuerywordReportGrid.UpdateBindingScroll(BReportQueryword.BindingDataIndex.GetCount());
                }
                catch (Exception ex2)
                {

                }
            }, QuerywordReportGrid);
        }

        public void QuerywordReportProUpdateGridData()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                QuerywordReportGrid.UpdateBindingDataIndex(
                  BReportQueryword.BindingDataIndex.GetCount());
                if (QuerywordReportGrid.ProSelectCountChanged != null)
                {
                    QuerywordReportGrid.ProSelectCountChanged();
                }
            }, QuerywordReportGrid);
        }

        private void QuerywordReportGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Forwards only after the search-word type button has been chosen.
            if (this.reportType == ReportType.ReportQueryword)
            {
                QuerywordReportGrid.ParentControl_PreviewMouseMove(sender, e);
            }

        }


        private void QuerywordReportProCopyItem(object source, object target)
        {
            VReportQueryword data = source as VReportQueryword;
            VReportQueryword newData = target as VReportQueryword;
            data.Copy(newData);
        }

        /// <summary>
        /// 根据索引获取postion
        /// </summary>
        private List<string> QuerywordReportProGetIndexByPost(int begin, int end)
        {
            List<string> indexs = new List<string>();
            // Keys are returned only when end is a valid position in the search-word index.
            if (BReportQueryword.BindingDataIndex != null
                && BReportQueryword.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> Nodes = BReportQueryword.BindingDataIndex[begin, end];
                if (Nodes == null)
                {
                    return indexs;
                }

                foreach (IndexNode I in Nodes)
                {
                    indexs.Add(I.Index);
                }
                return indexs;
            }
            else
            {
                return indexs;
            }
        }

        /// <summary>
        /// 根据索引重新Load数据
        /// </summary>
        private ObservableCollection<object> QuerywordReportProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Pages search-word rows by start and count from BReportQueryword.
            return BReportQueryword.LoadDataByIndex(start, count);
        }


        /// <summary>
        /// 排序Index
        /// </summary>
        private void QuerywordReportProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                // This is where the search-word grid gets its DicIndexPos from BReportQueryword,
                // because the constructor does not set it.
                QuerywordReportGrid.DicIndexPos = BReportQueryword.DicIndexPos;
                LoadIndexHelper helper = new LoadIndexHelper(this.currentKey, BReportQueryword.SourceSql, BReportQueryword.SourceLoadSorts, ReportType.ReportQueryword);
                helper.LoadIndex();
                return;
            }

            SqlSort t_qhSort = new SqlSort();
            t_qhSort.ColumnName = name;

            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    t_qhSort.Order = Order.Asc;
                    break;

                case ListSortDirection.Descending:
                    t_qhSort.Order = Order.Desc;
                    break;

                default:
                    t_qhSort.Order = Order.Asc;
                    break;
            }


            // A header sort reloads the search-word index ordered by the clicked column.
            LoadIndexHelper helper1 = new LoadIndexHelper(this.currentKey, BReportQueryword.SourceSql, new List<SqlSort>() { t_qhSort }, ReportType.ReportQueryword);
            helper1.LoadIndex();
        }

        /// <summary>
        /// The region callbacks follow the same pattern, using RegionReportGrid, BReportRegion and
        /// VReportRegion rows.
        /// </summary>
        private void RegionMScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            RegionReportGrid.BindindDataByScrolIndex();
        }

        private void RegionSetSelectValue(object source, bool value)
        {
            VReportRegion c = source as VReportRegion;
            c.ProSelected = value;
        }

        public void RegionReportProBindingGridData()
        {
            RegionReportGrid.SetBindingDataIndex(
                BReportRegion.BindingDataIndex.GetCount());
        }

        public void RegionReportProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                RegionReportGrid.BindingDataClear();
            }, RegionReportGrid);
        }

        public void RegionReportProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    RegionReportGrid.IsBusy = isbusy;
                }
                catch (Exception ex2)
                {

                }
            }, RegionReportGrid);
        }

        public void RegionReportProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    RegionReportGrid.UpdateBindingScroll(BReportRegion.BindingDataIndex.GetCount());
                }
                catch (Exception ex2)
                {

                }
            }, RegionReportGrid);
        }

        public void RegionReportProUpdateGridData()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                RegionReportGrid.UpdateBindingDataIndex(
                  BReportRegion.BindingDataIndex.GetCount());
                if (RegionReportGrid.ProSelectCountChanged != null)
                {
                    RegionReportGrid.ProSelectCountChanged();
                }
            }, RegionReportGrid);
        }

        private void RegionReportGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Forwards only while the region report type is active.
            if (this.reportType == ReportType.ReportRegion)
            {
                RegionReportGrid.ParentControl_PreviewMouseMove(sender, e);
            }

        }


        private void RegionReportProCopyItem(object source, object target)
        {
            VReportRegion data = source as VReportRegion;
            VReportRegion newData = target as VReportRegion;
            data.Copy(newData);
        }

        /// <summary>
        /// 根据索引获取postion
        /// </summary>
        private List<string> RegionReportProGetIndexByPost(int begin, int end)
        {
            List<string> indexs = new List<string>();
            // An empty list comes back when the region index is missing or too short for end.
            if (BReportRegion.BindingDataIndex != null
                && BReportRegion.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> Nodes = BReportRegion.BindingDataIndex[begin, end];
                if (Nodes == null)
                {
                    return indexs;
                }

                foreach (IndexNode I in Nodes)
                {
                    indexs.Add(I.Index);
                }
                return indexs;
            }
            else
            {
                return indexs;
            }
        }

        /// <summary>
        /// 根据索引重新Load数据
        /// </summary>
        private ObservableCollection<object> RegionReportProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Pages region rows by start and count from BReportRegion.
            return BReportRegion.LoadDataByIndex(start, count);
        }


        /// <summary>
        /// 排序Index
        /// </summary>
        private void RegionReportProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                // As with the search-word grid, clearing a sort is where the region grid's
                // DicIndexPos is set from BReportRegion.
                RegionReportGrid.DicIndexPos = BReportRegion.DicIndexPos;
                LoadIndexHelper helper = new LoadIndexHelper(this.currentKey, BReportRegion.SourceSql, BReportRegion.SourceLoadSorts, ReportType.ReportRegion);
                helper.LoadIndex();
                return;
            }

            SqlSort t_qhSort = new SqlSort();
            t_qhSort.ColumnName = name;

            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    t_qhSort.Order = Order.Asc;
                    break;

                case ListSortDirection.Descending:
                    t_qhSort.Order = Order.Desc;
                    break;

                default:
                    t_qhSort.Order = Order.Asc;
                    break;
            }


            // A header sort reloads the region index ordered by the clicked column.
            LoadIndexHelper helper1 = new LoadIndexHelper(this.currentKey, BReportRegion.SourceSql, new List<SqlSort>() { t_qhSort }, ReportType.ReportRegion);
            helper1.LoadIndex();
        }

        #endregion

        #region 点击事件

        /// <summary>
        /// 导出
        /// </summary>
        private void Button_ExportReport_Click(object sender, RoutedEventArgs e)
        {
            // An account is needed because the report center, the default folder and the file name
            // all come from it.
            if (currentAccount == null)
            {
                MessageDialog.Show("请选择一个账户", "提示", MessageBoxButton.OK);
                return;
            }

            if (currentAccount != null)
            {
                // A new report center for the current account is built for each export and stored
                // in ReportCenter, which the export worker and its cancel callback use.
                ReportCenter = new BReportCenterEE(currentAccount);
                string strAccountName = currentAccount.AccountName;
                // Date label for the title and file name: the start and end dates in yyyy-MM-dd
                // form joined by 至.
                string strDate = startTime.Date.ToString("yyyy-MM-dd") + "至" + endTime.ToString("yyyy-MM-dd");
                string strType = "数据报告";
                string strCountType = "";

                // The type label depends on reportType, and for idea and region reports also on
                // the level; the idea type at group level gives 推广组数据报告. A combination without its
                // own case keeps 数据报告, for example a region report at group level.
                switch (this.reportType)
                {
                    case ReportType.ReportKeyword:
                        strType = "关键词数据报告";
                        break;
                    case ReportType.ReportIdea:

                        switch (reportLevel)
                        {
                            case ReportLevel.ReportIdea:
                                strType = "创意数据报告";
                                break;
                            case ReportLevel.ReportAccount:
                                strType = "账户数据报告";
                                break;
                            case ReportLevel.ReportPlan:
                                strType = "推广计划数据报告";
                                break;
                            case ReportLevel.ReportGroup:
                                strType = "推广组数据报告";
                                break;
                            default:
                                break;
                        }

                        break;
                    case ReportType.ReportSublink:
                        strType = "子链词数据报告";
                        break;
                    case ReportType.ReportRegion:

                        switch (reportLevel)
                        {
                            case ReportLevel.ReportIdea:
                                strType = "地域报告";
                                break;
                            case ReportLevel.ReportAccount:
                                strType = "账户地域报告";
                                break;
                            case ReportLevel.ReportPlan:
                                strType = "推广计划地域报告";
                                break;

                            default:
                                break;
                        }
                        break;
                    case ReportType.ReportQueryword:
                        strType = "搜索词报告";
                        break;
                    default:
                        break;
                }

                // The daily split appends (分日) and whole-range totals append (汇总), directly after
                // the type label.
                switch (this.reportSummaryType)
                {
                    case ReportSummaryType.InfiniteSummary:
                        strCountType = "(分日)";
                        break;
                    case ReportSummaryType.TotalSummary:
                        strCountType = "(汇总)";
                        break;
                    default:
                        break;
                }

                // Default folder: the configured base path plus a subfolder named from the
                // account, so an account named A with ID 7 gets subfolder A_7.
                string path = ConfigHelper.ReadIni();
                string act = currentAccount.AccountName + "_" + currentAccount.AccountID;
                path = Path.Combine(path, act);
                // For account A, the keyword type and totals, this gives A_关键词数据报告(汇总)_ followed
                // by the date label.
                string fileName = strAccountName + "_" + strType + strCountType + "_" + strDate;

                // The user can change the folder and name in this dialog; they are taken, and the
                // export runs, only when RetunResut is true.
                ConfrimInfo item = new ConfrimInfo(strAccountName, strDate, strType, path, fileName, ".csv");
                item.ShowDialog();

                if (item.RetunResut)
                {
                    reportFilePath = item.StrSavePath;
                    reportFileName = item.StrSaveName;

                    // The export runs in ExportReportWorkFun behind an indeterminate progress
                    // dialog; cancelling calls ExportReportCancelCallback.
                    progressBar = new CancelProgress(null, "导出报告...", 0, 0, -1, ExportReportWorkFun, ExportReportCompleteFun, ExportReportCancelCallback);
                    progressBar.IsIndeterminate = true;
                    progressBar.ShowDialog();


                    // IsSuccess is read after ShowDialog returns. On success the file is recorded
                    // first, then the completion window opens over the main window with the file
                    // name and folder.
                    if (IsSuccess)
                    {
                        //下载完成后添加下载文件
                        ReportFileAdd();
                        
                        ThreadContext.Invoke(() =>
                       {
                           DownloadComplete f = new DownloadComplete
                           {
                               Owner = Application.Current.MainWindow,
                               FileName = reportFileName + ".csv",
                               FilePath = reportFilePath
                           };
                           f.ShowDialog();

                       }, null);

                    }
                    else
                    {
                        // The error dialog shows ErrorMessage.
                        MessageDialog.Show(ErrorMessage, "导出失败", MessageBoxButton.OK);
                    }
                }

            }
        }


        private void DataReport_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the account label, takes the picker's dates at day precision, and lays out
            // columns for the default report. The refresh does nothing until an account and key
            // exist.
            Label_AccountName.Content = (currentAccount == null) ? "请选择账户" : currentAccount.AccountName;
            ComboBox_Time.QuickVisible = Visibility.Visible;
            this.startTime = ComboBox_Time.StartDateTime.Date;
            this.endTime = ComboBox_Time.EndDateTime.Date; 
            ReportViewVisibleChange();
            RefreshReportView();
            // When the sublink report is off, its button is Hidden rather than Collapsed, so it
            // keeps its space in the layout.
            if (Pro.Bll.QH360Report.BReportSublink.EnableSublinkReport)
            {
                RadioButton_Sublink.Visibility = Visibility.Visible;
            }
            else
            {
                RadioButton_Sublink.Visibility = Visibility.Hidden;
            }
        }

        void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            // Handles added, removed and updated accounts in that order and ignores every other
            // platform; the list is created on the first call.
            if (AccountList == null)
            {
                AccountList = new ObservableCollection<ISettingItem>();
            }

            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem it in iSettings.AddItem)
                {
                    if (it.Platform == PlatformType.QH360)
                    {
                        // An account already in the list is removed and added again, so a repeated
                        // addition moves it to the end and does not make a duplicate.
                        if (AccountList.Contains(it))
                        {
                            AccountList.Remove(it);
                        }

                        AccountList.Add(it);
                    }

                }
            }

            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem removeItem in iSettings.RemoveItem)
                {
                    if (removeItem.Platform == PlatformType.QH360)
                    {
                        if (AccountList.Contains(removeItem))
                        {
                            AccountList.Remove(removeItem);

                            // The selection is matched by AccountUuid; after it is cleared, export
                            // asks for an account again.
                            if (currentAccount != null && currentAccount.AccountUuid == removeItem.AccountUuid)
                            {
                                currentAccount = null;
                            }
                        }
                    }
                }
            }

            if (iSettings.UpdateItems != null)
            {
                foreach (ISettingItem addItem in iSettings.UpdateItems)
                {
                    if (addItem.Platform == PlatformType.QH360)
                    {
                        // An account not yet in the list is simply added.
                        ISettingItem item =AccountList.Where(i => i.AccountID == addItem.AccountID).FirstOrDefault();
                        // The old entry is found by AccountID and replaced by the updated one,
                        // which goes to the end of the list.
                        AccountList.Remove(item);
                        AccountList.Add(addItem);
                    }
                }
            }
        }



        /// <summary>
        /// 账户管理
        /// </summary>
        private void Button_Account_Click(object sender, RoutedEventArgs e)
        {
            // The picker lists AccountList and starts with the current account selected.
            SelectAccount item = new SelectAccount();
            item.ItemsSource = AccountList;
            item.Owner = Application.Current.MainWindow;
            item.SelectedAccount = (currentAccount != null) ? currentAccount : null;
            item.ShowDialog();
            if (item.ReturnResult)
            {
                // Picking the same AccountID again changes nothing. A different account gets a new
                // key and a new report center, the old center is closed, and the report reloads.
                if (currentAccount == null || currentAccount.AccountID != item.SelectedAccount.AccountID)
                {

                    currentAccount = item.SelectedAccount;
                    Label_AccountName.Content = item.SelectedAccount.AccountName;
                    currentKey = new DBKey { Type = DBType.QH360Account, Key = currentAccount.AccountID };
                    if (ReportCenter != null)
                    {
                        ReportCenter.Close();
                    }

                    ReportCenter = new BReportCenterEE(currentAccount);

                    RefreshReportView();
                }
            }
        }



        /// <summary>
        /// 时间选择——日期变化（点击确认以前）
        /// </summary>
        private void Date_OnChecked(object sender, RoutedEventArgs e)
        {
            // Runs only after Loaded. The picker handles the change first; then the stored range
            // is checked and read back from the picker. The report is reloaded only when the date
            // is confirmed in Date_Selected.
            if (IsLoaded)
            {
                ComboBox_Time.DateChangeEvent(sender, e);
                DateOperation(startTime, endTime);
            }
        }


        /// <summary>
        /// 时间选择——日期变化（点击确认）
        /// </summary>
        private void Date_Selected(object sender, RoutedEventArgs e)
        {
            // Checks and stores the picker's range, then reloads the report for it.
            DateOperation(ComboBox_Time.StartDateTime, ComboBox_Time.EndDateTime);
            RefreshReportView();
        }

        /// <summary>
        /// 时间变化时的操作
        /// </summary>
        private void DateOperation(DateTime start, DateTime end)
        {
            // 时间间隔不能超过90天
            if ((end - start).Days > 89)
            {
                // The span counts whole days: start on day 1 and end on day 91 give 90, which is
                // over 89, so the start moves to day 2 and the range still covers 90 calendar
                // days, counting both ends.
                MessageDialog.Show("日期间隔不能超过90天！", "提示信息", MessageBoxButton.OK);
                // When the span is too long, only the picker's start is moved to 89 days
                // before the end. The fields below read the picker again, so they pick up this
                // corrected start rather than the start argument.
                ComboBox_Time.StartDateTime = end.AddDays(-89);
            }
            else if ((start - end).Days > 89)
            {
                // In the reversed case, where start is more than 89 days after end, the picker's
                // end is moved to 89 days before start.
                MessageDialog.Show("日期间隔不能超过90天！", "提示信息", MessageBoxButton.OK);
                ComboBox_Time.EndDateTime = start.AddDays(-89);
            }

            // The comparison uses the arguments. A reversed pair is stored swapped, so startTime
            // holds the earlier of the picker's two dates.
            if (DateTime.Compare(start, end) > 0)
            {
                this.endTime = ComboBox_Time.StartDateTime;
                this.startTime = ComboBox_Time.EndDateTime;
            }
            else
            {
                this.startTime = ComboBox_Time.StartDateTime;
                this.endTime = ComboBox_Time.EndDateTime;
            }
        }
        #endregion

        #region CheckBox操作
        /// <summary>
        /// 选择等级
        /// </summary>
        private void Level_OnChecked(object sender, RoutedEventArgs e)
        {
            // Acts on the checked level button, matched by its Name, and only after Loaded once
            // the controls it touches exist.
            RadioButton A = e.OriginalSource as RadioButton;
            if (IsLoaded && A != null && CheckBox_DayPart != null && RadioButton_Region != null)
            {
                string s1 = A.Name;
                switch (s1)
                {
                    // Account and plan levels keep the current reportType, so they apply to the
                    // data, region or search-word report already chosen. Only account level
                    // enables the search-word type.
                    case "RadioButton_Account":
                        CheckBox_DayPart.IsEnabled = true;
                        RadioButton_Region.IsEnabled = true;
                        RadioButton_Queryword.IsEnabled = true;
                        reportLevel = ReportLevel.ReportAccount;
                        break;

                    case "RadioButton_Plan":
                        CheckBox_DayPart.IsEnabled = true;
                        RadioButton_Region.IsEnabled = true;
                        RadioButton_Queryword.IsEnabled = false;
                        reportLevel = ReportLevel.ReportPlan;
                        break;

                    // Group and idea levels exist only for data reports, so they switch to the
                    // idea report and disable the region and search-word types.
                    case "RadioButton_Group":
                        CheckBox_DayPart.IsEnabled = true;
                        RadioButton_Region.IsEnabled = false;
                        RadioButton_Queryword.IsEnabled = false;
                        reportLevel = ReportLevel.ReportGroup;
                        reportType = ReportType.ReportIdea;
                        break;

                    case "RadioButton_Idea":
                        CheckBox_DayPart.IsEnabled = true;
                        RadioButton_Region.IsEnabled = false;
                        RadioButton_Queryword.IsEnabled = false;
                        reportLevel = ReportLevel.ReportIdea;
                        reportType = ReportType.ReportIdea;
                        break;

                    // Keyword and sublink buttons change the report type and use ReportIdea as the
                    // level, which the SQL builders group as one row per keyword or per sublink.
                    case "RadioButton_Keyword":
                        CheckBox_DayPart.IsEnabled = true;
                        RadioButton_Region.IsEnabled = false;
                        RadioButton_Queryword.IsEnabled = false;
                        reportLevel = ReportLevel.ReportIdea;
                        reportType = ReportType.ReportKeyword;
                        break;

                    case "RadioButton_Sublink":

                        CheckBox_DayPart.IsEnabled = true;
                        RadioButton_Region.IsEnabled = false;
                        RadioButton_Queryword.IsEnabled = false;
                        reportLevel = ReportLevel.ReportIdea;
                        reportType = ReportType.ReportSublink;
                        break;

                    default:
                        break;
                }
                // Column layout and the visible grid are set for the new choice, then the report
                // reloads.
                ReportViewVisibleChange();
                RefreshReportView();
            }
        }

        /// <summary>
        /// 报告类型
        /// </summary>
        private void ReportType_OnChecked(object sender, RoutedEventArgs e)
        {
            // Acts on the checked report-type button, by its Name. reportLevel is left unchanged,
            // so the level chosen before stays in effect.
            RadioButton A = e.OriginalSource as RadioButton;
            if (IsLoaded && A != null && RadioButton_Idea != null && RadioButton_Group != null && RadioButton_Sublink != null && RadioButton_Keyword != null)
            {
                string s1 = A.Name;
                switch (s1)
                {
                    // The data type goes back to the idea report with every level button enabled.
                    case "RadioButton_Data":
                        RadioButton_Account.IsEnabled = true;
                        RadioButton_Plan.IsEnabled = true;
                        RadioButton_Group.IsEnabled = true;
                        RadioButton_Keyword.IsEnabled = true;
                        RadioButton_Idea.IsEnabled = true;
                        RadioButton_Sublink.IsEnabled = true;
                        CheckBox_DayPart.IsEnabled = true;
                        reportType = ReportType.ReportIdea;
                        break;

                    // The region type allows only the account and plan levels.
                    case "RadioButton_Region":
                        RadioButton_Account.IsEnabled = true;
                        RadioButton_Plan.IsEnabled = true;
                        RadioButton_Group.IsEnabled = false;
                        RadioButton_Keyword.IsEnabled = false;
                        RadioButton_Idea.IsEnabled = false;
                        RadioButton_Sublink.IsEnabled = false;
                        CheckBox_DayPart.IsEnabled = true;
                        reportType = ReportType.ReportRegion;
                        break;

                    // The search-word type allows only the account level.
                    case "RadioButton_Queryword":
                        RadioButton_Account.IsEnabled = true;
                        RadioButton_Plan.IsEnabled = false;
                        RadioButton_Group.IsEnabled = false;
                        RadioButton_Keyword.IsEnabled = false;
                        RadioButton_Idea.IsEnabled = false;
                        RadioButton_Sublink.IsEnabled = false;
                        CheckBox_DayPart.IsEnabled = true;
                        reportType= ReportType.ReportQueryword;
                        break;

                    default:
                        break;
                }

                ReportViewVisibleChange();
                RefreshReportView();
            }
        }

        /// <summary>
        /// 按日统计
        /// </summary>
        private void CheckBox_DayPart_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecked means totals over the whole range; the view reloads unless IgnoreCheck is
            // set.
            reportSummaryType = ReportSummaryType.TotalSummary;
            if (!IgnoreCheck)
            {
                ReportViewVisibleChange();
                RefreshReportView();
            }
        }

        /// <summary>
        /// 按日统计
        /// </summary>
        private void CheckBox_DayPart_Checked(object sender, RoutedEventArgs e)
        {
            // Checked means one row per day (InfiniteSummary); the view reloads unless IgnoreCheck
            // is set.
            reportSummaryType = ReportSummaryType.InfiniteSummary;
            if (!IgnoreCheck)
            {
                ReportViewVisibleChange();
                RefreshReportView();
            }

        }

        /// <summary>
        /// 报告列表中显示的栏目
        /// </summary>
        private void ReportViewVisibleChange()
        {
            // Picks the grid for reportType, and for the level which name columns show; coarser
            // levels hide the finer columns. The ColumnFilter label gets the hidden headers as
            // comma-separated text, empty when all show. For example, the keyword report at plan
            // level shows plan name only and lists 推广组,关键词,平均排名.
            switch (reportType)
            {
                case ReportType.ReportKeyword:

                    switch (reportLevel)
                    {
                        case ReportLevel.ReportIdea:
                            SetDataKeywordColumnsVisible(true);
                            SetDataKeywordPlanColumnsVisible(true);
                            SetDataKeywordGroupColumnsVisible(true);
                            DataKeywordView_ColumnFilter.Content = "";
                            break;

                        case ReportLevel.ReportAccount:
                            SetDataKeywordPlanColumnsVisible(false);
                            SetDataKeywordGroupColumnsVisible(false);
                            SetDataKeywordColumnsVisible(false);
                            // At account level the keyword report hides plan, group, keyword and
                            // average position, leaving only the date, device and metric columns
                            // that the setters here do not touch.
                            DataKeywordView_ColumnFilter.Content = "推广计划,推广组,关键词,平均排名";
                            break;

                        case ReportLevel.ReportPlan:
                            SetDataKeywordPlanColumnsVisible(true);
                            SetDataKeywordGroupColumnsVisible(false);
                            SetDataKeywordColumnsVisible(false);
                            DataKeywordView_ColumnFilter.Content = "推广组,关键词,平均排名";
                            break;

                        case ReportLevel.ReportGroup:
                            SetDataKeywordPlanColumnsVisible(true);
                            SetDataKeywordGroupColumnsVisible(true);
                            SetDataKeywordColumnsVisible(false);
                            DataKeywordView_ColumnFilter.Content = "关键词,平均排名";
                            break;

                        default:
                            break;
                    }

                    SetDataKeywordVisible(true);
                    SetDataIdeaVisible(false);
                    SetDataSublinkVisible(false);
                    SetQuerywordReportVisible(false);
                    SetRegionReportVisible(false);

                    break;

                case ReportType.ReportIdea:

                    switch (reportLevel)
                    {
                        case ReportLevel.ReportIdea:
                            SetDataIdeaColumnsVisible(true);
                            SetDataIdeaPlanColumnsVisible(true);
                            SetDataIdeaGroupColumnsVisible(true);
                            DataIdeaView_ColumnFilter.Content = "";
                            break;

                        case ReportLevel.ReportAccount:
                            SetDataIdeaPlanColumnsVisible(false);
                            SetDataIdeaGroupColumnsVisible(false);
                            SetDataIdeaColumnsVisible(false);
                            DataIdeaView_ColumnFilter.Content = "推广计划,推广组,创意标题,创意描述1,创意描述2";
                            break;

                        case ReportLevel.ReportPlan:
                            SetDataIdeaPlanColumnsVisible(true);
                            SetDataIdeaGroupColumnsVisible(false);
                            SetDataIdeaColumnsVisible(false);
                            DataIdeaView_ColumnFilter.Content = "推广组,创意标题,创意描述1,创意描述2";
                            break;

                        case ReportLevel.ReportGroup:
                            SetDataIdeaPlanColumnsVisible(true);
                            SetDataIdeaGroupColumnsVisible(true);
                            SetDataIdeaColumnsVisible(false);
                            DataIdeaView_ColumnFilter.Content = "创意标题,创意描述1,创意描述2";
                            break;

                        default:
                            break;
                    }

                    SetDataKeywordVisible(false);
                    SetDataIdeaVisible(true);
                    SetDataSublinkVisible(false);
                    SetQuerywordReportVisible(false);
                    SetRegionReportVisible(false);
                    break;
                case ReportType.ReportSublink:

                    switch (reportLevel)
                    {
                        case ReportLevel.ReportIdea:
                            SetDataSublinkColumnsVisible(true);
                            SetDataSublinkPlanColumnsVisible(true);
                            SetDataSublinkGroupColumnsVisible(true);
                            DataSublinkView_ColumnFilter.Content = "";
                            break;

                        case ReportLevel.ReportAccount:
                            SetDataSublinkPlanColumnsVisible(false);
                            SetDataSublinkGroupColumnsVisible(false);
                            SetDataSublinkColumnsVisible(false);
                            DataSublinkView_ColumnFilter.Content = "推广计划,推广组,比翼子链名称";
                            break;

                        case ReportLevel.ReportPlan:
                            SetDataSublinkPlanColumnsVisible(true);
                            SetDataSublinkGroupColumnsVisible(false);
                            SetDataSublinkColumnsVisible(false);
                            DataSublinkView_ColumnFilter.Content = "推广组,比翼子链名称";
                            break;

                        case ReportLevel.ReportGroup:
                            SetDataSublinkPlanColumnsVisible(true);
                            SetDataSublinkGroupColumnsVisible(true);
                            SetDataSublinkColumnsVisible(false);
                            DataSublinkView_ColumnFilter.Content = "比翼子链名称";
                            break;

                        default:
                            break;
                    }

                    SetDataKeywordVisible(false);
                    SetDataIdeaVisible(false);
                    SetDataSublinkVisible(true);
                    SetQuerywordReportVisible(false);
                    SetRegionReportVisible(false);
                    break;

                case ReportType.ReportRegion:

                    switch (reportLevel)
                    {
                        // At the finest level the region report shows the plan column and clears
                        // the filter text.
                        case ReportLevel.ReportIdea:
                            SetRegionPlanNameColumnsVisible(true);
                            DataRegionView_ColumnFilter.Content = "";
                            break;

                        case ReportLevel.ReportAccount:
                            SetRegionPlanNameColumnsVisible(false);
                            DataRegionView_ColumnFilter.Content = "推广计划,地域名称";
                            break;

                        case ReportLevel.ReportPlan:
                            SetRegionPlanNameColumnsVisible(true);
                            DataRegionView_ColumnFilter.Content = "地域名称";
                            break;

                        // At group level the region columns and filter text stay as they were.
                        case ReportLevel.ReportGroup:
                            break;
                    }

                    SetDataKeywordVisible(false);
                    SetDataIdeaVisible(false);
                    SetDataSublinkVisible(false);
                    SetQuerywordReportVisible(false);
                    SetRegionReportVisible(true);
                    break;

                case ReportType.ReportQueryword:
                    // The search-word grid has no level-dependent columns here; only its filter
                    // text is cleared.
                    DataQuerywordView_ColumnFilter.Content = "";
                    SetDataKeywordVisible(false);
                    SetDataIdeaVisible(false);
                    SetDataSublinkVisible(false);
                    SetQuerywordReportVisible(true);
                    SetRegionReportVisible(false);
                    break;

                default:
                    break;

            }
        }

        #endregion
        #region 列表更新的操作
        /// <summary>
        /// 获取报告列表
        /// </summary>
        private void RefreshReportView(List<SqlSort> asorts = null)
        {
            // Needs both a key and an account. The download runs first in CreateReportWorkFun
            // behind a progress dialog. After the dialog returns, the SQL is built from the type,
            // level, split and dates at that moment, and LoadIndexHelper loads its index.
            if (currentKey != null && currentAccount != null)
            {
                progressBar = new CancelProgress(null, "获取报告...", 0, 0, -1, CreateReportWorkFun, CreateReportCompleteFun, CreateReportCancelCallback);
                progressBar.IsIndeterminate = true;
                progressBar.ShowDialog();

                string sql = GetReportSql();
                // No caller in this file passes asorts, so it is null here.
                LoadIndexHelper helper = new LoadIndexHelper(this.currentKey, sql, asorts, reportType);

                helper.LoadIndex();
            }
        }

        /// <summary>
        /// 导出报告文件
        /// </summary>
        public void ExportReportCancelCallback()
        {
            // Cancelling an export asks the report center to stop.
            ReportCenter.Cancel();
        }

        public void ExportReportCompleteFun(ProgressArgs args)
        {

        }

        public void ExportReportWorkFun(object[] tag)
        {
            // Writes the CSV to the chosen folder as name.csv for the current type and level. The
            // daily or total split is not passed. Without a report center, IsSuccess becomes
            // false.
            if (ReportCenter != null)
            {
                string filePath = Path.Combine(reportFilePath, reportFileName + ".csv");
                IsSuccess = ReportCenter.CreateDataReport(filePath, reportType, reportLevel);
            }
            else
            {
                IsSuccess = false;
            }
        }

        /// <summary>
        /// 下载数据
        /// </summary>
        public void CreateReportCancelCallback()
        {
            // Cancelling the download closes the report center and builds a new one for the
            // current account, so a later download does not use the closed one.
            ReportCenter.Close();
            ReportCenter = new BReportCenterEE(currentAccount);
        }

        public void CreateReportCompleteFun(ProgressArgs args)
        {

        }

        public void CreateReportWorkFun(object[] tag)
        {
            // Downloads data for the current report type and date range. Level and split are not
            // passed; they only shape the SQL run afterwards.
            if (ReportCenter != null)
            {
                ReportCenter.DownloadReport(reportType, startTime, endTime);
            }
        }



        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataKeywordPlanColumnsVisible(bool value)
        {
            // Collapsed takes the column out of the layout so it uses no width; every setter below
            // uses the same two-way pattern.
            if (value)
            {
                DataKeyword_PlanName.Visibility = Visibility.Visible;
            }
            else
            {
                DataKeyword_PlanName.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataKeywordGroupColumnsVisible(bool value)
        {
            if (value)
            {
                DataKeyword_GroupName.Visibility = Visibility.Visible;
            }
            else
            {
                DataKeyword_GroupName.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataKeywordColumnsVisible(bool value)
        {
            // The keyword name and average position columns are hidden and shown together.
            if (value)
            {
                DataKeyword_KeywordName.Visibility = Visibility.Visible;
                DataKeyword_RAvgPosition.Visibility = Visibility.Visible;
            }
            else
            {
                DataKeyword_KeywordName.Visibility = Visibility.Collapsed;
                DataKeyword_RAvgPosition.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataIdeaPlanColumnsVisible(bool value)
        {
            if (value)
            {
                DataIdea_PlanName.Visibility = Visibility.Visible;
            }
            else
            {
                DataIdea_PlanName.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataIdeaGroupColumnsVisible(bool value)
        {
            if (value)
            {
                DataIdea_GroupName.Visibility = Visibility.Visible;
            }
            else
            {
                DataIdea_GroupName.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataIdeaColumnsVisible(bool value)
        {
            // Idea detail is the title plus both description lines, toggled as one set.
            if (value)
            {
                DataIdea_IdeaTitle.Visibility = Visibility.Visible;
                DataIdea_IdeaDes1.Visibility = Visibility.Visible;
                DataIdea_IdeaDes2.Visibility = Visibility.Visible;
            }
            else
            {
                DataIdea_IdeaTitle.Visibility = Visibility.Collapsed;
                DataIdea_IdeaDes1.Visibility = Visibility.Collapsed;
                DataIdea_IdeaDes2.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataSublinkPlanColumnsVisible(bool value)
        {
            if (value)
            {
                DataSublink_PlanName.Visibility = Visibility.Visible;
            }
            else
            {
                DataSublink_PlanName.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataSublinkGroupColumnsVisible(bool value)
        {
            if (value)
            {
                DataSublink_GroupName.Visibility = Visibility.Visible;
            }
            else
            {
                DataSublink_GroupName.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataSublinkColumnsVisible(bool value)
        {
            if (value)
            {
                DataSublink_SublinkTitle.Visibility = Visibility.Visible;
            }
            else
            {
                DataSublink_SublinkTitle.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetRegionPlanNameColumnsVisible(bool value)
        {
            if (value)
            {
                Region_PlanName.Visibility = Visibility.Visible;
            }
            else
            {
                Region_PlanName.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataKeywordVisible(bool value)
        {
            // The five whole-grid setters are called together by ReportViewVisibleChange, which
            // makes one grid visible for each report type it handles.
            if (value)
            {
                DataKeywordView.Visibility = Visibility.Visible;
            }
            else
            {
                DataKeywordView.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataIdeaVisible(bool value)
        {
            if (value)
            {
                DataIdeaView.Visibility = Visibility.Visible;
            }
            else
            {
                DataIdeaView.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetDataSublinkVisible(bool value)
        {
            if (value)
            {
                DataSublinkView.Visibility = Visibility.Visible;
            }
            else
            {
                DataSublinkView.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetQuerywordReportVisible(bool value)
        {
            if (value)
            {
                QuerywordReportView.Visibility = Visibility.Visible;
            }
            else
            {
                QuerywordReportView.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 栏目显示和隐藏
        /// </summary>
        private void SetRegionReportVisible(bool value)
        {
            if (value)
            {
                RegionReportView.Visibility = Visibility.Visible;
            }
            else
            {
                RegionReportView.Visibility = Visibility.Collapsed;
            }
        }

        public string GetReportSql()
        {
            // Dispatches on reportType; an unknown type gives an empty string.
            switch (this.reportType)
            {
                case ReportType.ReportKeyword:
                    return GetReportKeywordSql();
                case ReportType.ReportIdea:
                    return GetReportIdeaSql();
                case ReportType.ReportSublink:
                    return GetReportSublinkSql();
                case ReportType.ReportRegion:
                    return GetReportRegionSql();

                case ReportType.ReportQueryword:
                    return GetReportQuerywordSql();

                default:
                    return "";
            }
        }
        /// <summary>
        /// In the keyword query, t_sql keeps ReportDate for daily rows, while t_sqlTo puts a fixed
        /// label of the range in its place and reports average position as 0. Both compute CPC as
        /// total cost over total clicks, and CTR as total clicks times MyTools.CtrMultiples over
        /// total impressions. Cost 30, clicks 5 and impressions 200 give a CPC of 6 and a CTR of
        /// 5×CtrMultiples/200.
        /// </summary>
        private string GetReportKeywordSql()
        {
            string sql = "";

            string t_column = "ReportUuid,KeywordID, KeywordName, GroupID, GroupName, PlanID, PlanName, DeviceType";
            // total() is SQLite's floating-point sum, so these ratios do not truncate like integer
            // division; a zero click or impression total makes that ratio NULL.
            string t_sql = "select " + t_column + ",total(Rcost) / total(Rclick) as RCpc,total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr,RAvgPosition,ReportDate,total(Rcost) Rcost,total(Rclick) Rclick,total(RImpression) RImpression  from ReportKeyword ";
            string t_sqlTo = "select " + t_column + ",total(Rcost) / total(Rclick) as RCpc,total(Rclick)*"+MyTools.CtrMultiples + "/ total(RImpression) as RCtr,0 as RAvgPosition, '" + startTime.Date.ToString("yyyy-MM-dd") + "到" + endTime.Date.ToString("yyyy-MM-dd") + "' as ReportDate, total(Rcost) Rcost,total(Rclick) Rclick,total(RImpression) RImpression from ReportKeyword  ";

            // Rows are filtered by ReportDate from the start of startTime's day, with both bounds
            // quoted through MyTools.SqlStringGetValue.
            string t_where = " where ReportDate BETWEEN " + MyTools.SqlStringGetValue(startTime.Date.ToString("yyyy-MM-dd 00:00:00")) + " and " + MyTools.SqlStringGetValue(endTime.Date.ToString("yyyy-MM-dd 59:59:59")) + " ";
            // The level chooses the GROUP BY key: KeywordID at the finest level, PlanID for plans
            // and GroupID for groups; the daily split adds ReportDate. Columns outside the
            // grouping, such as names, are taken from one row of each group.
            switch (reportLevel)
            {

                case ReportLevel.ReportIdea:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                + " group by KeywordID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by KeywordID ";
                            break;
                    }


                    break;
                case ReportLevel.ReportAccount:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            // Account totals have no GROUP BY, so the aggregates fold the whole
                            // range into one row.
                            sql = t_sqlTo + t_where
                                + "  ";
                            break;
                    }


                    break;
                case ReportLevel.ReportPlan:


                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by PlanID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by PlanID ";
                            break;
                    }



                    break;
                case ReportLevel.ReportGroup:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by GroupID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by GroupID ";
                            break;
                    }


                    break;
            }
            return sql;
        }
        /// <summary>
        /// The idea query has the same shape over ReportIdea, grouped by IdeaID at the finest level
        /// and without average position.
        /// </summary>
        private string GetReportIdeaSql()
        {
            string sql = "";

            string t_column = "ReportUuid, IdeaID, IdeaTitle, IdeaDes1, IdeaDes2, GroupID, GroupName, PlanID, PlanName, DeviceType";
            string t_sql = "select " + t_column + ",total(Rcost) / total(Rclick) as RCpc,total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr,ReportDate,total(Rcost) Rcost,total(Rclick) Rclick,total(RImpression) RImpression  from ReportIdea ";
            string t_sqlTo = "select " + t_column + ",total(Rcost) / total(Rclick) as RCpc,total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr, '" + startTime.Date.ToString("yyyy-MM-dd") + "到" + endTime.Date.ToString("yyyy-MM-dd") + "' as ReportDate, total(Rcost) Rcost,total(Rclick) Rclick,total(RImpression) RImpression from ReportIdea  ";

            string t_where = " where ReportDate BETWEEN " + MyTools.SqlStringGetValue(startTime.Date.ToString("yyyy-MM-dd 00:00:00")) + " and " + MyTools.SqlStringGetValue(endTime.Date.ToString("yyyy-MM-dd 59:59:59")) + " ";

            // The level picks IdeaID, PlanID or GroupID as the group key, with ReportDate added
            // for daily rows.
            switch (reportLevel)
            {

                case ReportLevel.ReportIdea:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                + " group by IdeaID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by IdeaID ";
                            break;
                    }


                    break;
                case ReportLevel.ReportAccount:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + "  ";
                            break;
                    }


                    break;
                case ReportLevel.ReportPlan:


                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by PlanID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by PlanID ";
                            break;
                    }



                    break;
                case ReportLevel.ReportGroup:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by GroupID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by GroupID ";
                            break;
                    }


                    break;
            }
            return sql;
        }
        /// <summary>
        /// The sublink query has the same shape over ReportSublink, grouped by SublinkID at the
        /// finest level.
        /// </summary>
        private string GetReportSublinkSql()
        {
            string sql = "";

            string t_column = "ReportUuid, SublinkID, SublinkTitle, SublinkUrl, GroupID, GroupName, PlanID, PlanName, DeviceType";
            string t_sql = "select " + t_column + ",total(Rcost) / total(Rclick) as RCpc,total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr,ReportDate, total(Rcost) Rcost,total(Rclick) Rclick,total(RImpression) RImpression  from ReportSublink ";
            string t_sqlTo = "select " + t_column + ",total(Rcost) / total(Rclick) as RCpc,total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr, '" + startTime.Date.ToString("yyyy-MM-dd") + "到" + endTime.Date.ToString("yyyy-MM-dd") + "' as ReportDate, total(Rcost) Rcost,total(Rclick) Rclick,total(RImpression) RImpression from ReportSublink  ";

            string t_where = " where ReportDate BETWEEN " + MyTools.SqlStringGetValue(startTime.Date.ToString("yyyy-MM-dd 00:00:00")) + " and " + MyTools.SqlStringGetValue(endTime.Date.ToString("yyyy-MM-dd 59:59:59")) + " ";

            switch (reportLevel)
            {

                case ReportLevel.ReportIdea:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                + " group by SublinkID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by SublinkID ";
                            break;
                    }


                    break;
                case ReportLevel.ReportAccount:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + "  ";
                            break;
                    }


                    break;
                case ReportLevel.ReportPlan:


                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by PlanID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by PlanID ";
                            break;
                    }



                    break;
                case ReportLevel.ReportGroup:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by GroupID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by GroupID ";
                            break;
                    }


                    break;
            }
            return sql;
        }
        /// <summary>
        /// The region query keeps RegionID in the grouping at every level, so even account level
        /// gives one row per region, and per day when split.
        /// </summary>
        private string GetReportRegionSql()
        {
            string sql = "";
            string t_column = "ReportUuid, RegionID, RegionName, GroupID, GroupName, PlanID, PlanName, DeviceType";
            string t_sql = "select " + t_column + ",total(Rcost) / total(Rclick) as RCpc,total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr,ReportDate, total(Rcost) Rcost,total(Rclick) Rclick,total(RImpression) RImpression  from ReportRegion ";
            string t_sqlTo = "select " + t_column + ",total(Rcost) / total(Rclick) as RCpc,total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr, '" + startTime.Date.ToString("yyyy-MM-dd") + "到" + endTime.Date.ToString("yyyy-MM-dd") + "' as ReportDate, total(Rcost) Rcost,total(Rclick) Rclick,total(RImpression) RImpression from ReportRegion  ";

            string t_where = " where ReportDate BETWEEN " + MyTools.SqlStringGetValue(startTime.Date.ToString("yyyy-MM-dd 00:00:00")) + " and " + MyTools.SqlStringGetValue(endTime.Date.ToString("yyyy-MM-dd 59:59:59")) + " ";

            switch (reportLevel)
            {

                case ReportLevel.ReportIdea:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                + " group by RegionID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by RegionID ";
                            break;
                    }


                    break;
                case ReportLevel.ReportAccount:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by RegionID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by RegionID ";
                            break;
                    }


                    break;
                case ReportLevel.ReportPlan:


                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            // Plan level gives one row per plan and region pair; daily output adds
                            // ReportDate.
                            sql = t_sql + t_where
                                  + " group by PlanID,RegionID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by PlanID,RegionID ";
                            break;
                    }



                    break;
                case ReportLevel.ReportGroup:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            // Group level gives one row per group and region pair, again with
                            // ReportDate for daily rows.
                            sql = t_sql + t_where
                                  + " group by GroupID,RegionID,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by GroupID,RegionID ";
                            break;
                    }


                    break;
            }

            return sql;
        }
        /// <summary>
        /// The search-word query reads ReportQueryword and has no cost column, so only CTR is
        /// computed.
        /// </summary>
        private string GetReportQuerywordSql()
        {
            string sql = "";
            string t_column = "ReportUuid, QuerywordName, KeywordName, IdeaID, IdeaTitle, IdeaDes1, IdeaDes2, GroupID, GroupName, PlanID, PlanName, DeviceType";
            string t_sql = "select " + t_column + ",total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr,ReportDate,total(Rclick) Rclick,total(RImpression) RImpression  from ReportQueryword ";
            string t_sqlTo = "select " + t_column + ",total(Rclick)*" + MyTools.CtrMultiples + "/ total(RImpression) as RCtr, '" + startTime.Date.ToString("yyyy-MM-dd") + "到" + endTime.Date.ToString("yyyy-MM-dd") + "' as ReportDate, total(Rclick) Rclick,total(RImpression) RImpression from ReportQueryword  ";

            string t_where = " where ReportDate BETWEEN " + MyTools.SqlStringGetValue(startTime.Date.ToString("yyyy-MM-dd 00:00:00")) + " and " + MyTools.SqlStringGetValue(endTime.Date.ToString("yyyy-MM-dd 59:59:59")) + " ";

            // Every level uses the same grouping by plan, group, keyword name, idea and search
            // word, so here only the daily split changes the query.
            switch (reportLevel)
            {

                case ReportLevel.ReportIdea:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                + " group by PlanID,GroupID,KeywordName,IdeaID,QuerywordName,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by PlanID,GroupID,KeywordName,IdeaID,QuerywordName ";
                            break;
                    }


                    break;
                case ReportLevel.ReportAccount:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by PlanID,GroupID,KeywordName,IdeaID,QuerywordName,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by PlanID,GroupID,KeywordName,IdeaID,QuerywordName ";
                            break;
                    }


                    break;
                case ReportLevel.ReportPlan:


                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by PlanID,GroupID,KeywordName,IdeaID,QuerywordName,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by PlanID,GroupID,KeywordName,IdeaID,QuerywordName ";
                            break;
                    }



                    break;
                case ReportLevel.ReportGroup:

                    switch (reportSummaryType)
                    {
                        case ReportSummaryType.InfiniteSummary:
                            sql = t_sql + t_where
                                  + " group by PlanID,GroupID,KeywordName,IdeaID,QuerywordName,ReportDate ";
                            break;
                        case ReportSummaryType.TotalSummary:
                            sql = t_sqlTo + t_where
                                + " group by PlanID,GroupID,KeywordName,IdeaID,QuerywordName ";
                            break;
                    }


                    break;
            }


            return sql;
        }


        /// <summary>
        /// 添加下载文件
        /// </summary>
        private void ReportFileAdd()
        {
            // Records the exported file's account, folder, name, range, type, level, split and
            // timestamps under the report-file key, with the enum values stored as ints. An
            // exception is logged, not rethrown, so the completion window still opens afterwards.
            try
            {
                VReportFile model = new VReportFile();
                model.AccountID = MyConvert.ToLong(currentAccount.AccountID);
                model.AccountName = currentAccount.AccountName;
                model.CreateTime = DateTime.Now;
                model.EndData = this.endTime;
                model.FilePath = reportFilePath;
                model.FileName = reportFileName;
                model.ReportLevel = (int)reportLevel;
                model.ReportSummaryType = (int)reportSummaryType;
                model.ReportType = (int)reportType;
                // Each record gets a new identifier, so exporting the same report twice creates
                // two entries.
                model.Reportuuid = MyTools.NewGuid();
                model.StartDate = this.startTime;
                model.UpdateTime = DateTime.Now;

                DBKey keyFile = new DBKey { Type = DBType.QH360ReportFile };
                BReportFile.ReportFileAdd(keyFile, model);

            }
            catch (Exception ex)
            {
                MyLog.ProReportCenterQH360.Print.Debug("Error ReportFileAdd : ", ex);
            }
        }



        #endregion
    }
}
