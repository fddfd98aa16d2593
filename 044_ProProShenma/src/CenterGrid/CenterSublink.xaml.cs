/*
 * Code-behind for a WPF user control that lists sublink rows in a grid, with a search box,
 * per-column header filters, command buttons, a select-all checkbox, a record counter and an
 * editor. The constructor connects the parts in both directions: the grid calls back here to fetch
 * index ranges, load rows by position, sort and drive the editor, and BSublink calls back here to
 * clear, rebind, rescroll and mark the grid busy. Selection lives in BSublink.DicIndexPos, keyed
 * by uuid and shared with the grid, while BSublink.BindingDataIndex holds the ordered result set.
 * Search text and header filters are written into ShenmaGlobal.FilterArgs through MainManager, and
 * MainManager.FreshDisplay then applies them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Microsoft.Windows.Controls;
using Pro.Bll;
using Pro.Bll.Shenma;
using MelriRio;
using MelriRio.Component;
using MelriRio.Filter;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Log;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.ProShenma.CommonClass;
using Pro.Common.Attributes;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Command;

namespace Pro.ProShenma.CenterGrid
{
    using Control = MelriRio;
    /// <summary>
    /// CenterSublink.xaml 的交互逻辑
    /// </summary>
    public partial class CenterSublink : UserControl
    {
        #region 字段

        /// <summary>
        /// A single popup is reused for every filterable column header. GridButtonEvent sets its
        /// item source, sign source and Sure_Delegate again before each Popup call.
        /// </summary>
        private Control.Filter.PopupFilter popupFilter = new PopupFilter();

        /// <summary>
        /// Holds the object last returned by GetSelectedData, so the next call can run Clear on it
        /// before creating a new one.
        /// </summary>
        private SelectedData oldSelectedDatas;

        #endregion

        public CenterSublink()
        {
            InitializeComponent();

            // The Loaded handler is empty, so this subscription has no effect for now.
            Edit_Sublink.Loaded += new RoutedEventHandler(Edit_Sublink_Loaded);

            this.Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            // Each toolbar button runs a shared command object with DataType.Sublink as its
            // parameter, so the commands act on this grid's data rather than on another data type.
            this.Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.Sublink);
            this.Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.Sublink);
            this.Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.Sublink);
            this.Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.Sublink);
            this.Button_Batch_Add.Click += (s, e) => MiredorCommands.BatchComand.Execute(DataType.Sublink);
            this.Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.Sublink);
            this.Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.Sublink);
            this.Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.Sublink);
            this.Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.Sublink);
            this.Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.Sublink);
            this.Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.Sublink);

            this.TextBox_SearchValue.KeyDown += new System.Windows.Input.KeyEventHandler(TextBox_SearchValue_KeyDown);

            this.Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);

            this.Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);

            this.Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterHeaderCloseEvent);

            this.Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);

            // With "/" as the separator and both counts at "0", the counter starts empty.
            // ProUpdateGridSrcoll and ProUpdateGridData later refresh the record count, and
            // ProSelectCountChanged refreshes the selected count.
            SublinkRecordCount.RecordLabelStr = "/";

            SublinkRecordCount.RecordCountTextStr = "0";

            SublinkRecordCount.SelectedCountTextStr = "0";

            // The grid scrolls with this external scroll bar instead of its own. The bar must be
            // assigned before the next line, which reaches it through MScrollBar.
            CenterSublinkGrid.MScrollBar = MyScrollBar;

            CenterSublinkGrid.MScrollBar.Scroll += new ScrollEventHandler(MSublinkScrollBar_Scroll);

            CenterSublinkGrid.InitControl();

            // From here on the grid gets callbacks into this control. It uses them to copy rows,
            // map positions to index keys, load row objects, mark rows selected, re-sort, load and
            // save the editor, report selection changes and handle double clicks.
            CenterSublinkGrid.ProCopyItem = new Action<object, object>(ProCopyItem);

            CenterSublinkGrid.ProGetIndexByPost = new Func<int, int, List<string>>(ProGetIndexByPost);

            CenterSublinkGrid.ProLoadDataByPost = new Func<int, int, List<string>, ObservableCollection<object>>(ProLoadDataByPost);

            CenterSublinkGrid.ProSetSelectValue = new Action<object, bool>(ProSetSelectValue);

            CenterSublinkGrid.ProSortBindingDataIndex = new Action<string, ListSortDirection?>(ProSortBindingDataIndex);

            CenterSublinkGrid.ProEditorLoad = new Action(ProEditorLoad);

            CenterSublinkGrid.ProEditorSave = new Action(ProEditorSave);

            CenterSublinkGrid.ProSelectCountChanged = new Action(ProSelectCountChanged);

            CenterSublinkGrid.ProDoubleClick = new Action<int>(ProDoubleClick);

            // The grid and BSublink share the same selection dictionary, so a row ticked in the
            // grid shows up at once in the BSublink.DicIndexPos.Count checks used throughout this
            // class.
            CenterSublinkGrid.DicIndexPos = BSublink.DicIndexPos;

            this.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(CenterSublink_PreviewMouseMove); 

            // BSublink gets callbacks in the other direction. When its data changes it can clear
            // this view, rebind rows, update the scroll range and toggle the busy state.
            BSublink.ProClearMateInfo = new Action(ProClearMateInfo);

            BSublink.ProBindingGridData = new Action(ProBindingGridData);

            BSublink.ProUpdateGridData = new Action(ProUpdateGridData);

            BSublink.ProUpdateGridSrcoll = new Action(ProUpdateGridSrcoll);
               
            BSublink.ProUpdateGridBusy = new Action<bool>(ProUpdateGridBusy);

            // The handler sits on the grid for ToggleButton.CheckedEvent, so Checked events coming
            // up from toggle buttons inside the grid reach GridButtonEvent. Only buttons named
            // "Button_Filter" are handled there.
            this.CenterSublinkGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent)); 
        }
        
        #region 事件处理

        /// <summary>
        /// Opens the filter popup for the column header whose filter toggle was checked. The
        /// header's Tag text selects the column key and the popup kind: Text for names, URLs, unit
        /// and plan, Tab for fixed choices, Date for the modified time. FilterSureClick receives
        /// the result.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            ToggleButton btnChecked = args.OriginalSource as ToggleButton;
            if (btnChecked != null && btnChecked.Name == "Button_Filter")
            {
                //判断设置了标题关键词，需要先清空标题关键词
                Dictionary<string, MSearchs> searchsText = new Dictionary<string, MSearchs>();
                // Once four or more header filters exist for sublinks, the popup opens in
                // FilterEnum.Grid mode with an empty column. It returns before Sure_Delegate is
                // set, so no new header filter can be added from that popup.
                if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.Sublink, out searchsText) &&
                    searchsText != null && searchsText.Count >= 4)
                {
                    popupFilter.Popup("", btnChecked, FilterEnum.Grid, 2);
                    return;
                }

                this.popupFilter.Sure_Delegate = new Control.Filter.FilterDelegate(FilterSureClick);

                // Tag must not be null, because ToString is called on it directly. A Tag that
                // matches no case opens no popup.
                switch (btnChecked.Tag.ToString())
                {
                    case "子链一名称":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;

                    case "子链一URL":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.DescriptionUrl.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;

                    case "子链二名称":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description1.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "子链二URL":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description1Url.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "子链三名称":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description2.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "子链三URL":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description2Url.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "子链四名称":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description3.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "子链四URL":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description3Url.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "子链五名称":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description4.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "子链五URL":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(ESublink.Description4Url.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "子链状态":
                        // The Tab cases fill the popup with a fixed list of choices from BSublink,
                        // converted from MyItem to FilterItem, instead of the text-sign source
                        // used by the name and URL columns.
                        List<MyItem> l1 = BSublink.GeOnlineStatusComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(l1);
                        popupFilter.Popup(ESublink.OnlineStatus.ToString(), btnChecked, FilterEnum.Tab, 2);
                        break;

                    case "投放设备":
                        List<MyItem> l2 = BSublink.GetDeviceComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(l2);
                        popupFilter.Popup(ESublink.Device.ToString(), btnChecked, FilterEnum.Tab, 2);
                        break;

                    case "启用/暂停":
                        List<MyItem> l3 = BSublink.GetPauseComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(l3);
                        popupFilter.Popup(ESublink.EnableStatus.ToString(), btnChecked, FilterEnum.Tab, 2);
                        break;

                    case "推广单元":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EGroup.Name.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;

                    case "推广计划":
                        //当前基础词source
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EPlan.Name.ToString(), btnChecked, FilterEnum.Text, 2);
                        break;
                    case "修改时间":
                        popupFilter.Popup(EIdea.UpdateTime.ToString(), btnChecked, FilterEnum.Date, 2);
                        break;
                    // The header whose Tag is a single space is the tag column. Its choices come
                    // from BSublink.GetTagComboBoxSource.
                    case " ":
                        List<MyItem> l4 = BSublink.GetTagComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(l4);
                        popupFilter.Popup(ESublink.Tag.ToString(), btnChecked, FilterEnum.Tab, 2);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Turns the popup's confirmed choice into a header search for one column, builds its
        /// display label and stores it in ShenmaGlobal.FilterArgs under the column key. It then
        /// refreshes the sublink view, but only if MainManager.SetFilterHeader accepts the column
        /// and label.
        /// </summary>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            List<MyItem> myItem = TranslateModel.FilterItemsToMyItems(values);

            SearchSign searchSign = TranslateModel.FilterSignToSearchSign(filterSign);

            MSearchItem item = new MSearchItem();

            item.ColumnName = column;

            // Plan and unit headers filter on the parent plan or group columns. Every other header
            // filters on sublink columns.
            switch (headerName)
            {
                case "推广计划":
                    item.ColumnType = SearchColumnType.MainPlan;
                    break;
                case "推广单元":
                    item.ColumnType = SearchColumnType.MainGroup;
                    break;
                default:
                    item.ColumnType = SearchColumnType.Sublink;
                    break;
            }

            item.Sign = searchSign;

            item.ValueList = new List<string>();

            item.TextList = new List<string>();

            foreach (MyItem m in myItem)
            {
                // Items with a null Value are dropped. Text is kept only alongside its value, so
                // ValueList and TextList stay the same length and in the same order.
                if (m.Value != null)
                {
                    item.ValueList.Add(m.Value.ToString());

                    item.TextList.Add(m.Text.ToString());
                }
            }
            string strName = "";
            // For a range with texts "A" and "B" under "修改时间", the label is "修改时间范围:A - B". For
            // other signs with texts "X" and "Y", it is the header, the sign's attached binder
            // text, a colon and "X,Y". With too few values, strName stays "".
            switch (searchSign)
            {
                case SearchSign.Between:
                    if (item.ValueList.Count > 1)
                    {
                        strName = string.Format("{0}范围:{1} - {2}", headerName, item.TextList[0], item.TextList[1]);
                    }
                    break;
                default:
                    if (item.ValueList.Count > 0)
                    {
                        string strThis = string.Join(",", item.TextList.ToArray());
                        strName = string.Format("{0}{1}:{2}", headerName, searchSign.GetAttachBinderData(), strThis);
                    }
                    break;
            }

            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.Sublink, column, strName))
            {
                MSearchs search = new MSearchs();

                search = new MSearchs();
                search.Name = strName;

                search.SearchItems = new List<MSearchItem> { item };

                search.Uuid = column;

                // The sublink entry in HeaderSearchs is created on first use. Assigning by column
                // key then replaces any earlier filter on the same column instead of adding a
                // second one.
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.Sublink))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Sublink] = new Dictionary<string, MSearchs>();
                }
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Sublink][column] = search;

                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Sublink, ShenmaGlobal.FilterArgs, true);
            }
        }

        /// <summary>
        /// Each scroll of the external bar makes the grid load and bind the rows for the new scroll
        /// position.
        /// </summary>
        private void MSublinkScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            CenterSublinkGrid.BindindDataByScrolIndex();
        }

        #endregion

        #region 处理自控件

        /// <summary>
        /// 绘制数据时触发
        /// </summary>
        public void ProBindingGridData()
        {
            // Passes the current number of indexed rows to the grid, which uses it as the size of
            // the bound data range.
            CenterSublinkGrid.SetBindingDataIndex(BSublink.BindingDataIndex.GetCount());
        }

        /// <summary>
        /// 清空委托 
        /// </summary>
        public void ProClearMateInfo()
        {
            // Resets everything visible to an empty state: grid rows, editor contents, both
            // counters and the select-all box.
            ThreadContext.InvokeOnCheck(() =>
            {
                this.CenterSublinkGrid.BindingDataClear();

                this.Edit_Sublink.ClearData();

                this.SublinkRecordCount.RecordCountTextStr = "0";

                this.SublinkRecordCount.SelectedCountTextStr = "0";

                this.SelectAllCheck.IsChecked = false;
            }, this);
           
        }

        /// <summary>
        /// 添加编辑器委托
        /// </summary>
        public void ProEditorSave()
        {
            SaveData();
        }

        /// <summary>
        /// 编辑器加载委托
        /// </summary>
        public void ProEditorLoad()
        {
            LoadData();
        }

        /// <summary>
        /// 双击跳转
        /// </summary>
        public void ProDoubleClick(int index)
        {
            // Loads only the single row at the clicked position. If that row is a VSublink, the
            // tree view moves to its plan and group. Other results are ignored.
            ObservableCollection<object> sources = BSublink.LoadDataByIndex(index, 1);

            if (sources != null && sources.Count > 0)
            {
                VSublink d = sources[0] as VSublink;
                if (d != null)
                {
                    TreeViewManager.SelectGroup(d.Planuuid, d.Groupuuid);
                }
            }
        }

        /// <summary>
        /// 更改选中委托
        /// </summary>
        public void ProSelectCountChanged()
        {
            // Keeps the select-all box in three states. With 10 indexed rows, 10 selected sets it
            // to true, 0 selected sets it to false, and 3 selected sets it to null
            // (indeterminate). Each branch writes IsChecked only when the value would actually
            // change.
            ThreadContext.InvokeOnCheck(() =>
            {
                this.SublinkRecordCount.SelectedCountTextStr = BSublink.DicIndexPos.Count.ToString();

                if (BSublink.DicIndexPos.Count == BSublink.BindingDataIndex.GetCount())
                {
                    if (SelectAllCheck.IsChecked == false || !SelectAllCheck.IsChecked.HasValue)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BSublink.DicIndexPos.Count == 0)
                {
                    if (SelectAllCheck.IsChecked == true || !SelectAllCheck.IsChecked.HasValue)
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
        /// 更改datagrid忙碌状态委托
        /// </summary>
        /// <param name="isbusy"></param>
        public void ProUpdateGridBusy(bool isbusy)
        {
            // Any exception from setting IsBusy is caught and dropped, so a failed busy update
            // never reaches the BSublink caller.
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    this.CenterSublinkGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {
                }
            }, this.CenterSublinkGrid);
        }

        /// <summary>
        /// 更改datagrid滚动条委托 - 自动调用
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                // The scroll range and the record count are both taken from
                // BindingDataIndex.GetCount(), so after this runs they match the index size.
                this.CenterSublinkGrid.UpdateBindingScroll(BSublink.BindingDataIndex.GetCount());

                this.SublinkRecordCount.RecordCountTextStr = BSublink.BindingDataIndex.GetCount().ToString();

            }, this.CenterSublinkGrid);
        }

        /// <summary>
        /// 需要手动调用 此委托,为了配合查询时 排序条件更新为查询条件.
        /// </summary>
        public void ProUpdateGridData()
        {
            // The work is queued on a thread-pool thread and then handed to
            // ThreadContext.InvokeOnCheck for the control updates. An exception raised in that
            // path is logged instead of thrown.
            ThreadPool.QueueUserWorkItem((Object obj) =>
            {
                try
                {
                    //根据selectedIndex更新ui
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        this.CenterSublinkGrid.UpdateBindingDataIndex(BSublink.BindingDataIndex.GetCount());

                        //当且仅当 绑定数据集合变化时修改
                        this.SublinkRecordCount.RecordCountTextStr = BSublink.BindingDataIndex.GetCount().ToString();

                        this.SublinkRecordCount.SelectedCountTextStr = BSublink.DicIndexPos.Count.ToString();

                        // When the selection is empty, the editor and the select-all box are reset
                        // here directly, because the grid callback below would not clear the
                        // editor.
                        if (BSublink.DicIndexPos.Count == 0)
                        {
                            this.Edit_Sublink.ClearData();
                            this.SelectAllCheck.IsChecked = false;
                        }

                        // The grid's ProSelectCountChanged is this class's ProSelectCountChanged,
                        // assigned in the constructor, so this call recomputes the select-all box
                        // from the new counts.
                        if (this.CenterSublinkGrid.ProSelectCountChanged != null)
                        {
                            this.CenterSublinkGrid.ProSelectCountChanged();
                        }

                    }, this);
                }
                catch (Exception ex)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", ex);
                }

            });
        }

        /// <summary>
        /// Grid鼠标移动 框选
        /// </summary>
        private void CenterSublink_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Mouse moves over the whole control are passed to the grid, so a drag selection keeps
            // tracking even when the pointer leaves the grid area.
            this.CenterSublinkGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        /// <summary>
        /// db数据复制
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private void ProCopyItem(object source, object target)
        {
            // Both arguments must be VSublink instances. With any other type the cast gives null,
            // and the Copy call throws.
            VSublink s = source as VSublink;

            VSublink t = target as VSublink;

            s.Copy(t);
        }

        /// <summary>
        /// 根据索引获取Index
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            List<string> indexs = new List<string>();
            // Keys are returned only when the index holds more than end entries. With 50 indexed
            // rows, a request ending at 49 returns keys, while a request ending at 50 returns an
            // empty list.
            if (null != BSublink.BindingDataIndex && BSublink.BindingDataIndex.GetCount() > end)
            {
                //获得 要加载 数据的 Index
                List<IndexNode> nodes = BSublink.BindingDataIndex[begin, end];
                if (nodes == null) return indexs;
                foreach (var node in nodes)
                {
                    indexs.Add(node.Index);
                }
                return indexs;
            }
            return indexs;
        }

        /// <summary>
        /// 根据行数读取Source集合
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Rows are loaded by start position and count through BSublink. The keys passed in are
            // not used for this lookup.
            return BSublink.LoadDataByIndex(start, count);
        }

        /// <summary>
        /// 设置数据选中
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        private void ProSetSelectValue(object source, bool value)
        {
            // The source must be a VSublink, for the same reason as in ProCopyItem. Setting
            // ProSelected marks the row object itself, apart from the DicIndexPos dictionary.
            VSublink indexNode = source as VSublink;

            indexNode.ProSelected = value;
        }

        /// <summary>
        /// 更改数据索引顺序
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sortDirection"></param>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // With no column name or no direction, the sort is cleared and the index is reloaded
            // with BSublink's stored SourceLoadSorts. In either branch the current SourceWheres
            // are passed through, so filters stay in effect.
            if (string.IsNullOrEmpty(name) || !sortDirection.HasValue)
            {
                LoadIndexHelper h = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BSublink.SourceWheres, BSublink.SourceLoadSorts, DataType.Sublink);

                h.LoadIndex();
            }
            else
            {
                //切换排序 需要重查索引并且查询绑定数据

                SqlSort s = new SqlSort();

                s.ColumnName = name;

                // Ascending maps to Order.Upper and Descending to Order.Desc. The default branch
                // also uses Upper, covering any other enum value. A header click sorts by that one
                // column only.
                switch (sortDirection.GetValueOrDefault())
                {
                    case ListSortDirection.Ascending:
                        s.Order = Order.Upper;
                        break;
                    case ListSortDirection.Descending:
                        s.Order = Order.Desc;
                        break;
                    default:
                        s.Order = Order.Upper;
                        break;
                }

                //重查 
                LoadIndexHelper h = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey,
                    BSublink.SourceWheres,
                    new List<SqlSort> { s }, DataType.Sublink);
                h.LoadIndex();
            }
        }

        /// <summary>
        /// 返回选中的信息
        /// </summary>
        /// <returns></returns>
        public SelectedData GetSelectedData()
        {
            //每次调用前清空
            if (oldSelectedDatas != null)
            {
                // The previously returned instance has Clear called on it before being replaced. A
                // caller should not keep using an earlier result after calling this again.
                oldSelectedDatas.Clear();
            }

            oldSelectedDatas = new SelectedData();

            // Uuids is assigned only when at least one row is selected. With an empty selection
            // the new SelectedData keeps whatever its constructor sets.
            if (BSublink.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();

                foreach (string uuid in BSublink.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(uuid);
                }
            }

            return oldSelectedDatas;
        }

        /// <summary>
        /// 返回当前全部的信息
        /// </summary>
        /// <returns></returns>
        public SelectedData GetCurrentAllData()
        {
            // Unlike GetSelectedData, this returns every uuid in the current index, whatever is
            // selected.
            return new SelectedData()
            {
                Uuids = BSublink.BindingDataIndex.GetAll()
            };
        }

        /// <summary>
        /// 显示数据分析汇总
        /// </summary>
        /// <param name="b"></param>
        public void SetReportVisibility(bool b)
        {
            // One flag shows or collapses all five report columns together: cpc, click, cost, ctr
            // and impression.
            Visibility visibility;

            if (b)
                visibility = System.Windows.Visibility.Visible;
            else
                visibility = System.Windows.Visibility.Collapsed;

            // Each element is written only when its visibility differs, so repeated calls with the
            // same flag change nothing.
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

        #region 处理查询控件
        //button_Query
        void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            bool AccurateSearch;

            bool? b = CheckBox_AccurateSearch.IsChecked;

            // Exact matching applies only when the box is checked. Both false and the
            // indeterminate null give a normal search.
            if (b.GetValueOrDefault() && b.HasValue)
            {
                AccurateSearch = true;
            }
            else
            {
                AccurateSearch = false;
            }

            List<string> list = TextBox_SearchValue.GetLines();

            // If GetLines returns no lines, no text filter is set and nothing is refreshed. An
            // empty box therefore leaves the current results as they are.
            if (list.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.Sublink, list, AccurateSearch);

                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Sublink, ShenmaGlobal.FilterArgs, false);

            }

        }

        //TextBox_keyValue
        void TextBox_SearchValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter runs the same path as the search button. The handler receives null event args,
            // which it does not read.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Button_Search_Click(Button_Search, null);
            }
        }

        #endregion

        #region Doc编辑器

        void Edit_Sublink_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region 过滤器
        //Filter_LabelControl
        void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            // Each close handler below first changes the shared filter state through MainManager,
            // then refreshes the sublink view from ShenmaGlobal.FilterArgs. Both steps are needed
            // for the grid to show the change.
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.Sublink);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Sublink, ShenmaGlobal.FilterArgs, true);
        }

        //Filter_LabelControl
        void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Sublink, ShenmaGlobal.FilterArgs, true);
        }

        void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // Passes sender.ToString() as the key of the header filter to close, so the label
            // control must raise this event with a sender whose string form matches that key.
            MainManager.CloseFilterHeader(DataType.Sublink, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Sublink, ShenmaGlobal.FilterArgs, true);
        }

        void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            MainManager.CloseFilterText(DataType.Sublink);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Sublink, ShenmaGlobal.FilterArgs, true);
        }
        #endregion

        #region 编辑器
        /// <summary>
        /// Loads the editor for the current selection. Every selected uuid goes to the editor, but
        /// only the first one's view model supplies the values shown. For example, with three rows
        /// selected the editor gets three uuids and the fields of the first. If there is no
        /// selection, or no view model is found, the editor is cleared.
        /// </summary>
        private void LoadData()
        {
            //重新定位点击数据
            if (BSublink.DicIndexPos.Count > 0)
            {
                List<string> uids = new List<string>();

                foreach (string uid in BSublink.DicIndexPos.Keys)
                {
                    uids.Add(uid);
                }

                List<VSublink> sources = BSublink.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string> { uids[0] });

                if (sources.Count > 0)
                {
                    Edit_Sublink.LoadData(uids.ToArray(), sources[0], null);
                }
                else
                {
                    Edit_Sublink.ClearData();
                }
            }
            else
            {
                Edit_Sublink.ClearData();
            }
        }

        private void SaveData()
        {
            // Saves only when at least one row is selected, so the editor never saves with no
            // target rows.
            if (BSublink.DicIndexPos.Count > 0)
            {
                Edit_Sublink.SaveData();
            }
        }
        #endregion

        #region 全选动作

        //快捷键ctrl + A 响应事件
        void binding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Select-all is always allowed, with no dependence on grid state.
            e.CanExecute = true;
        }

        //快捷键ctrl + A 执行事件
        void binding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.SelectAll();
        }

        //全选反选
        void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.SelectAll();
        }

        //全选反选
        void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.UnSelectAll();
        }


        /// <summary>
        /// 除消所有选中状态
        /// </summary>
        private void UnSelectAll()
        {
            // Does nothing when the selection is already empty. Otherwise it clears the shared
            // selection, rebinds the rows so their ticks disappear, and reloads the editor, which
            // clears it because nothing is selected.
            if (BSublink.DicIndexPos.Count != 0)
            {
                BSublink.DicIndexPos.Clear();

                BSublink.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);

                LoadData();

                //更新界面
                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = false;
                }, this);
            }
        }

        /// <summary>
        /// 选中所有数据
        /// </summary>
        private void SelectAll()
        {
            // The count guard makes a second call a no-op when every indexed row is already
            // selected, including a call that comes back in after the box is set to true.
            // Otherwise the selection is rebuilt from scratch. For example, with 200 indexed rows
            // and 50 selected, all 50 are cleared and then all 200 uuids are added.
            if (BSublink.DicIndexPos.Count != BSublink.BindingDataIndex.GetCount())
            {
                BSublink.DicIndexPos.Clear();

                List<string> uuids = BSublink.BindingDataIndex.GetAll();

                if (uuids != null && uuids.Count > 0)
                {
                    foreach (string u in uuids)
                    {
                        // Dictionary.Add throws on a repeated key, so GetAll must return each uuid
                        // once. The stored value 0 is a placeholder position.
                        BSublink.DicIndexPos.Add(u, 0);
                    }
                }

                BSublink.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);

                LoadData();

                // If BSublink has not finished loading, the box is set to indeterminate instead of
                // checked, because more rows may still arrive after this selection.
                if (BSublink.LoadComplate)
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
