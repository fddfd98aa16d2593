/*
 * Hosts the WPF view for advanced APP records: a virtualized grid, an editor panel, a text search
 * box, column-header filters, a record counter and a three-state select-all checkbox. The
 * constructor routes toolbar buttons to shared commands tagged with DataType.AdvancedAPP and swaps
 * delegates both ways. The grid calls back here to fetch index ranges, load rows, copy, select,
 * sort, and load or save the editor; BAdvancedAPP calls back here to clear, rebind, refresh rows,
 * resize the scroll bar and show busy state. Selection lives in BAdvancedAPP.DicIndexPos, keyed by
 * uuid, and row order lives in BAdvancedAPP.BindingDataIndex, and the counter, checkbox and editor
 * are kept in step with both. Every filter change goes through MainManager and
 * ShenmaGlobal.FilterArgs and ends in a FreshDisplay call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MelriRio;
using MelriRio.Component;
using MelriRio.Filter;
using MelriRio.Controls;
using Pro.Common.Extensions;
using Pro.Common.Attributes;
using Pro.Common.Helper;
using Pro.Analytics;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Log;
using Pro.Services;
using Pro.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.ProShenma.Editor.Edit;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Command;
using Pro.Model.Shenma;
using Microsoft.Windows.Controls;
using System.Linq;

namespace Pro.ProShenma.CenterGrid
{
    public partial class CenterAdvancedAPP : UserControl
    {
        /// <summary>
        /// One popup instance serves every column header; its Sure_Delegate is pointed at
        /// FilterSureClick before a column popup opens.
        /// </summary>
        private PopupFilter popupFilter = new PopupFilter();
        /// <summary>
        /// Holds the object last returned by GetSelectedData; the next call runs Clear on it before
        /// replacing it, so a caller keeping the old object sees it emptied.
        /// </summary>
        private SelectedData oldSelectedDatas;

        public CenterAdvancedAPP()
        {
            InitializeComponent();

            Edit_AdvancedAPP.Loaded += Edit_AdvancedAPP_Loaded;
            Button_Search.Click += Button_Search_Click;
            // Each toolbar command gets DataType.AdvancedAPP as its parameter, so the shared
            // commands act on this data type.
            Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.AdvancedAPP);
            Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.AdvancedAPP);
            Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.AdvancedAPP);
            Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.AdvancedAPP);
            Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.AdvancedAPP);
            Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.AdvancedAPP);
            Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.AdvancedAPP);
            Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.AdvancedAPP);
            Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.AdvancedAPP);
            Button_Editor_Url.Click += (s, e) => MiredorCommands.UrlEditComand.Execute(DataType.AdvancedAPP);
            Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.AdvancedAPP);
            // Pressing Enter in the search box runs the same search as the search button.
            TextBox_SearchValue.KeyDown += TextBox_SearchValue_KeyDown;
            // Each filter label event removes one kind of filter (all, template, one header, or
            // text) and then refreshes the display.
            Filter_LabelControl.FilterClearEvent += Filter_LabelControl_FilterClearEvent;
            Filter_LabelControl.FilterTemplateCloseEvent += Filter_LabelControl_FilterTemplateCloseEvent;
            Filter_LabelControl.FilterHeaderCloseEvent += Filter_LabelControl_FilterHeaderCloseEvent;
            Filter_LabelControl.FilterTextCloseEvent += Filter_LabelControl_FilterTextCloseEvent;
            // The counter starts at zero selected and zero total; later updates write the two
            // numbers from DicIndexPos and BindingDataIndex.
            this.AdvancedAPPRecordCount.RecordLabelStr = "/";
            this.AdvancedAPPRecordCount.RecordCountTextStr = "0";
            this.AdvancedAPPRecordCount.SelectedCountTextStr = "0";

            // 初始化表格控制
            CenterAdvancedAPPGrid.MScrollBar = this.MyScrollBar;
            // The Scroll handler is attached through the grid's MScrollBar property, so it has to
            // come after the assignment above.
            CenterAdvancedAPPGrid.MScrollBar.Scroll += MAdvancedAPPScrollBar_Scroll;
            CenterAdvancedAPPGrid.InitControl();
            // These delegates let the grid pull data and report events without depending on the
            // record type; each one is implemented further down in this class.
            CenterAdvancedAPPGrid.ProCopyItem = ProCopyItem;
            CenterAdvancedAPPGrid.ProGetIndexByPost = ProGetIndexByPost;
            CenterAdvancedAPPGrid.ProLoadDataByPost = ProLoadDataByPost;
            CenterAdvancedAPPGrid.ProSetSelectValue = ProSetSelectValue;
            CenterAdvancedAPPGrid.ProSortBindingDataIndex = ProSortBindingDataIndex;
            CenterAdvancedAPPGrid.ProEditorLoad = ProEditorLoad;
            CenterAdvancedAPPGrid.ProEditorSave = ProEditorSave;
            CenterAdvancedAPPGrid.ProSelectCountChanged = ProSelectCountChanged;
            CenterAdvancedAPPGrid.ProDoubleClick = ProDoubleClick;
            // The grid is given the same DicIndexPos instance that BAdvancedAPP uses, so a
            // selection made in either is visible to both.
            CenterAdvancedAPPGrid.DicIndexPos = BAdvancedAPP.DicIndexPos;
            this.PreviewMouseMove += CenterAdvancedAPP_PreviewMouseMove;
            // 初始化更新方法

            BAdvancedAPP.ProClearMateInfo = ProClearMateInfo;
            // Callbacks that BAdvancedAPP invokes when its data changes; most of them wrap their
            // UI work in ThreadContext calls.
            BAdvancedAPP.ProBindingGridData = ProBindingGridData;
            BAdvancedAPP.ProUpdateGridData = ProUpdateGridData;
            BAdvancedAPP.ProUpdateGridSrcoll = ProUpdateGridSrcoll;
            BAdvancedAPP.ProUpdateGridBusy = ProUpdateGridBusy;

            this.CenterAdvancedAPPGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));//该控件中的所有ToggleButton的Checked事件都会调用该事件处理程序
        }

        /// <summary>
        /// Runs for every ToggleButton Checked event raised inside the grid, but acts only on
        /// buttons named Button_Filter. The Tag holds the header text, which selects the column
        /// name and the kind of popup: InputText with header search signs for text columns, Single
        /// with a fixed item list for status, pause and tag, and Date for update time. An unknown
        /// Tag opens nothing.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            // 发生事件的源控件
            ToggleButton radioButton = args.OriginalSource as ToggleButton;
            if (radioButton != null && radioButton.Name == "Button_Filter")
            {
                // The empty dictionary is replaced by TryGetValue's out value, which is null when
                // this data type has no header filters yet.
                var SearchFilter = new Dictionary<string, MSearchs>();
                var result = ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue((DataType)Pro.Model.Enum.DataType.AdvancedAPP, out SearchFilter);
                if (result == true && SearchFilter != null)
                {
                    // When four or more header filters already exist, even re-filtering one of
                    // those same columns lands here. The popup then opens in Common mode with no
                    // column and returns before Sure_Delegate is set, so no new filter can be
                    // confirmed.
                    if (SearchFilter.Count >= 4)
                    {
                        this.popupFilter.Popup("", radioButton, MelriRio.Filter.FilterEnum.Common, 2);
                        return;
                    }
                }
                this.popupFilter.Sure_Delegate = this.FilterSureClick;
                // Every Button_Filter must carry a Tag, because its text is compared against the
                // header labels below.
                switch (radioButton.Tag.ToString())
                {
                    case "APP名称":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        this.popupFilter.Popup(EAdvancedAPP.name.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    case "IOS下载地址":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        this.popupFilter.Popup(EAdvancedAPP.downloadaddriosurl.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    case "Android下载地址":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        this.popupFilter.Popup(EAdvancedAPP.downloadaddrandroidurl.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    case "标题":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        this.popupFilter.Popup(EAdvancedAPP.title.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    case "描述":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        this.popupFilter.Popup(EAdvancedAPP.description.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    case "访问URL":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        this.popupFilter.Popup(EAdvancedAPP.visiturl.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    case "显示URL":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        this.popupFilter.Popup(EAdvancedAPP.showurl.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    case "状态":
                        List<MyItem> stateSource = MyItemSource.GeOnlineStatusComboBoxSource((DataType)Pro.Model.Enum.DataType.AdvancedAPP);
                        this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(stateSource);
                        this.popupFilter.Popup(EAdvancedAPP.onlinestatus.ToString(), radioButton, MelriRio.Filter.FilterEnum.Single, 2);
                        break;
                    case "启用/暂停":
                        List<MyItem> pauseSource = MyItemSource.GetPauseSource();
                        this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(pauseSource);
                        this.popupFilter.Popup(EAdvancedAPP.pause.ToString(), radioButton, MelriRio.Filter.FilterEnum.Single, 2);
                        break;
                    case "推广单元":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        // The unit and plan columns filter on EGroup and EPlan column names;
                        // FilterSureClick maps these two headers to the Group and Plan column
                        // types.
                        this.popupFilter.Popup(EGroup.groupname.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    case "推广计划":
                        this.popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        this.popupFilter.Popup(EPlan.planname.ToString(), radioButton, MelriRio.Filter.FilterEnum.InputText, 2);
                        break;
                    // The tag column's header text is a single space, so its filter button carries
                    // " " as its Tag.
                    case " ":
                        List<MyItem> tagSource = MyItemSource.GetTagComboBoxSource();
                        this.popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(tagSource);
                        this.popupFilter.Popup(EAdvancedAPP.Tag.ToString(), radioButton, MelriRio.Filter.FilterEnum.Single, 2);
                        break;
                    case "修改时间":
                        // The date popup gets neither a sign source nor an item source.
                        this.popupFilter.Popup(EAdvancedAPP.UpdateTime.ToString(), radioButton, MelriRio.Filter.FilterEnum.Date, 2);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Called by the popup on confirm. It turns the chosen values into one MSearchItem and
        /// builds a display label, then registers the label with MainManager.SetFilterHeader. Only
        /// if that call accepts it is the filter stored under its column, replacing any earlier
        /// filter on the same column, and the display refreshed.
        /// </summary>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            var items = TranslateModel.FilterItemsToMyItems(values);
            var sign = TranslateModel.FilterSignToSearchSign(filterSign);
            var viewMSearchItem = new MSearchItem();
            viewMSearchItem.ColumnName = column;
            switch (headerName)
            {
                case "推广计划":
                    viewMSearchItem.ColumnType = SearchColumnType.Plan;
                    break;
                case "推广单元":
                    viewMSearchItem.ColumnType = SearchColumnType.Group;
                    break;
                default:
                    viewMSearchItem.ColumnType = SearchColumnType.Other;
                    break;
            }
            viewMSearchItem.Sign = sign;
            viewMSearchItem.ValueList = new List<string>();
            viewMSearchItem.TextList = new List<string>();
            foreach (var item in items)
            {
                // Items with a null Value are skipped, and the Value and Text lists are added to
                // together so they stay aligned index by index.
                if (item.Value != null)
                {
                    viewMSearchItem.ValueList.Add(item.Value.ToString());
                    viewMSearchItem.TextList.Add(item.Text.ToString());
                }
            }
            string headerMSearch = "";
            switch (sign)
            {
                // A range label needs two texts. For example, texts "5" and "9" under header
                // "修改时间" give "修改时间范围:5 - 9"; with fewer than two texts the label stays empty.
                case SearchSign.Range:
                    if (viewMSearchItem.ValueList.Count > 1)
                    {
                        headerMSearch = String.Format("{0}范围:{1} - {2}", headerName, viewMSearchItem.TextList[0], viewMSearchItem.TextList[1]);
                    }
                    break;
                default:
                    // Other signs join every text with commas after the header and the sign's
                    // attached text. For example, texts "a" and "b" under "标题" give "标题" + sign
                    // text + ":a,b".
                    if (viewMSearchItem.ValueList.Count > 0)
                    {
                        string valueStr = string.Join(",", viewMSearchItem.TextList.ToArray());
                        headerMSearch = string.Format("{0}{1}:{2}", headerName, sign.GetAttachBinderData(), valueStr);
                    }
                    break;
            }
            // If MainManager rejects the header, nothing is stored and the display is not
            // refreshed.
            var result = MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP, column, headerMSearch);
            if (result)
            {
                MSearchs mSearchsMerge = new MSearchs();
                MSearchs mSearchsTemp = new MSearchs();
                mSearchsTemp.Name = headerMSearch;
                mSearchsTemp.SearchItems = new List<MSearchItem>() { viewMSearchItem };
                mSearchsTemp.Uuid = column;

                // Creates the per-type dictionary on first use, so the indexer assignment below
                // cannot fail on a missing key.
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey((DataType)Pro.Model.Enum.DataType.AdvancedAPP))
                {
                    ShenmaGlobal.FilterArgs.HeaderSearchs[(DataType)Pro.Model.Enum.DataType.AdvancedAPP] = new Dictionary<string, MSearchs>();
                }

                // The column name is both the dictionary key and the Uuid, so a column holds at
                // most one header filter.
                ShenmaGlobal.FilterArgs.HeaderSearchs[(DataType)Pro.Model.Enum.DataType.AdvancedAPP][column] = mSearchsTemp;
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP, ShenmaGlobal.FilterArgs, true);
            }
        }

        private void MAdvancedAPPScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Rebinds the visible rows to match the new scroll position.
            this.CenterAdvancedAPPGrid.BindindDataByScrolIndex();
        }

        /// <summary>
        /// 设置当前表格数据索引
        /// </summary>        
        public void ProBindingGridData()
        {
            // Tells the grid how many rows the current index holds. Unlike the other callbacks,
            // this does not marshal to the UI thread.
            this.CenterAdvancedAPPGrid.SetBindingDataIndex(BAdvancedAPP.BindingDataIndex.GetCount());
        }

        /// <summary>
        /// 清空基本信息
        /// </summary>
        public void ProClearMateInfo()
        {
            // Resets the grid rows, the editor, both counters and the select-all box together on
            // the UI thread.
            ThreadContext.InvokeOnCheck(() =>
            {
                this.CenterAdvancedAPPGrid.BindingDataClear();
                this.Edit_AdvancedAPP.ClearData();
                this.AdvancedAPPRecordCount.RecordCountTextStr = "0";
                this.AdvancedAPPRecordCount.SelectedCountTextStr = "0";
                this.SelectAllCheck.IsChecked = false;
            }, this);
        }

        #region 主体方法(2)：数据保存
        public void ProEditorSave()
        {
            this.SaveData();
        }
        #endregion

        #region 主体方法(3)：编辑框读取
        public void ProEditorLoad()
        {
            this.LoadData();
        }
        #endregion

        #region 主体方法(5):双击事件
        public void ProDoubleClick(int index)
        {
            // Loads only the single row at the clicked index and, if it is a VAdvancedAPP, selects
            // its plan and group in the tree.
            var viewObservableCollection = BAdvancedAPP.LoadDataByIndex(index, 1);
            if (viewObservableCollection != null && viewObservableCollection.Count > 0)
            {
                VAdvancedAPP viewAdvancedAPP = viewObservableCollection[0] as VAdvancedAPP;
                if (viewAdvancedAPP != null)
                {
                    TreeViewManager.SelectGroup(viewAdvancedAPP.Planuuid, viewAdvancedAPP.Groupuuid);
                }
            }
        }
        #endregion

        #region 主体方法(6):焦点变更方法
        /// <summary>
        /// 选中对象数目发生变化
        /// </summary>
        public void ProSelectCountChanged()
        {
            // Sets the select-all box from the selection count. All rows selected gives true, none
            // gives false, and a partial selection gives null (indeterminate): with 10 rows, 3
            // selected gives null. With zero rows and zero selected, the first branch matches and
            // the box becomes checked. The inner checks skip assignments that would not change the
            // value.
            ThreadContext.InvokeOnCheck(() =>
            {
                this.AdvancedAPPRecordCount.SelectedCountTextStr = BAdvancedAPP.DicIndexPos.Count.ToString();
                var indexCount = BAdvancedAPP.BindingDataIndex.GetCount();
                var selectCount = BAdvancedAPP.DicIndexPos.Count;
                if (selectCount == indexCount)
                {
                    if (SelectAllCheck.IsChecked == false || SelectAllCheck.IsChecked == null)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else
                    if (selectCount == 0)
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
        #endregion

        #region 主要方法（1）:控制面板中表格的数据发生改变所触发的事件
        /// <summary>
        /// 控制表格的处理中变化
        /// </summary>
        /// <param name="isbusy"></param>
        public void ProUpdateGridBusy(bool isbusy)
        {
            // Queued asynchronously on the grid's dispatcher; any exception from setting IsBusy is
            // ignored.
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    this.CenterAdvancedAPPGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {
                }
            }, this.CenterAdvancedAPPGrid);
        }
        /// <summary>
        /// 控制更新滚动条
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            // Resizes the scroll range to the index count and shows that count as the total.
            ThreadContext.BeginInvoke(() =>
            {
                CenterAdvancedAPPGrid.UpdateBindingScroll(BAdvancedAPP.BindingDataIndex.GetCount());
                AdvancedAPPRecordCount.RecordCountTextStr = BAdvancedAPP.BindingDataIndex.GetCount().ToString();
            }, this.CenterAdvancedAPPGrid);
        }
        /// <summary>
        /// 控制表格的数据更新
        /// </summary>
        public void ProUpdateGridData()
        {
            // The work item only marshals straight back to the UI thread through InvokeOnCheck, so
            // the caller returns without waiting; failures are logged rather than raised.
            ThreadPool.QueueUserWorkItem((obj) =>
            {
                try
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        CenterAdvancedAPPGrid.UpdateBindingDataIndex(BAdvancedAPP.BindingDataIndex.GetCount());
                        this.AdvancedAPPRecordCount.RecordCountTextStr = BAdvancedAPP.BindingDataIndex.GetCount().ToString();
                        this.AdvancedAPPRecordCount.SelectedCountTextStr = BAdvancedAPP.DicIndexPos.Count.ToString();
                        // 判断表格是否为空，为空则清空编辑框数据
                        if (BAdvancedAPP.DicIndexPos.Count == 0)
                        {
                            Edit_AdvancedAPP.ClearData();
                            SelectAllCheck.IsChecked = false;
                        }
                        // The grid's ProSelectCountChanged was set to this class's method in the
                        // constructor, so this recomputes the checkbox from the updated counts.
                        if (CenterAdvancedAPPGrid.ProSelectCountChanged != null)
                        {
                            CenterAdvancedAPPGrid.ProSelectCountChanged();
                        }
                    }, this);
                }
                catch (Exception ex)
                {
                    Pro.Log.MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", ex);
                }
            });
        }
        #endregion

        #region 主体方法(1)：鼠标移动事件
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterAdvancedAPP_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Forwards mouse moves over the whole control to the grid, so the grid receives
            // pointer movement outside its own bounds too.
            CenterAdvancedAPPGrid.ParentControl_PreviewMouseMove(sender, e);
        }
        #endregion

        #region 主要方法(2):物品复制
        /// <summary>
        /// Both arguments must be VAdvancedAPP; the source's Copy method writes its values into the
        /// target.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            var sourceAdvancedAPP = source as VAdvancedAPP;
            var targetAdvancedAPP = target as VAdvancedAPP;
            sourceAdvancedAPP.Copy(targetAdvancedAPP);
        }
        #endregion

        #region 主要方法(3):根据索引范围获取索引数据
        /// <summary>
        /// 根据索引范围获取索引数据
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            // Returns the index strings for positions begin through end, but only when the index
            // holds more than end entries; otherwise it returns an empty list. With 50 rows, end
            // 49 is served and end 50 returns nothing.
            var result = new List<string>();
            if (BAdvancedAPP.BindingDataIndex != null && BAdvancedAPP.BindingDataIndex.GetCount() > end)
            {
                var indexNodeList = BAdvancedAPP.BindingDataIndex[begin, end];
                if (indexNodeList == null) return result;
                foreach (var index in indexNodeList)
                {
                    result.Add(index.Index);
                }
                return result;
            }
            else
            {
                return result;
            }

        }
        #endregion

        #region 主要方法(4):根据滚动索引在滚动位置加载数据
        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <param name="indexs"></param>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // The indexs argument is not used; rows are read by start position and count alone.
            return BAdvancedAPP.LoadDataByIndex(start, count);
        }
        #endregion

        #region 设置选中状态
        /// <summary>
        /// 设置数据的选定状态
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        private void ProSetSelectValue(object source, bool value)
        {
            // Marks one row object as selected or not; the source must be a VAdvancedAPP.
            var adGroup = source as VAdvancedAPP;
            adGroup.ProSelected = value;
        }
        #endregion

        #region 放待处理的变化数据进入索引集合
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // If no column or no direction is given, the index is rebuilt with BAdvancedAPP's own
            // source sort order. Otherwise a single-column sort replaces that order for this
            // rebuild. Both paths reuse the current source filters.
            if (String.IsNullOrEmpty(name) || sortDirection == null)
            {
                LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BAdvancedAPP.SourceWheres, BAdvancedAPP.SourceLoadSorts, DataType.AdvancedAPP);
                helper.LoadIndex();
            }
            else
            {
                SqlSort order = new SqlSort();
                order.ColumnName = name;
                switch (sortDirection)
                {
                    case ListSortDirection.Ascending:
                        order.Order = Pro.Model.Order.Ascending;
                        break;
                    case ListSortDirection.Descending:
                        order.Order = Pro.Model.Order.Descending;
                        break;
                    default:
                        order.Order = Pro.Model.Order.Ascending;
                        break;
                }
                LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BAdvancedAPP.SourceWheres, new List<SqlSort> { order }, DataType.AdvancedAPP);
                helper.LoadIndex();
            }
        }
        #endregion

        #region 获取选定和当前数据
        /// <summary>
        /// 获取已选定数据对应的索引
        /// </summary>
        /// <returns></returns>
        public SelectedData GetSelectedData()
        {
            // Keys of DicIndexPos are copied as uuids; when nothing is selected, Uuids is left
            // unset instead of being an empty list.
            if (this.oldSelectedDatas != null)
            {
                this.oldSelectedDatas.Clear();
            }

            this.oldSelectedDatas = new SelectedData();
            if (BAdvancedAPP.DicIndexPos.Count > 0)
            {
                this.oldSelectedDatas.Uuids = new List<string>();
                foreach (var index in BAdvancedAPP.DicIndexPos.Keys)
                {
                    this.oldSelectedDatas.Uuids.Add(index);
                }
            }
            return this.oldSelectedDatas;
        }

        /// <summary>
        /// 当前显示数据的uuids
        /// </summary>
        /// <returns></returns>
        public SelectedData GetCurrentAllData()
        {
            // Returns every uuid in the current display index, whether or not it is selected.
            return new SelectedData
            {
                Uuids = BAdvancedAPP.BindingDataIndex.GetAll()
            };
        }


        /// <summary>
        /// Shows or collapses the five report columns together, assigning only those whose
        /// visibility actually changes.
        /// </summary>
        public void SetReportVisibility(Boolean b)
        {
            System.Windows.Visibility visibility;
            if (b)
            {
                visibility = Visibility.Visible;
            }
            else
            {
                visibility = Visibility.Collapsed;
            }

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


        #region 界面初始化

        #region 按钮查询
        /// <summary>
        /// 文本查询，可以多个关键词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // 是否精确匹配
            var sign = false;
            // The accurate-search box switches the text filter to exact matching.
            if (CheckBox_AccurateSearch.IsChecked == true)
            {
                sign = true;
            }
            // 获取所有的数据
            List<string> viewTextList = this.TextBox_SearchValue.GetLines();
            // If the box has no lines, nothing is sent, so the existing text filter and display
            // stay as they are.
            if (viewTextList.Count > 0)
            {
                //订阅搜索数据
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP, viewTextList, sign);
                //执行搜索 
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP, ShenmaGlobal.FilterArgs, false);
            }
        }

        /// <summary>
        /// 快捷查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Passes null event args, which is safe here only because Button_Search_Click does
                // not read e.
                Button_Search_Click(this.Button_Search, null);
            }
        }
        #endregion

        /// <summary>
        /// 编辑框对应的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Edit_AdvancedAPP_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #region 清筛选
        /// <summary>
        /// 清除所有的查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            //清除所有筛选条件
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP);
            //刷新数据
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP, ShenmaGlobal.FilterArgs, true);
        }
        /// <summary>
        /// 清除当前处理模块下的查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            // Template filters are closed without a data type or DB key, then this view is
            // refreshed.
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP, ShenmaGlobal.FilterArgs, true);
        }
        /// <summary>
        /// 清除指定栏目的查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's string form identifies which header filter to close.
            MainManager.CloseFilterHeader(DataType.AdvancedAPP, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 清除文本框的查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            // Drops the text search filter for this data type and reloads the display without it.
            MainManager.CloseFilterText(DataType.AdvancedAPP);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.AdvancedAPP, ShenmaGlobal.FilterArgs, true);
        }
        #endregion
        #endregion

        #region 导入处理资料

        #region 数据加载：将已选择的数据加载到修改框中(客户端搜索)
        /// <summary>
        /// 数据加载：将已选择的数据加载到修改框中
        /// </summary>
        private void LoadData()
        {
            // 有数据加载则进行加载，没有则置空
            if (BAdvancedAPP.DicIndexPos.Count > 0)
            {
                // Collects every selected uuid; the editor receives all of them but takes its
                // displayed values from the first key in enumeration order.
                List<string> viewAdGroupUuidList = new List<string>();
                foreach (var index in BAdvancedAPP.DicIndexPos.Keys)
                {
                    viewAdGroupUuidList.Add(index);
                }
                var viewLU = BAdvancedAPP.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string> { viewAdGroupUuidList[0] });
                // If no view model comes back for that first uuid, the editor is cleared instead
                // of showing stale values.
                if (viewLU.Count > 0)
                {
                    this.Edit_AdvancedAPP.LoadData(viewAdGroupUuidList.ToArray(), viewLU[0]);
                }
                else
                {
                    this.Edit_AdvancedAPP.ClearData();
                }
            }
            else
            {
                this.Edit_AdvancedAPP.ClearData();
            }
        }
        #endregion

        #region 数据保存：将编辑框修改数据更新到数据库中
        /// <summary>
        /// 数据保存：将编辑框修改数据更新到数据库中
        /// </summary>
        private void SaveData()
        {
            if (BAdvancedAPP.DicIndexPos.Count > 0)
            {
                // Runs only when something is selected and passes an empty array to the editor's
                // SaveData.
                this.Edit_AdvancedAPP.SaveData(new EAdvancedAPP[] { });
            }
        }
        #endregion
        #endregion

        #region 控件交互事件实现
        /// <summary>
        /// 本函数用来判断数据是否可以执行，正常情况下返回为true
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The select-all command is always enabled.
            e.CanExecute = true;
        }
        /// <summary>
        /// 这个是用来执行对应的命令时候操作,按钮（Command="全选"）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Both the select-all command and checking the header box lead to SelectAll.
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
        /// 单击“标题栏”多选
        /// </summary>
        private void UnSelectAll()
        {
            // Does nothing when the selection is already empty. Otherwise it clears the selection,
            // rebinds the rows, and reloads the editor (which clears it because the selection is
            // empty), then unchecks the box.
            if (BAdvancedAPP.DicIndexPos.Count != 0)
            {
                BAdvancedAPP.DicIndexPos.Clear();
                BAdvancedAPP.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                this.LoadData();
                ThreadContext.InvokeOnCheck(() =>
                {
                    this.SelectAllCheck.IsChecked = false;
                }, this);
            }
        }

        private void SelectAll()
        {
            // Skipped when the selection count already equals the row count. For example, with 100
            // rows and 30 selected, the selection is cleared and all 100 index entries are added
            // with value 0.
            if (BAdvancedAPP.DicIndexPos.Count != BAdvancedAPP.BindingDataIndex.GetCount())
            {
                BAdvancedAPP.DicIndexPos.Clear();
                List<string> viewIndexList = BAdvancedAPP.BindingDataIndex.GetAll();
                if (viewIndexList != null && viewIndexList.Count > 0)
                {
                    foreach (var index in viewIndexList)
                    {
                        BAdvancedAPP.DicIndexPos.Add(index, 0);
                    }
                }
                BAdvancedAPP.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                this.LoadData();
                // When BAdvancedAPP.LoadComplate is false, the box is set to indeterminate instead
                // of checked.
                if (BAdvancedAPP.LoadComplate)
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        this.SelectAllCheck.IsChecked = true;
                    }, this);
                }
                else
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        this.SelectAllCheck.IsChecked = null;
                    }, this);
                }
            }
        }



        #endregion
    }
}
