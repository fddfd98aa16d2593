/*
 * Shows the Products grid for the current database, with toolbar commands, column-header filter
 * popups, a text search box, a side editor and a tri-state select-all box. The constructor wires
 * the grid's delegate hooks for paging, sorting, selection and editor load/save to methods here.
 * It also registers callbacks on BProducts so the business layer can clear, rebind, refresh,
 * scroll and busy-toggle this view. The shared state is static on BProducts: DicIndexPos holds the
 * selected uuids, and BindingDataIndex holds the ordered row index. Filter changes go into
 * ShenmaGlobal.FilterArgs through MainManager, which is then asked to refresh the display.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Pro.Model;
using Pro.Common;
using Pro.Common.Attributes;
using Pro.Model.Enum;
using MelriRio;
using System.Threading;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model.Common;
using MelriRio.Filter;
using Pro.ProShenma.Manager;
using Pro.Common.Extensions;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Command;
using Microsoft.Windows.Controls;
using Pro.Log;
using System.Windows.Threading;
using Pro.Model.Shenma;

namespace Pro.ProShenma.CenterGrid
{
    /// <summary>
    /// CenterAdvancedSeniorProduct.xaml 的交互逻辑
    /// </summary>
    public partial class CenterAdvancedSeniorProduct : UserControl
    {
        /// <summary>
        /// Holds the SelectedData returned by the last GetSelectedData call. It is cleared and
        /// replaced on each call.
        /// </summary>
        private SelectedData oldSelectedDatas;
        /// <summary>
        /// A single popup is reused for every header filter button. GridButtonEvent reassigns its
        /// item or sign source, and its Sure_Delegate, before each Popup call.
        /// </summary>
        private PopupFilter popupFilter = new MelriRio.Filter.PopupFilter();
        public CenterAdvancedSeniorProduct()
        {
            InitializeComponent();

            this.Edit_Products.Loaded += Edit_Group_Loaded;

            this.Button_Search.Click += new RoutedEventHandler(this.Button_Search_Click);
            // Each toolbar button runs a shared command with DataType.Products as its parameter,
            // so the command knows which data set to act on.
            this.Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.Products);
            this.Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.Products);
            this.Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.Products);
            this.Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.Products);
            this.Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.Products);
            this.Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.Products);
            this.Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.Products);
            this.TextBox_SearchValue.KeyDown += new KeyEventHandler(this.TextBox_SearchValue_KeyDown);

            // Each filter-label close event removes one kind of filter from the global state and
            // then refreshes the display.
            this.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(this.Filter_LabelControl_FilterClearEvent);
            this.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(this.Filter_LabelControl_FilterTemplateCloseEvent);
            this.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(this.Filter_LabelControl_FilterHeaderCloseEvent);
            this.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(this.Filter_LabelControl_FilterTextCloseEvent);

            // Starts the record counter at zero selected and zero total, separated by the "/"
            // label.
            this.GroupRecordCount.RecordLabelStr = "/";
            this.GroupRecordCount.RecordCountTextStr = "0";
            this.GroupRecordCount.SelectedCountTextStr = "0";

            // The scrollbar is handed to the grid first, and then its Scroll event is hooked
            // through the grid's property. Scrolling makes the grid rebind the rows at the new
            // position.
            this.CenterGroupGrid.MScrollBar = this.MyScrollBar;
            this.CenterGroupGrid.MScrollBar.Scroll += new ScrollEventHandler(this.MGroupScrollBar_Scroll);

            // After InitControl, the grid pulls everything through these delegates.
            // ProGetIndexByPost and ProLoadDataByPost page rows in, ProSortBindingDataIndex
            // handles header sorts, ProSetSelectValue and ProSelectCountChanged track selection,
            // and ProEditorLoad and ProEditorSave drive the side editor.
            this.CenterGroupGrid.InitControl();
            this.CenterGroupGrid.ProCopyItem = new Action<object, object>(this.ProCopyItem);
            this.CenterGroupGrid.ProGetIndexByPost = new Func<int, int, List<string>>(this.ProGetIndexByPost);
            this.CenterGroupGrid.ProLoadDataByPost = new Func<int, int, List<string>, ObservableCollection<object>>(this.ProLoadDataByPost);
            this.CenterGroupGrid.ProSetSelectValue = new Action<object, bool>(this.ProSetSelectValue);
            this.CenterGroupGrid.ProSortBindingDataIndex = new Action<string, ListSortDirection?>(this.ProSortBindingDataIndex);
            this.CenterGroupGrid.ProEditorLoad = new Action(this.ProEditorLoad);
            this.CenterGroupGrid.ProEditorSave = new Action(this.ProEditorSave);
            this.CenterGroupGrid.ProSelectCountChanged = new Action(this.ProSelectCountChanged);
            this.CenterGroupGrid.ProDoubleClick = new Action<int>(ProDoubleClick);
            // Gives the grid BProducts' own selection dictionary, so selections made in the grid
            // and by SelectAll or UnSelectAll change the same object.
            this.CenterGroupGrid.DicIndexPos = BProducts.DicIndexPos;
            this.PreviewMouseMove += new MouseEventHandler(this.CenterGroup_PreviewMouseMove);
            // These are plain assignments, so any earlier callbacks are replaced. The most
            // recently constructed control receives the business-layer notifications.
            BProducts.ProClearMateInfo = new Action(ProClearMateInfo);
            BProducts.ProBindingGridData = new Action(ProBindingGridData);
            BProducts.ProUpdateGridData = new Action(ProUpdateGridData);
            BProducts.ProUpdateGridSrcoll = new Action(ProUpdateGridSrcoll);
            BProducts.ProUpdateGridBusy = new Action<bool>(ProUpdateGridBusy);

            // Catches Checked as it bubbles up from any ToggleButton inside the grid, so the
            // header filter buttons need no handlers of their own.
            CenterGroupGrid.AddHandler(System.Windows.Controls.Primitives.ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));

        }

        /// <summary>
        /// Only toggles named Button_Filter are handled. The button's Tag holds the header text,
        /// which picks the column and the popup kind: an item list for idea type, status, pause and
        /// tag, a sign list for plan and group, and a date picker for modification time. Every
        /// filter button must have a Tag, because it is converted with ToString. A Tag that matches
        /// no case opens no popup, although Sure_Delegate has already been set.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            ToggleButton element = args.OriginalSource as ToggleButton;
            if (element != null && element.Name == "Button_Filter")
            {
                // TryGetValue overwrites this dictionary through its out parameter.
                var headerSearchs = new Dictionary<string, MSearchs>();
                // Once four or more header filters exist for DataType.Products, a Search popup with no
                // column opens instead. Sure_Delegate is not reassigned on this path.
                if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.Products, out headerSearchs)
                    && headerSearchs != null
                    && headerSearchs.Count >= 4)
                {
                    popupFilter.Popup(string.Empty, element, FilterEnum.Search, 2);
                    return;
                }
                popupFilter.Sure_Delegate = new FilterDelegate(this.FilterSureClick);
                switch (element.Tag.ToString())
                {
                    case "神马高级创意类型":
                        var titleEditoritem = BProducts.GeFengWuTypeComboBoxSource();
                        popupFilter.FilterItemSource = titleEditoritem.MyItemsToFilterItems();
                        popupFilter.Popup(EProducts.IdeaType.ToString(), element, FilterEnum.Items, 2);
                        break;
                    case "状态":
                        var statusEditoritem = BProducts.GeOnlineStatusComboBoxSource();
                        popupFilter.FilterItemSource = statusEditoritem.MyItemsToFilterItems();
                        popupFilter.Popup(EProducts.Status.ToString(), element, FilterEnum.Items, 2);
                        break;
                    case "推广计划":
                        // Plan and group use the same sign list from
                        // BShenmaSearch.HeaderSearchSign, so the user picks a comparison and types
                        // a value instead of choosing items.
                        popupFilter.FilterSignSource = BShenmaSearch.HeaderSearchSign.SearchSignToFilterSign();
                        popupFilter.Popup(EPlan.Plan.ToString(), element, FilterEnum.Sign, 2);
                        break;
                    case "推广单元":
                        popupFilter.FilterSignSource = BShenmaSearch.HeaderSearchSign.SearchSignToFilterSign();
                        popupFilter.Popup(EGroup.Group.ToString(), element, FilterEnum.Sign, 2);
                        break;
                    case("启用/暂停"):
                            var IsPause = BProducts.GetPauseComboBoxSource(); ;
                            popupFilter.FilterItemSource = IsPause.MyItemsToFilterItems();
                            popupFilter.Popup(EGroup.Pause.ToString(), element, FilterEnum.Items, 2);
                            break;
                    case ("修改时间"):
                            popupFilter.Popup(EGroup.ModTime.ToString(), element, FilterEnum.Date, 2);
                            break;
                // A tag made of a single space selects the tag column, filtered by a list of
                // items.
                case " ":
                    var tagEditoritem = BProducts.GetTagComboBoxSource();
                    popupFilter.FilterItemSource = tagEditoritem.MyItemsToFilterItems();
                    popupFilter.Popup(EGroup.Tag.ToString(), element, FilterEnum.Items, 2);
                    break;
                }
            }
        }

        /// <summary>
        /// Turns the popup's result into an MSearchItem and builds the label text shown for the
        /// filter. MainManager.SetFilterHeader is then given that label. Only when it returns true
        /// is the filter stored in FilterArgs and the display refreshed; otherwise nothing changes.
        /// </summary>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            var filteritems = values.FilterItemsToMyItems();
            SearchSign sign = filterSign.FilterSignToSearchSign();
            MSearchItem msearchitem = new MSearchItem();
            msearchitem.ColumnName = column;
            // headerName is the button's Tag, so the plan and group headers search by plan or
            // group, and every other header searches as a plain string.
            switch (headerName)
            {
                case "推广计划":
               
                    msearchitem.ColumnType = SearchColumnType.Plan;
                  
                    break;
                case "推广单元":
                   
                    msearchitem.ColumnType = SearchColumnType.Group;
                   
                    break;
                default:
                    msearchitem.ColumnType = SearchColumnType.DefaultString;
                    break;
            }
            msearchitem.Sign = sign;
            msearchitem.ValueList = new List<string>();
            msearchitem.TextList = new List<string>();
            // Items with a null Value are skipped for both lists, which keeps ValueList and
            // TextList the same length and in the same order.
            foreach (var item in filteritems)
            {
                if (item.Value != null)
                {
                    msearchitem.ValueList.Add(item.Value.ToString());
                    msearchitem.TextList.Add(item.Text.ToString());
                }
            }
            string headerText = "";
            #region 生成显示的筛选文字
            // For IncludeRange on the header "修改时间" with texts "1" and "5", the label is "修改时间范围:1
            // - 5", and with fewer than two values it stays empty. For other signs, texts A and B
            // give the header, then the sign's attached binder text, then ":A,B". An empty list
            // gives an empty label.
            switch (sign)
            {
                case SearchSign.IncludeRange:
                    if (msearchitem.ValueList.Count > 1)
                    {
                        headerText = string.Format("{0}范围:{1} - {2}",
                       headerName,
                       msearchitem.TextList[0],
                       msearchitem.TextList[1]);
                    }
                    break;
                default:
                    if (msearchitem.ValueList.Count > 0)
                    {
                        string contact = string.Join(",", msearchitem.TextList.ToArray());
                        headerText = string.Format("{0}{1}:{2}",
                           headerName,
                           sign.GetAttachBinderData(),
                           contact);
                    }
                    break;
            }
            #endregion
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.Products, column, headerText))
            {
                var msearch = new MSearchs();
                msearch = new MSearchs();
                msearch.Name = headerText;
                msearch.SearchItems = new List<MSearchItem> { msearchitem };
                // Both the Uuid and the dictionary key are the column name. A second filter on the
                // same column replaces the first, so the count checked in GridButtonEvent is a
                // count of distinct columns.
                msearch.Uuid = column;
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.Products))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Products] = new Dictionary<string, MSearchs>();
                }
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Products][column] = msearch;
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Products, ShenmaGlobal.FilterArgs, true);
            }
        }
        /// <summary>
        /// Rebinds the visible rows from the scrollbar's current position.
        /// </summary>
        private void MGroupScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.CenterGroupGrid.BindindDataByScrolIndex();
        }

        /// <summary>
        /// Resizes the grid to the number of rows now in BProducts.BindingDataIndex.
        /// </summary>
        public void ProBindingGridData()
        {
            this.CenterGroupGrid.SetBindingDataIndex(BProducts.BindingDataIndex.GetCount());
        }

        /// <summary>
        /// Resets the grid, the editor, both counters and the select-all box in one
        /// ThreadContext.InvokeOnCheck call against this control.
        /// </summary>
        public void ProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                this.CenterGroupGrid.BindingDataClear();
                this.Edit_Products.ClearData();
                this.GroupRecordCount.RecordCountTextStr = "0";
                this.GroupRecordCount.SelectedCountTextStr = "0";
                this.SelectAllCheck.IsChecked = false;
            }, this);
        }

        public void ProEditorSave()
        {
            this.SaveData();
        }

        public void ProEditorLoad()
        {
            LoadData();
        }

        /// <summary>
        /// Loads the single row at the double-clicked position and selects its plan and group in
        /// the tree. An empty result, or a row that is not a VProducts, does nothing.
        /// </summary>
        public void ProDoubleClick(int index)
        {
            var datas = BProducts.LoadDataByIndex(index, 1);
            if (datas != null && datas.Count > 0)
            {
                var vProducts = datas[0] as VProducts;
                if (vProducts != null)
                {
                    TreeViewManager.SelectGroup(vProducts.PlanUUid,vProducts.GroupUUid);
                }

            }
        }

        /// <summary>
        /// Sets the select-all box from the selection count. If every indexed row is selected, the
        /// box is checked; if none are, it is unchecked; otherwise it is indeterminate (null). For
        /// example, 3 selected of 10 gives null. With zero rows, 0 equals 0, so the first branch
        /// checks the box.
        /// </summary>
        public void ProSelectCountChanged()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                this.GroupRecordCount.SelectedCountTextStr = BProducts.DicIndexPos.Count.ToString();
                if (BProducts.DicIndexPos.Count == BProducts.BindingDataIndex.GetCount())
                {
                    // Each branch assigns only when the box's current state differs from the
                    // target.
                    if (!this.SelectAllCheck.IsChecked.GetValueOrDefault() || !this.SelectAllCheck.IsChecked.HasValue)
                    {
                        this.SelectAllCheck.IsChecked = new bool?(true);
                    }
                }
          
                else if (BProducts.DicIndexPos.Count == 0)
                {
                    if (this.SelectAllCheck.IsChecked.GetValueOrDefault() || !this.SelectAllCheck.IsChecked.HasValue)
                    {
                        this.SelectAllCheck.IsChecked = new bool?(false);
                    }
                }
                else if (this.SelectAllCheck.IsChecked.HasValue)
                {
                    this.SelectAllCheck.IsChecked = new bool?();
                }
            }, this);
        }

        /// <summary>
        /// BeginInvoke queues the busy-flag change on the grid's context without waiting for it to
        /// run.
        /// </summary>
        public void ProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    this.CenterGroupGrid.IsBusy = isbusy;
                }
                catch (Exception ex)
                {
                }
            }, this.CenterGroupGrid);
        }

        /// <summary>
        /// Updates the grid's scroll range and the total-count text from the same index count.
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                this.CenterGroupGrid.UpdateBindingScroll(BProducts.BindingDataIndex.GetCount());
                this.GroupRecordCount.RecordCountTextStr = BProducts.BindingDataIndex.GetCount().ToString();
            }, this.CenterGroupGrid);
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void ProUpdateGridData()
        {
            // Runs on a pool thread, which immediately goes back through InvokeOnCheck to update
            // the grid. It refreshes the row count and both counters, clears the editor and
            // unchecks select-all when nothing is selected, and finally re-runs
            // ProSelectCountChanged to set the tri-state box. Exceptions are logged.
            ThreadPool.QueueUserWorkItem((obj) =>
            {
                try
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        var centercredit = this;
                        centercredit.CenterGroupGrid.UpdateBindingDataIndex(BProducts.BindingDataIndex.GetCount());
                        centercredit.GroupRecordCount.RecordCountTextStr = BProducts.BindingDataIndex.GetCount().ToString();
                        centercredit.GroupRecordCount.SelectedCountTextStr = BProducts.DicIndexPos.Count.ToString();
                        if (BProducts.DicIndexPos.Count == 0)
                        {
                            this.Edit_Products.ClearData();
                            this.SelectAllCheck.IsChecked = false;
                        }
                        if (this.CenterGroupGrid.ProSelectCountChanged != null)
                        {
                            this.CenterGroupGrid.ProSelectCountChanged.Invoke();
                        }
                    }, this);
                }
                catch (Exception ex)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", ex);
                }
               
            },null);
        }

        private void CenterGroup_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            CenterGroupGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        /// <summary>
        /// Copies the source row's values into the target row. Both objects must be VProducts.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            var vsource = source as VProducts;
            var vtarget = target as VProducts;
            vsource.Copy(vtarget);
        }

        /// <summary>
        /// Returns the Index of each entry that BindingDataIndex[begin, end] yields. It does so
        /// only when the index has more than end entries: with 100 rows, end 99 passes, while end
        /// 100 gives an empty list. A null index or a null range also gives an empty list.
        /// </summary>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            var result = new List<string>();
            if (BProducts.BindingDataIndex != null && BProducts.BindingDataIndex.GetCount() > end)
            {
                var data = BProducts.BindingDataIndex[begin, end];
                if (data == null)
                    return result;
                foreach (var item in data)
                {
                    result.Add(item.Index);
                }
                return result;
            }
            return result;
        }

        /// <summary>
        /// Loads count rows from BProducts, starting at position start.
        /// </summary>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            return BProducts.LoadDataByIndex(start, count);
        }

        /// <summary>
        /// Marks one row object as selected or not. The object must be a VProducts.
        /// </summary>
        private void ProSetSelectValue(object source, bool value)
        {
            var vkeywrod = source as VProducts;
            vkeywrod.ProSelected = value;
        }

        /// <summary>
        /// With no column name or no direction, the index is rebuilt using the source sort order.
        /// Otherwise it is rebuilt sorted on that one column. Both paths keep
        /// BProducts.SourceWheres as the filter and target only Products.
        /// </summary>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            LoadIndexHelper loadIndexHelper;
            if (string.IsNullOrEmpty(name) || !sortDirection.HasValue)
            {
                loadIndexHelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BProducts.SourceWheres, BProducts.SourceLoadSorts, new DataType[] { DataType.Products });
                loadIndexHelper.LoadIndex();
                return;
            }
            var sqlsort = new SqlSort();
            sqlsort.ColumnName = name;
            switch (sortDirection ?? ListSortDirection.Ascending)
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
            loadIndexHelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BProducts.SourceWheres, new List<SqlSort> { sqlsort }, new DataType[] { DataType.Products });
            loadIndexHelper.LoadIndex();
        }

        /// <summary>
        /// Returns a new SelectedData built from the selected uuids in dictionary key order. Uuids
        /// is left unset when nothing is selected. The previous result is cleared before it is
        /// replaced, so a caller still holding it sees that Clear applied.
        /// </summary>
        public Pro.Model.SelectedData GetSelectedData()
        {
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }
            oldSelectedDatas = new Model.SelectedData();
            if (BProducts.DicIndexPos.Count > 0)
            {
               
                    oldSelectedDatas.Uuids = new List<string>();
                    foreach (var uuid in BProducts.DicIndexPos.Keys)
                    {
                        oldSelectedDatas.Uuids.Add(uuid);
                    }
               
            }
            return oldSelectedDatas;
        }

        /// <summary>
        /// Returns every uuid in the current index, whatever is selected.
        /// </summary>
        public SelectedData GetCurrentAllData()
        {
            var selectdata = new SelectedData();
            selectdata.Uuids = BProducts.BindingDataIndex.GetAll();
            return selectdata;
        }

        /// <summary>
        /// Shows or collapses the five report columns together, assigning each only when its
        /// visibility differs.
        /// </summary>
        public void SetReportVisibility(bool b)
        {
            Visibility visibility;
            if (b)
            {
                visibility = Visibility.Visible;
            }
            else
            {
                visibility = Visibility.Collapsed;
            }
            if (this.RCpc.Visibility != visibility)
            {
                this.RCpc.Visibility = visibility;
            }
            if (this.RClick.Visibility != visibility)
            {
                this.RClick.Visibility = visibility;
            }
            if (this.RCost.Visibility != visibility)
            {
                this.RCost.Visibility = visibility;
            }
            if (this.RCtr.Visibility != visibility)
            {
                this.RCtr.Visibility = visibility;
            }
            if (this.RImpression.Visibility != visibility)
            {
                this.RImpression.Visibility = visibility;
            }
        }

        /// <summary>
        /// Accurate search is used only when the checkbox is explicitly true. The keywords are the
        /// text box's lines. With no lines, nothing happens, so an existing text filter stays until
        /// its label is closed.
        /// </summary>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            var accurateSearch = false;
            if (this.CheckBox_AccurateSearch.IsChecked.GetValueOrDefault() && this.CheckBox_AccurateSearch.IsChecked.HasValue)
            {
                accurateSearch = true;
            }
            var keywords = this.TextBox_SearchValue.GetLines();
            if (keywords.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.Products, keywords, accurateSearch);
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Products, ShenmaGlobal.FilterArgs, false);
            }

        }
        /// <summary>
        /// Pressing Return runs the same search as the button, with null event arguments.
        /// </summary>
        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.Button_Search_Click(this.Button_Search, null);
            }
        }

        private void Edit_Group_Loaded(object sender, RoutedEventArgs e)
        { 
            
        }

        /// <summary>
        /// Removes every filter for Products and refreshes the display.
        /// </summary>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.Products);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Products, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// Removes the template filter and refreshes the display.
        /// </summary>
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Products, ShenmaGlobal.FilterArgs, true);
        }

        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's string form names the header filter to remove.
            MainManager.CloseFilterHeader(DataType.Products, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Products, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// Removes the text-search filter and refreshes the display.
        /// </summary>
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterText(DataType.Products);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Products, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// The editor receives all the selected uuids but shows the view model of only the first
        /// one, in dictionary key order. With no selection, or no view model found, the editor is
        /// cleared.
        /// </summary>
        private void LoadData()
        {
            if (BProducts.DicIndexPos.Count > 0)
            {
                var uuids = new List<string>();
                foreach (var uuid in BProducts.DicIndexPos.Keys)
                {
                    uuids.Add(uuid);
                }
                var viewmodels = BProducts.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string> { uuids[0] });
                if (viewmodels.Count > 0)
                {
                    Edit_Products.LoadData(uuids.ToArray(), viewmodels[0], null);
                   
                }
                else
                {
                    this.Edit_Products.ClearData();
                }
            }
            else
            {
                this.Edit_Products.ClearData();
            }
        }

        private void SaveData()
        {
        }

        #region MyRegion

        /// <summary>
        /// The command is always allowed, and executing it selects all rows.
        /// </summary>
        private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.SelectAll();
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
        /// Acts only when something is selected. It clears the selection, pushes the change through
        /// BindingDataUpdate, reloads the editor (which clears it, since nothing is selected) and
        /// unchecks the box.
        /// </summary>
        private void UnSelectAll()
        {
            if (BProducts.DicIndexPos.Count != 0)
            {
                BProducts.DicIndexPos.Clear();
                BProducts.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = new bool?(false);
                }, this);
            }
        }
        /// <summary>
        /// Acts only when the selection is not already the full index. It rebuilds the selection
        /// from every indexed uuid, each with the value 0, then updates the bound data and the
        /// editor. If BProducts.LoadComplate is false, the box is set to indeterminate rather than
        /// checked.
        /// </summary>
        private void SelectAll()
        {
            if (BProducts.DicIndexPos.Count != BProducts.BindingDataIndex.GetCount())
            {
                // Clearing first means every uuid is added to an empty collection, so rows that
                // were already selected are not added a second time.
                BProducts.DicIndexPos.Clear();
                var allNegativeWordsIndex = BProducts.BindingDataIndex.GetAll();
                if (allNegativeWordsIndex != null && allNegativeWordsIndex.Count > 0)
                {
                    foreach (var index in allNegativeWordsIndex)
                    {
                        BProducts.DicIndexPos.Add(index, 0);
                    }
                }
                BProducts.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                if (BProducts.LoadComplate)
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        SelectAllCheck.IsChecked = new bool?(true);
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
        }
        private void CenterGroupGrid_ColumnDisplayIndexChanged(object sender, System.Windows.Controls.DataGridColumnEventArgs e)
        {

        }

        #endregion
    }
}
