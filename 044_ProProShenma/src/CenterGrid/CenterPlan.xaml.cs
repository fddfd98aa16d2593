/*
 * Drives the plan management page: a grid that asks for rows only as it needs them, plus an editor
 * panel, record counters, a search box and column-header filter popups. The constructor wires the
 * grid and BPlan to each other through delegates. The grid calls back here to fetch index ranges,
 * load rows, sort and select. BPlan calls back to refresh counts, scroll range, busy state and
 * cleared data. Selection lives in BPlan.DicIndexPos, which the grid also holds. Header filters
 * are stored in ShenmaGlobal.FilterArgs.HeaderSearchs, and MainManager.FreshDisplay then reloads
 * the plan data.
 */
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Common.Attributes;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pro.ProShenma.CenterGrid
{
    /// <summary>
    /// 描述:计划管理页
    /// </summary>
    public partial class CenterPlan : UserControl
    {
        #region   私有方法

        /// <summary>
        /// Holds the last object returned by GetSelectedData. Each new call runs Clear on the
        /// previous object before replacing it, so callers should not keep a result across calls.
        /// </summary>
        private SelectedData oldSelectedDatas;

        /// <summary>
        /// One popup instance serves every filter column. Its Sure_Delegate and item or sign
        /// sources are reassigned before each Popup call, so a column's settings can remain from a
        /// previous column unless they are set again.
        /// </summary>
        private PopupFilter popupFilter = new PopupFilter();

        /// <summary>
        /// Registered in the constructor for the CheckedEvent of every ToggleButton inside the
        /// grid. Only a button named Button_Filter acts. Its Tag carries the header text, which
        /// selects the EPlan column and the FilterEnum kind.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            ToggleButton thisBtn = args.OriginalSource as ToggleButton;
            if (thisBtn != null && thisBtn.Name == "Button_Filter")
            {
                Dictionary<string, MSearchs> tempSearchs = new Dictionary<string, MSearchs>();
                // With four or more header filters already stored for Plan, the popup opens in
                // TextMaxNumber mode with an empty column, and the method returns before any
                // column popup or delegate is set up.
                if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.Plan, out tempSearchs) && tempSearchs != null && tempSearchs.Count >= 4)
                {
                    popupFilter.Popup("", thisBtn, FilterEnum.TextMaxNumber, 2);
                    return;
                }
                // Set before the switch, so even an unmatched tag leaves FilterSureClick as the
                // confirm handler.
                popupFilter.Sure_Delegate = new FilterDelegate(FilterSureClick);
                // Text columns use the text filter kind, list columns use IsAnyOf with options
                // from BPlan, ratio and budget use Int, and update time uses DateRange. The
                // trailing 2 is passed the same way for every column.
                switch (thisBtn.Tag.ToString())
                {
                    // The text filter gets the sign choices from BShenmaSearch.HeaderSearchSign,
                    // converted to popup filter signs.
                    case "推广计划": popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EPlan.PlanName.ToString(), thisBtn, FilterEnum.Text, 2);
                        break;
                    case "推广计划状态":
                        List<MyItem> options = BPlan.GeOnlineStatusComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(options);
                        popupFilter.Popup(EPlan.PlanStatus.ToString(), thisBtn, FilterEnum.IsAnyOf, 2);
                        break;
                    case "启用/暂停":
                        List<MyItem> pauses = BPlan.GetPauseComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(pauses);
                        popupFilter.Popup(EPlan.PlanPause.ToString(), thisBtn, FilterEnum.IsAnyOf, 2);
                        break;
                    case "移动出价比例": popupFilter.Popup(EPlan.BudgetOfflineRatio.ToString(), thisBtn, FilterEnum.Int, 2);
                        break;
                    case "每日预算": popupFilter.Popup(EPlan.PlanBudget.ToString(), thisBtn, FilterEnum.Int, 2);
                        break;
                    case "修改时间": popupFilter.Popup(EPlan.UpdateTime.ToString(), thisBtn, FilterEnum.DateRange, 2);
                        break;
                    case "创意展现方式":
                        List<MyItem> showProbs = BPlan.GeShowProbComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(showProbs);
                        popupFilter.Popup(EPlan.PlanShowProb.ToString(), thisBtn, FilterEnum.IsAnyOf, 2);
                        break;
                    case "动态创意状态":
                        List<MyItem> mDynamicCreative = BPlan.GeIsDynamicCreativeComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(mDynamicCreative);
                        popupFilter.Popup(EPlan.IsDynamicCreative.ToString(), thisBtn, FilterEnum.IsAnyOf, 2);
                        break;
                    // The tag that is a single space maps to the EPlan.Tag column with its own
                    // option list.
                    case " ":
                        List<MyItem> tag = BPlan.GetTagComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(tag);
                        popupFilter.Popup(EPlan.Tag.ToString(), thisBtn, FilterEnum.IsAnyOf, 2);
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Turns the popup's confirmed result into one MSearchItem, builds a display title, and
        /// registers it through MainManager. Column type is always Text, whatever FilterEnum the
        /// popup used.
        /// </summary>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            List<MyItem> myitems = TranslateModel.FilterItemsToMyItems(values);
            SearchSign resSign = TranslateModel.FilterSignToSearchSign(filterSign);
            MSearchItem msItem = new MSearchItem();
            msItem.ColumnName = column;
            msItem.ColumnType = SearchColumnType.Text;
            msItem.Sign = resSign;
            msItem.ValueList = new List<string>();
            msItem.TextList = new List<string>();
            foreach (var item in myitems)
            {
                // Items with a null Value are skipped. Text is added in the same step, so
                // ValueList and TextList stay index-aligned.
                if (item.Value != null)
                {
                    msItem.ValueList.Add(item.Value.ToString());
                    msItem.TextList.Add(item.Text.ToString());
                }
            }
            string filterTitle = "";
            // For Between with two values, e.g. header 每日预算 with texts 100 and 200, the title is
            // "每日预算范围:100 - 200". Otherwise the texts are comma-joined after the sign's attached
            // binder text. With too few values the title stays empty and is still passed on.
            switch (resSign)
            {
                case SearchSign.Between: // 在选择之内
                    if (msItem.ValueList.Count > 1)
                    {
                        filterTitle = string.Format("{0}范围:{1} - {2}", headerName, msItem.TextList[0], msItem.TextList[1]);
                    }
                    break;
                default:
                    if (msItem.ValueList.Count > 0)
                    {
                        string uiStr = string.Join(",", msItem.TextList.ToArray());
                        filterTitle = string.Format("{0}{1}:{2}", headerName, resSign.GetAttachBinderData(), uiStr);
                    }
                    break;
            }
            // The search is stored and the display refreshed only when SetFilterHeader returns
            // true.
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.Plan, column, filterTitle))
            {
                MSearchs ms = new MSearchs();
                ms = new MSearchs();
                ms.Name = filterTitle;
                ms.SearchItems = new List<MSearchItem> { msItem };
                ms.Uuid = column;
                // The inner per-column dictionary is created on the first header filter for Plan.
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.Plan))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Plan] = new Dictionary<string, MSearchs>();
                }
                // Keyed by column, the same as Uuid, so a new filter on an already-filtered column
                // replaces the old one rather than adding a second.
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Plan][column] = ms;
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Plan, ShenmaGlobal.FilterArgs, true);
            }
        }

        /// <summary>
        /// 滚动条事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MPlanScrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Rebinds the grid's visible rows for the scrollbar's new position.
            this.CenterPlanGrid.BindindDataByScrolIndex();
        }

        #endregion

        #region 公共方法

        public void ProBindingGridData()
        {
            // Called by BPlan through its ProBindingGridData delegate. Sets the grid's bound row
            // count to the current size of the plan index.
            CenterPlanGrid.SetBindingDataIndex(BPlan.BindingDataIndex.GetCount());
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void ProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                // Grid rows, editor, both counters and the select-all box are reset in the same UI
                // call, so none of them shows data that was already cleared.
                CenterPlanGrid.BindingDataClear();
                Edit_Plan.ClearData();
                PlanRecordCount.RecordCountTextStr = "0";
                PlanRecordCount.SelectedCountTextStr = "0";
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

        public void ProDoubleClick(int index)
        {
            // Loads just the one row at the double-clicked index. If the result is empty or is not
            // a VPlan, nothing happens. Otherwise the tree view selects that plan by its Planuuid.
            ObservableCollection<object> res = BPlan.LoadDataByIndex(index, 1);
            if (res != null && res.Count > 0)
            {
                VPlan current = res[0] as VPlan;
                if (current != null)
                {
                    TreeViewManager.SelectPlan(current.Planuuid);
                }
            }
        }

        public void ProSelectCountChanged()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                // Maps selection to the tri-state box: all selected gives true, none gives false,
                // anything between gives null. For example, 3 of 10 gives null. With 0 rows and 0
                // selected the first branch matches, so the box becomes checked.
                PlanRecordCount.SelectedCountTextStr = BPlan.DicIndexPos.Count.ToString();
                if (BPlan.DicIndexPos.Count == BPlan.BindingDataIndex.GetCount())
                {
                    if (SelectAllCheck.IsChecked == false || SelectAllCheck.IsChecked == null)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BPlan.DicIndexPos.Count == 0)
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

        public void ProUpdateGridBusy(bool isbusy)
        {
            // Posted asynchronously against the grid. Any exception from setting IsBusy is caught
            // and ignored.
            ThreadContext.BeginInvoke(new Action(() =>
            {
                try
                {
                    CenterPlanGrid.IsBusy = isbusy;
                }
                catch (Exception ex)
                {

                }
            }), CenterPlanGrid);
        }

        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(new Action(() =>
            {
                // Updates the scroll range and the total record text from the same index count.
                CenterPlanGrid.UpdateBindingScroll(BPlan.BindingDataIndex.GetCount());
                PlanRecordCount.RecordCountTextStr = BPlan.BindingDataIndex.GetCount().ToString();
            }), CenterPlanGrid);
        }

        public void ProUpdateGridData()
        {
            // 数据通知到界面，执行其它非UI线程的工作
            System.Threading.ThreadPool.QueueUserWorkItem((obj) =>
            {
                try
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        CenterPlanGrid.UpdateBindingDataIndex(BPlan.BindingDataIndex.GetCount());
                        PlanRecordCount.RecordCountTextStr = BPlan.BindingDataIndex.GetCount().ToString();
                        PlanRecordCount.SelectedCountTextStr = BPlan.DicIndexPos.Count.ToString();
                        // When nothing is selected the editor is cleared and the box unchecked.
                        // The grid's ProSelectCountChanged, which the constructor sets to this
                        // control's method, then resyncs the tri-state box.
                        if (BPlan.DicIndexPos.Count == 0)
                        {
                            Edit_Plan.ClearData();
                            SelectAllCheck.IsChecked = false;
                        }
                        if (CenterPlanGrid.ProSelectCountChanged != null)
                        {
                            CenterPlanGrid.ProSelectCountChanged();
                        }
                    }, this);
                }
                catch (Exception ex)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", ex);
                }
            });
        }

        public CenterPlan()
        {
            // Wiring must run before BPlan or the grid raise callbacks. Each toolbar button runs a
            // shared command with DataType.Plan as its argument.
            InitializeComponent();
            this.Edit_Plan.Loaded += Edit_Plan_Loaded;
            this.Button_Search.Click += Button_Search_Click;
            this.Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.Plan);
            this.Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.Plan);
            this.Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.Plan);
            this.Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.Plan);
            this.Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.Plan);
            this.Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.Plan);
            this.Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.Plan);
            this.Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.Plan);
            this.Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.Plan);
            this.Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.Plan);
            this.TextBox_SearchValue.KeyDown += TextBox_SearchValue_KeyDown;

            this.Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;
            this.Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;
            this.Filter_LabelControl.FilterHeaderCloseEvent += Filter_LabelControl_FilterHeaderCloseEvent;
            this.Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;
            this.PlanRecordCount.RecordLabelStr = "/";
            this.PlanRecordCount.RecordCountTextStr = "0";
            this.PlanRecordCount.SelectedCountTextStr = "0";
            // The scrollbar has to be assigned first, because the next line subscribes through
            // CenterPlanGrid.MScrollBar.
            this.CenterPlanGrid.MScrollBar = this.MyScrollBar;
            CenterPlanGrid.MScrollBar.Scroll += MPlanScrollBar_Scroll;
            CenterPlanGrid.InitControl();
            CenterPlanGrid.ProCopyItem = ProCopyItem; // 拷贝目标行内容到原始行
            CenterPlanGrid.ProLoadDataByPost = ProLoadDataByPost;// 根据索引位置加载数据
            CenterPlanGrid.ProGetIndexByPost = ProGetIndexByPost;// 根据指定位置数据
            CenterPlanGrid.ProSetSelectValue = ProSetSelectValue; // 设置选中值
            CenterPlanGrid.ProSortBindingDataIndex = ProSortBindingDataIndex; // 排序
            CenterPlanGrid.ProEditorLoad = ProEditorLoad; // 编辑器加载数据
            CenterPlanGrid.ProEditorSave = ProEditorSave; // 编辑器保存数据
            CenterPlanGrid.ProSelectCountChanged = ProSelectCountChanged; // 选中个数改变
            CenterPlanGrid.ProDoubleClick = ProDoubleClick;
            // The grid gets the same selection map object that BPlan holds, so selections made in
            // the grid are what BPlan, SelectAll and GetSelectedData read.
            CenterPlanGrid.DicIndexPos = BPlan.DicIndexPos;
            this.PreviewMouseMove += CenterPlan_PreviewMouseMove;
            // These BPlan delegates are how the business layer pushes refreshes into this page.
            BPlan.ProClearMateInfo = ProClearMateInfo;
            BPlan.ProBindingGridData = ProBindingGridData;
            BPlan.ProUpdateGridData = ProUpdateGridData;
            BPlan.ProUpdateGridSrcoll = ProUpdateGridSrcoll;
            BPlan.ProUpdateGridBusy = ProUpdateGridBusy;
            // AddHandler catches Checked events bubbling up from toggle buttons inside the grid,
            // such as the header filter buttons.
            CenterPlanGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));
        }

        private void CenterPlan_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Forwards mouse movement over the whole page to the grid.
            CenterPlanGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        private void ProCopyItem(object source, object target)
        {
            // Both arguments must be VPlan instances. The copy direction is whatever VPlan.Copy
            // does when called on source with target.
            VPlan v1 = source as VPlan;
            VPlan v2 = target as VPlan;
            v1.Copy(v2);
        }

        private List<string> ProGetIndexByPost(int begin, int end)
        {
            List<string> indexList = new List<string>();
            // Indexes are returned only when the index holds more than end entries. For example,
            // with 50 entries end 49 works, but end 50 returns an empty list.
            if (BPlan.BindingDataIndex != null && BPlan.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> tempList = BPlan.BindingDataIndex[begin, end];
                if (tempList == null)
                {
                    return indexList;
                }
                foreach (IndexNode node in tempList)
                {
                    indexList.Add(node.Index);
                }
                return indexList;
            }
            return indexList;
        }

        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // The indexs list is not used. Rows are loaded purely by start position and count.
            return BPlan.LoadDataByIndex(start, count);
        }

        private void ProSetSelectValue(object source, bool value)
        {
            VPlan v1 = source as VPlan;
            // Writes the row's ProSelected flag, which the grid uses to mark the row selected or
            // unselected.
            v1.ProSelected = value;
        }

        private void ProSortBindingDataIndex(string name, System.ComponentModel.ListSortDirection? sortDirection)
        {
            // An empty column name or a null direction rebuilds the index with BPlan's own
            // SourceLoadSorts. Either way the current SourceWheres are kept, so active filters
            // survive a sort change.
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                LoadIndexHelper loadHelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BPlan.SourceWheres, BPlan.SourceLoadSorts, new DataType[] { DataType.Plan });
                loadHelper.LoadIndex();
                return;
            }
            SqlSort sqlSort = new SqlSort();
            sqlSort.ColumnName = name;
            // Ascending maps to Asc and Descending to Desc. Any other value falls back to Asc. The
            // new index is built from this single sort column only.
            switch (sortDirection.GetValueOrDefault())
            {
                case System.ComponentModel.ListSortDirection.Ascending: sqlSort.Order = Order.Asc; break;
                case System.ComponentModel.ListSortDirection.Descending: sqlSort.Order = Order.Desc; break;
                default: sqlSort.Order = Order.Asc; break;
            }
            var loadHelper2 = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BPlan.SourceWheres, new List<SqlSort> { sqlSort }, new DataType[] { DataType.Plan });
            loadHelper2.LoadIndex();
        }

        public SelectedData GetSelectedData()
        {
            if (oldSelectedDatas != null)
                oldSelectedDatas.Clear();
            oldSelectedDatas = new SelectedData();
            // Uuids come from the keys of the selection map. With nothing selected, Uuids is left
            // at whatever SelectedData starts with.
            if (BPlan.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();
                foreach (string key in BPlan.DicIndexPos.Keys)
                    oldSelectedDatas.Uuids.Add(key);
            }
            return oldSelectedDatas;
        }

        public SelectedData GetCurrentAllData()
        {
            // Returns every index in the current plan list, whatever is selected.
            return new SelectedData() { Uuids = BPlan.BindingDataIndex.GetAll() };
        }

        /// <summary>
        /// 切换报表显示
        /// </summary>
        /// <param name="b"></param>
        public void SetReportVisibility(bool b)
        {
            // Shows or collapses the five report columns together. Collapsed removes them from
            // layout rather than just hiding them. Each column is written only when its state
            // differs.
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
        #endregion
        #region 控件事件
        /// <summary>
        /// 精准查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // An unchecked or indeterminate accurate-search box counts as not accurate.
            bool isAccurate;
            if (CheckBox_AccurateSearch.IsChecked == true)
            {
                isAccurate = true;
            }
            else
            {
                isAccurate = false;
            }
            // Each line of the box is a separate search value. With no lines the click does
            // nothing. The refresh here passes false, while the filter-close handlers pass true.
            List<string> values = TextBox_SearchValue.GetLines();
            if (values.Count > 0)
            {
                // 添加文本条件
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.Plan, values, isAccurate);
                // 刷新页面
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Plan, ShenmaGlobal.FilterArgs, false);
            }
        }

        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter runs the search click with null event args, which that handler never
                // reads.
                this.Button_Search_Click(Button_Search, null);
            }
        }

        private void Edit_Plan_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion
        #region 过滤

        /// <summary>
        /// 清空所有过滤条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            // Removes every filter for Plan and then reloads with the updated FilterArgs. Each
            // close handler below follows the same close-then-refresh order.
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.Plan);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Plan, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 关闭模板条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Plan, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 关闭Header筛选条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's string form is passed with DataType.Plan to CloseFilterHeader to choose
            // which header filter to close.
            MainManager.CloseFilterHeader(DataType.Plan, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Plan, ShenmaGlobal.FilterArgs, true);

        }

        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterText(DataType.Plan);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Plan, ShenmaGlobal.FilterArgs, true);
        }

        #endregion
        #region 测试

        /// <summary>
        /// 装载计划
        /// </summary>
        private void LoadData()
        {
            // The editor receives all selected uuids but shows the view model of the first key
            // only. For example, with three plans selected, all three uuids are passed and the
            // first plan's values are shown. If no view model comes back, the editor is cleared.
            if (BPlan.DicIndexPos.Count > 0)
            {
                List<string> uuids = new List<string>();
                foreach (string key in BPlan.DicIndexPos.Keys)
                {
                    uuids.Add(key);
                }
                List<VPlan> vPlans = BPlan.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string>() { uuids[0] });
                if (vPlans.Count > 0)
                {
                    Edit_Plan.LoadData(uuids.ToArray(), vPlans[0], null);
                }
                else
                {
                    Edit_Plan.ClearData();
                }
            }
            else
            {
                Edit_Plan.ClearData();
            }
        }

        private void SaveData()
        {
            // Saving goes through the editor and only runs while at least one plan is selected.
            if (BPlan.DicIndexPos.Count > 0)
            {
                Edit_Plan.SaveData();
            }
        }

        #endregion

        #region AVAL快捷键

        private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command can always execute. Executing it selects every row.
            e.CanExecute = true;
        }

        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.SelectAll();
        }

        #endregion

        /// <summary>
        /// 全部选择
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the select-all box selects every row.
            this.SelectAll();
        }

        /// <summary>
        /// 取消选择
        /// </summary> 
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking the select-all box clears the selection.
            this.UnSelectAll();
        }

        /// <summary>
        /// 不选择
        /// </summary>
        private void UnSelectAll()
        {
            // Runs only when something is selected. After clearing, BindingDataUpdate refreshes
            // the rows, and LoadData then finds no selection and clears the editor.
            if (BPlan.DicIndexPos.Count > 0)
            {
                BPlan.DicIndexPos.Clear();
                BPlan.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = false;
                }, this);
            }
        }

        /// <summary>
        /// 全选中
        /// </summary>
        private void SelectAll()
        {
            // Skipped when every row is already selected. Otherwise the map is rebuilt with every
            // index, each mapped to 0, the rows and editor are refreshed, and the box is set to
            // true only if BPlan.LoadComplate is true, or else to null.
            if (BPlan.DicIndexPos.Count != BPlan.BindingDataIndex.GetCount())
            {
                BPlan.DicIndexPos.Clear();
                List<string> indexs = BPlan.BindingDataIndex.GetAll();
                if (indexs != null && indexs.Count > 0)
                {
                    foreach (string node in indexs)
                    {
                        BPlan.DicIndexPos.Add(node, 0);
                    }
                }
                BPlan.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                if (BPlan.LoadComplate)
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
        }
    }
}
