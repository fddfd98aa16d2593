/*
 * A WPF panel that shows advanced CSS records in a virtualized grid, with header filters, a text
 * search, select-all and an editor for the selected rows. Row data, the index of visible rows and
 * the selection dictionary DicIndexPos all live in static members of BAdvancedCss. The grid reads
 * that state through delegates set in the constructor, and BAdvancedCss calls back into this
 * control through its Pro* actions to clear, rebind, resize or refresh the grid. Filter and search
 * changes are written to ShenmaGlobal.FilterArgs through MainManager and then applied with
 * MainManager.FreshDisplay.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Threading;


using Pro.Model;
using Pro.Log;
using Pro.Model.Common;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.ProShenma.Manager;
using Pro.Model.Shenma;
using MelriRio.Component;
using MelriRio.Controls;
using MelriRio;
using MelriRio.Filter;
using Pro.Model.Enum;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Command;

namespace Pro.ProShenma.CenterGrid
{
    public partial class CenterAdvancedCss : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Holds the last object returned by GetSelectedData; each new call clears it before
        /// replacing it, so a caller that kept the earlier result sees it emptied.
        /// </summary>
        private Pro.Model.SelectedData oldSelectedDatas;

        /// <summary>
        /// One popup is reused for every header filter button, so its Sure_Delegate, sign source
        /// and item source keep whatever the last opened column set.
        /// </summary>
        PopupFilter popupFilter = new PopupFilter();

        #region 过滤器
        /// <summary>
        /// Wiring order matters: the scrollbar must be assigned before its Scroll event is hooked,
        /// and InitControl runs before the data delegates are attached. The grid and BAdvancedCss
        /// share the same DicIndexPos instance, so a selection made in either is seen by both.
        /// </summary>
        public CenterAdvancedCss()
        {
            this.InitializeComponent();

            Edit_AdvancedCss.Loaded += new System.Windows.RoutedEventHandler(this.Edit_AdvancedCss_Loaded);
            Button_Search.Click += new System.Windows.RoutedEventHandler(this.Button_Search_Click);
            // Toolbar buttons only forward to shared commands, tagged with DataType.AdvancedCss so
            // the command handlers know which table to act on.
            Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.AdvancedCss);
            Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.AdvancedCss);
            Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.AdvancedCss);
            Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.AdvancedCss);
            Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.AdvancedCss);
            Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.AdvancedCss);
            Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.AdvancedCss);
            Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.AdvancedCss);
            Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.AdvancedCss);
            Button_Editor_Url.Click += (s, e) => MiredorCommands.UrlEditComand.Execute(DataType.AdvancedCss);
            Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.AdvancedCss);
            TextBox_SearchValue.KeyDown += new System.Windows.Input.KeyEventHandler(TextBox_SearchValue_KeyDown);

            this.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);
            this.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);
            this.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterHeaderCloseEvent);
            this.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);

            // Starts the "selected / total" counter at 0 / 0 until the first data callback
            // arrives.
            this.AdvancedCssRecordCount.RecordLabelStr = "/";
            this.AdvancedCssRecordCount.RecordCountTextStr = "0";
            this.AdvancedCssRecordCount.SelectedCountTextStr = "0";

            this.CenterAdvancedCssGrid.MScrollBar = this.MyScrollBar;
            this.CenterAdvancedCssGrid.MScrollBar.Scroll += new ScrollEventHandler(MAdvancedCssScrollBar_Scroll);
            this.CenterAdvancedCssGrid.InitControl();
            this.CenterAdvancedCssGrid.ProCopyItem = new Action<object, object>(ProCopyItem);
            this.CenterAdvancedCssGrid.ProGetIndexByPost = new Func<int, int, List<string>>(ProGetIndexByPost);
            this.CenterAdvancedCssGrid.ProLoadDataByPost = new Func<int, int, List<string>, ObservableCollection<object>>(ProLoadDataByPost);
            this.CenterAdvancedCssGrid.ProSetSelectValue = new Action<object, bool>(ProSetSelectValue);
            this.CenterAdvancedCssGrid.ProSortBindingDataIndex = new Action<string, ListSortDirection?>(ProSortBindingDataIndex);
            this.CenterAdvancedCssGrid.ProEditorLoad = new Action(ProEditorLoad);
            this.CenterAdvancedCssGrid.ProEditorSave = new Action(ProEditorSave);
            this.CenterAdvancedCssGrid.ProSelectCountChanged = new Action(ProSelectCountChanged);
            this.CenterAdvancedCssGrid.ProDoubleClick = new Action<int>(ProDoubleClick);
            this.CenterAdvancedCssGrid.DicIndexPos = BAdvancedCss.DicIndexPos;

            this.PreviewMouseMove += new MouseEventHandler(CenterAdvancedCss_PreviewMouseMove);

            // These static callbacks let BAdvancedCss, which may run off the UI thread, push
            // updates into this control instance.
            BAdvancedCss.ProClearMateInfo = new Action(ProClearMateInfo);
            BAdvancedCss.ProBindingGridData = new Action(ProBindingGridData);
            BAdvancedCss.ProUpdateGridData = new Action(ProUpdateGridData);
            BAdvancedCss.ProUpdateGridSrcoll = new Action(ProUpdateGridSrcoll);
            BAdvancedCss.ProUpdateGridBusy = new Action<bool>(ProUpdateGridBusy);
            // Checked is a routed event, so one handler on the grid catches every toggle button
            // inside it, including the column header filter buttons.
            this.CenterAdvancedCssGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));
        }
        /// <summary>
        /// Opens the filter popup for the header whose filter toggle was checked. The column is
        /// chosen from the button's Tag, which holds the header text.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            ToggleButton button = args.OriginalSource as ToggleButton;
            if (button != null && button.Name == "Button_Filter")
            {
                Dictionary<string, MSearchs> filter = new Dictionary<string, MSearchs>();
                // When four or more header filters already exist for this type, the popup opens
                // with an empty column and URL type and the method returns before Sure_Delegate is
                // reassigned. The allocated dictionary is only a placeholder that TryGetValue
                // overwrites.
                if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.SHENMA_ADVANCEDCSS, out filter) && filter != null && filter.Count >= 4)
                {
                    popupFilter.Popup("", button, FilterEnum.URL, 2);
                    return;
                }
                // Must be set before Popup so that confirming calls FilterSureClick for this
                // control.
                popupFilter.Sure_Delegate = new FilterDelegate(FilterSureClick);
                switch (button.Tag.ToString())
                {
                    // Text columns take their comparison signs from the shared header sign list,
                    // list columns take fixed item sources, and the time column gets neither.
                    case "标题":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAdvancedCss.Title.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "描述一":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAdvancedCss.Description1.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "描述二":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAdvancedCss.Description2.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "描述三":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAdvancedCss.Description3.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "电话":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAdvancedCss.Phone.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "访问URL":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAdvancedCss.VisitUrl.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "显示URL":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EAdvancedCss.ShowUrl.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "状态":
                        List<MyItem> state = MyItemSource.GeOnlineStatusComboBoxSource(DataType.SHENMA_ADVANCEDCSS);
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(state);
                        popupFilter.Popup(EAdvancedCss.State.ToString(), button, FilterEnum.LIST, 2);
                        break;
                    case "启用/暂停":
                        List<MyItem> pause = MyItemSource.GetPauseSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(pause);
                        popupFilter.Popup(EAdvancedCss.Pause.ToString(), button, FilterEnum.LIST, 2);
                        break;
                    // The unit and plan headers pass the column names of the group and plan enums
                    // rather than EAdvancedCss; FilterSureClick uses the header text to give them
                    // the matching column type.
                    case "推广单元":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EGroup.Group.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "推广计划":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EPlan.Plan.ToString(), button, FilterEnum.TEXT, 2);
                        break;
                    case "修改时间":
                        popupFilter.Popup(EAdvancedCss.UpdateTime.ToString(), button, FilterEnum.TIME, 2);
                        break;
                    // A header whose Tag is a single space filters the Tag column as a list.
                    case " ":
                        List<MyItem> tag = MyItemSource.GetTagComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(tag);
                        popupFilter.Popup(EAdvancedCss.Tag.ToString(), button, FilterEnum.LIST, 2);
                        break;
                }
            }
        }
        /// <summary>
        /// Turns a confirmed popup into an MSearchItem, builds the text shown on the filter label,
        /// and stores the search under this column so that a new filter replaces the old one for
        /// the same column.
        /// </summary>
        private void FilterSureClick(string column, MelriRio.Filter.FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            // Items whose Value is null are skipped, so ValueList and TextList always stay the
            // same length and aligned.
            List<MyItem> source = TranslateModel.FilterItemsToMyItems(values);
            Pro.Model.SearchSign sign = TranslateModel.FilterSignToSearchSign(filterSign);
            MSearchItem item = new MSearchItem();
            item.ColumnName = column;
            switch (headerName)
            {
                case "推广计划":
                    item.ColumnType = Pro.Common.Attributes.SearchColumnType.TypePlan;
                    break;
                case "推广单元":
                    item.ColumnType = Pro.Common.Attributes.SearchColumnType.TypeGroup;
                    break;
                default:
                    item.ColumnType = Pro.Common.Attributes.SearchColumnType.Type_AdvancedCss;
                    break;
            }
            item.Sign = sign;
            item.ValueList = new List<string>();
            item.TextList = new List<string>();
            foreach (MyItem my in source)
            {
                if (my.Value != null)
                {
                    item.ValueList.Add(my.Value.ToString());
                    item.TextList.Add(my.Text.ToString());
                }
            }
            string label = "";
            // A time range needs at least two values and reads as header, range text, then "first
            // - second". Any other sign joins every text with commas, so two values "a" and "b" on
            // a header H give "H" + the sign's attached text + ":a,b". With no values the label
            // stays empty.
            switch (sign)
            {
                case Pro.Model.SearchSign.TimeBetween:
                    if (item.ValueList.Count > 1)
                    {
                        label = string.Format("{0}范围:{1} - {2}", headerName, item.TextList[0], item.TextList[1]);
                    }
                    break;
                default:
                    if (item.ValueList.Count > 0)
                    {
                        string txt = string.Join(",", item.TextList.ToArray());
                        label = string.Format("{0}{1}:{2}", headerName, sign.GetAttachBinderData(), txt);
                    }
                    break;
            }
            // The search is stored and the grid refreshed only when MainManager accepts the header
            // label.
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS, column, label))
            {
                MSearchs search = new MSearchs();
                // The first MSearchs instance is discarded and replaced here.
                search = new MSearchs();
                search.Name = label;
                search.SearchItems = new List<MSearchItem>() { item };
                search.Uuid = column;
                // The inner dictionary for this type is created on first use, keyed by column, so
                // assigning by column replaces any earlier filter on it.
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.SHENMA_ADVANCEDCSS))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.SHENMA_ADVANCEDCSS] = new Dictionary<string, MSearchs>();
                }
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.SHENMA_ADVANCEDCSS][column] = search;
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS, ShenmaGlobal.FilterArgs, true);
            }
        }

        #endregion

        #region 绑定数据的事件
        /// <summary>
        /// On scroll the grid reloads the rows for the new scroll position through
        /// ProGetIndexByPost and ProLoadDataByPost.
        /// </summary>
        private void MAdvancedCssScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.CenterAdvancedCssGrid.BindindDataByScrolIndex();
        }

        #region 绑定数据,后台线程调用

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void ProBindingGridData()
        {
            // Resets the grid to the current row count of the shared index; this callback runs on
            // the calling thread without going through ThreadContext.
            this.CenterAdvancedCssGrid.SetBindingDataIndex(BAdvancedCss.BindingDataIndex.GetCount());
        }
        /// <summary>
        /// Empties the grid, the editor, both counters and the select-all box, run on this
        /// control's thread through InvokeOnCheck.
        /// </summary>
        public void ProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                CenterAdvancedCssGrid.BindingDataClear();
                this.Edit_AdvancedCss.ClearData();
                this.AdvancedCssRecordCount.RecordCountTextStr = "0";
                this.AdvancedCssRecordCount.SelectedCountTextStr = "0";
                this.SelectAllCheck.IsChecked = false;
            }, this);
        }
        /// <summary>
        /// 编辑器保存事件
        /// </summary>
        public void ProEditorSave()
        {
            SaveData();
        }
        /// <summary>
        /// 编辑器加载事件
        /// </summary>
        public void ProEditorLoad()
        {
            LoadData();
        }
        /// <summary>
        /// Loads the single row at the double-clicked position and, when it is a VAdvancedCss,
        /// selects its plan and group in the tree.
        /// </summary>
        public void ProDoubleClick(int index)
        {
            ObservableCollection<object> datas = BAdvancedCss.LoadDataByIndex(index, 1);
            if (datas != null && datas.Count > 0)
            {
                VAdvancedCss iview = datas[0] as VAdvancedCss;
                if (iview != null)
                {
                    TreeViewManager.SelectGroup(iview.Planuuid, iview.Groupuuid);
                }
            }
        }
        /// <summary>
        /// 选择数量值
        /// </summary>
        public void ProSelectCountChanged()
        {
            // Keeps the tri-state select-all box in step with the selection: all rows selected
            // sets it checked, none sets it unchecked, and any other count sets it indeterminate.
            // With 10 rows and 3 selected it becomes null. Each branch assigns only when the value
            // would change, so no extra Checked or Unchecked event is raised.
            ThreadContext.InvokeOnCheck(() =>
            {
                AdvancedCssRecordCount.SelectedCountTextStr = BAdvancedCss.DicIndexPos.Count.ToString();
                if (BAdvancedCss.DicIndexPos.Count == BAdvancedCss.BindingDataIndex.GetCount())
                {
                    if (SelectAllCheck.IsChecked == null||!SelectAllCheck.IsChecked.Value)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BAdvancedCss.DicIndexPos.Count == 0)
                {
                    if (SelectAllCheck.IsChecked == null || SelectAllCheck.IsChecked.Value)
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
        /// Queued without waiting on the grid's dispatcher; any exception from setting IsBusy is
        /// caught and dropped so it does not escape the queued call.
        /// </summary>
        public void ProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    CenterAdvancedCssGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {

                }
            }, CenterAdvancedCssGrid);
        }

        /// <summary>
        /// Queued without waiting; updates the scroll range and the total counter from the same
        /// index count.
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                CenterAdvancedCssGrid.UpdateBindingScroll(BAdvancedCss.BindingDataIndex.GetCount());
                AdvancedCssRecordCount.RecordCountTextStr = BAdvancedCss.BindingDataIndex.GetCount().ToString();
            }, CenterAdvancedCssGrid);
        }

        /// <summary>
        /// Hops to a pool thread and then back to the UI thread through InvokeOnCheck, so the
        /// caller never blocks on the UI. Exceptions in the UI work are logged instead of reaching
        /// the caller.
        /// </summary>
        public void ProUpdateGridData()
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    ThreadContext.InvokeOnCheck(() =>
                        {
                            CenterAdvancedCssGrid.UpdateBindingDataIndex(BAdvancedCss.BindingDataIndex.GetCount());
                            AdvancedCssRecordCount.RecordCountTextStr = BAdvancedCss.BindingDataIndex.GetCount().ToString();
                            AdvancedCssRecordCount.SelectedCountTextStr = BAdvancedCss.DicIndexPos.Count.ToString();
                            // With no selection, the editor is cleared and select-all is unchecked
                            // before the tri-state sync below runs.
                            if (BAdvancedCss.DicIndexPos.Count == 0)
                            {
                                Edit_AdvancedCss.ClearData();
                                SelectAllCheck.IsChecked = false;
                            }
                            // The grid's ProSelectCountChanged is this control's
                            // ProSelectCountChanged, set in the constructor, so the select-all box
                            // is re-synced after each refresh.
                            if (CenterAdvancedCssGrid.ProSelectCountChanged != null)
                            {
                                CenterAdvancedCssGrid.ProSelectCountChanged();
                            }
                        }, this);
                }
                catch (Exception err)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", err);
                }
            });
        }


        /// <summary>
        /// Mouse moves over the whole control are forwarded so the grid can react even when the
        /// pointer is outside its own bounds.
        /// </summary>
        private void CenterAdvancedCss_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            this.CenterAdvancedCssGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        #endregion

        #region 自定义数据复制、获取索引、加载数据、设置选择值
        /// <summary>
        /// Both arguments must be VAdvancedCss; with any other type the as cast yields null and the
        /// Copy call throws.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            VAdvancedCss src = source as VAdvancedCss;
            VAdvancedCss tar = target as VAdvancedCss;
            src.Copy(tar);
        }
        /// <summary>
        /// Maps a range of grid positions to row index keys. Rows are returned only when the index
        /// holds more than end entries. With 100 rows, end 99 loads, while end 100 returns an empty
        /// list, as does a null slice.
        /// </summary>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            List<string> indexs = new List<string>();
            if (BAdvancedCss.BindingDataIndex != null && BAdvancedCss.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> ins = BAdvancedCss.BindingDataIndex[begin, end];
                if (ins == null)
                    return indexs;
                foreach (IndexNode i in ins)
                {
                    indexs.Add(i.Index);
                }
                return indexs;
            }
            return indexs;
        }
        /// <summary>
        /// Loads by position alone; the index list passed in by the grid is not used.
        /// </summary>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            return BAdvancedCss.LoadDataByIndex(start, count);
        }
        private void ProSetSelectValue(object source, bool value)
        {
            VAdvancedCss iview = source as VAdvancedCss;
            iview.ProSelected = value;
        }

        /// <summary>
        /// An empty column name or a null direction reloads the index with the source's own sort
        /// list. Otherwise the source sorts are replaced by a single sort on the clicked column.
        /// The where clauses are kept in both cases.
        /// </summary>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                LoadIndexHelper load = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey,
                    BAdvancedCss.SourceWheres, BAdvancedCss.SourceLoadSorts, DataType.SHENMA_ADVANCEDCSS);
                load.LoadIndex();
            }
            else
            {
                SqlSort sort = new SqlSort();
                sort.ColumnName = name;
                switch (sortDirection.Value)
                {
                    case ListSortDirection.Ascending:
                        sort.Order = Order.ASC;
                        break;
                    case ListSortDirection.Descending:
                        sort.Order = Order.DESC;
                        break;
                    // ListSortDirection has only the two values above, so this branch is a
                    // fallback that sorts ascending.
                    default:
                        sort.Order = Order.ASC;
                        break;
                }
                LoadIndexHelper load = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey,
                    BAdvancedCss.SourceWheres, new List<SqlSort>() { sort }, DataType.SHENMA_ADVANCEDCSS);
                load.LoadIndex();
            }
        }

        /// <summary>
        /// DicIndexPos keys are the selected row uuids. When nothing is selected, Uuids is left
        /// null rather than set to an empty list.
        /// </summary>
        public SelectedData GetSelectedData()
        {
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }
            oldSelectedDatas = new SelectedData();
            if (BAdvancedCss.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();
                foreach (string id in BAdvancedCss.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(id);
                }
            }
            return oldSelectedDatas;
        }
        /// <summary>
        /// Returns every uuid in the current filtered and sorted index, whether selected or not.
        /// </summary>
        public SelectedData GetCurrentAllData()
        {
            return new SelectedData()
            {
                Uuids = BAdvancedCss.BindingDataIndex.GetAll()
            };
        }
        /// <summary>
        /// Shows or collapses the five report columns together, assigning only when the visibility
        /// actually differs.
        /// </summary>
        public void SetReportVisibility(bool b)
        {
            Visibility state;
            if (b)
            {
                state = System.Windows.Visibility.Visible;
            }
            else
            {
                state = System.Windows.Visibility.Collapsed;
            }
            if (RCpc.Visibility != state)
            {
                RCpc.Visibility = state;
            }
            if (RClick.Visibility != state)
            {
                RClick.Visibility = state;
            }
            if (RCost.Visibility != state)
            {
                RCost.Visibility = state;
            }
            if (RCtr.Visibility != state)
            {
                RCtr.Visibility = state;
            }
            if (RImpression.Visibility != state)
            {
                RImpression.Visibility = state;
            }
        }
        #endregion

        #endregion

        #region 搜索框相关

        /// <summary>
        /// Only a checked box counts as accurate search; unchecked and indeterminate both mean
        /// fuzzy. An empty search box does nothing, so it neither sets nor clears the text filter.
        /// </summary>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            bool IsAccurateSearch;
            if (this.CheckBox_AccurateSearch.IsChecked == true)
            {
                IsAccurateSearch = true;
            }
            else
            {
                IsAccurateSearch = false;
            }
            List<string> lines = this.TextBox_SearchValue.GetLines();
            if (lines.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS, lines, IsAccurateSearch);
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS, ShenmaGlobal.FilterArgs, false);
            }
        }
        /// <summary>
        /// Enter runs the same search as the button; passing null event args works because the
        /// click handler never reads them.
        /// </summary>
        void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.Button_Search_Click(this.Button_Search, null);
            }
        }
        private void Edit_AdvancedCss_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Each filter label close action updates FilterArgs through MainManager first and then
        /// refreshes the grid with the changed filters.
        /// </summary>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS, ShenmaGlobal.FilterArgs, true);
        }
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS, ShenmaGlobal.FilterArgs, true);
        }
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's string form is used as the key of the header filter to remove.
            MainManager.CloseFilterHeader(DataType.SHENMA_ADVANCEDCSS, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS, ShenmaGlobal.FilterArgs, true);
        }
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterText(DataType.SHENMA_ADVANCEDCSS);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.SHENMA_ADVANCEDCSS, ShenmaGlobal.FilterArgs, true);
        }
        #endregion

        #region 编辑器相关

        /// <summary>
        /// Collects every selected uuid but fetches the view model for the first key only; the
        /// editor receives all uuids along with that one model. If nothing is selected or the first
        /// row is not found, the editor is cleared.
        /// </summary>
        private void LoadData()
        {
            if (BAdvancedCss.DicIndexPos.Count > 0)
            {
                List<string> uuids = new List<string>();
                foreach (string id in BAdvancedCss.DicIndexPos.Keys)
                {
                    uuids.Add(id);
                }
                List<VAdvancedCss> datas = BAdvancedCss.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string>() { uuids[0] });
                if (datas.Count > 0)
                {
                    Edit_AdvancedCss.LoadData(uuids.ToArray(), datas[0]);
                }
                else
                {
                    Edit_AdvancedCss.ClearData();
                }
            }
            else
            {
                Edit_AdvancedCss.ClearData();
            }
        }
        /// <summary>
        /// Saving is skipped when no row is selected.
        /// </summary>
        private void SaveData()
        {
            if (BAdvancedCss.DicIndexPos.Count > 0)
            {

                Edit_AdvancedCss.SaveData();
            }
        }
        #endregion

        #region 命令

        /// <summary>
        /// The select-all command can always run; executing it selects every row.
        /// </summary>
        void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        void binding_Executed(object sender, ExecutedRoutedEventArgs e)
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
        /// Clears the shared selection, rebinds rows so their check marks update, then reloads the
        /// editor, which clears because the selection is now empty. Nothing happens when nothing
        /// was selected.
        /// </summary>
        private void UnSelectAll()
        {
            if (BAdvancedCss.DicIndexPos.Count > 0)
            {
                BAdvancedCss.DicIndexPos.Clear();
                BAdvancedCss.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = false;
                }, this);
            }
        }
        /// <summary>
        /// Runs only when the selection count differs from the row count. It rebuilds DicIndexPos
        /// from every uuid in the index with value 0; Add throws on a repeated key, so GetAll must
        /// not return the same uuid twice.
        /// </summary>
        private void SelectAll()
        {
            if (BAdvancedCss.DicIndexPos.Count != BAdvancedCss.BindingDataIndex.GetCount())
            {
                BAdvancedCss.DicIndexPos.Clear();
                List<string> uuids = BAdvancedCss.BindingDataIndex.GetAll();
                if (uuids != null && uuids.Count > 0)
                {
                    foreach (string uuid in uuids)
                    {
                        BAdvancedCss.DicIndexPos.Add(uuid, 0);
                    }
                }
                BAdvancedCss.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                // When LoadComplate is false the box is set to indeterminate rather than checked.
                if (BAdvancedCss.LoadComplate)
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

        #endregion
    }

}
