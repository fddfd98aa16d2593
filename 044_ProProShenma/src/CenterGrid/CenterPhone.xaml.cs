/*
 * Hosts the phone-number list: a virtualized grid, a detail editor, search box, column filters and
 * toolbar buttons that run shared commands for the phone data type. Data flows through the static
 * BPhone layer: it holds the row index (BindingDataIndex) and the selection (DicIndexPos), and
 * calls back into this control to rebind, refresh counts, clear or show the busy state. The grid
 * calls the Pro* callbacks assigned in the constructor to fetch uuids and rows for a scroll
 * window, copy and mark rows, sort, and load or save the editor. Column filters and searches are
 * written into ShenmaGlobal.FilterArgs through MainManager, and each change ends with
 * MainManager.FreshDisplay reloading the view.
 */
using Pro.Analytics;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Common.Attributes;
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
using Pro.ProShenma.Editor.Edit.View;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Pro.ProShenma.CenterGrid
{
    /// <summary>
    /// CenterPhone.xaml 的交互逻辑
    /// </summary>
    public partial class CenterPhone : UserControl
    {
        #region 私有变量及属性

        /// <summary>
        /// One popup is reused for every column filter; each header click reconfigures its source
        /// and target column before showing it.
        /// </summary>
        private PopupFilter popupFilter = new PopupFilter();

        /// <summary>
        /// The last object returned by GetSelectedData; it is cleared when the next call builds a
        /// new one, so callers must not keep it across calls.
        /// </summary>
        private SelectedData oldSelectedDatas;
        #endregion

        #region 初始化
        /// <summary>
        /// Order matters here: the scroll bar is assigned before its Scroll event is hooked and
        /// before InitControl, and every callback is assigned before BPhone can trigger a rebind.
        /// </summary>
        public CenterPhone()
        {
            InitializeComponent();
            this.Edit_Phone.Loaded += new RoutedEventHandler(Edit_Phone_Loaded);
            this.Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            this.Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.Phone);
            this.Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.Phone);
            this.Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.Phone);
            this.Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.Phone);
            this.Button_Batch_Add.Click += (s, e) => MiredorCommands.BatchComand.Execute(DataType.Phone);
            this.Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.Phone);
            this.Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.Phone);
            this.Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.Phone);
            this.Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.Phone);
            this.Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.Phone);
            this.Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.Phone);
            this.TextBox_SearchValue.KeyDown += new KeyEventHandler(TextBox_SearchValue_KeyDown);
            this.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);
            this.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);
            this.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterHeaderCloseEvent);
            this.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);

            // Starting footer values: record count and selected count both read zero until the
            // first index is loaded.
            PhoneRecordCount.RecordLabelStr = "/";
            PhoneRecordCount.RecordCountTextStr = "0";
            PhoneRecordCount.SelectedCountTextStr = "0";

            // The grid reads its scroll position from this bar, and every Scroll event rebinds the
            // rows visible in the new window.
            this.CenterPhoneGrid.MScrollBar = MyScrollBar;
            this.CenterPhoneGrid.MScrollBar.Scroll += new ScrollEventHandler(MPhoneScrollBar_Scroll);
            this.CenterPhoneGrid.InitControl();
            this.CenterPhoneGrid.ProCopyItem = ProCopyItem;
            this.CenterPhoneGrid.ProGetIndexByPost = ProGetIndexByPost;
            this.CenterPhoneGrid.ProLoadDataByPost = ProLoadDataByPost;
            this.CenterPhoneGrid.ProSetSelectValue = ProSetSelectValue;
            this.CenterPhoneGrid.ProSortBindingDataIndex = ProSortBindingDataIndex;
            this.CenterPhoneGrid.ProEditorLoad = ProEditorLoad;
            this.CenterPhoneGrid.ProEditorSave = ProEditorSave;
            this.CenterPhoneGrid.ProSelectCountChanged = ProSelectCountChanged;
            this.CenterPhoneGrid.ProDoubleClick = ProDoubleClick;
            // The grid is given BPhone.DicIndexPos, the collection this control reads and rewrites
            // for selection counts, select-all and editor loading.
            this.CenterPhoneGrid.DicIndexPos = BPhone.DicIndexPos;

            this.PreviewMouseMove += new MouseEventHandler(CenterPhone_PreviewMouseMove);

            // BPhone holds these delegates and calls them when its data changes; several of them
            // marshal to the UI thread themselves, because they can be called from worker threads.
            BPhone.ProClearMateInfo = ProClearMateInfo;
            BPhone.ProBindingGridData = ProBindingGridData;
            BPhone.ProUpdateGridData = ProUpdateGridData;
            BPhone.ProUpdateGridSrcoll = ProUpdateGridSrcoll;
            BPhone.ProUpdateGridBusy = ProUpdateGridBusy;

            // ToggleButton.CheckedEvent bubbles, so this one handler on the grid receives a
            // Checked event from every toggle button inside it, including the column-header filter
            // buttons.
            this.CenterPhoneGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));
        }

        /// <summary>
        /// Only toggle buttons named Button_Filter are handled; the button's Tag holds the header
        /// text and picks the column, filter kind and item source.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            //点击筛选按钮
            if (args.OriginalSource is ToggleButton && (args.OriginalSource as ToggleButton).Name == "Button_Filter")
            {
                Dictionary<string, MSearchs> dic = new Dictionary<string, MSearchs>();
                // With four or more header filters already stored for phones, the popup opens with
                // no column in MultText mode instead of opening a per-column filter.
                if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.Phone, out dic) && dic != null && dic.Count >= 4)
                {
                    this.popupFilter.Popup("", (args.OriginalSource as ToggleButton), FilterEnum.MultText, 2);
                }
                else
                {
                    // Set before the switch so the popup's confirm goes to FilterSureClick
                    // whichever column is chosen.
                    this.popupFilter.Sure_Delegate = FilterSureClick;
                    switch ((args.OriginalSource as ToggleButton).Tag.ToString())
                    {
                        case "电话号码":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EPhone.Phone.ToString(), (args.OriginalSource as ToggleButton), FilterEnum.Text, 2);
                            break;

                        case "状态":
                            List<MyItem> listOnlineStatus = BPhone.GeOnlineStatusComboBoxSource();
                            this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(listOnlineStatus);
                            this.popupFilter.Popup(EPhone.State.ToString(), (args.OriginalSource as ToggleButton), FilterEnum.Button, 2);
                            break;

                        case "启用/暂停":
                            List<MyItem> listPause = BPhone.GetPauseComboBoxSource();
                            this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(listPause);
                            this.popupFilter.Popup(EPhone.Pause.ToString(), (args.OriginalSource as ToggleButton), FilterEnum.Button, 2);
                            break;

                        case "推广单元":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EGroup.Name.ToString(), (args.OriginalSource as ToggleButton), FilterEnum.Text, 2);
                            break;

                        case "推广计划":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EPlan.Name.ToString(), (args.OriginalSource as ToggleButton), FilterEnum.Text, 2);
                            break;

                        // The time filter column comes from EIdea.UpdateTime, not from EPhone, and
                        // needs no item or sign source.
                        case "修改时间":
                            this.popupFilter.Popup(EIdea.UpdateTime.ToString(), (args.OriginalSource as ToggleButton), FilterEnum.Time, 2);
                            break;

                        // The header whose Tag is a single space is the tag column; its choices
                        // come from BPhone.GetTagComboBoxSource.
                        case " ":
                            List<MyItem> tagList = BPhone.GetTagComboBoxSource();
                            this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(tagList);
                            this.popupFilter.Popup(EPhone.Tag.ToString(), (args.OriginalSource as ToggleButton), FilterEnum.Button, 2);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a confirmed popup filter into a one-item MSearchs, stores it under the column name
        /// and refreshes the phone view.
        /// </summary>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            List<MyItem> items = TranslateModel.FilterItemsToMyItems(values);
            SearchSign searchSign = TranslateModel.FilterSignToSearchSign(filterSign);
            MSearchItem item = new MSearchItem();
            item.ColumnName = column;
            // Plan and unit columns are marked as attached columns (PlanAttach, GroupAttach); any
            // other header is a normal column.
            switch (headerName)
            {
                case "推广计划":
                    item.ColumnType = SearchColumnType.PlanAttach;
                    break;

                case "推广单元":
                    item.ColumnType = SearchColumnType.GroupAttach;
                    break;

                default:
                    item.ColumnType = SearchColumnType.Normal;
                    break;
            }
            item.Sign = searchSign;
            item.ValueList = new List<string>();
            item.TextList = new List<string>();
            // Items with a null Value are skipped, so ValueList and TextList stay the same length
            // and aligned.
            foreach (var i in items)
            {
                if (i.Value != null)
                {
                    item.ValueList.Add(i.Value.ToString());
                    item.TextList.Add(i.Text.ToString());
                }
            }
            string name = "";
            switch (searchSign)
            {
                // A range filter needs two texts; for texts "10" and "20" the label is header +
                // "范围:10 - 20". With fewer than two, the label stays empty.
                case SearchSign.RgLocScope:
                    if (item.ValueList.Count > 1)
                    {
                        name = headerName + "范围:" + item.TextList[0] + " - " + item.TextList[1];
                    }
                    break;

                default:
                    if (item.ValueList.Count > 0)
                    {
                        // Other signs join every text: texts "a","b" give header + the sign's
                        // attached text + ":a,b"; with no values the label stays empty.
                        string values_str = string.Join(",", item.TextList.ToArray());
                        name = headerName + searchSign.GetAttachBinderData() + ":" + values_str;
                    }
                    break;
            }
            // The filter is stored only when MainManager accepts the header label; otherwise
            // FilterArgs and the display are left unchanged.
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.Phone, column, name))
            {
                MSearchs search = new MSearchs();
                search = new MSearchs();
                search.Name = name;
                search.SearchItems = new List<MSearchItem> { item };
                search.Uuid = column;
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.Phone))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Phone] = new Dictionary<string, MSearchs>();
                }
                // Indexing by column replaces any earlier filter on the same column, so each
                // column holds one header filter at a time.
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Phone][column] = search;
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Phone, ShenmaGlobal.FilterArgs, true);
            }
        }

        private void MPhoneScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.CenterPhoneGrid.BindindDataByScrolIndex();
        }

        /// <summary>
        /// Rebinds the grid to the current length of BPhone's index, after BPhone has built a new
        /// one.
        /// </summary>
        public void ProBindingGridData()
        {
            this.CenterPhoneGrid.SetBindingDataIndex(BPhone.BindingDataIndex.GetCount());
        }

        public void ProClearMateInfo()
        {
            // Runs on the UI thread through InvokeOnCheck, so BPhone can call it from any thread;
            // it empties grid, editor, counters and the select-all box together.
            ThreadContext.InvokeOnCheck(() =>
            {
                this.CenterPhoneGrid.BindingDataClear();
                this.Edit_Phone.ClearData();

                PhoneRecordCount.RecordCountTextStr = "0";
                PhoneRecordCount.SelectedCountTextStr = "0";

                SelectAllCheck.IsChecked = false;
            }, this);
        }

        public void ProEditorSave()
        {
            this.SaveData();
        }

        public void ProEditorLoad()
        {
            this.LoadData();
        }

        /// <summary>
        /// Loads just the one row at the clicked index and, if it is a VPhone, selects its plan and
        /// unit in the tree view.
        /// </summary>
        public void ProDoubleClick(int index)
        {
            var vList = BPhone.LoadDataByIndex(index, 1);
            if (vList != null && vList.Count > 0)
            {
                if (vList[0] is VPhone vmodel)
                {
                    TreeViewManager.SelectGroup(vmodel.Planuuid, vmodel.Groupuuid);
                }
            }
        }

        /// <summary>
        /// Keeps the select-all box three-state: every row selected sets it checked, none sets it
        /// unchecked, any other count sets it indeterminate (null). For 10 rows with 3 selected it
        /// becomes null; when both counts are 0 the first branch wins and it becomes checked.
        /// </summary>
        public void ProSelectCountChanged()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                PhoneRecordCount.SelectedCountTextStr = BPhone.DicIndexPos.Count.ToString();

                if (BPhone.DicIndexPos.Count == BPhone.BindingDataIndex.GetCount())
                {
                    // Assigning only on change avoids raising Checked again; setting IsChecked
                    // true raises Checked, which runs SelectAll.
                    if (!this.SelectAllCheck.IsChecked.GetValueOrDefault() || !this.SelectAllCheck.IsChecked.HasValue)
                    {
                        this.SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BPhone.DicIndexPos.Count == 0)
                {
                    if (this.SelectAllCheck.IsChecked.GetValueOrDefault() || !this.SelectAllCheck.IsChecked.HasValue)
                    {
                        this.SelectAllCheck.IsChecked = false;
                    }
                }
                else if (this.SelectAllCheck.IsChecked.HasValue)
                {
                    this.SelectAllCheck.IsChecked = null;
                }
            }, this);
        }

        /// <summary>
        /// Queued asynchronously on the grid's dispatcher so the caller does not wait; any
        /// exception from setting IsBusy is swallowed.
        /// </summary>
        public void ProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    this.CenterPhoneGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {
                }
            }, this.CenterPhoneGrid);
        }

        /// <summary>
        /// Updates the scroll range and total count for a changed index length without a full
        /// rebind, posted asynchronously to the grid's dispatcher.
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                this.CenterPhoneGrid.UpdateBindingScroll(BPhone.BindingDataIndex.GetCount());
                PhoneRecordCount.RecordCountTextStr = BPhone.BindingDataIndex.GetCount().ToString();
            }, this.CenterPhoneGrid);
        }

        /// <summary>
        /// Starts on a thread-pool thread, then marshals the update to the UI thread; failures are
        /// logged under "Error ProUpdateGridData" rather than thrown to BPhone.
        /// </summary>
        public void ProUpdateGridData()
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                Action action = null;
                try
                {
                    if (action == null)
                    {
                        action = () =>
                        {
                            this.CenterPhoneGrid.UpdateBindingDataIndex(BPhone.BindingDataIndex.GetCount());
                            PhoneRecordCount.RecordCountTextStr = BPhone.BindingDataIndex.GetCount().ToString();
                            PhoneRecordCount.SelectedCountTextStr = BPhone.DicIndexPos.Count.ToString();

                            // An empty selection also empties the editor and unchecks select-all,
                            // since no row is left to show.
                            if (BPhone.DicIndexPos.Count == 0)
                            {
                                this.Edit_Phone.ClearData();
                                SelectAllCheck.IsChecked = false;
                            }
                            // Reuses the grid's selection callback (ProSelectCountChanged from the
                            // constructor) so the select-all box matches the new counts.
                            if (this.CenterPhoneGrid.ProSelectCountChanged != null)
                            {
                                this.CenterPhoneGrid.ProSelectCountChanged();
                            }
                        };
                    }
                    ThreadContext.InvokeOnCheck(action, this);
                }
                catch (Exception exception)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", exception);
                }
            });
        }

        #endregion 初始化

        #region Event：CenterPhone_PreviewMouseMove（界面的鼠标移动方法）

        /// <summary>
        /// CenterPhone_PreviewMouseMove（界面的鼠标移动方法）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterPhone_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Forwards mouse moves over the whole control to the grid so it keeps tracking the
            // pointer outside its own bounds.
            this.CenterPhoneGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        #endregion Event：CenterPhone_PreviewMouseMove（界面的鼠标移动方法）

        #region Pro 界面回调方法

        /// <summary>
        /// Both arguments are expected to be VPhone rows; Copy is called on the source with the
        /// target as its argument.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            VPhone sourece_model = source as VPhone;
            VPhone target_model = target as VPhone;
            sourece_model.Copy(target_model);
        }

        /// <summary>
        /// Returns the row uuids between begin and end from BPhone's index, or an empty list if the
        /// index is missing, too short or returns null.
        /// </summary>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            List<string> list = new List<string>();
            // The index length must be strictly greater than end: with 50 entries, begin 40 and
            // end 49 is served, but end 50 returns an empty list.
            if (BPhone.BindingDataIndex != null && BPhone.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> index_node_list = BPhone.BindingDataIndex[begin, end];
                if (index_node_list == null)
                {
                    return list;
                }
                foreach (IndexNode index in index_node_list)
                {
                    list.Add(index.Index);
                }
                return list;
            }
            return list;
        }

        /// <summary>
        /// 获取指定的索引数据
        /// </summary>
        /// <param name="start">开始位置</param>
        /// <param name="count">数量</param>
        /// <param name="indexs">索引</param>
        /// <returns></returns>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Rows are read by start position and count only; the uuid list passed in is not used
            // to select them.
            return BPhone.LoadDataByIndex(start, count);
        }

        /// <summary>
        /// Marks a row's selected flag; the row is expected to be a VPhone.
        /// </summary>
        private void ProSetSelectValue(object source, bool value)
        {
            VPhone model = source as VPhone;
            model.ProSelected = value;
        }

        /// <summary>
        /// Rebuilds BPhone's index with the current filters (SourceWheres) and the new sort order.
        /// </summary>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // No column or no direction means the header sort was cleared, so BPhone's stored
            // default sorts are used again.
            if (string.IsNullOrEmpty(name) || !sortDirection.HasValue)
            {
                LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BPhone.SourceWheres, BPhone.SourceLoadSorts, new DataType[] { DataType.Phone });
                helper.LoadIndex();
            }
            else
            {
                // A header sort replaces the stored sorts with one SqlSort on that column; any
                // direction other than Descending sorts ascending.
                SqlSort sort = new SqlSort();
                sort.ColumnName = name;
                switch (sortDirection.Value)
                {
                    case ListSortDirection.Ascending:
                        sort.Order = Pro.Model.Order.Asc;
                        break;

                    case ListSortDirection.Descending:
                        sort.Order = Pro.Model.Order.Desc;
                        break;

                    default:
                        sort.Order = Pro.Model.Order.Asc;
                        break;
                }
                LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BPhone.SourceWheres,
                                    new List<SqlSort> { sort },
                                    new DataType[] { DataType.Phone });
                helper.LoadIndex();
            }
        }

        #endregion Pro 界面回调方法





        /// <summary>
        /// Builds a new SelectedData holding every selected uuid; with nothing selected, Uuids is
        /// left unset.
        /// </summary>
        public SelectedData GetSelectedData()
        {
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }
            oldSelectedDatas = new SelectedData();
            #region 已选择的

            if (BPhone.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();
                foreach (string k_uuid in BPhone.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(k_uuid);
                }
            }

            #endregion 已选择的

            return oldSelectedDatas;
        }

        /// <summary>
        /// Returns every uuid in the current index, selected or not, so commands can act on all
        /// rows that pass the filters.
        /// </summary>
        public SelectedData GetCurrentAllData()
        {
            SelectedData data = new SelectedData();
            data.Uuids = BPhone.BindingDataIndex.GetAll();
            return data;
        }

        /// <summary>
        /// 下载是否可用
        /// </summary>
        /// <param name="b"></param>
        public void SetReportVisibility(bool b)
        {
            // The five report columns are shown or hidden together, and each is assigned only when
            // it differs from the target value.
            Visibility visib;
            if (b)
                visib = Visibility.Visible;
            else
                visib = Visibility.Collapsed;

            if (RCpc.Visibility != visib)
                RCpc.Visibility = visib;
            if (RClick.Visibility != visib)
                RClick.Visibility = visib;
            if (RCost.Visibility != visib)
                RCost.Visibility = visib;
            if (RCtr.Visibility != visib)
                RCtr.Visibility = visib;
            if (RImpression.Visibility != visib)
                RImpression.Visibility = visib;
        }

        #region 搜索

        private void Button_Search_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Exact matching is on only when the box is checked; unchecked or indeterminate both
            // give false.
            bool accurateSearch;
            if (this.CheckBox_AccurateSearch.IsChecked.GetValueOrDefault() && this.CheckBox_AccurateSearch.IsChecked.HasValue) accurateSearch = true;
            else accurateSearch = false;
            // Each line in the search box is a separate search value; an empty box leaves the
            // current filter unchanged.
            List<string> lines = TextBox_SearchValue.GetLines();
            if (lines.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.Phone, lines, accurateSearch);
                // Passes false for the last argument, while the filter-label handlers in this
                // control pass true.
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Phone, ShenmaGlobal.FilterArgs, false);
            }
        }

        /// <summary>
        /// Enter runs the same search as the button, with null event args.
        /// </summary>
        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.Button_Search_Click(this.Button_Search, null);
            }
        }

        #endregion 搜索

        #region Event：Edit_Phone_Loaded（编辑区加载）

        /// <summary>
        /// Edit_Phone_Loaded（编辑区加载）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Edit_Phone_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion Event：Edit_Phone_Loaded（编辑区加载）

        #region Event：Filter_LabelControl（筛选标签事件）

        /// <summary>
        /// Each label handler removes one part of the phone filter through MainManager, then
        /// reloads the view with the updated ShenmaGlobal.FilterArgs.
        /// </summary>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.Phone);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Phone, ShenmaGlobal.FilterArgs, true);
        }

        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Phone, ShenmaGlobal.FilterArgs, true);
        }

        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's string form is taken as the key of the header filter to remove.
            MainManager.CloseFilterHeader(DataType.Phone, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Phone, ShenmaGlobal.FilterArgs, true);
        }

        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterText(DataType.Phone);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Phone, ShenmaGlobal.FilterArgs, true);
        }

        #endregion Event：Filter_LabelControl（筛选标签事件）






        #region LoadData（加载详细信息记录）

        /// <summary>
        /// LoadData（加载详细信息记录）
        /// </summary>
        private void LoadData()
        {
            // The editor gets every selected uuid but is filled from the view model of only the
            // first key the selection enumerates; nothing selected, or no model found, empties it.
            if (BPhone.DicIndexPos.Count > 0)
            {
                List<string> uuids = new List<string>();
                foreach (string k_uuid in BPhone.DicIndexPos.Keys)
                {
                    uuids.Add(k_uuid);
                }
                List<VPhone> model_list = BPhone.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string>() { uuids[0] });
                if (model_list.Count > 0)
                {
                    this.Edit_Phone.LoadData(uuids.ToArray(), model_list[0], null);
                }
                else
                {
                    Edit_Phone.ClearData();
                }
            }
            else
            {
                Edit_Phone.ClearData();
            }
        }

        #endregion LoadData（加载详细信息记录）

        #region SaveData（保存详细信息记录）

        /// <summary>
        /// SaveData（保存详细信息记录）
        /// </summary>
        private void SaveData()
        {
            // Saving is skipped when nothing is selected, so the editor is not saved when it has
            // no rows.
            if (BPhone.DicIndexPos.Count > 0)
            {
                this.Edit_Phone.SaveData();
            }
        }

        #endregion SaveData（保存详细信息记录）

        /// <summary>
        /// The select-all command can always run; its execution goes to SelectAll.
        /// </summary>
        private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SelectAll();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.SelectAll();
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UnSelectAll();
        }

        /// <summary>
        /// Does nothing when the selection is already empty; otherwise clears it, refreshes
        /// BPhone's bound rows and the editor, then unchecks the box on the UI thread.
        /// </summary>
        private void UnSelectAll()
        {
            if (BPhone.DicIndexPos.Count != 0)
            {
                BPhone.DicIndexPos.Clear();
                BPhone.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                Action action = () =>
                {
                    SelectAllCheck.IsChecked = false;
                };
                ThreadContext.InvokeOnCheck(action, this);
            }
        }

        /// <summary>
        /// The count check makes a call with every row already selected do nothing, which also
        /// stops setting IsChecked true from selecting again.
        /// </summary>
        private void SelectAll()
        {
            if (BPhone.DicIndexPos.Count != BPhone.BindingDataIndex.GetCount())
            {
                BPhone.DicIndexPos.Clear();
                var ids = BPhone.BindingDataIndex.GetAll();
                if (ids != null && ids.Count > 0)
                {
                    foreach (var item in ids)
                    {
                        // Each indexed uuid is added with value 0, rebuilding the selection from
                        // the whole index rather than from visible rows.
                        BPhone.DicIndexPos.Add(item, 0);
                    }
                }
                BPhone.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                // If BPhone.LoadComplate is false, the box is set indeterminate instead of
                // checked.
                if (BPhone.LoadComplate)
                {
                    Action action = () =>
                    {
                        SelectAllCheck.IsChecked = true;
                    };
                    ThreadContext.InvokeOnCheck(action, this);
                }
                else
                {
                    Action action = () =>
                    {
                        SelectAllCheck.IsChecked = null;
                    };
                    ThreadContext.InvokeOnCheck(action, this);
                }
            }
        }
    }
}
