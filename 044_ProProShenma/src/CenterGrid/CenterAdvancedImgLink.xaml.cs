/*
 * Hosts the advanced image link grid together with its toolbar, search box, filter labels, editor
 * panel and select-all checkbox, and connects them to the shared data layer in BAdvancedImgLink.
 * The constructor wires two-way delegates: the grid calls back here to page, sort, copy and select
 * rows, and BAdvancedImgLink calls back here to rebind, rescroll, refresh counts or show a busy
 * state. Selection lives in BAdvancedImgLink.DicIndexPos, which is keyed by uuid and handed to the
 * grid, so grid, editor and checkbox all read the same selection. Column-header and search filters
 * are kept in ShenmaGlobal.FilterArgs and applied through MainManager.FreshDisplay. Callbacks that
 * may arrive off the UI thread marshal through ThreadContext before touching controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Common;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
using MelriRio.Filter;
using Pro.Common.Attributes;
using Pro.Analytics;
using Pro.ProShenma.Manager;
using Pro.Bll.Shenma;
using Pro.Bll;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Editor.Edit;
using Pro.ProShenma.Command;
using Pro.Model.Shenma;
using Pro.Common.Extensions;

namespace Pro.ProShenma.CenterGrid
{
    /// <summary>
    /// CenterAdvancedImgLink.xaml 的交互逻辑
    /// </summary>
    public partial class CenterAdvancedImgLink : UserControl
    {
        //PopupFilter 弹窗
        PopupFilter popupFilter = new PopupFilter();

        /// <summary>
        /// Holds the last result of GetSelectedData; the next call runs Clear on it before
        /// replacing it with a fresh instance.
        /// </summary>
        SelectedData oldSelectedDatas;

        /// <summary>
        /// 初始化控件数据
        /// </summary>
        public CenterAdvancedImgLink()
        {
            // InitializeComponent must run first, because every later statement in the constructor
            // reaches named XAML controls.
            InitializeComponent();

            // The editor's Loaded handler is empty, so subscribing it has no effect yet.
            Edit_AdvancedImgLink.Loaded += new RoutedEventHandler(Edit_AdvancedImgLink_Loaded);
            Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            // Each toolbar button runs a shared MiredorCommands command and passes
            // DataType.AdvancedImgLink, so one command set serves every data type by reading that
            // argument.
            Button_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.AdvancedImgLink);
            Button_Import.Click += (s, e) => MiredorCommands.ImportComand.Execute(DataType.AdvancedImgLink);
            Button_Export.Click += (s, e) => MiredorCommands.ExportComand.Execute(DataType.AdvancedImgLink);
            Button_Add.Click += (s, e) => MiredorCommands.AddComand.Execute(DataType.AdvancedImgLink);
            Button_Delete.Click += (s, e) => MiredorCommands.DeleteComand.Execute(DataType.AdvancedImgLink);
            Button_Restore.Click += (s, e) => MiredorCommands.RestoreComand.Execute(DataType.AdvancedImgLink);
            Button_Copy.Click += (s, e) => MiredorCommands.CopyComand.Execute(DataType.AdvancedImgLink);
            Button_Cut.Click += (s, e) => MiredorCommands.CutComand.Execute(DataType.AdvancedImgLink);
            Button_Paste.Click += (s, e) => MiredorCommands.PasteComand.Execute(DataType.AdvancedImgLink);
            Button_Editor_Url.Click += (s, e) => MiredorCommands.UrlEditComand.Execute(DataType.AdvancedImgLink);
            Button_Editor_Word.Click += (s, e) => MiredorCommands.WordEditComand.Execute(DataType.AdvancedImgLink);
            // Pressing Return in the search box runs the same path as the Search button.
            TextBox_SearchValue.KeyDown += new KeyEventHandler(TextBox_SearchValue_KeyDown);

            // The filter label bar raises separate events for clearing all filters and for closing
            // a template, header or text filter; each handler below clears that filter kind and
            // redraws.
            Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);
            Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);
            Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterHeaderCloseEvent);
            Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);

            //AdvancedImgLinkRecordCount 控件赋值
            AdvancedImgLinkRecordCount.RecordLabelStr = "/";
            // The record counter starts at zero for both total and selected rows until the first
            // bind updates it.
            AdvancedImgLinkRecordCount.RecordCountTextStr = "0";
            AdvancedImgLinkRecordCount.SelectedCountTextStr = "0";

            //滚动条赋值
            CenterAdvancedImgLinkGrid.MScrollBar = MyScrollBar;
            // The scroll bar must be assigned before InitControl, and its Scroll event triggers
            // rebinding of the rows now visible.
            CenterAdvancedImgLinkGrid.MScrollBar.Scroll += new ScrollEventHandler(MAdvancedImgLinkScrollBar_Scroll);

            //初始化纵表结构
            CenterAdvancedImgLinkGrid.InitControl();

            #region 绑定委托
            // These delegates let the grid fetch rows on demand: it asks for index keys in a
            // range, loads row objects for a start and count, copies values into reused row
            // objects, and sets their selection flag.
            CenterAdvancedImgLinkGrid.ProCopyItem = ProCopyItem;
            CenterAdvancedImgLinkGrid.ProGetIndexByPost = ProGetIndexByPost;
            CenterAdvancedImgLinkGrid.ProLoadDataByPost = ProLoadDataByPost;
            CenterAdvancedImgLinkGrid.ProSetSelectValue = ProSetSelectValue;
            CenterAdvancedImgLinkGrid.ProSortBindingDataIndex = ProSortBindingDataIndex;

            // Editor load and save, selection-count changes and double-click are handled by this
            // control, so the grid itself needs no editor knowledge.
            CenterAdvancedImgLinkGrid.ProEditorLoad = ProEditorLoad;
            CenterAdvancedImgLinkGrid.ProEditorSave = ProEditorSave;
            CenterAdvancedImgLinkGrid.ProSelectCountChanged = ProSelectCountChanged;
            CenterAdvancedImgLinkGrid.ProDoubleClick = ProDoubleClick;
            // The grid and BAdvancedImgLink share the same selection dictionary instance, so a
            // selection made in the grid is immediately visible to LoadData, SelectAll and
            // GetSelectedData.
            CenterAdvancedImgLinkGrid.DicIndexPos = BAdvancedImgLink.DicIndexPos;

            // Mouse moves over the whole control are forwarded to the grid so it can track the
            // pointer even outside its own bounds.
            PreviewMouseMove += new MouseEventHandler(CenterAdvancedImgLink_PreviewMouseMove);

            //BAdvancedImgLink 委托绑定
            BAdvancedImgLink.ProClearMateInfo = ProClearMateInfo;
            // BAdvancedImgLink calls these after it changes its data or index, which lets the data
            // layer refresh this view without holding a reference to it.
            BAdvancedImgLink.ProBindingGridData = this.ProBindingGridData;
            BAdvancedImgLink.ProUpdateGridData = this.ProUpdateGridData;
            BAdvancedImgLink.ProUpdateGridSrcoll = this.ProUpdateGridSrcoll;
            BAdvancedImgLink.ProUpdateGridBusy = ProUpdateGridBusy;
            #endregion

            //监听列头筛选按钮
            CenterAdvancedImgLinkGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));
        }



        /// <summary>
        /// Listens to ToggleButton Checked events bubbling up from the grid; only a button named
        /// Button_Filter is treated as a column-header filter request, and its Tag selects the
        /// column.
        /// </summary>
        private void GridButtonEvent(object sender, RoutedEventArgs args)
        {
            if (args.OriginalSource is ToggleButton)
            {
                #region 列头弹窗请求
                var toggleBtn = args.OriginalSource as ToggleButton;
                // Toggle buttons with any other name, such as row checkboxes, pass through without
                // action.
                if (toggleBtn.Name == "Button_Filter")
                {
                    //表头筛选条件已达上限
                    var dicHeaders = new Dictionary<string, MSearchs>();
                    // At most four header filters are allowed for this data type; with four
                    // already stored the popup opens in limit mode with an empty column name, and
                    // no Sure handler is reached.
                    if (ShenmaGlobal.FilterArgs.HeaderSearchs.TryGetValue(DataType.图片链接, out dicHeaders))
                    {
                        if (dicHeaders != null && dicHeaders.Count >= 4)
                        {
                            popupFilter.Popup("", toggleBtn, FilterEnum.Limit, 2);
                            return;
                        }
                    }

                    // A single PopupFilter instance is reused for every column, so the confirm
                    // handler is reassigned on each request before Popup runs.
                    popupFilter.Sure_Delegate = new FilterDelegate(FilterSureClick);
                    // Text columns get the shared header search signs and a string editor,
                    // enumerated columns get a checked item list, and the time column gets a date
                    // editor; an unrecognised Tag opens nothing.
                    switch (toggleBtn.Tag.ToString())
                    {
                        case "标题":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkTitle.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "描述":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkDescription.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "子链一":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkDescription1.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "子链二":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkDescription2.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "访问URL":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkVisitUrl.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "显示URL":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkShowUrl.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "目标网址一":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkUrl1.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "目标网址二":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkUrl2.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "状态":
                            {
                                // The status choices are the online-status values for this data
                                // type, converted from combo items into filter items.
                                var onlineStatus = MyItemSource.GeOnlineStatusComboBoxSource(DataType.图片链接);
                                popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(onlineStatus);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkState.ToString(), toggleBtn, FilterEnum.Checked, 2);
                                break;
                            }
                        case "启用/暂停":
                            {
                                // The enabled or paused choices come from the shared pause source.
                                var myItemPause = MyItemSource.GetPauseSource();
                                popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(myItemPause);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkPause.ToString(), toggleBtn, FilterEnum.Checked, 2);
                                break;
                            }
                        case "推广单元":
                            {
                                // The unit and plan headers filter on group and plan name columns,
                                // and FilterSureClick later sets the column type from the header
                                // text.
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EGroup.GroupName.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "推广计划":
                            {
                                popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BShenmaSearch.HeaderSearchSign);
                                popupFilter.Popup(EPlan.PlanName.ToString(), toggleBtn, FilterEnum.VvarString, 2);
                                break;
                            }
                        case "修改时间":
                            {
                                // The date editor sets no sign source, so whatever sign list a
                                // previous popup assigned to the shared popup is still held.
                                popupFilter.Popup(EAdvancedImgLink.UpdateTime.ToString(), toggleBtn, FilterEnum.VvarDate, 2);
                                break;
                            }
                        // The tag column has a single space as its header text, so its Tag is
                        // compared against " ".
                        case " ":
                            {
                                var onlineTag = MyItemSource.GetTagComboBoxSource();
                                popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(onlineTag);
                                popupFilter.Popup(EAdvancedImgLink.AdvancedImgLinkTag.ToString(), toggleBtn, FilterEnum.Checked, 2);
                                break;
                            }
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// 筛选弹窗返回数据
        /// </summary>
        /// <param name="column"></param>
        /// <param name="filterSign"></param>
        /// <param name="values"></param>
        /// <param name="type"></param>
        /// <param name="headerName"></param>
        private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
        {
            // Runs when the user confirms a header filter; it builds one search item, writes a
            // label for the filter bar and stores both under the column name.
            var myItems = TranslateModel.FilterItemsToMyItems(values);
            var searchSign = TranslateModel.FilterSignToSearchSign(filterSign);

            MSearchItem mSearchItem = new MSearchItem();
            mSearchItem.ColumnName = column;

            // The header text picks the search column type: the plan and unit headers map to Plan
            // and Group, and every other header maps to 其他.
            switch (headerName)
            {
                case "推广计划":
                    mSearchItem.ColumnType = SearchColumnType.Plan;
                    break;
                case "推广单元":
                    mSearchItem.ColumnType = SearchColumnType.Group;
                    break;
                default:
                    mSearchItem.ColumnType = SearchColumnType.其他;
                    break;
            }

            mSearchItem.Sign = searchSign;
            mSearchItem.ValueList = new List<string>();
            mSearchItem.TextList = new List<string>();
            // Only items whose Value is not null are kept, and values and texts are added in pairs
            // so their indexes stay aligned.
            foreach (var myItem in myItems)
            {
                if (myItem.Value != null)
                {
                    mSearchItem.ValueList.Add(myItem.Value.ToString());
                    mSearchItem.TextList.Add(myItem.Text.ToString());
                }
            }

            string filterString = "";
            switch (searchSign)
            {
                // A range filter needs two texts; with values "a" and "b" on the 修改时间 header the
                // label becomes "修改时间范围:a - b", while fewer than two leaves the label empty.
                case SearchSign.Vvar_between:
                    {
                        if (mSearchItem.ValueList.Count > 1)
                        {
                            filterString = string.Format("{0}范围:{1} - {2}", headerName, mSearchItem.TextList[0], mSearchItem.TextList[1]);
                        }
                        break;
                    }
                default:
                    {
                        // Other signs join every text with commas after the header and the sign's
                        // attached binder text, so texts "x" and "y" give the header, the sign
                        // text, a colon, then "x,y"; with no values the label stays empty.
                        if (mSearchItem.ValueList.Count > 0)
                        {
                            var value = string.Join(",", mSearchItem.TextList.ToArray());
                            filterString = string.Format("{0}{1}:{2}", headerName, searchSign.GetAttachBinderData(), value);
                        }
                        break;
                    }
            }

            // The filter is stored and the display refreshed only when MainManager accepts the
            // header label for this column.
            if (MainManager.SetFilterHeader(ShenmaGlobal.CurrentDBKey, DataType.图片链接, column, filterString))
            {

                MSearchs mSearchs = new MSearchs();
                mSearchs = new MSearchs();
                mSearchs.Name = filterString;
                mSearchs.SearchItems = new List<MSearchItem>() { mSearchItem };
                // Uuid is the column name, which ties this search to the label shown for that
                // column.
                mSearchs.Uuid = column;

                //保存入数组
                if (!ShenmaGlobal.FilterArgs.HeaderSearchs.ContainsKey(DataType.图片链接))
                {
                    // Creates the per-type dictionary on first use so the indexed assignment below
                    // cannot fail.
                    ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.图片链接] = new Dictionary<string, Pro.Model.Common.MSearchs>();
                }
                // Keyed by column, so a new filter on the same column replaces the old one instead
                // of adding another entry toward the four-filter limit.
                ShenmaGlobal.FilterArgs.HeaderSearchs[DataType.图片链接][column] = mSearchs;

                //调用hgrid上面通知试图调整方法
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.图片链接, ShenmaGlobal.FilterArgs, true);
            }
        }



        /// <summary>
        /// MAdvancedImgLink滚动条的滚动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MAdvancedImgLinkScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            //MAdvancedImgLinkGrid 数据绑定操作
            CenterAdvancedImgLinkGrid.BindindDataByScrolIndex();
        }


        /// <summary>
        /// 设置grid 中数据列表的总长度
        /// </summary>
        public void ProBindingGridData()
        {
            // Gives the grid the full row count from the binding index so it can size its scroll
            // range before any rows are loaded.
            CenterAdvancedImgLinkGrid.SetBindingDataIndex(BAdvancedImgLink.BindingDataIndex.GetCount());
        }


        /// <summary>
        /// 清除列表数据
        /// </summary>
        public void ProClearMateInfo()
        {
            // Called from the data layer, possibly off the UI thread, so resetting grid, editor,
            // counters and checkbox is marshalled through ThreadContext.
            ThreadContext.InvokeOnCheck(() =>
            {
                this.CenterAdvancedImgLinkGrid.BindingDataClear();
                this.Edit_AdvancedImgLink.ClearData();
                AdvancedImgLinkRecordCount.RecordCountTextStr = "0";
                AdvancedImgLinkRecordCount.SelectedCountTextStr = "0";
                SelectAllCheck.IsChecked = false;
            }, this);
        }

        /// <summary>
        /// 提供给委托的编辑器保存方法
        /// </summary>
        public void ProEditorSave()
        {
            // Called by the grid through ProEditorSave; saving is skipped when nothing is
            // selected.
            SaveData();
        }

        /// <summary>
        /// 提供给委托的编辑器载入数据方法
        /// </summary>
        public void ProEditorLoad()
        {
            // Called by the grid through ProEditorLoad to show the current selection in the
            // editor.
            LoadData();
        }

        /// <summary>
        /// Loads the single row at the clicked index and selects that row's plan and unit in the
        /// tree view; a missing row or a row of another type does nothing.
        /// </summary>
        public void ProDoubleClick(int index)
        {
            var data = BAdvancedImgLink.LoadDataByIndex(index, 1);
            if (data != null && data.Count > 0)
            {
                var model = data[0] as VAdvancedImgLink;
                if (model != null)
                {
                    //选中计划，并且选择推广单元页面
                    TreeViewManager.SelectGroup(model.Planuuid, model.Groupuuid);
                }
            }
        }

        /// <summary>
        /// 改变选中数量
        /// </summary>
        public void ProSelectCountChanged()
        {
            // Updates the selected count and sets the tri-state checkbox: checked when every
            // indexed row is selected, cleared when none is, and indeterminate for a partial
            // selection.
            ThreadContext.InvokeOnCheck(() =>
            {
                AdvancedImgLinkRecordCount.SelectedCountTextStr = BAdvancedImgLink.DicIndexPos.Count.ToString();
                // When the index is empty and nothing is selected, both counts are zero and equal,
                // so this branch leaves the box checked.
                if (BAdvancedImgLink.DicIndexPos.Count == BAdvancedImgLink.BindingDataIndex.GetCount())
                {
                    // Each assignment is guarded so the box is written only when its state
                    // changes, which avoids re-raising Checked or Unchecked and re-running
                    // SelectAll or UnSelectAll.
                    if (SelectAllCheck.IsChecked != true)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                }
                else
                {
                    if (BAdvancedImgLink.DicIndexPos.Count == 0)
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
                }
            }, this);
        }

        /// <summary>
        /// Posts the busy flag to the grid's dispatcher without waiting, and any exception from
        /// setting it is discarded.
        /// </summary>
        public void ProUpdateGridBusy(bool isbusy)
        {
            ThreadContext.BeginInvoke(() =>
            {
                try
                {
                    CenterAdvancedImgLinkGrid.IsBusy = isbusy;
                }
                catch (Exception ex)
                {
                    //ignore
                }
            }, CenterAdvancedImgLinkGrid);
        }
        /// <summary>
        /// Queued on the grid's dispatcher; resizes the scroll range and the total count label to
        /// the current index size without touching the selection.
        /// </summary>
        public void ProUpdateGridSrcoll()
        {
            ThreadContext.BeginInvoke(() =>
            {
                CenterAdvancedImgLinkGrid.UpdateBindingScroll(BAdvancedImgLink.BindingDataIndex.GetCount());
                AdvancedImgLinkRecordCount.RecordCountTextStr = BAdvancedImgLink.BindingDataIndex.GetCount().ToString();
            }, CenterAdvancedImgLinkGrid);
        }

        /// <summary>
        /// Starts on a thread-pool thread and then marshals back to the UI, so the caller returns
        /// at once; exceptions raised on the pool thread are logged under the Shenma log.
        /// </summary>
        public void ProUpdateGridData()
        {
            ThreadPool.QueueUserWorkItem(obj =>
            {
                try
                {

                    ThreadContext.InvokeOnCheck(() =>
                        {
                            // Refreshes the grid's bound rows for the current index size, then the
                            // total and selected count labels.
                            CenterAdvancedImgLinkGrid.UpdateBindingDataIndex(BAdvancedImgLink.BindingDataIndex.GetCount());
                            AdvancedImgLinkRecordCount.RecordCountTextStr = BAdvancedImgLink.BindingDataIndex.GetCount().ToString();
                            AdvancedImgLinkRecordCount.SelectedCountTextStr = BAdvancedImgLink.DicIndexPos.Count.ToString();
                            // With nothing selected the editor is emptied and the box cleared,
                            // since the editor would otherwise keep showing a row that is no
                            // longer selected.
                            if (BAdvancedImgLink.DicIndexPos.Count == 0)
                            {
                                Edit_AdvancedImgLink.ClearData();
                                SelectAllCheck.IsChecked = false;
                            }
                            //通知界面改变选中数量
                            if (CenterAdvancedImgLinkGrid.ProSelectCountChanged != null)
                            {
                                // This delegate was set to ProSelectCountChanged in the
                                // constructor, so this call brings the checkbox into line with the
                                // current selection.
                                CenterAdvancedImgLinkGrid.ProSelectCountChanged();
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
        /// 鼠标移动时通知数据列表
        /// </summary>
        /// <param name="e"></param>
        void CenterAdvancedImgLink_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Passes both sender and args through unchanged so the grid handles them as if the
            // event were its own.
            CenterAdvancedImgLinkGrid.ParentControl_PreviewMouseMove(sender, e);
        }

        #region ProAction 委托使用的方法 Start
        /// <summary>
        /// MAdvancedImgLinkGrid 委托操作 拷贝对象数据
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private void ProCopyItem(object source, object target)
        {
            //强制类型转换
            VAdvancedImgLink mSource = source as VAdvancedImgLink;
            // Both objects must be VAdvancedImgLink; the source's values are copied into the
            // target row object.
            VAdvancedImgLink mTarget = target as VAdvancedImgLink;

            //调用复制方法
            mSource.Copy(mTarget);
        }

        /// <summary>
        /// MAdvancedImgLinkGrid 委托操作 通过索引和位置返回数据索引集合index
        /// </summary>
        /// <param name="begin">索引开始</param>
        /// <param name="end">索引结束</param>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            // Returns the index keys for rows from begin to end; it returns an empty list when the
            // index is missing, when the range returns null, or when end is not below the row
            // count, so with 10 rows end 9 is served and end 10 is not.
            List<string> indexs = new List<string>();
            if (BAdvancedImgLink.BindingDataIndex != null && BAdvancedImgLink.BindingDataIndex.GetCount() > end)
            {
                List<IndexNode> iNodes = BAdvancedImgLink.BindingDataIndex[begin, end];
                if (iNodes == null)
                {
                    return indexs;
                }
                foreach (var iNode in iNodes)
                {
                    indexs.Add(iNode.Index);
                }
                return indexs;
            }
            return indexs;
        }

        /// <summary>
        /// MAdvancedImgLinkGrid 委托操作 MAdvancedImgLinkGrid Loaded 要绑定的ItemSource，实时载入传入的数据列
        /// </summary>
        /// <param name="start">开始索引</param>
        /// <param name="count">总条数</param>
        /// <param name="indexs">传入的数据列</param>
        private ObservableCollection<Object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Loads count row objects from position start in the binding index through the data
            // layer.
            return BAdvancedImgLink.LoadDataByIndex(start, count);
        }

        /// <summary>
        /// MAdvancedImgLinkGrid 委托操作 SelectAll 数据
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        private void ProSetSelectValue(object source, bool value)
        {
            //强制类型转换
            VAdvancedImgLink advancedImgLink = source as VAdvancedImgLink;
            // Sets the row object's ProSelected flag when the grid selects or clears all rows.
            advancedImgLink.ProSelected = value;
        }

        /// <summary>
        /// FreshProValue 刷新最新的数据索引值，使重新按当前显示 grid 位置排序
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sortDirection"></param>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            // A missing column name or direction rebuilds the index with the data layer's original
            // filter and sort lists, which resets the order to the source order.
            if (string.IsNullOrEmpty(name) || sortDirection == null)
            {
                //解析数据 载入供索引结构列表
                LoadIndexHelper indexHelper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BAdvancedImgLink.SourceWheres, BAdvancedImgLink.SourceLoadSorts, DataType.图片链接);
                indexHelper.LoadIndex();
                return;
            }
            // Otherwise a single-column sort replaces the source sorts; ascending maps to ASC and
            // descending to DESC, while the filter conditions stay the same.
            SqlSort sort = new SqlSort();
            sort.ColumnName = name;
            switch (sortDirection)
            {
                case ListSortDirection.Ascending:
                    sort.Order = Order.ASC;
                    break;
                case ListSortDirection.Descending:
                    sort.Order = Order.DESC;
                    break;
                default:
                    sort.Order = Order.ASC;
                    break;
            }
            // LoadIndexHelper reloads the index for the current database key with these conditions
            // and order.
            LoadIndexHelper helper = new LoadIndexHelper(ShenmaGlobal.CurrentDBKey, BAdvancedImgLink.SourceWheres, new List<SqlSort>() { sort }, DataType.图片链接);
            helper.LoadIndex();
        }
        #endregion





        /// <summary>
        /// Returns the uuids of the selected rows, taken from the keys of the shared selection
        /// dictionary; with no selection Uuids is not assigned here.
        /// </summary>
        public SelectedData GetSelectedData()
        {
            if (oldSelectedDatas != null)
            {
                oldSelectedDatas.Clear();
            }
            // A new instance is made on each call after the old one has been cleared.
            oldSelectedDatas = new SelectedData();

            if (BAdvancedImgLink.DicIndexPos.Count > 0)
            {
                oldSelectedDatas.Uuids = new List<string>();

                foreach (string key in BAdvancedImgLink.DicIndexPos.Keys)
                {
                    oldSelectedDatas.Uuids.Add(key);
                }
            }

            return oldSelectedDatas;
        }

        /// <summary>
        /// Returns every key in the binding index, selected or not, which covers all rows that pass
        /// the current filters.
        /// </summary>
        public SelectedData GetCurrentAllData()
        {
            SelectedData selectdatas = new SelectedData();
            selectdatas.Uuids = BAdvancedImgLink.BindingDataIndex.GetAll() ;

            return selectdatas;
        }

        /// <summary>
        /// Shows or collapses the five report columns together: cost per click, clicks, cost,
        /// click-through rate and impressions.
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

            #region 设置 报告 可见性状态
            
                // Each column is assigned only when its visibility differs, which avoids layout
                // passes when nothing changes.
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
            #endregion
        }

        #region 事件 Start

        /// <summary>
        /// 执行搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            //检查，是精确还是模糊查找
            bool isAccurate = CheckBox_AccurateSearch.IsChecked == true;

            // Each line of the search box becomes its own search term; an empty box leaves the
            // filters unchanged.
            var lines = TextBox_SearchValue.GetLines();
            if (lines.Count > 0)
            {
                // The accurate-search checkbox chooses between exact and fuzzy matching; the text
                // filter is stored first, then the display is refreshed with it.
                MainManager.SetFilterText(ShenmaGlobal.CurrentDBKey, DataType.图片链接, lines, isAccurate);
                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.图片链接, ShenmaGlobal.FilterArgs, false);
            }
        }

        /// <summary>
        /// 触发回车键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The event args are passed as null, which the search handler accepts because it
                // never reads them.
                Button_Search_Click(Button_Search, null);
            }
        }

        /// <summary>
        /// 载入编辑器数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Edit_AdvancedImgLink_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        #region 通知表头方式
        /// <summary>
        /// Removes every filter for this data type, then redraws with the now-empty filter set.
        /// </summary>
        private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            //清除搜索条件
            MainManager.CloseFilterAll(ShenmaGlobal.CurrentDBKey, DataType.图片链接);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.图片链接, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// Closes the active filter template and redraws this data type.
        /// </summary>
        private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            //清除搜索条件
            MainManager.CloseFilterTemplate();
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.图片链接, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// The sender's ToString value names the header filter to close for this data type.
        /// </summary>
        private void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            //清除搜索条件
            MainManager.CloseFilterHeader(DataType.图片链接, sender.ToString());
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.图片链接, ShenmaGlobal.FilterArgs, true);
        }

        /// <summary>
        /// Clears the search-box text filter for this data type and redraws.
        /// </summary>
        private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            //清除搜索条件
            MainManager.CloseFilterText(DataType.图片链接);
            MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.图片链接, ShenmaGlobal.FilterArgs, true);
        }
        #endregion
        #endregion

        #region 编辑器
        /// <summary>
        /// 绑定的编辑器载入数据
        /// </summary>
        private void LoadData()
        {
            // The editor loads the full row only for the first key found in the selection, but
            // receives every selected uuid, so a later save can apply the edit to all of them.
            if (BAdvancedImgLink.DicIndexPos.Count > 0)
            {
                List<string> uuids = new List<string>();

                foreach (string key in BAdvancedImgLink.DicIndexPos.Keys)
                {
                    uuids.Add(key);
                }

                // Builds a view model for that one uuid; if none comes back the editor is cleared
                // below.
                List<VAdvancedImgLink> vModels = BAdvancedImgLink.GetViewModel(ShenmaGlobal.CurrentDBKey, new List<string>() { uuids[0] });
                if (vModels.Count > 0)
                {
                    Edit_AdvancedImgLink.LoadData(uuids.ToArray(), vModels[0]);
                    return;
                }
            }
            // Reached when nothing is selected or the first row could not be loaded, leaving the
            // editor empty.
            Edit_AdvancedImgLink.ClearData();
        }

        /// <summary>
        /// 绑定的编辑器保存数据
        /// </summary>
        private void SaveData()
        {
            // With no selection there is nothing for the editor to save into, so the call is
            // skipped.
            if (BAdvancedImgLink.DicIndexPos.Count > 0)
            {
                Edit_AdvancedImgLink.SaveData();
            }
        }

        #endregion 

        #region 全选


        #region 键盘全选 Start
        /// <summary>
        /// The keyboard select-all command can always run.
        /// </summary>
        private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Runs the same select-all path as the checkbox.
        /// </summary>
        private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SelectAll();
        }
        #endregion

        #region 全选按钮 Start
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the header box selects every indexed row.
            SelectAll();
        }

        /// <summary>
        /// 取消全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing the header box drops the whole selection.
            UnSelectAll();
        }

        /// <summary>
        /// 取消全选
        /// </summary>
        private void UnSelectAll()
        {
            // Runs only when something is selected, so clearing the box after a selection has
            // already emptied does not rebind again.
            if (BAdvancedImgLink.DicIndexPos.Count != 0)
            {
                BAdvancedImgLink.DicIndexPos.Clear();
                // The data layer is told about the cleared selection before the editor reloads, so
                // LoadData sees an empty dictionary and clears the editor.
                BAdvancedImgLink.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);

                LoadData();

                ThreadContext.InvokeOnCheck(() =>
                {
                    // Marshalled because this method can also be reached from code not running on
                    // the UI thread.
                    SelectAllCheck.IsChecked = false;
                }, this);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void SelectAll()
        {
            // Skipped when every row is already selected, which also stops the box's own Checked
            // event from running it a second time.
            if (BAdvancedImgLink.DicIndexPos.Count != BAdvancedImgLink.BindingDataIndex.GetCount())
            {
                //清空集合
                BAdvancedImgLink.DicIndexPos.Clear();

                var indexs = BAdvancedImgLink.BindingDataIndex.GetAll();
                if (indexs != null && indexs.Count > 0)
                {
                    foreach (var index in indexs)
                    {
                        // Every index key is added with a value of 0, so the selection holds
                        // exactly the keys currently in the index and nothing from before.
                        BAdvancedImgLink.DicIndexPos.Add(index, 0);
                    }
                }
                // The data layer updates the rows to match the new selection, and then the editor
                // loads the first selected row.
                BAdvancedImgLink.BindingDataUpdate(ShenmaGlobal.CurrentDBKey);

                LoadData();

                // If the data layer has not finished loading, the box is set indeterminate instead
                // of checked, because the index may still grow beyond what was selected here.
                if (BAdvancedImgLink.LoadComplate == true)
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
        #endregion Start 全选按钮

        #endregion Start

    }
}
