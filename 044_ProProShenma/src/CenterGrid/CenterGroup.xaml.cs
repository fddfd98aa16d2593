/*
 * Code-behind for the group grid view. Toolbar buttons run shared commands tagged with
 * DataType.Group. The virtualized custom grid gets delegates that pull index keys and row objects
 * from BGroup by position. BGroup in turn gets callbacks that refresh the grid, the counters, the
 * scrollbar and the busy flag. Selection lives in BGroup.DicIndexPos, keyed by uuid, and is shared
 * by the grid, the tri-state select-all checkbox, the editor below the grid and GetSelectedData.
 * Header, search-box and label filters all go through MainManager and end with a FreshDisplay call
 * that reloads the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Threading;
using Telerik.Windows.Controls;
using Pro.Model.Shenma;
using System.Collections.Generic;
using System.Linq;
using Pro.Model;
using System.Windows.Input;
using MelriRio;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model.Enum;
using Pro.Model.Common;
using Pro.Common;
using System.ComponentModel;
using Pro.Common.Extensions;
using System.Collections.ObjectModel;
using Pro.Common.Attributes;
using Pro.ProShenma.Manager;
using Pro.Services;
using MelriRio.Filter;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Editor.Edit;
using Pro.ProShenma.Command;
using Pro.Log;

namespace Pro.ProShenma.CenterGrid
{
    public partial class CenterGroup : UserControl
    {
        /// <summary>
        /// Holds the object last returned by GetSelectedData. Each new call runs Clear on that
        /// earlier object before replacing it, so a caller should not keep an old result and expect
        /// it to stay as it was.
        /// </summary>
        private SelectedData oldSelectedDatas;
        /// <summary>
        /// A single popup serves every column header. Its sign source, item source and confirm
        /// delegate are set on each header click, just before Popup is called.
        /// </summary>
        private PopupFilter popupFilter = new PopupFilter();
        public CenterGroup()
        {
            // Must run before anything below, because every handler wired here belongs to a named
            // element created from the XAML.
            InitializeComponent();

            Edit_Group.Loaded += Edit_Group_Loaded;
            // 搜索框
            Button_Search.Click += Button_Search_Click;
            // Each toolbar button runs a shared command with DataType.Group, so the same command
            // code acts on group data for this view.
            Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.Group);
            Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.Group);
            Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.Group);
            Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.Group);
            Button_Batch_Add.Click += (s, e) => MiredorCommands.BatchComand.Execute(DataType.Group);
            Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.Group);
            Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.Group);
            Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.Group);
            Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.Group);
            Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.Group);
            // 否定关键词 edits the selected groups' negative words (through the editor below the grid).
            Button_Editor_Word.Click += (s, e) => { LoadData(); Edit_Group.EditNegativeWords(); };
            Button_Price.Click += (s, e) => MiredorCommands.ModifyPriceComand.Execute(DataType.Group);
            // Pressing Return in the search box runs the same path as clicking the search button.
            TextBox_SearchValue.KeyDown += TextBox_SearchValue_KeyDown;
            // 筛选
            Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;
            // Each label-control event removes one kind of filter (template, header or text), or
            // all filters, and then refreshes the grid.
            Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;
            Filter_LabelControl.FilterHeaderCloseEvent += Filter_LabelControl_FilterHeaderCloseEvent;
            Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;

            // 设置默认值
            GroupRecordCount.RecordLabelStr = "/";
            // The record and selected counters start at zero until BGroup reports data through the
            // callbacks below.
            GroupRecordCount.RecordCountTextStr = 0.ToString();
            GroupRecordCount.SelectedCountTextStr = 0.ToString();


            //custom control's
            CenterGroupGrid.MScrollBar = this.MyScrollBar;
            // The scrollbar is handed to the grid before InitControl runs, and scrolling only asks
            // the grid to rebind the rows at the new scroll position.
            CenterGroupGrid.MScrollBar.Scroll += MGroupScrollBar_Scroll;
            CenterGroupGrid.InitControl();

            // custom control's grid funcitons
            CenterGroupGrid.ProCopyItem = new Action<object, object>(ProCopyItem);
            // The grid is virtual: it asks ProGetIndexByPost for the keys in a position range and
            // ProLoadDataByPost for the row objects. Only visible rows are materialized.
            CenterGroupGrid.ProGetIndexByPost = new Func<int, int, List<string>>(ProGetIndexByPost);
            CenterGroupGrid.ProLoadDataByPost = new Func<int, int, List<string>, ObservableCollection<Object>>(ProLoadDataByPost);
            CenterGroupGrid.ProSetSelectValue = new Action<object, bool>(ProSetSelectValue);
            CenterGroupGrid.ProSortBindingDataIndex = new Action<string, ListSortDirection?>(ProSortBindingDataIndex);
            CenterGroupGrid.ProEditorLoad = new Action(ProEditorLoad);
            CenterGroupGrid.ProEditorSave = new Action(ProEditorSave);
            CenterGroupGrid.ProSelectCountChanged = new Action(ProSelectCountChanged);
            CenterGroupGrid.ProDoubleClick = new Action<int>(ProDoubleClick);

            // The grid receives BGroup.DicIndexPos, the same selection map that the select-all,
            // editor and GetSelectedData code in this class reads and writes.
            CenterGroupGrid.DicIndexPos = Pro.Bll.Shenma.BGroup.DicIndexPos;

            //this mouse move
            this.PreviewMouseMove += CenterGroup_PreviewMouseMove;

            // 业务函数赋值
            BGroup.ProClearMateInfo = new Action(ProClearMateInfo);
            // BGroup calls these back when its data or index changes. Each one wraps its UI work
            // in ThreadContext, so calls from non-UI threads can reach the controls.
            BGroup.ProBindingGridData = new Action(ProBindingGridData);
            BGroup.ProUpdateGridData = new Action(ProUpdateGridData);
            BGroup.ProUpdateGridSrcoll = new Action(ProUpdateGridSrcoll);
            BGroup.ProUpdateGridBusy = new Action<bool>(ProUpdateGridBusy);

            // 列头筛选
            this.CenterGroupGrid.AddHandler(RadToggleButton.CheckedEvent,
                new RoutedEventHandler(this.GridButtonEvent));
        }

        /// <summary>
        /// Checked events from any toggle button inside the grid bubble up to here. Only buttons
        /// named Button_Filter open the popup, and the button's Tag, which holds the header text,
        /// chooses the column and the filter kind.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            ToggleButton btn = args.OriginalSource as ToggleButton;
            if (btn != null && btn.Name == "Button_Filter")
            {
                Dictionary<string, MSearchs> MDic = new Dictionary<string, MSearchs>();
                // When four or more header filters are already stored for groups, the popup opens
                // in FixedExtend mode with an empty column name, and the method returns before any
                // column is chosen.
                if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.Group, out MDic) && MDic != null && MDic.Count >= 4)
                {
                    popupFilter.Popup(string.Empty, btn, FilterEnum.FixedExtend, 2);
                    return;
                }
                // Re-assigned on every click so that confirming the popup always leads to
                // FilterSureClick.
                popupFilter.Sure_Delegate = FilterSureClick;
                switch (btn.Tag.ToString())
                {
                    // Plan name and group name use a text/number popup whose signs come from
                    // BShenmaSearch.HeaderSearchSign. Status, platform, pause and tag offer item
                    // lists built by BGroup. Price and mobile modifier take numbers, and update
                    // time takes a date. The column key passed in is the enum member's name.
                    case "推广计划":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(((EPlan)EPlan.PlanName).ToString(), btn, FilterEnum.TextAndNumber, 2);
                        break;
                    case "推广单元":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(((EGroup)EGroup.GroupName).ToString(), btn, FilterEnum.TextAndNumber, 2);
                        break;
                    case "推广单元状态":
                        List<MyItem> onlinestatus = BGroup.GeOnlineStatusComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(onlinestatus);
                        popupFilter.Popup(((EGroup)EGroup.Status).ToString(), btn, FilterEnum.Double, 2);
                        break;
                    case "广告投放系统":
                        List<MyItem> adplatformos = BGroup.GeAdPlatformOSComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(adplatformos);
                        popupFilter.Popup(((EGroup)EGroup.Platform).ToString(), btn, FilterEnum.Double, 2);
                        break;
                    case "启用/暂停":
                        List<MyItem> pause = BGroup.GetPauseComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(pause);
                        popupFilter.Popup(((EGroup)EGroup.Pause).ToString(), btn, FilterEnum.Double, 2);
                        break;
                    case "移动出价比例":
                        popupFilter.Popup(((EGroup)EGroup.MobileModifier).ToString(), btn, FilterEnum.Number, 2);
                        break;
                    case "出价":
                        popupFilter.Popup(((EGroup)EGroup.Price).ToString(), btn, FilterEnum.Number, 2);
                        break;
                    case "修改时间":
                        popupFilter.Popup(((EGroup)EGroup.UpdateTime).ToString(), btn, FilterEnum.Date, 2);
                        break;
                    // The tag column's header Tag is a single space, so that is the value matched
                    // here.
                    case " ":
                        List<MyItem> Tags = BGroup.GetTagComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(Tags);
                        popupFilter.Popup(((EGroup)EGroup.Tag).ToString(), btn, FilterEnum.Double, 2);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Turns the popup result into one MSearchItem and builds a display label. It registers the
        /// label with MainManager.SetFilterHeader, and only when that returns true does it store
        /// the search and refresh the grid.
        /// </summary>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            List<MyItem> items = TranslateModel.FilterItemsToMyItems(values);
            SearchSign sign = TranslateModel.FilterSignToSearchSign(filterSign);
            MSearchItem item = new MSearchItem();
            item.ColumnName = column;
            // Only the plan column is searched by name; every other header column, group name
            // included, is searched as an id.
            if (headerName == "推广计划")
            {
                item.ColumnType = SearchColumnType.NameSearch;
            }
            else
            {
                item.ColumnType = SearchColumnType.IdSearch;
            }
            item.Sign = sign;
            item.ValueList = new List<string>();
            item.TextList = new List<string>();
            foreach (var it in items)
            {
                // Items whose Value is null are left out of both lists, which keeps ValueList and
                // TextList aligned index by index.
                if (it.Value != null)
                {
                    item.ValueList.Add(it.Value.ToString());
                    item.TextList.Add(it.Text.ToString());
                }
            }

            string strname = string.Empty;
            // For Between on 出价 with texts 1 and 5, the label is "出价范围:1 - 5". Other signs put the
            // header, the sign's attached text, a colon and the comma-joined texts together, so
            // two texts A and B give "header<sign text>:A,B". With too few values strname stays
            // string.Empty.
            switch (sign)
            {
                case SearchSign.Between:
                    if (item.ValueList.Count > 1)
                    {
                        strname = string.Format("{0}范围:{1} - {2}", headerName, item.TextList[0], item.TextList[1]);
                    }
                    break;
                default:
                    if (item.ValueList.Count > 0)
                    {
                        var text = string.Join(",", item.TextList.ToArray());
                        strname = string.Format("{0}{1}:{2}", headerName, EnumExtensions.GetAttachBinderData(sign), text);
                    }
                    break;
            }


            // The column name is both the dictionary key and the Uuid. A second confirmed filter
            // on the same column therefore replaces the first one instead of adding to it.
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.Group, column, strname))
            {
                MSearchs search = new MSearchs();
                search = new MSearchs();
                search.Name = strname;
                search.SearchItems = new List<MSearchItem>() { item };
                search.Uuid = column;
                // The per-type dictionary for groups is created on first use, so the indexer
                // assignment below always has a target.
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.Group))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Group] = new Dictionary<string, MSearchs>();
                }
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Group][column] = search;
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Group, ShenmaGlobal.FilterArgs, true);
            }
        }

        private void MGroupScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Rebinds the visible rows from the index position the scrollbar now points to.
            CenterGroupGrid.BindindDataByScrolIndex();
        }

        /// <summary>
        /// 刷新UI显示
        /// </summary>
        public void ProBindingGridData()
        {
            // Resets the grid's binding to the current size of BGroup's index, the list of uuids
            // that passed the filters.
            CenterGroupGrid.SetBindingDataIndex(BGroup.BindingDataIndex.GetCount());
        }
        /// <summary>
        /// 清空各个UI组件数据
        /// </summary>
        public void ProClearMateInfo()
        {
            // Resets the grid rows, the editor, both counters and the select-all box in one
            // UI-thread pass.
            ThreadContext.InvokeOnCheck(() =>
            {
                CenterGroupGrid.BindingDataClear();
                Edit_Group.ClearData();
                GroupRecordCount.RecordCountTextStr = 0.ToString();
                GroupRecordCount.SelectedCountTextStr = 0.ToString();
                this.SelectAllCheck.IsChecked = false;
            }, this);
        }

        /// <summary>
        /// 保存当前界面数据-系统指定方法
        /// </summary>
        public void ProEditorSave()
        {
            SaveData();
        }
        /// <summary>
        /// 加载待编辑数据-系统指定方法
        /// </summary>
        public void ProEditorLoad()
        {
            LoadData();
        }
        /// <summary>
        /// 双击行
        /// </summary>
        /// <param name="index"></param>
        public void ProDoubleClick(int index)
        {
            // Loads exactly one row at the clicked position. If it is a VGroup, the tree view
            // moves to its plan and group.
            var targets = BGroup.LoadDataByIndex(index, 1);
            if (targets != null && targets.Count > 0)
            {
                VGroup vg = targets[0] as VGroup;
                if (vg != null)
                {
                    TreeViewManager.SelectGroup(vg.Planuuid, vg.Groupuuid);
                }
            }
        }

        /// <summary>
        /// 刷新右下角计数
        /// </summary>
        public void ProSelectCountChanged()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                // Keeps the select-all box in three states. If all rows are selected it is
                // checked, if none are selected it is unchecked, and otherwise it is indeterminate
                // (null). For example, 3 of 10 selected gives null. Each state is written only
                // when it differs, and when it is written the Checked/Unchecked handlers find the
                // counts already matching and do nothing.
                GroupRecordCount.SelectedCountTextStr = BGroup.DicIndexPos.Count.ToString();
                if (BGroup.DicIndexPos.Count == BGroup.BindingDataIndex.GetCount())
                {
                    if (SelectAllCheck.IsChecked == false || SelectAllCheck.IsChecked == null)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BGroup.DicIndexPos.Count == 0)
                {
                    if (SelectAllCheck.IsChecked == true || SelectAllCheck.IsChecked == null)
                    {
                        SelectAllCheck.IsChecked = false;
                    }
                }
                else
                {
                    if (SelectAllCheck.IsChecked != null)
                    {
                        SelectAllCheck.IsChecked = null;
                    }
                }

            }, this);
        }

        /// <summary>
        /// 设置网格忙碌状态
        /// </summary>
        /// <param name="isbusy"></param>
        public void ProUpdateGridBusy(bool isbusy)
        {
            // Queued onto the grid's dispatcher, so callers do not wait; any exception raised
            // while setting IsBusy is swallowed.
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    CenterGroupGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {

                }
            }, CenterGroupGrid);
        }
        /// <summary>
        /// 刷新滚动条
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                // The scrollbar range and the total count shown both come from the same index
                // count, so they agree after each refresh.
                CenterGroupGrid.UpdateBindingScroll(BGroup.BindingDataIndex.GetCount());
                GroupRecordCount.RecordCountTextStr = BGroup.BindingDataIndex.GetCount().ToString();
            }, CenterGroupGrid);
        }

        /// <summary>
        /// 刷新界面数据总方法
        /// </summary>
        public void ProUpdateGridData()
        {
            // The work item only builds the refresh and hands it to ThreadContext.InvokeOnCheck,
            // so the calling thread returns at once. Any exception is logged, not thrown.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    Action fresh = () =>
                    {
                        CenterGroupGrid.UpdateBindingDataIndex(BGroup.BindingDataIndex.GetCount());
                        GroupRecordCount.RecordCountTextStr = BGroup.BindingDataIndex.GetCount().ToString();
                        GroupRecordCount.SelectedCountTextStr = BGroup.DicIndexPos.Count.ToString();
                        // An empty selection also empties the editor and unchecks select-all. The
                        // selection callback then re-derives the tri-state box from the new
                        // counts.
                        if (BGroup.DicIndexPos.Count == 0)
                        {
                            Edit_Group.ClearData();
                            SelectAllCheck.IsChecked = false;
                        }
                        if (CenterGroupGrid.ProSelectCountChanged != null)
                        {
                            CenterGroupGrid.ProSelectCountChanged();
                        }
                    };
                    ThreadContext.InvokeOnCheck(fresh, this);

                }
                catch (Exception e)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", e);
                }
            });
        }

        void CenterGroup_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Preview events tunnel down from this control, so the grid sees mouse moves over any
            // child here, not only over itself.
            CenterGroupGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        //type define function
        private void ProCopyItem(object source, object target)
        {
            // Both arguments come from the grid and are cast to VGroup; the copy itself is done by
            // VGroup.Copy.
            VGroup oldsource = source as VGroup;
            VGroup newtarget = target as VGroup;
            oldsource.Copy(newtarget);
        }
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            List<string> tuuids = new List<string>();
            // Keys are returned only when the index holds more than end entries; otherwise the
            // result is an empty list. With 100 entries, end 99 returns keys and end 100 returns
            // none.
            if (BGroup.BindingDataIndex != null && BGroup.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> nodes = BGroup.BindingDataIndex[begin, end];
                if (nodes == null)
                {
                    return tuuids;
                }
                foreach (var node in nodes)
                {
                    tuuids.Add(node.Index);
                }
                return tuuids;
            }
            return tuuids;
        }
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Rows are fetched by position (start, count) from BGroup; the key list the grid
            // passes in is not used here.
            return BGroup.LoadDataByIndex(start, count);
        }
        private void ProSetSelectValue(object source, bool value)
        {
            VGroup temp = source as VGroup;
            // Sets the row's own selection flag, which the grid uses to show the row as selected.
            temp.ProSelected = value;
        }
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // A missing column or direction means the sort was cleared, so the index is rebuilt
            // with BGroup's original load sorts. The current filters (SourceWheres) are kept in
            // both branches.
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                var worker = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BGroup.SourceWheres, BGroup.SourceLoadSorts,
                    new DataType[] { DataType.Group });
                worker.LoadIndex();
                return;
            }
            SqlSort sqlSort = new SqlSort();
            sqlSort.ColumnName = name;
            // Any direction other than Descending, the default branch included, sorts ascending.
            switch (sortDirection.Value)
            {
                case ListSortDirection.Ascending:
                    sqlSort.Order = Order.Ascending;
                    break;
                case ListSortDirection.Descending:
                    sqlSort.Order = Order.Descending;
                    break;
                default:
                    sqlSort.Order = Order.Ascending;
                    break;
            }
            var loadIndexHelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BGroup.SourceWheres, new List<SqlSort> { sqlSort },
                 new DataType[] { DataType.Group });
            loadIndexHelper.LoadIndex();
        }

        /// <summary>
        /// 获取选中项数据
        /// </summary>
        /// <returns></returns>
        public SelectedData GetSelectedData()
        {
            // Uuids is assigned only when at least one row is selected; otherwise the new
            // SelectedData keeps whatever Uuids its constructor gives it.
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }
            oldSelectedDatas = new SelectedData();
            if (BGroup.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();
                foreach (var key in BGroup.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(key);
                }
            }
            return oldSelectedDatas;
        }
        /// <summary>
        /// 获取全部项数据
        /// </summary>
        /// <returns></returns>
        public SelectedData GetCurrentAllData()
        {
            // Returns every key in the current binding index, which is the filtered set and not
            // just the selection.
            return new SelectedData() { Uuids = BGroup.BindingDataIndex.GetAll() };
        }
        /// <summary>
        /// 设置报告列显示
        /// </summary>
        /// <param name="b"></param>
        public void SetReportVisibility(bool b)
        {
            // The five report columns are shown or hidden together, and each one is written only
            // when its visibility actually changes.
            Visibility vi;
            if (b)
            {
                vi = Visibility.Visible;
            }
            else
            {
                vi = Visibility.Collapsed;
            }
            if (this.RCpc.Visibility != vi)
            {
                this.RCpc.Visibility = vi;
            }
            if (this.RClick.Visibility != vi)
            {
                this.RClick.Visibility = vi;
            }
            if (this.RCost.Visibility != vi)
            {
                this.RCost.Visibility = vi;
            }
            if (this.RCtr.Visibility != vi)
            {
                this.RCtr.Visibility = vi;
            }
            if (this.RImpression.Visibility != vi)
            {
                this.RImpression.Visibility = vi;
            }
        }


        #region 搜索框 和筛选控件

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            bool IsExplicit;

            // An indeterminate (null) accurate-search checkbox counts as a non-exact search.
            if (CheckBox_AccurateSearch.IsChecked == true)
            {
                IsExplicit = true;
            }
            else
            {
                IsExplicit = false;
            }

            // Each line of the box is a search term. An empty box does nothing, so the text filter
            // is removed through the label control's close event instead. Refresh is called with
            // false here but with true after header filters.
            List<string> lines = TextBox_SearchValue.GetLines();
            if (lines.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.Group, lines, IsExplicit);
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Group, ShenmaGlobal.FilterArgs, false);
            }
        }

        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Null event args are passed in; Button_Search_Click does not read them.
                Button_Search_Click(Button_Search, null);
            }
        }

        #endregion

        /// <summary>
        /// Attached in the constructor but has no body.
        /// </summary>
        private void Edit_Group_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region 已经搜索按钮框下的筛选控件


        /// <summary>
        /// 筛选按钮 - 点击清空所有筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            //点击清空所有筛选
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.Group);
            //刷新网格
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Group, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 筛选按钮  - 点击目录树筛选条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            //关闭 目录树筛选条件
            MainManager.CloseFilterTemplate();
            //刷新网格
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Group, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 筛选按钮  - 点击筛选条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            //关闭 表头筛选条件
            MainManager.CloseFilterHeader(DataType.Group, sender.ToString());
            //刷新网格
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Group, ShenmaGlobal.FilterArgs, true);
        }
        /// <summary>
        /// 筛选按钮  - 点击文本框筛选条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            //关闭 搜索框筛选条件
            MainManager.CloseFilterText(DataType.Group);
            //刷新网格
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Group, ShenmaGlobal.FilterArgs, true);
        }
        #endregion



        #region 数据提交显示方式

        #region 编辑保存数据
        /// <summary>
        /// The editor receives every selected uuid but takes only the first one's view model as the
        /// displayed template. "First" is the first key DicIndexPos yields when enumerated. If that
        /// model cannot be loaded, or nothing is selected, the editor is cleared.
        /// </summary>
        private void LoadData()
        {
            if (BGroup.DicIndexPos.Count > 0)
            {
                List<string> uuids = new List<string>();
                foreach (var key in BGroup.DicIndexPos.Keys)
                {
                    uuids.Add(key);
                }
                List<VGroup> targets = BGroup.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string>() { uuids[0] });
                if (targets.Count > 0)
                {
                    Edit_Group.LoadData(uuids.ToArray(), targets[0], null);
                }
                else
                {
                    Edit_Group.ClearData();
                }
            }
            else
            {
                Edit_Group.ClearData();
            }
        }
        /// <summary>
        /// Saves through the editor only when there is a selection to apply the edit to.
        /// </summary>
        private void SaveData()
        {
            if (BGroup.DicIndexPos.Count > 0)
            {
                Edit_Group.SaveData();
            }
        }

        #endregion
        #region 列头绑定数据方法
        /// <summary>
        /// The select-all command is always allowed, and running it selects every row just like
        /// checking the header box.
        /// </summary>
        private void binding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void binding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            SelectAll();
        }
        #endregion
        #region  列头的 全选事件控制方法
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            UnSelectAll();
        }
        /// <summary>
        /// Does nothing when the selection is already empty. Otherwise it clears the shared map,
        /// rebinds rows through BindingDataUpdate, and calls LoadData, which then clears the editor
        /// because nothing is selected.
        /// </summary>
        private void UnSelectAll()
        {
            if (BGroup.DicIndexPos.Count != 0)
            {
                BGroup.DicIndexPos.Clear();
                BGroup.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                ThreadContext.InvokeOnCheck(() =>
                {
                    {
                        this.SelectAllCheck.IsChecked = false;
                    }
                }, this);
            }
        }
        /// <summary>
        /// Skips the work when every index entry is already selected. Otherwise it rebuilds the map
        /// from all keys in the current index, each with value 0, then rebinds and reloads the
        /// editor.
        /// </summary>
        private void SelectAll()
        {
            if (BGroup.DicIndexPos.Count != BGroup.BindingDataIndex.GetCount())
            {
                BGroup.DicIndexPos.Clear();
                List<string> indexs = BGroup.BindingDataIndex.GetAll();
                if (indexs != null && indexs.Count > 0)
                {
                    foreach (var index in indexs)
                    {
                        BGroup.DicIndexPos.Add(index, 0);
                    }
                }
                BGroup.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                // While BGroup.LoadComplate is false, the box is set to indeterminate instead of
                // checked, even though every key currently in the index was added.
                if (BGroup.LoadComplate)
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        {
                            this.SelectAllCheck.IsChecked = true;
                        }
                    }, this);
                }
                else
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        {
                            this.SelectAllCheck.IsChecked = null;
                        }
                    }, this);
                }
            }
        }
        #endregion

        /// <summary>
        /// Handler for a column's display index change; it takes no action.
        /// </summary>
        private void CenterGroupGrid_ColumnDisplayIndexChanged
            (object sender, System.Windows.Controls.DataGridColumnEventArgs e)
        {
        }
    }
    #endregion
}
