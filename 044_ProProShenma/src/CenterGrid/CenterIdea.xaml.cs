/*
 * Shows the idea rows of the current database in a scrolling grid, with a keyword search box,
 * filters opened from the column headers, a tri-state select-all box, selected/total counters and
 * an editor panel. The constructor sends each toolbar button to a shared command with
 * DataType.Idea. It gives the grid callbacks that read rows and positions from BIdea, and gives
 * BIdea callbacks that clear, rebind, refresh, scroll or mark the grid busy. Selection is kept in
 * BIdea.DicIndexPos, keyed by row id, and the counters, select-all box and editor all read it.
 * Searches and header filters are stored in ShenmaGlobal.FilterArgs through MainManager, and a
 * call to MainManager.FreshDisplay then reloads the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls;
using System.ComponentModel;

using Pro.Bll;
using Pro.Model;

using System.Threading;
using Pro.Log;
using MelriRio;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Editor.Edit.View;
using Pro.Common.Extensions;
using Pro.Model.Shenma;
using MelriRio.Component;
using MelriRio.Filter;
using Pro.Bll.Shenma;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Command;
using Pro.ProjectInterfaces;
using Pro.Common.Attributes;
using Pro.Model.Common;
using MelriRio.Controls;
using Jwsem.Tracking;
using Pro.Common;
using Pro.Model.Enum;

namespace Pro.ProShenma.CenterGrid
{
    using Control = MelriRio;
    public partial class CenterIdea : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Holds the SelectedData that GetSelectedData returned last, so the next call can clear it
        /// before making a new one.
        /// </summary>
        private SelectedData oldSelectedDatas;

        /// <summary>
        /// One popup is reused for every header filter button; the handler sets its source data and
        /// sure callback before each Popup call.
        /// </summary>
        private MelriRio.Filter.PopupFilter popupFilter = new MelriRio.Filter.PopupFilter();

        /// <summary>
        /// Order matters here: InitializeComponent must create the named controls before any
        /// handler is attached, and the grid needs its scroll bar before InitControl runs.
        /// </summary>
        public CenterIdea()
        {
            InitializeComponent();

            //编辑器载入
            Edit_Idea.Loaded += new RoutedEventHandler(Edit_Idea_Loaded);

            //查询
            Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            // Each toolbar button runs a shared command with DataType.Idea as its parameter, so
            // the command acts on idea data rather than on another grid's data.
            Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.Idea);
            Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.Idea);
            Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.Idea);
            Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.Idea);
            Button_Batch_Add.Click += (s, e) => MiredorCommands.BatchComand.Execute(DataType.Idea);
            Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.Idea);
            Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.Idea);
            Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.Idea);
            Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.Idea);
            Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.Idea);
            Button_Editor_Url.Click += (s, e) => MiredorCommands.UrlEditComand.Execute(DataType.Idea);
            Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.Idea);
            TextBox_SearchValue.KeyDown += new KeyEventHandler(TextBox_SearchValue_KeyDown);

            //标签
            Filter_LabelControl.FilterClearEvent += new System.Windows.RoutedEventHandler(Filter_LabelControl_FilterClearEvent);
            Filter_LabelControl.FilterTemplateCloseEvent += new System.Windows.RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);
            Filter_LabelControl.FilterHeaderCloseEvent += new System.Windows.RoutedEventHandler(Filter_LabelControl_FilterHeaderCloseEvent);
            Filter_LabelControl.FilterTextCloseEvent += new System.Windows.RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);

            // The counter reads as selected / total; both parts show "0" until the first refresh.
            IdeaRecordCount.RecordLabelStr = "/";
            IdeaRecordCount.RecordCountTextStr = "0";
            IdeaRecordCount.SelectedCountTextStr = "0";

            //表格
            CenterIdeaGrid.MScrollBar = this.MyScrollBar;
            // The scroll bar sits outside the grid, so its Scroll event is what makes the grid
            // rebind the rows that are now visible.
            CenterIdeaGrid.MScrollBar.Scroll += new System.Windows.Controls.Primitives.ScrollEventHandler(MIdeaScrollBar_Scroll);
            CenterIdeaGrid.InitControl();
            // The grid has no data access of its own: copying, paging, selecting, sorting, editor
            // load/save, selection counting and double click all come back through these
            // callbacks.
            CenterIdeaGrid.ProCopyItem = ProCopyItem;
            CenterIdeaGrid.ProGetIndexByPost = ProGetIndexByPost;
            CenterIdeaGrid.ProLoadDataByPost = ProLoadDataByPost;
            CenterIdeaGrid.ProSetSelectValue = ProSetSelectValue;
            CenterIdeaGrid.ProSortBindingDataIndex = ProSortBindingDataIndex;
            CenterIdeaGrid.ProEditorLoad = ProEditorLoad;
            CenterIdeaGrid.ProEditorSave = ProEditorSave;
            CenterIdeaGrid.ProSelectCountChanged = ProSelectCountChanged;
            CenterIdeaGrid.ProDoubleClick = ProDoubleClick;
            // The grid gets BIdea's selection dictionary, which every method below reads to count
            // and load the selected rows.
            CenterIdeaGrid.DicIndexPos = BIdea.DicIndexPos;


            // Mouse moves anywhere on this control are passed to the grid in the preview phase, so
            // the grid also sees moves that happen outside its own area.
            this.PreviewMouseMove += new MouseEventHandler(CenterIdea_PreviewMouseMove);

            // The business layer calls back through these delegates. The handlers below pass their
            // UI work through ThreadContext, so the calls may come from any thread.
            BIdea.ProClearMateInfo = ProClearMateInfo;
            BIdea.ProBindingGridData = ProBindingGridData;
            BIdea.ProUpdateGridData = ProUpdateGridData;
            BIdea.ProUpdateGridSrcoll = ProUpdateGridSrcoll;
            BIdea.ProUpdateGridBusy = ProUpdateGridBusy;

            // Checked is a routed event, so this single handler on the grid catches the toggle
            // buttons inside every column header.
            CenterIdeaGrid.AddHandler( System.Windows.Controls.Primitives.ToggleButton.CheckedEvent, new RoutedEventHandler( GridButtonEvent ) );
        }

        /// <summary>
        /// Only a toggle named Button_Filter reacts. Its Tag holds the header text, which picks the
        /// filtered column and the popup kind.
        /// </summary>
        private void GridButtonEvent(object sender,RoutedEventArgs args)
        {
            System.Windows.Controls.Primitives.ToggleButton T = args.OriginalSource as System.Windows.Controls.Primitives.ToggleButton;
            if(T != null && T.Name == "Button_Filter")
            {
                Dictionary<string, Model.Common.MSearchs> dicsearch = new Dictionary<string, Model.Common.MSearchs>();
                // When four or more header filters are already stored for ideas, the popup opens
                // in ChangeColumn mode with no column, and no new filter is started.
                if(ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue( DataType.Idea ,out dicsearch)&& dicsearch != null && dicsearch.Count >= 4)
                {
                    popupFilter.Popup("",T, Control.Filter.FilterEnum.ChangeColumn , 2);
                    return;
                }

                popupFilter.Sure_Delegate = FilterSureClick;
                // Text columns get a choice of search signs (HeaderNoChoose). The status, pause
                // and tag columns get a list of values to pick from (HeaderChoose). The modify
                // time column uses a date popup. A tag matching no case opens nothing.
                switch(T.Tag.ToString())
                {
                    case "创意标题":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EIdea.CHuangYiTitle.ToString(), T, Control.Filter.FilterEnum.HeaderNoChoose, 2);
                        break;
                    case "创意描述1":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EIdea.CHuangYiDescrption.ToString(), T, Control.Filter.FilterEnum.HeaderNoChoose, 2);
                        break;
                    case "创意状态":
                        var statusSource = BIdea.GeOnlineStatusComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(statusSource);
                        popupFilter.Popup(EIdea.CHuangYiStatus.ToString(), T, Control.Filter.FilterEnum.HeaderChoose, 2);
                        break;
                    case "启用/暂停":
                        var unitSource = BIdea.GetPauseComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(unitSource);
                        popupFilter.Popup(EIdea.CQiYongUnit.ToString(), T, Control.Filter.FilterEnum.HeaderChoose, 2);
                        break;
                    case "推广单元":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        // The unit and plan headers filter on column names from EGroup and EPlan,
                        // not from EIdea.
                        popupFilter.Popup(EGroup.CPromotionUnit.ToString(), T, Control.Filter.FilterEnum.HeaderNoChoose, 2);
                        break;
                    case "推广计划":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EPlan.CPromotionPlan.ToString(), T, Control.Filter.FilterEnum.HeaderNoChoose, 2);
                        break;
                    case "修改时间":
                        popupFilter.Popup(EIdea.CModifyTime.ToString(), T, Control.Filter.FilterEnum.NoHeaderDateTime, 2);
                        break;
                    case "创意访问URL":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EIdea.CHuangYiReferUrl.ToString(), T, Control.Filter.FilterEnum.HeaderNoChoose, 2);
                        break;
                    case "创意显示URL":
                        popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                        popupFilter.Popup(EIdea.CHuangYiShowUrl.ToString(), T, Control.Filter.FilterEnum.HeaderNoChoose, 2);
                        break;
                    // The header whose tag is a single space is the tag column; its choices come
                    // from BIdea.GetTagComboBoxSource.
                    case " ":
                        var grouptageSource = BIdea.GetTagComboBoxSource();
                        popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(grouptageSource);
                        popupFilter.Popup(EGroup.CTag.ToString(), T, Control.Filter.FilterEnum.HeaderChoose, 2);
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Runs when the header popup is confirmed. It turns the popup result into one MSearchItem,
        /// builds a label for it, registers the label with MainManager, stores the search in
        /// FilterArgs and reloads the grid.
        /// </summary>
        private void FilterSureClick(string column, Control.Filter.FilterSign filterSign, List<Control.Filter.FilterItem> values, Control.Filter.FilterEnum type,string headerName)
        {
            //过滤项
            List<MyItem> tempItems = TranslateModel.FilterItemsToMyItems(values);
            //过滤符号
            Pro.Model.SearchSign newSign = TranslateModel.FilterSignToSearchSign(filterSign);

            //设置过滤项
            Model.Common.MSearchItem searchItem = new Model.Common.MSearchItem();
            searchItem.ColumnName = column;

            // Only the plan and unit headers get their own column type; every other header gets
            // SearchColumnType.Other.
            switch (headerName)
            {
                case "推广计划":
                    searchItem.ColumnType = SearchColumnType.CHuangYiPlan;
                    break;
                case "推广单元":
                    searchItem.ColumnType = SearchColumnType.CHuangYiUnit;
                    break;
                default:
                    searchItem.ColumnType = SearchColumnType.Other;
                    break;
            }
            searchItem.Sign = newSign;
            searchItem.ValueList = new List<string>();
            searchItem.TextList = new List<string>();
            // Items whose Value is null are skipped together with their Text, so ValueList[i] and
            // TextList[i] always describe the same item.
            foreach (MyItem item in tempItems)
            {
                if (item.Value != null)
                {
                    searchItem.ValueList.Add(item.Value.ToString());
                    searchItem.TextList.Add(item.Text.ToString());
                }
            }
            //设置过滤名称
            string filterName = "";
            // For a range sign the label needs two values; texts "10" and "20" give "<header>范围:10
            // - 20", and fewer than two leave the label empty. Any other sign joins all texts, so
            // "a" and "b" give "<header><sign text>:a,b". No values gives an empty label.
            switch (newSign)
            {
                case SearchSign.CHuangYiScopeIn:
                    if (searchItem.ValueList.Count > 1)
                    {
                        filterName = string.Format("{0}范围:{1} - {2}", headerName, searchItem.TextList[0], searchItem.TextList[1]);
                    }
                    break;
                default:
                    if (searchItem.ValueList.Count > 0)
                    {
                        string temp = string.Join(",", searchItem.TextList.ToArray());
                        filterName = string.Format("{0}{1}:{2}", headerName, newSign.GetAttachBinderData(), temp);
                    }
                    break;
            }

            //设置项设置
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.Idea, column, filterName))
            {
                MSearchs search = new MSearchs();
                search = new MSearchs();
                search.Name = filterName;
                search.SearchItems = new List<Pro.Model.Common.MSearchItem>() { searchItem };
                search.Uuid = column;

                if (!Pro.Bll.ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.Idea) )
                {
                    Pro.Bll.ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Idea] = new Dictionary<string, Pro.Model.Common.MSearchs>();
                }

                Pro.Bll.ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.Idea][column] = search;
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Idea, ShenmaGlobal.FilterArgs, true);
            }
        }

        void MIdeaScrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Rebinds the visible rows for the new scroll position; the row data is loaded through
            // ProGetIndexByPost and ProLoadDataByPost.
            this.CenterIdeaGrid.BindindDataByScrolIndex();
        }

        /// <summary>
        /// Called by BIdea after its index is rebuilt. It gives the grid the new row count, and the
        /// grid then requests rows through the paging callbacks.
        /// </summary>
        public void ProBindingGridData()
        {
            this.CenterIdeaGrid.SetBindingDataIndex(BIdea.BindingDataIndex.GetCount());
        }

        public void ProClearMateInfo()
        {
            // The reset is marshalled to the UI thread. It clears the grid, the editor, both
            // counters and the select-all box, but it leaves BIdea.DicIndexPos untouched.
            ThreadContext.InvokeOnCheck(() =>
            {
                CenterIdeaGrid.BindingDataClear();
                this.Edit_Idea.ClearData();
                IdeaRecordCount.RecordCountTextStr = "0";
                IdeaRecordCount.SelectedCountTextStr = "0";
                SelectAllCheck.IsChecked = false;
            }, this);
        }

        public void ProEditorSave()
        {
            SaveData();
        }

        public void ProEditorLoad()
        {
            this.LoadData();
        }

        /// <summary>
        /// Loads only the row at the given position. When it is a VIdea, the tree view selects that
        /// row's plan and group.
        /// </summary>
        public void ProDoubleClick(int index)
        {
            ObservableCollection<object> datas = BIdea.LoadDataByIndex(index, 1);
            if (datas != null && datas.Count > 0)
            {
                VIdea viewModel = datas[0] as VIdea;
                if (viewModel != null)
                {
                    TreeViewManager.SelectGroup(viewModel.Planuuid, viewModel.Groupuuid);
                }
            }
        }

        public void ProSelectCountChanged()
        {
            // Sets the tri-state box: checked when every row is selected, unchecked when none are,
            // indeterminate otherwise. With 0 rows and 0 selected the first branch wins, so the
            // box is checked. Setting it checked fires CheckBox_Checked, but SelectAll does
            // nothing then because the counts already match.
            ThreadContext.InvokeOnCheck(() =>
            {
                IdeaRecordCount.SelectedCountTextStr = BIdea.DicIndexPos.Count.ToString();
                if (BIdea.DicIndexPos.Count == BIdea.BindingDataIndex.GetCount())
                {
                    if (SelectAllCheck.IsChecked != true)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else if (BIdea.DicIndexPos.Count == 0)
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

        public void ProUpdateGridBusy(bool isbusy)
        {
            // Queued on the grid's dispatcher without waiting. Any exception from setting IsBusy
            // is swallowed, so a busy flag that cannot be set is simply lost.
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    CenterIdeaGrid.IsBusy = isbusy;
                }
                catch (Exception)
                {
                }
            }, CenterIdeaGrid);
        }

        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                // Resizes the scroll range to the index count and shows the same count as the
                // total, both on the UI thread.
                CenterIdeaGrid.UpdateBindingScroll(BIdea.BindingDataIndex.GetCount());
                IdeaRecordCount.RecordCountTextStr = BIdea.BindingDataIndex.GetCount().ToString();
            }, CenterIdeaGrid);
        }

        public void ProUpdateGridData()
        {
            // The work goes through the thread pool first, so BIdea returns at once. The grid
            // update then runs on the UI thread, and any failure is logged instead of thrown.
            ThreadPool.QueueUserWorkItem(obj=>
            {
                try
                {
                    ThreadContext.InvokeOnCheck(() =>
                    {
                        CenterIdeaGrid.UpdateBindingDataIndex(BIdea.BindingDataIndex.GetCount());
                        IdeaRecordCount.RecordCountTextStr = BIdea.BindingDataIndex.GetCount().ToString();
                        IdeaRecordCount.SelectedCountTextStr = BIdea.DicIndexPos.Count.ToString();
                        // With nothing selected, the editor is emptied and the select-all box is
                        // unchecked before the count callback works out the tri-state again.
                        if (BIdea.DicIndexPos.Count == 0)
                        {
                            Edit_Idea.ClearData();
                            SelectAllCheck.IsChecked = false;
                        }
                        if (CenterIdeaGrid.ProSelectCountChanged != null)
                        {
                            // This is ProSelectCountChanged, assigned in the constructor, so the
                            // select-all box is brought in line with the new counts.
                            CenterIdeaGrid.ProSelectCountChanged();
                        }
                    }, this);
                }
                catch (Exception ex)
                {
                    MyLog.Shenma.Print.Error("Error ProUpdateGridData : ", ex);
                }
            });
        }

        private void CenterIdea_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            this.CenterIdeaGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        /// <summary>
        /// The grid copies a row through this callback, and both arguments are expected to be VIdea
        /// instances.
        /// </summary>
        private void ProCopyItem(object source, object target)
        {
            VIdea sourceV = source as VIdea;
            VIdea targetV = target as VIdea;

            sourceV.Copy(targetV);
        }

        /// <summary>
        /// Returns the row ids for positions begin to end. The list is empty when there is no index
        /// or when end is not below the count; with 100 rows, an end of 100 returns nothing.
        /// </summary>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            List<string> indexUUids = new List<string>();
            if (BIdea.BindingDataIndex == null || BIdea.BindingDataIndex.GetCount() <= end)
                return indexUUids;
            List<Pro.Bll.IndexNode> indexs = BIdea.BindingDataIndex[begin, end];
            if (indexs == null)
                return indexUUids;
            foreach (IndexNode index in indexs)
            {
                indexUUids.Add(index.Index);
            }
            return indexUUids;
        }

        /// <summary>
        /// The ids the grid passes are not used; rows are loaded by position alone, start and
        /// count.
        /// </summary>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            return BIdea.LoadDataByIndex(start,count);
        }

        private void ProSetSelectValue( object source, bool value)
        {
            // Marks the row object itself as selected or not; the grid keeps the selection
            // dictionary in step.
            VIdea viewModel = source as VIdea;
            viewModel.ProSelected = value;
        }

        /// <summary>
        /// A sort needs both a column and a direction. Without both, the default sorts in
        /// BIdea.SourceLoadSorts are used again. Both branches keep BIdea.SourceWheres, so the
        /// current filters survive a sort.
        /// </summary>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            if (!string.IsNullOrEmpty(name) && sortDirection.HasValue)
            {
                SqlSort sqlSort = new SqlSort();
                sqlSort.ColumnName = name;

                if (sortDirection.HasValue)
                {
                    switch (sortDirection.Value)
                    {
                        case ListSortDirection.Ascending:
                            sqlSort.Order = Order.Asc;
                            break;
                        case ListSortDirection.Descending:
                            sqlSort.Order = Order.Desc;
                            break;
                        default:
                            sqlSort.Order = Order.Asc;
                            break;
                    }
                }

                LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey,BIdea.SourceWheres, new List<Pro.Model.SqlSort>() { sqlSort },new DataType[]{ DataType.Idea});
                helper.LoadIndex();
            }
            else
            {
                LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BIdea.SourceWheres, BIdea.SourceLoadSorts, new DataType[] { DataType.Idea });
                helper.LoadIndex();
            }
        }

        /// <summary>
        /// Returns the ids of the selected rows, in dictionary order. Uuids is only assigned when
        /// at least one row is selected. A SelectedData returned earlier is cleared when this
        /// method is called again.
        /// </summary>
        public SelectedData GetSelectedData()
        {
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }
            oldSelectedDatas = new SelectedData();

            //获取选中的项目
            if (BIdea.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();
                foreach (string key in BIdea.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(key);
                }
            }
            return oldSelectedDatas;
        }

        /// <summary>
        /// Returns every id in the current index, whether selected or not, so a command can act on
        /// all filtered rows.
        /// </summary>
        public SelectedData GetCurrentAllData()
        {
            SelectedData selectedData = new SelectedData();
            selectedData.Uuids = BIdea.BindingDataIndex.GetAll();
            return selectedData;
        }

        /// <summary>
        /// Shows or collapses the five report columns together. Each is assigned only when its
        /// value differs, so unchanged columns do not trigger layout work.
        /// </summary>
        public void SetReportVisibility(bool b)
        {
            Visibility newVisibility;
            if (b)
            {
                newVisibility = Visibility.Visible;
            }
            else
            {
                newVisibility = Visibility.Collapsed;
            }


            if (RCpc.Visibility != newVisibility)
            {
                RCpc.Visibility = newVisibility;
            }

            if (RClick.Visibility != newVisibility)
            {
                RClick.Visibility = newVisibility;
            }

            if (RCost.Visibility != newVisibility)
            {
                RCost.Visibility = newVisibility;
            }

            if (RCtr.Visibility != newVisibility)
            {
                RCtr.Visibility = newVisibility;
            }

            if (RImpression.Visibility != newVisibility)
            {
                RImpression.Visibility = newVisibility;
            }
        }


        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            bool accurate;

            // An unchecked or indeterminate box both mean a fuzzy search.
            if (this.CheckBox_AccurateSearch.IsChecked == true)
            {
                accurate = true;
            }
            else
            {
                accurate = false;
            }
            //查询
            List<string> keyWords = this.TextBox_SearchValue.GetLines();
            if (keyWords.Count > 0)
            {
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.Idea, keyWords,accurate);
                // The text search refreshes with false as the last argument, while the header
                // filter and close handlers pass true.
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Idea, ShenmaGlobal.FilterArgs, false);
            }
        }

        void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter runs the same search as the button; the handler never reads its event
                // args, so null is passed.
                this.Button_Search_Click(this.Button_Search, null);
            }
        }
        #endregion

        #region 编辑区

        void Edit_Idea_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 删除过滤条件触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            // Removes every filter on idea data, then reloads with the now empty filter set.
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.Idea);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Idea, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 删除标签组件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            // Closes the filter template; the refresh still targets idea data.
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Idea, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 删除单列过滤条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            // The sender's text names the header filter to remove, the same column key
            // FilterSureClick stored.
            MainManager.CloseFilterHeader(DataType.Idea, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Idea, ShenmaGlobal.FilterArgs, true); ;
        }

        /// <summary>
        /// 删除文本查询组件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            // Removes only the keyword search, leaving the header filters in place.
            MainManager.CloseFilterText(DataType.Idea);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Idea, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            // The editor gets every selected id but only one view model, taken from the first key
            // in dictionary order. If that id yields no view model, the editor is cleared instead.
            if (BIdea.DicIndexPos.Count > 0)
            {
                List<string> idArray = new List<string>();
                foreach (string key in BIdea.DicIndexPos.Keys)
                {
                    idArray.Add(key);
                }
                var v = BIdea.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string>() { idArray[0] });
                if (v.Count > 0)
                {
                    Edit_Idea.LoadData(idArray.ToArray(), v[0], null);
                }
                else
                {
                    Edit_Idea.ClearData();
                }
            }
            else
            {
                Edit_Idea.ClearData();
            }
        }


        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // Saves only while something is selected; with no selection the editor's contents are
            // not saved.
            if (BIdea.DicIndexPos.Count > 0)
            {
                Edit_Idea.SaveData();
            }
        }
        #endregion

        #region 选中命令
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

        private void UnSelectAll()
        {
            // Does nothing when the selection is already empty. Otherwise it clears the selection,
            // refreshes the row view and reloads the editor, which then clears itself because
            // nothing is selected.
            if (BIdea.DicIndexPos.Count != 0)
            {
                //同步选中列表
                BIdea.DicIndexPos.Clear();
                //更新视图 
                BIdea.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                this.LoadData();

                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = false;
                }, this);
            }
        }

        private void SelectAll()
        {
            // Does nothing when the counts already match, which stops the Checked event raised
            // below from starting a second pass.
            if (BIdea.DicIndexPos.Count != BIdea.BindingDataIndex.GetCount())
            {
                BIdea.DicIndexPos.Clear();
                List<string> indexString = BIdea.BindingDataIndex.GetAll();
                if (indexString != null && indexString.Count > 0)
                {
                    foreach (string index in indexString)
                    {
                        // Each id is added with 0 as its value. The selection is rebuilt from the
                        // full index, so ids from an older index drop out.
                        BIdea.DicIndexPos.Add(index, 0);
                    }
                }
                //更新视图 
                BIdea.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);
                this.LoadData();

                // While BIdea has not finished loading, the box shows indeterminate instead of
                // checked.
                if (BIdea.LoadComplate)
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
