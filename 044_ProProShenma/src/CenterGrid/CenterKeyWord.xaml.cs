/*
 * Hosts the keyword grid and its editor, search box, filter bar and report columns. Toolbar
 * buttons fire shared commands with DataType.KeyWord as the parameter. The grid gets callbacks
 * that read row indexes and pages from BKeyWord, and BKeyWord gets this control's refresh methods
 * so the business layer can push updates back. Selection lives in BKeyWord.DicIndexPos, whose keys
 * are row uuids; the same object is given to the grid. The record and selected counters and the
 * three-state select-all box are derived from its count against BindingDataIndex. Header filters,
 * text search and filter-label closes all change ShenmaGlobal.FilterArgs through MainManager and
 * then call MainManager.FreshDisplay to reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pro.Model;
using Pro.Model.Enum;
using Pro.ProShenma.CommonClass;
using System.Threading;
using System.Data.SqlClient;
using Pro.Bll;
using Pro.Model.Shenma;
using System.Collections.ObjectModel;
using Pro.Common;
using MelriRio;
using Pro.Bll.Shenma;
using Pro.ProShenma.Editor.Edit.View;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Command;
using Pro.Common.Extensions;
using MelriRio.Filter;
using Pro.Model.Common;
using Pro.Common.Attributes;
using MelriRio.Component;
using System.ComponentModel;
using Pro.Log;
namespace Pro.ProShenma.CenterGrid
{
    /// <summary>
    ///   关键词Grid
    /// </summary>
    public partial class CenterKeyWord : UserControl
    {
        /// <summary>
        /// Holds the SelectedData last returned by GetSelectedData. It is replaced on every call,
        /// after Clear is called on the previous instance.
        /// </summary>
        private SelectedData oldSelectedDatas;
        /// <summary>
        /// One popup is reused for every column header. Its Sure_Delegate is set to FilterSureClick
        /// before each header popup opens.
        /// </summary>
        private PopupFilter popupFilter = new PopupFilter();

        /// <summary>
        ///   构造
        /// </summary>
        public CenterKeyWord()
        {
            // Must run before everything below, because every named element used here is created
            // by it.
            InitializeComponent();
            Edit_KeyWord.Loaded += new RoutedEventHandler(Edit_KeyWord_Loaded);
            Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            // Each button only executes a shared command with DataType.KeyWord as its parameter;
            // the command itself decides what to act on.
            Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.KeyWord);
            Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.KeyWord);
            Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.KeyWord);
            Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.KeyWord);
            Button_Batch_Add.Click += (s, e) => MiredorCommands.BatchComand.Execute(DataType.KeyWord);
            Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.KeyWord);
            Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.KeyWord);
            Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.KeyWord);
            Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.KeyWord);
            Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.KeyWord);
            Button_Editor_Url.Click += (s, e) => MiredorCommands.UrlEditComand.Execute(DataType.KeyWord);
            Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.KeyWord);
            Button_Price.Click += (s, e) => MiredorCommands.ModifyPriceComand.Execute(DataType.KeyWord);
            TextBox_SearchValue.KeyDown += new KeyEventHandler(TextBox_SearchValue_KeyDown);
            Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);
            Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);
            Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterHeaderCloseEvent);
            Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);
            // The counter starts as zero selected out of zero records until data is bound.
            KeyWordRecordCount.RecordLabelStr = "/";
            KeyWordRecordCount.RecordCountTextStr = "0";
            KeyWordRecordCount.SelectedCountTextStr = "0";
            // The scroll bar is assigned first because the Scroll subscription on the next line
            // goes through this same property.
            CenterKeyWordGrid.MScrollBar = MyScrollBar;
            CenterKeyWordGrid.MScrollBar.Scroll += new System.Windows.Controls.Primitives.ScrollEventHandler(MKeyWordScrollBar_Scroll);
            CenterKeyWordGrid.InitControl();
            // These callbacks are how the grid reaches its data: it asks this control for index
            // ranges, row pages, copying, selection flags, sorting, editor load and save,
            // selection-count changes and double-clicks.
            CenterKeyWordGrid.ProCopyItem = ProCopyItem;
            CenterKeyWordGrid.ProGetIndexByPost = ProGetIndexByPost;
            CenterKeyWordGrid.ProLoadDataByPost = ProLoadDataByPost;
            CenterKeyWordGrid.ProSetSelectValue = ProSetSelectValue;
            CenterKeyWordGrid.ProSortBindingDataIndex = ProSortBindingDataIndex;
            CenterKeyWordGrid.ProEditorLoad = ProEditorLoad;
            CenterKeyWordGrid.ProEditorSave = ProEditorSave;
            CenterKeyWordGrid.ProSelectCountChanged = ProSelectCountChanged;
            CenterKeyWordGrid.ProDoubleClick = ProDoubleClick;
            // The grid and BKeyWord share one selection dictionary, so a selection made in the
            // grid is what GetSelectedData, SelectAll and LoadData see.
            CenterKeyWordGrid.DicIndexPos = BKeyWord.DicIndexPos;
            PreviewMouseMove += new MouseEventHandler(CenterKeyWord_PreviewMouseMove);
            // BKeyWord calls these after it loads or changes data. Each one that touches UI
            // elements marshals onto the UI thread, so BKeyWord may call them from worker threads.
            BKeyWord.ProClearMateInfo = ProClearMateInfo;
            BKeyWord.ProBindingGridData = ProBindingGridData;
            BKeyWord.ProUpdateGridData = ProUpdateGridData;
            BKeyWord.ProUpdateGridSrcoll = ProUpdateGridSrcoll;
            BKeyWord.ProUpdateGridBusy = ProUpdateGridBusy;
            // Checked events from toggle buttons inside the grid bubble up here, so every column's
            // filter button is handled in one place.
            CenterKeyWordGrid.AddHandler(System.Windows.Controls.Primitives.ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));
        }

        /// <summary>
        /// Reacts only to toggle buttons named Button_Filter. The button's Tag text picks the
        /// column name and the filter kind that the popup opens with.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            var source = args.OriginalSource;
            System.Windows.Controls.Primitives.ToggleButton data = source as System.Windows.Controls.Primitives.ToggleButton;
            if (data != null && data.Name == "Button_Filter")
            {
                Dictionary<string, MSearchs> his;
                // With four or more header filters already stored for keywords, the popup opens
                // with an empty column name in NumberDateFilter mode and the method returns,
                // skipping the per-column setup below.
                if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.KeyWord, out his) && his != null && his.Count >= 4)
                {
                    popupFilter.Popup("", data, FilterEnum.NumberDateFilter, 2);
                    return;
                }
                // Set before Popup so that confirming the popup reaches FilterSureClick.
                popupFilter.Sure_Delegate = FilterSureClick;
                // Text columns use HeaderFilter with a sign list; state, pause, match type and tag
                // columns use ValueFilter with a fixed item list from BKeyWord; price uses
                // NumberFilter, time uses DateFilter and the quality columns use StarsFilter. A
                // tag not listed here opens nothing.
                switch (data.Tag.ToString())
                {
                    case "关键词":
                        // The sign choices come from HeaderSearchSign, converted into the popup's
                        // FilterSign type.
                        popupFilter.FilterSignSource = CommonClass.BShenmaSearch.HeaderSearchSign.SearchSignToFilterSign();
                        popupFilter.Popup(EKeyWord.KeyWordName.ToString(), data, FilterEnum.HeaderFilter, 2);
                        break;
                    case "关键词状态":
                        List<MyItem> states = BKeyWord.GeOnlineStatusComboBoxSource();
                        popupFilter.FilterItemSource = states.MyItemsToFilterItems();
                        popupFilter.Popup(EKeyWord.OnlineStatus.ToString(), data, FilterEnum.ValueFilter, 2);
                        break;
                    case "启用/暂停":
                        List<MyItem> pauses = BKeyWord.GetPauseComboBoxSource();
                        popupFilter.FilterItemSource = pauses.MyItemsToFilterItems();
                        popupFilter.Popup(EKeyWord.Pause.ToString(), data, FilterEnum.ValueFilter, 2);
                        break;
                    case "出价":
                        popupFilter.Popup(EKeyWord.Price.ToString(), data, FilterEnum.NumberFilter, 2);
                        break;
                    case "推广单元":
                        popupFilter.FilterSignSource = CommonClass.BShenmaSearch.HeaderSearchSign.SearchSignToFilterSign();
                        // The group and plan columns pass EGroup and EPlan names rather than
                        // EKeyWord ones. FilterSureClick maps these two headers to the Group and
                        // Plan column types.
                        popupFilter.Popup(EGroup.GroupName.ToString(), data, FilterEnum.HeaderFilter, 2);
                        break;
                    case "推广计划":
                        popupFilter.FilterSignSource = CommonClass.BShenmaSearch.HeaderSearchSign.SearchSignToFilterSign();
                        popupFilter.Popup(EPlan.PlanName.ToString(), data, FilterEnum.HeaderFilter, 2);
                        break;
                    case "修改时间":
                        popupFilter.Popup(EKeyWord.GmtModified.ToString(), data, FilterEnum.DateFilter, 2);
                        break;
                    case "质量度":
                        popupFilter.Popup(EKeyWord.RQuality.ToString(), data, FilterEnum.StarsFilter, 2);
                        break;
                    case "移动质量度":
                        popupFilter.Popup(EKeyWord.MobileQuality.ToString(), data, FilterEnum.StarsFilter, 2);
                        break;
                    case "匹配模式":
                        List<MyItem> matchs = BKeyWord.GetMatchTypeComboBoxSource();
                        popupFilter.FilterItemSource = matchs.MyItemsToFilterItems();
                        popupFilter.Popup(EKeyWord.MatchType.ToString(), data, FilterEnum.ValueFilter, 2);
                        break;
                    case "访问URL":
                        popupFilter.FilterSignSource = CommonClass.BShenmaSearch.HeaderSearchSign.SearchSignToFilterSign();
                        popupFilter.Popup(EKeyWord.VisitURL.ToString(), data, FilterEnum.HeaderFilter, 2);
                        break;
                    case "移动访问URL":
                        popupFilter.FilterSignSource = CommonClass.BShenmaSearch.HeaderSearchSign.SearchSignToFilterSign();
                        popupFilter.Popup(EKeyWord.MobileVisitURL.ToString(), data, FilterEnum.HeaderFilter, 2);
                        break;
                    case " ":
                        List<MyItem> tags = BKeyWord.GetTagComboBoxSource();
                        popupFilter.FilterItemSource = tags.MyItemsToFilterItems();
                        popupFilter.Popup(EKeyWord.Tag.ToString(), data, FilterEnum.ValueFilter, 2);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        ///  筛选确认事件
        /// </summary>
        /// <param name="column">列名</param>
        /// <param name="filterSign">筛选符号</param>
        /// <param name="values">值列表</param>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            // Turns the popup's choice into one MSearchItem plus a display label. If MainManager
            // accepts the label, the item is stored under its column and the display is refreshed.
            // Because the key is the column, a new filter on the same column replaces the old one.
            List<MyItem> items = values.FilterItemsToMyItems();
            SearchSign sign = filterSign.FilterSignToSearchSign();
            MSearchItem item = new MSearchItem();
            item.ColumnName = column;
            // The header text, not the column name, decides the column type, so the plan and group
            // columns are flagged for their own entity.
            switch (headerName)
            {
                case "推广计划":
                    item.ColumnType = SearchColumnType.Plan;
                    break;
                case "推广单元":
                    item.ColumnType = SearchColumnType.Group;
                    break;
                default:
                    item.ColumnType = SearchColumnType.Normal;
                    break;
            }
            item.Sign = sign;
            item.ValueList = new List<string>();
            item.TextList = new List<string>();
            // Items whose Value is null are dropped. ValueList and TextList are filled together,
            // so TextList[i] always labels ValueList[i].
            foreach (var mi in items)
            {
                if (mi.Value != null)
                {
                    item.ValueList.Add(mi.Value.ToString());
                    item.TextList.Add(mi.Text.ToString());
                }
            }
            //设置筛选条件
            string name = "";
            // A Range label uses the first two texts; texts "1" and "5" give "<header>范围:1 - 5".
            // Any other sign joins all texts with commas after the sign's binder text, so "a" and
            // "b" give "<header><sign>:a,b". A Range with fewer than two values, or no values at
            // all, leaves the label empty.
            switch (sign)
            {
                case SearchSign.Range:
                    if (item.ValueList.Count > 1)
                    {
                        name = string.Format("{0}范围:{1} - {2}", headerName, item.TextList[0], item.TextList[1]);
                    }
                    break;
                default:
                    if (item.ValueList.Count > 0)
                    {
                        string text = string.Join(",", item.TextList.ToArray());
                        name = string.Format("{0}{1}:{2}", headerName, sign.GetAttachBinderData(), text);
                    }
                    break;
            }
            // The condition is stored and the display refreshed only when SetFilterHeader returns
            // true; otherwise FilterArgs is left unchanged.
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.KeyWord, column, name))
            {
                MSearchs mSearches = new MSearchs();
                mSearches = new MSearchs();
                mSearches.Name = name;
                mSearches.SearchItems = new List<MSearchItem>(1) { item };
                // The Uuid uses the same column key as the dictionary entry below.
                mSearches.Uuid = column;
                // The keyword dictionary is created on the first header filter, so later lookups
                // by DataType.KeyWord succeed.
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.KeyWord))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.KeyWord] = new Dictionary<string, MSearchs>();
                }
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.KeyWord][column] = mSearches;
                // The final argument is true here, as in every filter-label close handler; the
                // text search in Button_Search_Click passes false.
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.KeyWord, ShenmaGlobal.FilterArgs, true);
            }
        }


        /// <summary>
        ///   滚珠滑动事件
        /// </summary>
        private void MKeyWordScrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Only asks the grid to rebind rows for the new scroll position. The rows come from
            // the grid's own binding logic.
            CenterKeyWordGrid.BindindDataByScrolIndex();
        }

        /// <summary>
        /// 绑定Grid数据
        /// </summary>
        public void ProBindingGridData()
        {
            // Gives the grid the total number of indexed rows, taken from BKeyWord's current
            // binding index.
            CenterKeyWordGrid.SetBindingDataIndex(BKeyWord.BindingDataIndex.GetCount());
        }

        /// <summary>
        ///   清除数据
        /// </summary>
        public void ProClearMateInfo()
        {
            // Runs on this control's UI thread. It resets the grid, the editor, both counters and
            // the select-all box together, so the view shows no stale rows.
            ThreadContext.InvokeOnCheck(() =>
            {
                CenterKeyWordGrid.BindingDataClear();
                Edit_KeyWord.ClearData();
                KeyWordRecordCount.RecordCountTextStr = "0";
                KeyWordRecordCount.SelectedCountTextStr = "0";
                SelectAllCheck.IsChecked = false;
            }, this);
        }


        /// <summary>
        ///   保存
        /// </summary>
        public void ProEditorSave()
        {
            // Called by the grid through ProEditorSave; it saves only when something is selected.
            SaveData();
        }

        /// <summary>
        ///   加载
        /// </summary>
        public void ProEditorLoad()
        {
            // Called by the grid through ProEditorLoad; it fills the editor from the current
            // selection.
            LoadData();
        }

        /// <summary>
        /// Loads the single row at the clicked index (count 1) and selects that row's plan and
        /// group in the tree. Nothing happens when no row comes back or the row is not a VKeyWord.
        /// </summary>
        public void ProDoubleClick(int index)
        {
            var source = BKeyWord.LoadDataByIndex(index, 1);
            if (source != null && source.Count > 0)
            {
                VKeyWord vk = source[0] as VKeyWord;
                if (vk != null)
                {
                    TreeViewManager.SelectGroup(vk.Planuuid, vk.Groupuuid);
                }
            }
        }

        /// <summary>
        /// 初始选中项自动触发,选中项发生改变
        /// </summary>
        public void ProSelectCountChanged()
        {
            // Keeps the select-all box in step with the selection. All rows selected gives true,
            // none gives false, and a partial selection gives null (indeterminate). For example, 3
            // of 10 selected gives null. When the grid is empty and nothing is selected, the
            // counts are equal, so the first branch sets true.
            ThreadContext.InvokeOnCheck(() =>
            {
                KeyWordRecordCount.SelectedCountTextStr = BKeyWord.DicIndexPos.Count.ToString();
                if (BKeyWord.DicIndexPos.Count == BKeyWord.BindingDataIndex.GetCount())
                {
                    // Writes only when the box is false or null, so an unchanged value is not set
                    // again.
                    if (!SelectAllCheck.IsChecked.GetValueOrDefault() || !SelectAllCheck.IsChecked.HasValue)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BKeyWord.DicIndexPos.Count == 0)
                {
                    // Writes only when the box is true or null.
                    if (SelectAllCheck.IsChecked.GetValueOrDefault() || !SelectAllCheck.IsChecked.HasValue)
                    {
                        SelectAllCheck.IsChecked = false;
                    }
                }
                else
                {
                    // Writes null only when the box currently holds a value.
                    if (SelectAllCheck.IsChecked.HasValue)
                    {
                        SelectAllCheck.IsChecked = null;
                    }
                }
            }, this);

        }

        /// <summary>
        ///  更新加载中状态
        /// </summary>
        /// <param name="isbusy"></param>
        public void ProUpdateGridBusy(bool isbusy)
        {
            // Queued without waiting on the grid's dispatcher, so callers are not blocked. Any
            // exception from setting IsBusy is swallowed.
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    CenterKeyWordGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {
                }
            }, CenterKeyWordGrid);
        }
        /// <summary>
        /// 更新滚动条
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            // Queued on the grid's dispatcher. It resizes the scroll range and updates the record
            // count from the current index count.
            ThreadContext.BeginInvoke(() =>
            {
                CenterKeyWordGrid.UpdateBindingScroll(BKeyWord.BindingDataIndex.GetCount());
                KeyWordRecordCount.RecordCountTextStr = BKeyWord.BindingDataIndex.GetCount().ToString();
            }, CenterKeyWordGrid);
        }
        /// <summary>
        /// 更新Grid数据
        /// </summary>
        public void ProUpdateGridData()
        {
            // Work is handed to a thread-pool thread, which then synchronously marshals back to
            // the UI thread; exceptions are logged rather than raised to the caller.
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {
                    ThreadContext.InvokeOnCheck(() =>
                            {
                                // The binding index is updated first so the counters read after it
                                // match the grid. When the selection is empty, the editor is
                                // cleared and select-all is forced to false. The grid's
                                // ProSelectCountChanged is this control's method, as set in the
                                // constructor, and it then recomputes the three-state box.
                                CenterKeyWordGrid.UpdateBindingDataIndex(BKeyWord.BindingDataIndex.GetCount());
                                KeyWordRecordCount.RecordCountTextStr = BKeyWord.BindingDataIndex.GetCount().ToString();
                                KeyWordRecordCount.SelectedCountTextStr = BKeyWord.DicIndexPos.Count.ToString();
                                if (BKeyWord.DicIndexPos.Count == 0)
                                {
                                    Edit_KeyWord.ClearData();
                                    SelectAllCheck.IsChecked = false;
                                }
                                // Checked for null because the callback is a settable property on
                                // the grid.
                                if (CenterKeyWordGrid.ProSelectCountChanged != null)
                                    CenterKeyWordGrid.ProSelectCountChanged();
                            }, this);
                }
                catch (Exception ex)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", ex);
                }
            });
        }
        #region router
        private void CenterKeyWord_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Preview mouse moves over the whole control are forwarded, so the grid sees them even
            // when the pointer is over another child.
            CenterKeyWordGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        #endregion
        #region Grid回调
        /// <summary>
        /// Passes the row copy on to VKeyWord.Copy, called on the source with the target as its
        /// argument.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            VKeyWord s = source as VKeyWord;
            VKeyWord t = target as VKeyWord;
            s.Copy(t);
        }

        /// <summary>
        /// Returns the uuid index keys for the range from begin to end. The range is read only when
        /// the index holds more than end entries; with 100 entries, end 99 is read but end 100
        /// gives an empty list. A null range also gives an empty list.
        /// </summary>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            List<string> result = new List<string>();
            if (BKeyWord.BindingDataIndex != null && BKeyWord.BindingDataIndex.GetCount() > end)
            {
                var nodes = BKeyWord.BindingDataIndex[begin, end];
                if (nodes == null) return result;
                foreach (var item in nodes)
                {
                    result.Add(item.Index);
                }
                return result;
            }
            else return result;
        }

        /// <summary>
        /// The indexs argument is not used; rows are loaded by start position and count only.
        /// </summary>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            return BKeyWord.LoadDataByIndex(start, count);
        }
        /// <summary>
        /// Sets the row's selected flag as requested by the grid.
        /// </summary>
        private void ProSetSelectValue(object source, bool value)
        {
            VKeyWord s = source as VKeyWord;
            s.ProSelected = value;
        }
        /// <summary>
        /// A missing column name or a missing direction means the sort was cleared, so the index is
        /// rebuilt with BKeyWord's stored SourceLoadSorts. Otherwise a single SqlSort on that
        /// column replaces them for this load. The filter wheres are kept in both cases.
        /// </summary>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                LoadIndexHelper loader = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BKeyWord.SourceWheres, BKeyWord.SourceLoadSorts, DataType.KeyWord);
                loader.LoadIndex();
                return;
            }
            else
            {
                SqlSort sort = new SqlSort() { ColumnName = name };
                // Maps the grid's direction onto Order; any other value falls back to Ascending.
                switch (sortDirection.GetValueOrDefault())
                {
                    case ListSortDirection.Ascending:
                        sort.Order = Order.Ascending;
                        break;
                    case ListSortDirection.Descending:
                        sort.Order = Order.Descending;
                        break;
                    default:
                        sort.Order = Order.Ascending;
                        break;
                }
                LoadIndexHelper loader = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BKeyWord.SourceWheres, new List<SqlSort> { sort }, DataType.KeyWord);
                loader.LoadIndex();
            }
        }
        #endregion
        #region 业务方法
        /// <summary>
        ///   获取当前选择数据
        /// </summary>
        public SelectedData GetSelectedData()
        {
            // Builds a new SelectedData from the keys of the shared selection dictionary, in that
            // dictionary's key order. With no selection, Uuids is not assigned here.
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }
            oldSelectedDatas = new SelectedData();
            if (BKeyWord.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();

                foreach (string uuid in BKeyWord.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(uuid);
                }
            }
            return oldSelectedDatas;
        }
        public SelectedData GetCurrentAllData()
        {
            // Returns every uuid in the binding index, meaning all rows that passed the filters,
            // whether selected or not. The local variable shadows the field, so the field is not
            // changed.
            SelectedData oldSelectedDatas = new SelectedData();
            oldSelectedDatas.Uuids = BKeyWord.BindingDataIndex.GetAll();
            return oldSelectedDatas;
        }

        #endregion
        #region 报表

        /// <summary>
        /// 设置报表可见性
        /// </summary>
        /// <param name="b"></param>
        public void SetReportVisibility(bool b)
        {
            // Gives the five report columns the same visibility: Visible when true, Collapsed when
            // false. Each one is written only when its value differs.
            Visibility b1;
            if (b) b1 = Visibility.Visible;
            else b1 = Visibility.Collapsed;
            if (this.RCpc.Visibility != b1)
            {
                this.RCpc.Visibility = b1;
            }
            if (this.RClick.Visibility != b1)
            {
                this.RClick.Visibility = b1;
            }
            if (this.RCost.Visibility != b1)
            {
                this.RCost.Visibility = b1;
            }
            if (this.RCtr.Visibility != b1)
            {
                this.RCtr.Visibility = b1;
            }
            if (this.RImpression.Visibility != b1)
            {
                this.RImpression.Visibility = b1;
            }

        }

        #endregion

        #region 搜索

        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // Exact matching is on only when the box is checked; unchecked or null counts as
            // false.
            bool Simultaneously = false;
            if (CheckBox_AccurateSearch.IsChecked?? false)
            {
                Simultaneously = true;
            }
            else
            {
                Simultaneously = false;
            }
            // One search term per line. With no lines nothing happens, so an empty box does not
            // remove an existing text filter; FilterTextCloseEvent does that.
            List<string> textHeaders = TextBox_SearchValue.GetLines();
            if (textHeaders.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.KeyWord, textHeaders, Simultaneously);
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.KeyWord, ShenmaGlobal.FilterArgs, false);
            }
        }

        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same search as the button; passing null args works because
            // Button_Search_Click does not read its event args.
            if (e.Key == Key.Return)
            {
                Button_Search_Click(Button_Search, null);
            }
        }
        #endregion

        #region 编辑器

        /// <summary>
        /// 编辑界面加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Edit_KeyWord_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region 筛选条件事件
        /// <summary>
        /// 方式 
        /// Filter_LabelControl_FilterHeaderCloseEvent,
        /// Filter_LabelControl_FilterTemplateCloseEvent,
        /// Filter_LabelControl_FilterTextCloseEvent
        /// 重新查询
        /// 筛选模式
        /// </summary>
        #region 清除
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            // Removes every filter kind for keywords and reloads. Each close handler below follows
            // the same remove-then-refresh order, so the display always reflects the updated
            // FilterArgs.
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.KeyWord);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.KeyWord, ShenmaGlobal.FilterArgs, true);
        }
        #endregion
        #region 筛选模板
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            // Drops the filter template and reloads the keyword display.
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.KeyWord, ShenmaGlobal.FilterArgs, true);
        }
        #endregion
        #region 表头条件移除
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's string form names the header condition to remove.
            MainManager.CloseFilterHeader(DataType.KeyWord, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.KeyWord, ShenmaGlobal.FilterArgs, true);
        }
        #endregion
        #region 文本关键词描述
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            // Drops the text search terms set by Button_Search_Click and reloads.
            MainManager.CloseFilterText(DataType.KeyWord);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.KeyWord, ShenmaGlobal.FilterArgs, true);
        }
        #endregion
        #endregion

        #region 数据操作
        #region 选择操作
        #region 回显选择
        /// <summary>
        /// 回显选择
        /// 从编辑界面加载数据
        /// </summary>
        private void LoadData()
        {
            // The editor receives every selected uuid but only the first uuid's view model as its
            // display model. With no selection, or when that lookup returns nothing, the editor is
            // cleared instead.
            if (BKeyWord.DicIndexPos.Count > 0)
            {
                List<string> Uuids = new List<string>();
                foreach (string uuid in BKeyWord.DicIndexPos.Keys)
                {
                    Uuids.Add(uuid);
                }
                var lstViewModel = BKeyWord.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string> { Uuids[0] });
                if (lstViewModel.Count > 0)
                {
                    Edit_KeyWord.LoadData(Uuids.ToArray(), lstViewModel[0], null);
                }
                else
                {
                    Edit_KeyWord.ClearData();
                }
            }
            else
            {
                Edit_KeyWord.ClearData();
            }
        }
        #endregion
        #region 保存
        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // Saves the editor only when something is selected.
            if (BKeyWord.DicIndexPos.Count > 0)
            {
                Edit_KeyWord.SaveData();
            }
        }
        #endregion
        #endregion
        #region 全选
        #region 快捷键
        /// <summary>
        /// 快捷键Ctrl+A
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Ctrl+A is always allowed and selects every indexed row.
            e.CanExecute = true;
        }
        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SelectAll();
        }
        #endregion
        #region 单击事件
        /// <summary>
        /// Checking the header box selects all rows and unchecking it clears the selection; both go
        /// through the same methods as Ctrl+A.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SelectAll();
        }
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            UnSelectAll();
        }


        #endregion
        #region 方法
        private void UnSelectAll()
        {
            // Does nothing when nothing is selected. Otherwise it empties the selection, has
            // BKeyWord refresh the bound data, and reloads the editor (which clears it because the
            // selection is now empty). It then forces the box to false on the UI thread.
            if (BKeyWord.DicIndexPos.Count <= 0) return;
            BKeyWord.DicIndexPos.Clear();
            BKeyWord.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
            LoadData();
            ThreadContext.InvokeOnCheck(() => { SelectAllCheck.IsChecked = false; }, this);
        }
        private void SelectAll()
        {
            // Skipped when the selection already matches the index count. Otherwise it rebuilds
            // the selection from every uuid in the binding index, each stored with value 0.
            if (BKeyWord.DicIndexPos.Count != BKeyWord.BindingDataIndex.GetCount())
            {
                BKeyWord.DicIndexPos.Clear();
                List<string> uuids = BKeyWord.BindingDataIndex.GetAll();
                if (uuids != null && uuids.Count > 0)
                {
                    foreach (string uuid in uuids)
                    {
                        BKeyWord.DicIndexPos.Add(uuid, 0);
                    }
                }
                // After the selection changes, BKeyWord refreshes the bound data and the editor
                // reloads from the first selected row.
                BKeyWord.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                LoadData();
                // The box shows true only when BKeyWord reports LoadComplate; otherwise it is left
                // indeterminate (null).
                if (BKeyWord.LoadComplate)
                {
                    ThreadContext.InvokeOnCheck(() => { SelectAllCheck.IsChecked = true; }, this);
                }
                else
                {
                    ThreadContext.InvokeOnCheck(() => { SelectAllCheck.IsChecked = null; }, this);
                }
            }


        }
        #endregion
        #endregion
        #endregion


    }
}
