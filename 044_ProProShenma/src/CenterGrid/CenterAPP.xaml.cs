/*
 * Hosts the APP list view. It links the toolbar, the search box, the header filters and the
 * select-all box to the shared commands and to the BAPP data layer. Calls run both ways: the
 * virtual grid gets delegates to fetch uuids, load rows, sort and copy from BAPP, and BAPP gets
 * delegates to clear, rebind, rescroll or mark this view busy. Selection lives in
 * BAPP.DicIndexPos, keyed by uuid. The grid, the counters, the tri-state select-all box and the
 * editor all read it. Header filters build search items that are stored in
 * ShenmaGlobal.FilterArgs, and MainManager.FreshDisplay is then called to reload.
 */
using Microsoft.Windows.Controls;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Component;
using MelriRio.Filter;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace Pro.ProShenma.CenterGrid
{
    /// <summary>
    /// CenterAPP.xaml 的交互逻辑
    /// </summary>
    public partial class CenterAPP : UserControl
    {
        /// <summary>
        /// The last SelectedData handed out by GetSelectedData. It is cleared before a new instance
        /// replaces it.
        /// </summary>
        private SelectedData oldSelectedDatas;
        /// <summary>
        /// One popup is reused by every header filter button. Its confirm callback and its option
        /// source are set again each time a button opens it.
        /// </summary>
        private PopupFilter popupFilter = new PopupFilter();
        public CenterAPP()
        {
            // Must run first, because every named element used below is created by it.
            this.InitializeComponent();

            Edit_APP.Loaded += Edit_APP_Loaded;

            Button_Search.Click += Button_Search_Click;
            // Each toolbar button runs a shared command with DataType.APP as its parameter, so the
            // command acts on the APP data set.
            Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.APP);
            Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.APP);
            Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.APP);
            Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.APP);
            Button_AddAuto.Click += (s, e) => MiredorCommands.AddAutoComand.Execute(DataType.APP);
            Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.APP);
            Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.APP);
            Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.APP);
            Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.APP);
            Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.APP);
            Button_Editor_Url.Click += (s, e) => MiredorCommands.UrlEditComand.Execute(DataType.APP);
            Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.APP);
            //搜索框快捷键 回车 搜索
            this.TextBox_SearchValue.KeyDown += TextBox_SearchValue_KeyDown;

            // Each filter label event closes part of the active filter for APP and then refreshes
            // the display.
            Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;
            Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;
            Filter_LabelControl.FilterHeaderCloseEvent += Filter_LabelControl_FilterHeaderCloseEvent;
            Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;


            // Counters start at zero and are updated later when BAPP pushes counts through the
            // delegates below.
            APPRecordCount.RecordLabelStr = "/";
            APPRecordCount.RecordCountTextStr = "0";
            APPRecordCount.SelectedCountTextStr = "0";

            // The scrollbar is given to the grid before its Scroll event is hooked, so scrolling
            // rebinds the visible rows from the current position.
            CenterAPPGrid.MScrollBar = MyScrollBar;
            CenterAPPGrid.MScrollBar.Scroll += MAPPScrollBar_Scroll;

            // The grid is initialised before its callbacks are set. Through these delegates it
            // asks this control for uuids, rows, copies, selection, sorting and editor load/save
            // without calling BAPP itself.
            CenterAPPGrid.InitControl();
            CenterAPPGrid.ProCopyItem = ProCopyItem;
            CenterAPPGrid.ProGetIndexByPost = ProGetIndexByPost;
            CenterAPPGrid.ProLoadDataByPost = ProLoadDataByPost;
            CenterAPPGrid.ProSetSelectValue = ProSetSelectValue;
            CenterAPPGrid.ProSortBindingDataIndex = ProSortBindingDataIndex;
            CenterAPPGrid.ProEditorLoad = ProEditorLoad;
            CenterAPPGrid.ProEditorSave = ProEditorSave;
            CenterAPPGrid.ProSelectCountChanged = ProSelectCountChanged;
            CenterAPPGrid.ProDoubleClick = ProDoubleClick;
            // Gives the grid BAPP's selection map, so row clicks in the grid and the select-all
            // logic here work on the same selection.
            CenterAPPGrid.DicIndexPos = BAPP.DicIndexPos;

            // Mouse moves anywhere over this control are passed to the grid's own handler.
            this.PreviewMouseMove += CenterAPP_PreviewMouseMove;

            // BAPP calls back through these to clear, rebind, update, rescroll or set the busy
            // state of this view when its data changes.
            BAPP.ProClearMateInfo = ProClearMateInfo;
            BAPP.ProBindingGridData = ProBindingGridData;
            BAPP.ProUpdateGridData = ProUpdateGridData;
            BAPP.ProUpdateGridSrcoll = ProUpdateGridSrcoll;
            BAPP.ProUpdateGridBusy = ProUpdateGridBusy;

            //过滤按钮事件监听
            CenterAPPGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));
        }

        /// <summary>
        /// Handles the Checked routed event that bubbles from any ToggleButton inside the grid.
        /// Only buttons named Button_Filter open a filter, and their Tag holds the header text,
        /// which picks the column and the popup type.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            // Other toggle buttons in the grid raise the same event, so the source is checked
            // before anything else runs.
            ToggleButton btn = args.OriginalSource as ToggleButton;
            if (btn != null && btn.Name == "Button_Filter")
            {
                Dictionary<string, MSearchs> colSearch = new Dictionary<string, MSearchs>();
                // With four or more header filters already stored for APP, a TooMany popup is
                // shown and no new filter is opened.
                if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.APP, out colSearch) && colSearch != null && colSearch.Count >= 4)
                {
                    popupFilter.Popup("", btn, FilterEnum.TooMany, 2);
                    return;
                }

                //快速筛选处理
                popupFilter.Sure_Delegate = FilterSureClick;

                // Every filter button needs a Tag, because it is converted to a string here
                // without a null check.
                string tag = btn.Tag.ToString();
                switch (tag)
                {
                    // Text columns open a Custom popup with the comparison signs allowed for
                    // header searches.
                    case "APP名称":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAPP.AppName.ToString(), btn, FilterEnum.Custom);
                        break;

                    case "IOS下载地址":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAPP.MDownloadAddrIOS.ToString(), btn, FilterEnum.Custom);
                        break;

                    case "Android下载地址":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAPP.MDownloadAddrAndroid.ToString(), btn, FilterEnum.Custom);
                        break;

                    case "Android应用详情地址":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAPP.MDetailAddrAndroid.ToString(), btn, FilterEnum.Custom);
                        break;

                    // Status-like columns open a DataSource popup that lists the allowed values
                    // from BAPP.
                    case "APP状态":
                        var onlineStatu=BAPP.GeOnlineStatusComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(onlineStatu);
                        popupFilter.Popup(EAPP.OnlineStatus.ToString(), btn, FilterEnum.DataSource);
                        break;

                    case "启用/暂停":
                        var pauses = BAPP.GetPauseComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(pauses);
                        popupFilter.Popup(EAPP.Pause.ToString(), btn, FilterEnum.DataSource);
                        break;
                    // The unit and plan columns filter on EGroup and EPlan names. FilterSureClick
                    // gives these two headers their own ColumnType.
                    case "推广单元":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EGroup.GroupName.ToString(), btn, FilterEnum.Custom);
                        break;
                    case "推广计划":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);

                        popupFilter.Popup(EPlan.PlanName.ToString(), btn, FilterEnum.Custom);
                        break;
                    // The date popup needs neither a sign source nor an item source.
                    case "修改时间":

                        popupFilter.Popup(EAPP.UpdateTime.ToString(), btn, FilterEnum.Date);
                        break;

                    // The header whose text is a single space is the tag column, and its choices
                    // come from BAPP's tag source.
                    case " ":
                        var tags = BAPP.GetTagComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(tags);
                        popupFilter.Popup(EAPP.TagIds.ToString(), btn, FilterEnum.DataSource);
                        break;

                    default:
                        break;
                }
            }


        }


        /// <summary>
        /// Turns the popup result into one MSearchItem plus a label text, then stores it as the
        /// header search for this column. The headerName argument, not the column, decides the
        /// ColumnType and starts the label.
        /// </summary>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            var list = TranslateModel.FilterItemsToMyItems(values);
            SearchSign sign = TranslateModel.FilterSignToSearchSign(filterSign);
            MSearchItem item = new MSearchItem();
            item.ColumnName = column;

            // Plan and unit names belong to other entities, so those headers are marked with their
            // own column types. Every other header gets NotDefined.
            switch (headerName)
            {
                case "推广计划":
                    item.ColumnType = Common.Attributes.SearchColumnType.PlanName;
                    break;
                case "推广单元":
                    item.ColumnType = Common.Attributes.SearchColumnType.GroupName;
                    break;
                default:
                    item.ColumnType = Common.Attributes.SearchColumnType.NotDefined;
                    break;
            }

            item.Sign = sign;
            item.ValueList = new List<string>();
            item.TextList = new List<string>();

            foreach (var m in list)
            {

                // Entries with a null Value are skipped together with their text, which keeps
                // ValueList and TextList aligned index by index.
                if (m.Value != null)
                {
                    item.ValueList.Add(m.Value.ToString());
                    item.TextList.Add(m.Text.ToString());
                }
            }

            string header = "";
            switch (sign)
            {
                // Between uses the first two texts. For example, texts "10" and "20" under header
                // X give "X范围:10 - 20". With fewer than two values the label stays empty.
                case SearchSign.Between:
                    {
                        if (item.ValueList.Count > 1)
                            header = string.Format("{0}范围:{1} - {2}", headerName, item.TextList[0], item.TextList[1]);
                    }
                    break;
                default:
                    {
                        // Every other sign joins all texts with commas after the sign's attached
                        // text. For example, texts "a" and "b" give headerName, then the sign
                        // text, then ":a,b".
                        if (item.ValueList.Count > 0)
                        {
                            string value = string.Join(",", item.TextList.ToArray());
                            header = string.Format("{0}{1}:{2}", headerName, sign.GetAttachBinderData(), value);
                        }
                    }
                    break;
            }



            // The search is stored and the display refreshed only when MainManager accepts the
            // label for this column.
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.APP, column, header))
            {
                MSearchs search = new MSearchs();
                search = new MSearchs();
                search.Name = header;
                search.SearchItems = new List<MSearchItem>() { item };

                // The column name serves as the uuid and as the dictionary key below. A second
                // filter on the same column replaces the first, so the limit of four counts
                // distinct columns.
                search.Uuid = column;

                // The per-type dictionary is created the first time APP gets a header filter.
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.APP))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.APP] = new Dictionary<string, MSearchs>();
                }
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.APP][column] = search;

                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.APP, ShenmaGlobal.FilterArgs, true);
            }





        }

        /// <summary>
        /// Each scroll rebinds the grid rows for the new scroll position.
        /// </summary>
        void MAPPScrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            CenterAPPGrid.BindindDataByScrolIndex();
        }

        /// <summary>
        /// 数据集增减
        /// </summary>
        public void ProBindingGridData()
        {
            // Tells the grid the new total row count after the data set grows or shrinks.
            CenterAPPGrid.SetBindingDataIndex(BAPP.BindingDataIndex.GetCount());
        }
        public void ProClearMateInfo()
        {
            // Touches UI elements, so it runs through ThreadContext.InvokeOnCheck tied to this
            // control.
            ThreadContext.InvokeOnCheck(() =>
            {
                //清除列表
                CenterAPPGrid.BindingDataClear();

                //清除编辑区域
                Edit_APP.ClearData();

                //清除数量
                APPRecordCount.RecordCountTextStr = "0";
                APPRecordCount.SelectedCountTextStr = "0";
                //清除全选标记
                SelectAllCheck.IsChecked = false;
            }, this);
        }
        public void ProEditorSave()
        {
            SaveData();
        }
        public void ProEditorLoad()
        {
            LoadData();
        }
        /// <summary>
        /// Loads the single row at the double-clicked position and selects its plan and unit in the
        /// tree. Nothing happens if the row is missing or is not a VAPP.
        /// </summary>
        public void ProDoubleClick(int index)
        {
            var datas = BAPP.LoadDataByIndex(index, 1);
            if (datas != null && datas.Count > 0)
            {
                VAPP data = datas[0] as VAPP;
                if (data != null)
                {
                    //跳转到推广单元
                    TreeViewManager.SelectGroup(data.Planuuid, data.Groupuuid);

                }
            }

        }
        /// <summary>
        /// Syncs the tri-state select-all box: all rows selected gives checked, none gives
        /// unchecked, and anything between gives indeterminate. For example, 3 of 10 selected gives
        /// null.
        /// </summary>
        public void ProSelectCountChanged()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                APPRecordCount.SelectedCountTextStr = BAPP.DicIndexPos.Count.ToString();
                if (BAPP.DicIndexPos.Count == BAPP.BindingDataIndex.GetCount())
                {
                    // Each branch writes only when the value differs. Every write fires Checked or
                    // Unchecked, which runs SelectAll or UnSelectAll.
                    if (SelectAllCheck.IsChecked == false || !SelectAllCheck.IsChecked.HasValue)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BAPP.DicIndexPos.Count == 0)
                {
                    if (SelectAllCheck.IsChecked == true || !SelectAllCheck.IsChecked.HasValue)
                    {
                        SelectAllCheck.IsChecked = false;
                    }
                }
                else
                {
                    if (SelectAllCheck.IsChecked.HasValue)
                    {
                        SelectAllCheck.IsChecked = null;
                    }
                }
            }, this);


        }

        /// <summary>
        /// Queued asynchronously on the grid's dispatcher. Any exception while setting IsBusy is
        /// swallowed.
        /// </summary>
        public void ProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    CenterAPPGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {


                }
            }, CenterAPPGrid);
        }
        /// <summary>
        /// Refreshes the scroll range and the shown record count from the current index size.
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                CenterAPPGrid.UpdateBindingScroll(BAPP.BindingDataIndex.GetCount());
                APPRecordCount.RecordCountTextStr = BAPP.BindingDataIndex.GetCount().ToString();
            }, CenterAPPGrid);
        }

        public void ProUpdateGridData()
        {

            // Started on a pool thread, but the work itself is marshalled back through
            // InvokeOnCheck. Failures are only logged.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        CenterAPPGrid.UpdateBindingDataIndex(BAPP.BindingDataIndex.GetCount());
                        APPRecordCount.RecordCountTextStr = BAPP.BindingDataIndex.GetCount().ToString();
                        APPRecordCount.SelectedCountTextStr = BAPP.DicIndexPos.Count.ToString();
                        // With an empty selection the editor is cleared and the select-all box
                        // unchecked. The callback below then re-syncs the tri-state box.
                        if (BAPP.DicIndexPos.Count == 0)
                        {
                            Edit_APP.ClearData();
                            SelectAllCheck.IsChecked = false;
                        }
                        if (CenterAPPGrid.ProSelectCountChanged != null)
                        {
                            CenterAPPGrid.ProSelectCountChanged();
                        }

                    }, this);
                }
                catch (Exception e)
                {

                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", e);
                }

            });

        }

        private void CenterAPP_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            CenterAPPGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        #region ProFunc

        /// <summary>
        /// Copy callback for the grid. Both objects must be VAPP, since the casts are used without
        /// checks.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            VAPP SourceAPP = source as VAPP;
            VAPP Target = target as VAPP;
            SourceAPP.Copy(Target);
        }

        /// <summary>
        /// Returns the uuids of the index nodes in the range from begin to end. It returns them
        /// only when the index has more than end entries, and otherwise returns an empty list. For
        /// example, with 100 entries, end 99 returns uuids and end 100 returns none.
        /// </summary>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            List<string> indexUuids = new List<string>();
            if (BAPP.BindingDataIndex != null && BAPP.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> datas = BAPP.BindingDataIndex[begin, end];
                if (datas == null)
                    return indexUuids;
                foreach (IndexNode data in datas)
                {
                    indexUuids.Add(data.Index);
                }
                return indexUuids;
            }
            return indexUuids;
        }

        /// <summary>
        /// Loads count rows starting at position start straight from BAPP.
        /// </summary>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            return BAPP.LoadDataByIndex(start, count);
        }

        /// <summary>
        /// The grid sets a row's selected flag through this. The source must be a VAPP.
        /// </summary>
        private void ProSetSelectValue(object source, bool value)
        {
            VAPP target = source as VAPP;
            target.ProSelected = value;
        }
        /// <summary>
        /// With no column or no direction the index is rebuilt with BAPP's default sorts. Otherwise
        /// a single-column sort on the given name replaces them, while BAPP's where clauses are
        /// kept.
        /// </summary>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            if (string.IsNullOrEmpty(name) || !sortDirection.HasValue)
            {
                LoadIndexHelper loadIndexHelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BAPP.SourceWheres, BAPP.SourceLoadSorts, new DataType[] { DataType.APP });
                loadIndexHelper.LoadIndex();
                return;
            }
            var sqlSort1 = new SqlSort(); sqlSort1.ColumnName = name;
            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    sqlSort1.Order = Order.Asc; break;
                case ListSortDirection.Descending:
                    sqlSort1.Order = Order.Desc; break;
                default:
                    sqlSort1.Order = Order.Asc; break;
            }
            LoadIndexHelper loadIndexHelper1 = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BAPP.SourceWheres, new List<SqlSort>() { sqlSort1 }, new DataType[] { DataType.APP });
            loadIndexHelper1.LoadIndex();
        }
       

        #endregion

        #region ProFunc 外部访问

        /// <summary>
        /// Returns the uuids currently in the selection map. Uuids is assigned only when at least
        /// one row is selected, so callers must handle it being unset.
        /// </summary>
        public SelectedData GetSelectedData()
        {
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }

            oldSelectedDatas = new SelectedData();
            if (BAPP.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();
                foreach (var s in BAPP.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(s);
                }
            }

            return oldSelectedDatas;
        }

        /// <summary>
        /// Returns every uuid in the current binding index, whatever the selection.
        /// </summary>
        public SelectedData GetCurrentAllData()
        {


            return new SelectedData { Uuids = BAPP.BindingDataIndex.GetAll() };

        }

        /// <summary>
        /// Shows or hides the five report columns together, writing Visibility only where it
        /// changes.
        /// </summary>
        public void SetReportVisibility(bool b)
        {
            var visibility = b ? Visibility.Visible : Visibility.Collapsed;

            if (RCpc.Visibility != visibility)
            {
                RCpc.Visibility = visibility;
            }
            if (RClick.Visibility != visibility)
            {
                RClick.Visibility = visibility;
            }
            if (RCost.Visibility != visibility)
            {
                RCost.Visibility = visibility;
            }
            if (RCtr.Visibility != visibility)
            {
                RCtr.Visibility = visibility;
            }
            if (RImpression.Visibility != visibility)
            {
                RImpression.Visibility = visibility;
            }

        }

        #endregion

        #region ---查询器处理---
        /// <summary>
        ///  查询器处理
        /// </summary>

        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {

            // Accurate search is on only when the box is explicitly checked. Unchecked and
            // indeterminate both count as off.
            bool AccurateSearch;
            if (CheckBox_AccurateSearch.IsChecked == true)
            {
                AccurateSearch = true;
            }
            else
            {
                AccurateSearch = false;
            }


            // Each line of the search box is one search term. An empty box does nothing and leaves
            // any existing text filter in place.
            var trueTexts = this.TextBox_SearchValue.GetLines();

            if (trueTexts.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.APP, trueTexts, AccurateSearch);
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.APP, ShenmaGlobal.FilterArgs, false);
            }

        }

        /// <summary>
        /// 搜索框快捷键 回车 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter reuses the click handler, which does not read its event arguments, so null
                // is passed.
                Button_Search_Click(this.Button_Search, null);
            }

        }

        #endregion

        private void Edit_APP_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region ---筛选器控件---

        /// <summary>
        /// 筛选器标签清除事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            // Removes every filter kind for APP, then reloads.
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.APP);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.APP, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 筛选器标签关闭模板筛选器事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            // Closes the template filter. Unlike the other close calls, this one takes no data
            // type.
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.APP, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 筛选器标签关闭表头筛选器事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's string form names the header filter to close, matching the column key
            // used when it was stored.
            MainManager.CloseFilterHeader(DataType.APP, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.APP, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 筛选器标签关闭文本筛选器事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {

            // Removes the text search filter for APP, then reloads.
            MainManager.CloseFilterText(DataType.APP);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.APP, ShenmaGlobal.FilterArgs, true);
        }

        #endregion

        #region 编辑器操作封装


        /// <summary>
        /// Feeds the editor with the selection: all selected uuids plus the view model of the first
        /// key in enumeration order, which serves as the displayed values. If there is no selection
        /// or no view is found, the editor is cleared.
        /// </summary>
        private void LoadData()
        {
            if (BAPP.DicIndexPos.Count > 0)
            {
                List<string> Uuids = new List<string>();

                foreach (var item in BAPP.DicIndexPos.Keys)
                {
                    Uuids.Add(item);
                }
                var views = BAPP.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string> { Uuids[0] });
                if (views.Count > 0)
                {
                    Edit_APP.LoadData(Uuids.ToArray(), views[0]);
                }
                else
                {
                    Edit_APP.ClearData();
                }
            }
            else
            {
                Edit_APP.ClearData();
            }
        }

        /// <summary>
        /// Saves the editor only while at least one row is selected.
        /// </summary>
        private void SaveData()
        {
            if (BAPP.DicIndexPos.Count > 0)
            {
                Edit_APP.SaveData();
            }

        }



        #endregion

        

        #region 全选
        /// <summary>
        /// 全选操作复选框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The select-all command can always run.
            e.CanExecute = true;
        }
        /// <summary>
        /// 全选操作复选框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The select-all command and the checkbox both end in SelectAll.
            SelectAll();
        }
        /// <summary>
        /// 全选操作复选框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            UnSelectAll();
        }
        /// <summary>
        /// Returns early when nothing is selected. This also ends the loop when
        /// ProSelectCountChanged unchecks the box and raises Unchecked again.
        /// </summary>
        private void UnSelectAll()
        {
            if (BAPP.DicIndexPos.Count == 0)
            {
                return;
            }
            // Clears the selection, refreshes the bound rows, then reloads the editor, which
            // clears it because the selection is now empty.
            BAPP.DicIndexPos.Clear();

            BAPP.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
            LoadData();
            ThreadContext.InvokeOnCheck(() =>
            {
                SelectAllCheck.IsChecked = false;

            }, this);


        }
        /// <summary>
        /// Returns early when every indexed row is already selected, which stops re-entry when the
        /// box is set to checked.
        /// </summary>
        private void SelectAll()
        {

            if (BAPP.DicIndexPos.Count == BAPP.BindingDataIndex.GetCount())
            {
                return;
            }

            BAPP.DicIndexPos.Clear();

            var datas = BAPP.BindingDataIndex.GetAll();
            if (datas != null && datas.Count > 0)
            {
                foreach (string uuid in datas)
                {
                    // Each uuid is added once with position 0, so uuids in the index must be
                    // unique or Add throws.
                    BAPP.DicIndexPos.Add(uuid, 0);
                }

            }

            BAPP.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);

            LoadData();
            // Once BAPP has finished loading, the box shows checked. While loading is still in
            // progress it shows indeterminate, because more rows may arrive that are not selected.
            if (BAPP.LoadComplate)
            {
                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = true;

                }, this);
            }
            else
            {
                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = null;

                }, this);
            }

        }
        #endregion

        
    }
}
