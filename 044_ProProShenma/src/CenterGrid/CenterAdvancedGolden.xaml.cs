/*
 * Hosts the list view for DataType.AdvancedGolden rows: a virtualized grid, an editor panel, a
 * toolbar, a search box and a filter bar. The constructor binds toolbar buttons to shared
 * MiredorCommands, gives the grid callbacks for loading, copying, sorting and selecting rows, and
 * passes refresh callbacks to BAdvancedGolden so the data layer can push updates back. Selection
 * lives in BAdvancedGolden.DicIndexPos, a dictionary keyed by row id that the grid also holds. The
 * select-all checkbox, the record counters and the editor are recomputed from it. Header, text and
 * template filters are stored through MainManager and the global FilterArgs, and each change ends
 * with MainManager.FreshDisplay reloading the rows.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Threading;

using Microsoft.Windows.Controls;

using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Common;
using Pro.Model.Shenma;
using Pro.Common;
using Pro.Common.Attributes;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
using MelriRio.Filter;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.ProShenma.Editor.Edit;
using Pro.ProShenma.Manager;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Command;

namespace Pro.ProShenma.CenterGrid
{
    public partial class CenterAdvancedGolden
    {
        /// <summary>
        /// Last object handed out by GetSelectedData; it is cleared before a new one replaces it.
        /// </summary>
        private Pro.Model.SelectedData oldSelectedDatas;
        /// <summary>
        /// One popup instance serves every header filter button, so each case below sets the
        /// sources it needs before calling Popup.
        /// </summary>
        PopupFilter popupFilter = new PopupFilter();
        public CenterAdvancedGolden()
        {
            InitializeComponent();
            // Every toolbar button passes DataType.AdvancedGolden, so the shared commands act on
            // this grid's data.
            this.Edit_AdvancedGolden.Loaded += new RoutedEventHandler(Edit_AdvancedGolden_Loaded);
            this.Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            this.Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.AdvancedGolden);
            this.Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.AdvancedGolden);
            this.Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.AdvancedGolden);
            this.Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.AdvancedGolden);
            this.Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.AdvancedGolden);
            this.Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.AdvancedGolden);
            this.Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.AdvancedGolden);
            this.Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.AdvancedGolden);
            this.Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.AdvancedGolden);
            this.Button_Editor_Url.Click += (s, e) => MiredorCommands.UrlEditComand.Execute(DataType.AdvancedGolden);
            this.Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.AdvancedGolden);
            this.TextBox_SearchValue.KeyDown += new KeyEventHandler(TextBox_SearchValue_KeyDown);

            //过滤条部分
            this.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);
            this.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);
            this.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterHeaderCloseEvent);
            this.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);
            // Counters start at zero until ProUpdateGridData or ProUpdateGridSrcoll fills them in.
            this.AdvancedGoldenRecordCount.RecordLabelStr = "/";
            this.AdvancedGoldenRecordCount.RecordCountTextStr = "0";
            this.AdvancedGoldenRecordCount.SelectedCountTextStr = "0";

            // The grid must have its scroll bar before InitControl, and scrolling rebinds the
            // visible rows through MAdvancedGoldenScrollBar_Scroll.
            this.CenterAdvancedGoldenGrid.MScrollBar = MyScrollBar;
            this.CenterAdvancedGoldenGrid.MScrollBar.Scroll += new ScrollEventHandler(MAdvancedGoldenScrollBar_Scroll);
            this.CenterAdvancedGoldenGrid.InitControl();
            // These callbacks are how the grid reaches rows it does not hold itself: by position,
            // by index range, by sort and by selection.
            this.CenterAdvancedGoldenGrid.ProCopyItem = ProCopyItem;
            this.CenterAdvancedGoldenGrid.ProGetIndexByPost = ProGetIndexByPost;
            this.CenterAdvancedGoldenGrid.ProLoadDataByPost = ProLoadDataByPost;
            this.CenterAdvancedGoldenGrid.ProSetSelectValue = ProSetSelectValue;
            this.CenterAdvancedGoldenGrid.ProSortBindingDataIndex = ProSortBindingDataIndex;
            this.CenterAdvancedGoldenGrid.ProEditorLoad = ProEditorLoad;
            this.CenterAdvancedGoldenGrid.ProEditorSave = ProEditorSave;
            this.CenterAdvancedGoldenGrid.ProSelectCountChanged = ProSelectCountChanged;
            this.CenterAdvancedGoldenGrid.ProDoubleClick = ProDoubleClick;
            // The grid gets the same selection dictionary object, so checks made in the grid and
            // the counts read here stay in step.
            this.CenterAdvancedGoldenGrid.DicIndexPos = BAdvancedGolden.DicIndexPos;

            this.PreviewMouseMove += CenterAdvancedGolden_PreviewMouseMove;
            // 注入
            BAdvancedGolden.ProClearMateInfo = ProClearMateInfo;
            BAdvancedGolden.ProBindingGridData = ProBindingGridData;
            BAdvancedGolden.ProUpdateGridData = ProUpdateGridData;
            BAdvancedGolden.ProUpdateGridSrcoll = ProUpdateGridSrcoll;
            BAdvancedGolden.ProUpdateGridBusy = ProUpdateGridBusy;

            // Checked events from toggle buttons inside the grid bubble up to here; only the one
            // named Button_Filter is acted on.
            this.CenterAdvancedGoldenGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));
        }


        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            ToggleButton button = args.OriginalSource as ToggleButton;
            if (button != null)
            {
                if (button.Name == "Button_Filter")
                {
                    Dictionary<string, MSearchs> dic = new Dictionary<string, MSearchs>();
                    // With four or more header filters already stored for this data type, a popup
                    // of kind FilterEnum.others is shown and no confirm handler is set, so no
                    // further header filter can be added from here.
                    if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.AdvancedGolden, out dic) && dic != null && dic.Count >= 4)
                    {
                        this.popupFilter.Popup("", button, FilterEnum.others, 2);
                        return;
                    }
                    // Set on each open, so confirming any column's popup reaches FilterSureClick.
                    this.popupFilter.Sure_Delegate = new FilterDelegate(FilterSureClick);
                    // The header text in the button Tag picks the column and the popup kind: text
                    // columns get the search signs, list columns get item sources, and the
                    // modified-time column gets a date picker. A tag with no matching case opens
                    // nothing.
                    switch (button.Tag.ToString())
                    {
                        case "标题":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EAdvancedGolden.title.ToString(), button, FilterEnum.bytextbox, 2);
                            break;
                        case "描述":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EAdvancedGolden.description1.ToString(), button, FilterEnum.bytextbox, 2);
                            break;
                        case "访问URL":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EAdvancedGolden.visit_url.ToString(), button, FilterEnum.bytextbox, 2);
                            break;
                        case "显示URL":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EAdvancedGolden.show_url.ToString(), button, FilterEnum.bytextbox, 2);
                            break;
                        case "状态":
                            {
                                List<MyItem> tempList = MyItemSource.GeOnlineStatusComboBoxSource(DataType.AdvancedGolden);

                                this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(tempList);
                                this.popupFilter.Popup(EAdvancedGolden.status.ToString(), button, FilterEnum.bylist, 2);
                                break;
                            }
                        case "启用/暂停":
                            {
                                List<MyItem> tempList1 = MyItemSource.GetPauseSource();

                                this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(tempList1);
                                this.popupFilter.Popup(EAdvancedGolden.pause.ToString(), button, FilterEnum.bylist, 2);
                                break;
                            }
                        case "推广单元":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            // The unit and plan columns filter on the group and plan name columns,
                            // and FilterSureClick tags them by header name.
                            this.popupFilter.Popup(EGroup.name.ToString(), button, FilterEnum.bytextbox, 2);
                            break;
                        case "推广计划":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EPlan.name.ToString(), button, FilterEnum.bytextbox, 2);
                            break;
                        case " ":
                            {
                                List<MyItem> tempList10 = MyItemSource.GetTagComboBoxSource();
                                this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(tempList10);
                                this.popupFilter.Popup(EAdvancedGolden.golden_tag.ToString(), button, FilterEnum.bylist, 2);
                                break;
                            }
                        case "电话":
                            this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                            this.popupFilter.Popup(EAdvancedGolden.mobile.ToString(), button, FilterEnum.bytextbox, 2);
                            break;
                        case "修改时间":
                            this.popupFilter.Popup(EAdvancedGolden.date_modified.ToString(), button, FilterEnum.bydate, 2);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a confirmed popup into a one-item MSearchs stored under the column name. Storing
        /// under that key replaces any earlier filter on the same column, so each column holds at
        /// most one header filter.
        /// </summary>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            List<MyItem> items = TranslateModel.FilterItemsToMyItems(values);
            SearchSign sign = TranslateModel.FilterSignToSearchSign(filterSign);

            MSearchItem item = new MSearchItem();
            item.ColumnName = column;
            // Only the plan and unit headers get their own column types; every other header is
            // searched as a string.
            switch (headerName)
            {
                case "推广计划":
                    item.ColumnType = SearchColumnType.Plan;
                    break;
                case "推广单元":
                    item.ColumnType = SearchColumnType.Group;
                    break;
                default:
                    item.ColumnType = SearchColumnType.String;
                    break;
            }

            item.Sign = sign;
            item.ValueList = new List<string>();
            item.TextList = new List<string>();
            foreach (MyItem temp in items)
            {
                // Items without a Value are skipped, so ValueList and TextList stay the same
                // length and in the same order.
                if (temp.Value != null)
                {
                    item.ValueList.Add(temp.Value.ToString());
                    item.TextList.Add(temp.Text.ToString());
                }
            }

            string desc = "";

            switch (sign)
            {
                // A range needs two values. For example, texts 1 and 5 under header H give "H范围:1
                // - 5". With fewer values, desc stays empty.
                case SearchSign.范围:
                    if (item.ValueList.Count > 1)
                    {
                        desc = string.Format("{0}范围:{1} - {2}", headerName, item.TextList[0], item.TextList[1]);
                    }
                    break;
                default:
                    if (item.ValueList.Count > 0)
                    {
                        // Other signs join all texts with commas after the sign's attached text.
                        // For example, texts a and b give header, sign text, then ":a,b".
                        string str = string.Join(",", item.TextList.ToArray());
                        desc = string.Format("{0}{1}:{2}", headerName, sign.GetAttachBinderData(), str);
                    }
                    break;
            }

            // The filter is stored and the grid reloaded only when MainManager accepts the header
            // description.
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden, column, desc))
            {
                MSearchs searchs = new MSearchs();

                searchs = new MSearchs();
                searchs.Name = desc;
                searchs.SearchItems = new List<MSearchItem>() { item };
                searchs.Uuid = column;
                // The per-type dictionary is created on first use, so the indexer below always has
                // a target.
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.AdvancedGolden))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.AdvancedGolden] = new Dictionary<string, MSearchs>();
                }
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.AdvancedGolden][column] = searchs;

                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden, ShenmaGlobal.FilterArgs, true);
            }
        }

        #region 事件
        private void MAdvancedGoldenScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The grid reads the scroll bar position itself and rebinds the rows now in view.
            CenterAdvancedGoldenGrid.BindindDataByScrolIndex();
        }
        #endregion

        public void ProBindingGridData()
        {
            // Tells the grid how many rows the current index holds, which sizes its virtual list.
            CenterAdvancedGoldenGrid.SetBindingDataIndex(BAdvancedGolden.BindingDataIndex.GetCount());
        }

        /// <summary>
        /// Called from the data layer when data is dropped. It empties the grid and the editor,
        /// resets both counters and unchecks select-all, all through ThreadContext on this control.
        /// </summary>
        public void ProClearMateInfo()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                CenterAdvancedGoldenGrid.BindingDataClear();
                Edit_AdvancedGolden.ClearData();

                AdvancedGoldenRecordCount.RecordCountTextStr = "0";
                AdvancedGoldenRecordCount.SelectedCountTextStr = "0";

                SelectAllCheck.IsChecked = false;
            }, this);

        }

        public void ProEditorSave()
        {
            SaveData();
        }
        /// <summary>
        /// The grid calls this when the selection changes, and the editor then shows the first
        /// selected row.
        /// </summary>
        public void ProEditorLoad()
        {
            LoadData();
        }

        /// <summary>
        /// 双击跳转到相应的单元
        /// </summary>
        /// <param name="index"></param>
        public void ProDoubleClick(int index)
        {
            // Loads just the one row at the clicked position. Its plan and group ids then drive
            // the tree selection.
            ObservableCollection<object> results = BAdvancedGolden.LoadDataByIndex(index, 1);
            if (results != null && results.Count > 0)
            {
                VAdvancedGolden vAdvancedGolden = results[0] as VAdvancedGolden;
                if (vAdvancedGolden != null)
                {
                    TreeViewManager.SelectGroup(vAdvancedGolden.Planuuid, vAdvancedGolden.Groupuuid);
                }
            }
        }

        /// <summary>
        /// Sets the select-all box to three states: checked when every row is selected, unchecked
        /// when none is, and indeterminate (null) otherwise. For example, 3 of 10 selected gives
        /// null. With zero rows, both counts are 0, so the first branch applies.
        /// </summary>
        public void ProSelectCountChanged()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                AdvancedGoldenRecordCount.SelectedCountTextStr = BAdvancedGolden.DicIndexPos.Count.ToString();

                if (BAdvancedGolden.DicIndexPos.Count == BAdvancedGolden.BindingDataIndex.GetCount())
                {
                    // Each branch assigns only when the state differs from the current one.
                    if (SelectAllCheck.IsChecked != true)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BAdvancedGolden.DicIndexPos.Count == 0)
                {
                    if (SelectAllCheck.IsChecked != false)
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
        /// 更新 数据 正在加载
        /// </summary>
        public void ProUpdateGridBusy(bool isbusy)
        {
            // Queued without waiting on the grid's dispatcher, so a data-layer thread can flag
            // loading without blocking. Any exception from setting IsBusy is caught here.
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    CenterAdvancedGoldenGrid.IsBusy = isbusy;
                }
                catch (Exception ex) { };
            }, CenterAdvancedGoldenGrid);
        }

        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                // Resizes the scroll range and shows the new total when the index grows or
                // shrinks.
                CenterAdvancedGoldenGrid.UpdateBindingScroll(BAdvancedGolden.BindingDataIndex.GetCount());
                AdvancedGoldenRecordCount.RecordCountTextStr = BAdvancedGolden.BindingDataIndex.GetCount().ToString();
            }, CenterAdvancedGoldenGrid);
        }

        /// <summary>
        /// Work is queued to the thread pool, which then hands the UI updates to ThreadContext on
        /// this control. Exceptions raised on that path are logged instead of thrown to the caller.
        /// </summary>
        public void ProUpdateGridData()
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    Action action = () =>
                    {
                        // Refreshes the bound rows and both counters from the current index and
                        // selection.
                        CenterAdvancedGoldenGrid.UpdateBindingDataIndex(BAdvancedGolden.BindingDataIndex.GetCount());
                        AdvancedGoldenRecordCount.RecordCountTextStr = BAdvancedGolden.BindingDataIndex.GetCount().ToString();

                        AdvancedGoldenRecordCount.SelectedCountTextStr = BAdvancedGolden.DicIndexPos.Count.ToString();
                        // 数据没有了
                        if (BAdvancedGolden.DicIndexPos.Count == 0)
                        {
                            // With nothing selected, the editor is emptied so it does not keep
                            // showing a row that may be gone.
                            Edit_AdvancedGolden.ClearData();
                            SelectAllCheck.IsChecked = false;
                        }

                        // This is ProSelectCountChanged from the constructor, so the select-all
                        // state is recomputed after the counts change.
                        if (CenterAdvancedGoldenGrid.ProSelectCountChanged != null)
                        {
                            CenterAdvancedGoldenGrid.ProSelectCountChanged.Invoke();
                        }
                    };

                    ThreadContext.InvokeOnCheck(action, this);
                }
                catch (Exception ex)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", ex);
                }
            }, null);
        }


        #region 不用经常修改

        /// <summary>
        /// 这边 如果不用主动调用的话，会出现一个问题 当 自己滚动窗口戳就会主动取消相关的东东，如果你要让他不要处理呢
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterAdvancedGolden_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Forwards mouse moves over this whole control to the grid, which handles them in
            // ParentControl_PreviewMouseMove.
            CenterAdvancedGoldenGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        /// <summary>
        /// 给计算赋值一定要写上
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private void ProCopyItem(object source, object target)
        {
            // Both arguments must be VAdvancedGolden. The copy is done by VAdvancedGolden.Copy,
            // called on source with target as argument.
            VAdvancedGolden sour = source as VAdvancedGolden;
            VAdvancedGolden tar = target as VAdvancedGolden;
            sour.Copy(tar);
        }

        /// <summary>
        /// indext 根据check获取单元列表
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            // Returns the row ids at positions begin to end of the index, or an empty list when
            // the index is missing, has no more than end entries, or returns no nodes. For
            // example, with 100 entries, end 20 returns ids and end 100 returns none.
            List<string> result = new List<string>();

            if (BAdvancedGolden.BindingDataIndex != null && BAdvancedGolden.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> nodes = BAdvancedGolden.BindingDataIndex[begin, end];
                if (nodes == null)
                {
                    return result;
                }
                foreach (IndexNode node in nodes)
                {
                    result.Add(node.Index);

                }
                return result;

            }

            return result;
        }

        /// <summary>
        /// 用于按需要刷新绑定数据
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Reads count rows starting at position start from the current index.
            return BAdvancedGolden.LoadDataByIndex(start, count);
        }

        /// <summary>
        /// Checkbox 复选框
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        private void ProSetSelectValue(object source, bool value)
        {
            VAdvancedGolden vAdvancedGolden = source as VAdvancedGolden;
            // Only the row's ProSelected flag is set here.
            vAdvancedGolden.ProSelected = value;
        }

        /// <summary>
        /// 排序相关的东东
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sortDirection"></param>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // Clearing the sort (no column or no direction) rebuilds the index with the source's
            // default sorts.
            if (string.IsNullOrEmpty(name) || !sortDirection.HasValue)
            {
                LoadIndexHelper loadIndexHelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BAdvancedGolden.SourceWheres, BAdvancedGolden.SourceLoadSorts, DataType.AdvancedGolden);
                loadIndexHelper.LoadIndex();
                return;
            }

            // Otherwise one SqlSort on the clicked column replaces the default sorts, while the
            // source's where clauses are kept. Ascending is the default for any direction not
            // matched.
            SqlSort sort = new SqlSort();
            sort.ColumnName = name;
            switch (sortDirection.Value)
            {
                case ListSortDirection.Ascending:
                    sort.Order = Order.asc;
                    break;
                case ListSortDirection.Descending:
                    sort.Order = Order.desc;
                    break;
                default:
                    sort.Order = Order.asc;
                    break;
            }

            LoadIndexHelper loadIndexHelper1 = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BAdvancedGolden.SourceWheres, new List<SqlSort> { sort }, DataType.AdvancedGolden);
            loadIndexHelper1.LoadIndex();
        }


        #endregion
        /// <summary>
        /// Returns the ids of the selected rows. Uuids stays unset when nothing is selected.
        /// </summary>
        public SelectedData GetSelectedData()
        {
            // Clear is called on the previously returned object before it is replaced.
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }
            //视情况而定，这边是明显创建新值，外部保持当前理应是 旧值
            oldSelectedDatas = new SelectedData();
            if (BAdvancedGolden.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();

                // Ids come from the dictionary keys.
                foreach (string str in BAdvancedGolden.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(str);
                }
            }
            return oldSelectedDatas;
        }

        /// <summary>
        /// Returns every id in the current index, whatever is selected.
        /// </summary>
        public SelectedData GetCurrentAllData()
        {
            SelectedData selectedData = new SelectedData();
            selectedData.Uuids = BAdvancedGolden.BindingDataIndex.GetAll();

            return selectedData;
        }

        /// <summary>
        /// Shows or hides the five report columns together. Each one is assigned only when its
        /// visibility differs.
        /// </summary>
        public void SetReportVisibility(bool b)
        {
            Visibility v;
            if (b)
            {
                v = Visibility.Visible;
            }
            else
            {
                v = Visibility.Collapsed;
            }
            if (RCpc.Visibility != v)
            {
                RCpc.Visibility = v;
            }
            if (RClick.Visibility != v)
            {
                RClick.Visibility = v;
            }
            if (RCost.Visibility != v)
            {
                RCost.Visibility = v;
            }
            if (RCtr.Visibility != v)
            {
                RCtr.Visibility = v;
            }
            if (RImpression.Visibility != v)
            {
                RImpression.Visibility = v;
            }
        }


        #region 任务条 里面东东


        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // Exact matching follows the checkbox; an unchecked or indeterminate box means a
            // non-exact search.
            bool isExcat;
            if (CheckBox_AccurateSearch.IsChecked == true)
            {
                isExcat = true;
            }
            else
            {
                isExcat = false;
            }
            var textValues = this.TextBox_SearchValue.GetLines();

            // An empty search box does nothing, so a blank search never replaces an existing text
            // filter.
            if (textValues.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden, textValues, isExcat);
                // This refresh passes false where the filter-bar handlers pass true.
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden, ShenmaGlobal.FilterArgs, false);
            }
        }

        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter runs the same search as the button; the handler does not read its event
                // arguments.
                Button_Search_Click(this.Button_Search, null);
            }
        }
        #endregion


        #region EDitor 使用

        void Edit_AdvancedGolden_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Fills the editor from the selection. All selected ids are passed so an edit applies to
        /// each of them, but only the first id's view model is loaded to show values.
        /// </summary>
        private void LoadData()
        {
            if (BAdvancedGolden.DicIndexPos.Count > 0)
            {
                List<string> uuids = new List<string>();
                foreach (string str in BAdvancedGolden.DicIndexPos.Keys)
                {
                    uuids.Add(str);
                }
                // The first id is the first key the dictionary enumerates.
                List<VAdvancedGolden> views = BAdvancedGolden.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string>() { uuids[0] });
                if (views.Count > 0)
                {
                    Edit_AdvancedGolden.LoadData(uuids.ToArray(), views[0]);
                }
                else
                {
                    // If the first row cannot be loaded, the editor is cleared rather than left
                    // showing stale data.
                    Edit_AdvancedGolden.ClearData();
                }
            }
            else
            {
                Edit_AdvancedGolden.ClearData();
            }

        }
        private void SaveData()
        {
            // Nothing is saved when no row is selected.
            if (BAdvancedGolden.DicIndexPos.Count > 0)
            {
                Edit_AdvancedGolden.SaveData();
            }
        }
        #endregion




        #region 过滤相关

        /// <summary>
        /// Each filter-bar handler changes the stored filters through MainManager, then reloads the
        /// grid from the global FilterArgs.
        /// </summary>
        void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden, ShenmaGlobal.FilterArgs, true);
        }

        void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden, ShenmaGlobal.FilterArgs, true);
        }

        void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's string form names the header filter to close.
            MainManager.CloseFilterHeader(DataType.AdvancedGolden, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden, ShenmaGlobal.FilterArgs, true);
        }

        void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterText(DataType.AdvancedGolden);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedGolden, ShenmaGlobal.FilterArgs, true);
        }

        #endregion


        #region 全选功能


        void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The select-all command is always enabled.
            e.CanExecute = true;
        }

        void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SelectAll();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            UnSelectAll();
        }



        /// <summary>
        /// 取消全部选择
        /// </summary>
        private void UnSelectAll()
        {
            // Returns at once when nothing is selected, so no reload runs.
            if (BAdvancedGolden.DicIndexPos.Count == 0) return;

            BAdvancedGolden.DicIndexPos.Clear();
            // The rows are rebound so their check boxes drop. LoadData then finds the selection
            // empty and clears the editor.
            BAdvancedGolden.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
            LoadData();

            Action action = () =>
            {
                SelectAllCheck.IsChecked = false;
            };
            ThreadContext.InvokeOnCheck(action, this);
        }

        private void SelectAll()
        {
            // Returns at once when every row is already selected.
            if (BAdvancedGolden.DicIndexPos.Count == BAdvancedGolden.BindingDataIndex.GetCount())
                return;

            // The selection is rebuilt from the full index, with every id added and given value 0.
            BAdvancedGolden.DicIndexPos.Clear();


            List<string> list = BAdvancedGolden.BindingDataIndex.GetAll();
            if (list != null && list.Count > 0)
            {
                foreach (string str in list)
                {
                    BAdvancedGolden.DicIndexPos.Add(str, 0);
                }
            }
            BAdvancedGolden.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
            LoadData();

            Action action1;
            Action action0;

            // If the data layer has not finished loading, the index may still grow, so the box is
            // left indeterminate instead of checked.
            if (BAdvancedGolden.LoadComplate)
            {
                action1 = () =>
                {
                    SelectAllCheck.IsChecked = true;
                };
                ThreadContext.InvokeOnCheck(action1, this);
            }
            else
            {
                action0 = () =>
                {
                    SelectAllCheck.IsChecked = null;
                };
                ThreadContext.InvokeOnCheck(action0, this);
            }
        }
        #endregion
    }
}
