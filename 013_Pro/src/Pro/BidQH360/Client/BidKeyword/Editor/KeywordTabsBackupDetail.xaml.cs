/*
 * Drives a popup window that lists the tab snapshots stored for one database key on the left,
 * shows the keyword rule rows of the selected snapshot in a paged grid in the center, and restores
 * the checked rows. The window hands its own methods to the static KeywordTabsBackupHelper and to
 * BKTabRuleBackupDetail as delegates, so the helper loads grid pages, tracks selection and pushes
 * sync results back into the left list. Selecting a snapshot, confirming or closing a column
 * filter, and clearing filters all end in LoadCenterDisplay, which rewrites the snapshot condition
 * in ColumnWhereDic and asks the helper to redraw the center. GetSqlWhere exposes that dictionary
 * as one flat list. Left-list loading runs on a thread-pool thread and marshals its binding back
 * to the UI through InvokeHelper.
 */
using BidKeywordTabs;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.DataGridView;
using Pro.BidQH360.Client.ExControls.UserControls.Filter;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// KeywordTabsBackupDetail.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordTabsBackupDetail : PopupWindow
    {
        /// <summary>
        /// Guards ToLoadFirstDisplay: it is false until the first sync completion forces the first
        /// snapshot to load. The Sync button sets it to true beforehand, so a manual sync's
        /// completion skips that forced reselection.
        /// </summary>
        bool isResoreData = false;

        /// <summary>
        /// 关联的基础数据库
        /// </summary>
        DBKey CheckDBKey = null;

        /// <summary>
        /// 当前选中的快照uuid
        /// </summary>
        string CurrentBackupUuid = "";

        /// <summary>
        /// 过滤弹出框
        /// </summary>
        static PopupFilter FilterPopup = new PopupFilter();

        /// <summary>
        /// 各列的查询条件
        /// </summary>
        Dictionary<string, List<SqlWhere>> ColumnWhereDic = new Dictionary<string, List<SqlWhere>>();

        /// <summary>
        /// 各列的过滤项缓存
        /// </summary>
        Dictionary<string, List<FilterItem>> FilterItemCache = new Dictionary<string, List<FilterItem>>();

        /// <summary>
        /// The constructor ends with the first left-list load and a sync, so both start only after
        /// every handler, grid callback and helper delegate below is in place.
        /// </summary>
        public KeywordTabsBackupDetail(DBKey dbkey)
        {
            InitializeComponent();

            // The key is kept for the window's lifetime and passed to every database, sync and
            // restore call below.
            this.CheckDBKey = dbkey;
            //给整个页面挂帮助类
            KeywordTabsBackupHelper.LoadLeftData = LoadLeftDisplay;
            // The helper is static, so it reaches this window through these two members;
            // LoadLeftData is cleared again in the Closing handler.
            KeywordTabsBackupHelper.TabBackupDetail = this;

            // The search box is hooked up in the Loaded handler rather than here.
            Loaded += Bidword_BackupDetail_Loaded;

            // 详细列表
            ListBox_List.SelectionChanged += ListBox_List_SelectionChanged;
            Button_Cancle.Click += Button_Cancle_Click;
            this.Button_RestorePrice.Click += Button_RestorePrice_Click;
            // 表格中过滤按钮
            CustomeGridList.AddHandler(System.Windows.Controls.Primitives.ToggleButton.CheckedEvent, new RoutedEventHandler(FilterToggle_Unchecked));
            // 头部关闭按钮
            aFilterControl.FilterHeaderCloseEvent += new RoutedEventHandler(FilterHeader_Close);
            // 清除全部
            aFilterControl.FilterClearEvent += new RoutedEventHandler(FilterClear_Click);

            Button_Sync.Click += Button_Sync_Click;

            this.Closing += Bidword_BackupDetail_Closing;
            // The select-all checkbox drives grid selection: checking refreshes it through the
            // helper, and unchecking clears the stored selection indexes.
            this.SelectAllCheck.Checked += SelectAllCheck_Checked;
            this.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;
            //给格子控件挂数据
            CustomeGridList.SelectIndexDic = BKTabRuleBackupDetail.SelectIndexDic;
            // The grid shares the static SelectIndexDic assigned just above; its keys are what
            // GetSelectedKeywordIds later returns as keyword ids for a restore.
            CustomeGridList.MScrollBar = MyScrollBar;
            CustomeGridList.InitControl();
            CustomeGridList.GridCopyItem = KeywordTabsBackupHelper.CopyRuleItem;
            // Paging, copying, sorting and row selection in the grid are delegated to the helper
            // through these callbacks.
            CustomeGridList.GridGetIndexByPost = KeywordTabsBackupHelper.GetBindingIndexPage;
            CustomeGridList.GridLoadDataByPost = KeywordTabsBackupHelper.LoadBindingPage;
            CustomeGridList.GridSetSelectValue = KeywordTabsBackupHelper.SetItemSelected;
            CustomeGridList.GridSortBindingDataIndex = KeywordTabsBackupHelper.ApplySortOrder;
            CustomeGridList.GridSelectCountChanged = KeywordTabsBackupHelper.UpdateSelectAllState;
            //挂帮助类
            BKTabRuleBackupDetail.GridClearMateInfo = KeywordTabsBackupHelper.ResetGridState;
            // The detail class calls back into the helper through these delegates to reset,
            // recount, rescroll and reselect the grid.
            BKTabRuleBackupDetail.GridUpdateData = KeywordTabsBackupHelper.RefreshGridCounts;
            BKTabRuleBackupDetail.GridUpdateSrcoll = KeywordTabsBackupHelper.UpdateGridScroll;
            BKTabRuleBackupDetail.ToSelectAll = KeywordTabsBackupHelper.RefreshSelectionState;
            // Mouse moves anywhere in the window are forwarded to the grid's handler.
            PreviewMouseMove += CustomeGridList.ParentControl_PreviewMouseMove;
            //左边初始化加载
            LoadLeftDisplay();
            // SyncData is handed two callbacks: InsertOrUpdateOrDeleteToLeftDisplay, which patches
            // single rows of the left list, and ToLoadFirstDisplay, which selects the first
            // snapshot once because isResoreData is still false here.
            KeywordTabsBackupHelper.SyncData(CheckDBKey, InsertOrUpdateOrDeleteToLeftDisplay, ToLoadFirstDisplay);
        }

        /// <summary>
        /// The select-all command is always enabled; the try block only logs if setting CanExecute
        /// throws.
        /// </summary>
        private void SelectAllCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Executing the select-all command does the same as checking SelectAllCheck.
        /// </summary>
        private void SelectAllCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            KeywordTabsBackupHelper.RefreshSelectionState();
        }

        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            KeywordTabsBackupHelper.ClearSelectionIndex();
        }

        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            KeywordTabsBackupHelper.RefreshSelectionState();
        }

        /// <summary>
        /// 时时关闭中处理下左侧快照的委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bidword_BackupDetail_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clearing the static delegate stops the helper from reloading this window's left list
            // after the window has closed.
            KeywordTabsBackupHelper.LoadLeftData = null;
        }

        /// <summary>
        /// 获取sql封装中的条件
        /// </summary>
        /// <returns></returns> 
        public List<SqlWhere> GetSqlWhere()
        {
            // Flattens every column's conditions into one list, including the backupuuid condition
            // added by LoadCenterDisplay. The order follows the dictionary's enumeration, and an
            // empty dictionary yields an empty list.
            List<SqlWhere> lists = new List<SqlWhere>();
            foreach (KeyValuePair<string, List<SqlWhere>> info in ColumnWhereDic)
            {
                lists.AddRange(info.Value);
            }
            return lists;
        }

        /// <summary>
        /// 同步服务器的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Sync_Click(object sender, RoutedEventArgs e)
        {
            // Set before the call so the sync's completion callback, ToLoadFirstDisplay, returns
            // early and does not force the first snapshot.
            isResoreData = true;
            KeywordTabsBackupHelper.SyncData(CheckDBKey, InsertOrUpdateOrDeleteToLeftDisplay, ToLoadFirstDisplay);
        }

        /// <summary>
        /// 监听过滤相关事件---搜索
        /// </summary>
        /// <param name="current"></param>
        /// <param name="sign"></param>
        /// <param name="list"></param>
        /// <param name="type"></param>
        /// <param name="elementName"></param>
        private void FilterPopup_Sure(string current, FilterSign sign, List<FilterItem> list, FilterEnum type, string elementName)
        {
            // The current filter is published to ColumnSearchManager first, because
            // GetKeywordWhereList and GetDeviceWhereList are not passed the chosen items.
            ColumnSearchManager.CurrentFilter = new FilterItemCurrent()
            {
                ColumnName = current,
                FilterItemList = list
            };
            // Cached by column so reopening the popup for the same column starts from the chosen
            // items (see ShowFilterPopup).
            FilterItemCache[current] = list;
            List<SqlWhere> wheres = new List<SqlWhere>();
            // Columns other than the four listed keep an empty list, which still replaces any
            // earlier conditions for that column.
            switch (current)
            {
                case "matetype":
                case "mateid":
                case "mateaccountid":
                    wheres = ColumnSearchManager.GetKeywordWhereList(current);
                    break;
                case "devicetype":
                    wheres = ColumnSearchManager.GetDeviceWhereList();
                    break;
            }

            ColumnWhereDic[current] = wheres;
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.Connection = ConnectionSign.AND;
            sqlWhere.Wheres = new List<SqlWhere>();
            foreach (List<SqlWhere> wList in ColumnWhereDic.Values)
            {
                sqlWhere.Wheres.AddRange(wList);
            }
            // LoadCenterDisplay re-adds the snapshot condition and redraws the center from the
            // updated dictionary.
            LoadCenterDisplay(CurrentBackupUuid);

            int hindex = 0;
            // Looks for an existing label for this column, and a label is added only when none is
            // found, so filtering a column again updates its conditions without duplicating its
            // label. Example: with labels for mateid and devicetype, filtering mateid again stops
            // at index 0 and adds nothing.
            for (; hindex < aFilterControl.HeaderList.Count; hindex++)
            {
                if (aFilterControl.HeaderList[hindex].FilterColumn == current)
                {
                    break;
                }
            }
            if (hindex >= aFilterControl.HeaderList.Count)
            {
                //增加过滤的条件
                this.aFilterControl.HeaderList.Add(new FilterLabel()
                {
                    FilterContext = elementName,
                    FilterColumn = current
                });

                //显示过滤后的条件
                aFilterControl.InitNewFilterLabel();
            }

            //=======显示清除全部=========================
            aFilterControl.FilterClear.Visibility = Visibility.Visible;
            // The filter bar is shown after any confirmed filter, even one that produced no
            // conditions.
            aFilterControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 头部关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterHeader_Close(object sender, RoutedEventArgs e)
        {
            try
            {
                // sender is the label being closed; if it is not a FilterLabel, lb is null and the
                // resulting exception is caught and logged below.
                FilterLabel lb = sender as FilterLabel;
                // Removing the column's conditions and cached items makes the next popup for that
                // column start empty.
                if (ColumnWhereDic.ContainsKey(lb.FilterColumn))
                    ColumnWhereDic.Remove(lb.FilterColumn);
                if (FilterItemCache.ContainsKey(lb.FilterColumn))
                    FilterItemCache.Remove(lb.FilterColumn);

                // Only the first header entry for the column is removed, which matches
                // FilterPopup_Sure adding at most one entry per column.
                for (int i = 0; i < aFilterControl.HeaderList.Count; i++)
                {
                    if (aFilterControl.HeaderList[i].FilterColumn == lb.FilterColumn)
                    {
                        aFilterControl.HeaderList.RemoveAt(i);
                        break;
                    }
                }
                // The label is hidden and detached from the wrap panel as well as removed from
                // HeaderList.
                lb.Visibility = Visibility.Collapsed;
                aFilterControl.MainWrapPanel.Children.Remove(lb);

                // Reloading rebuilds the backupuuid condition, so the snapshot scope survives
                // removing the column filter.
                LoadCenterDisplay(CurrentBackupUuid);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("点击关闭筛选项按钮", ex);
            }
        }

        /// <summary>
        /// 清除全部筛选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removes as many children as there are header labels, starting at index 0 of the
                // filter bar's MainWrapPanel.
                aFilterControl.MainWrapPanel.Children.RemoveRange(0, aFilterControl.HeaderList.Count);
                // HeaderList is cleared only after its count has been used by the RemoveRange
                // above.
                aFilterControl.HeaderList.Clear();
                // This also removes the backupuuid entry; LoadCenterDisplay below puts it back for
                // the current snapshot.
                ColumnWhereDic.Clear();
                FilterItemCache.Clear();

                LoadCenterDisplay(CurrentBackupUuid);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("点击清除全部筛选项", ex);
            }
        }

        /// <summary>
        /// 恢复数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_RestorePrice_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both checks are needed: SelectedValue is only the Backupuuid, while the restore
                // needs the whole MKTabBackup item.
                if (ListBox_List.SelectedValue == null)
                {
                    MessageDialog.Show("请选择一个备份信息");
                    return;
                }
                MKTabBackup selMK = ListBox_List.SelectedItem as MKTabBackup;
                if (selMK == null)
                {
                    MessageDialog.Show("请选择一个备份信息");
                    return;
                }
                // A restore requires at least one checked grid row; the ids come from the keys of
                // the shared selection dictionary.
                List<long> selectLongList = GetSelectedKeywordIds();
                if (selectLongList == null || selectLongList.Count <= 0)
                {
                    MessageDialog.Show("请选择要同步的数据");
                    return;
                }

                // Rule details are limited to the checked keywords, while all tabs and tab
                // relations of the snapshot are restored with them. The tracking event is sent
                // only when RunRestoreTabsBackup returns true.
                if (TabTaskRunner.RunRestoreTabsBackup(CheckDBKey, new TabsBackupItem
                {
                    RulesBackupDetails = BKTabRuleBackupDetail.GetTabRuleDetailByBackupuuidAndKeywords(CheckDBKey, selMK.Backupuuid, selectLongList),
                    Tabs = BKTabBackupDetail.GetTabDetailByBackupuuid(CheckDBKey, selMK.Backupuuid),
                    TabRelations = BKTabRelationBackupDetail.GetTabRelDetailByBackupuuid(CheckDBKey, selMK.Backupuuid)
                }))
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词编辑, 5003003L, "打开关键词快照恢复数据", "");
                // DialogResult is set whether or not the restore reported success, which closes a
                // window opened with ShowDialog. If the window was not shown as a dialog, WPF
                // throws and the catch below logs it.
                DialogResult = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("回复数据异常", ex);
            }
        }

        /// <summary>
        /// 删除某个快照
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each delete button carries its snapshot in Tag, so the handler acts on that row
                // even when it is not the selected one.
                MKTabBackup selMK = ((Button)sender).Tag as MKTabBackup;
                if (selMK == null)
                {
                    MessageDialog.Show("备份信息为空!");
                    return;
                }
                if (MessageDialog.Show("确定要删除快照【" + selMK.BackupName + "】吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The snapshot is deleted on the server first, by its uuid. Local records are
                    // removed only after the server reports success, so a failed call leaves both
                    // copies in place and shows the server's description in Lable_ErrorTs.
                    FileSoftData_DelReq del = new FileSoftData_DelReq() { fids = new List<string>() { selMK.Backupuuid } };
                    Result result = APIServiceV2.DelSoftDataFile(del);
                    if (result.status == ResutStatus.Success)
                    {
                        BKTabBackup.DeleteTabRulesBackup(CheckDBKey, selMK.Backupuuid);
                        // Reloading the left list reselects index 0 and refreshes the usage text.
                        LoadLeftDisplay();
                    }
                    else
                        Lable_ErrorTs.Content = result.head.des;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("删除快照出现异常!", ex);
            }
        }

        /// <summary>
        /// 出去此对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 注册预搜索事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bidword_BackupDetail_Loaded(object sender, RoutedEventArgs e)
        {
            // The search box calls Seach_Method with its current text.
            TextBox_Tab_Backup_Search.SetSearchInfo(Seach_Method);
        }

        /// <summary>
        /// 左边侧栏选中后改变中间详情的快照数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBox_List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedValue, as when the list is emptied, leaves the center unchanged.
            // LoadLeftDisplay and ToLoadFirstDisplay also call this handler with null arguments,
            // so sender and e are never read.
            if (ListBox_List.SelectedValue == null) return;
            // Set on every snapshot change, before the center reloads.
            BKTabRuleBackupDetail.NeedSelectAll = true;
            // SelectedValue is the Backupuuid because LoadLeftDisplay sets SelectedValuePath to
            // it.
            CurrentBackupUuid = ListBox_List.SelectedValue.ToString();
            //添加查询中的条件
            LoadCenterDisplay(CurrentBackupUuid);
        }

        /// <summary>
        /// 修改某个快照的名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Rename_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MKTabBackup selMK = ((Button)sender).Tag as MKTabBackup;
                if (selMK == null)
                {
                    MessageDialog.Show("获取快照信息失败!");
                    return;
                }
                // Renaming reuses the backup window, opened with this snapshot's uuid and its
                // current name prefilled; the list reloads only when the dialog returns true.
                KeywordTabsBackup backupWindow = new KeywordTabsBackup(CheckDBKey, selMK.Backupuuid);
                backupWindow.Owner = this;
                backupWindow.TextBox_BackupName.Text = selMK.BackupName;
                if (backupWindow.ShowDialog().Value)
                {
                    LoadLeftDisplay();
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("修改快照出现异常!", ex);
            }
        }

        /// <summary>
        /// 搜索框的预搜索方法
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private void Seach_Method(string key)
        {
            try
            {
                // The filter is set on the default collection view, so it applies to ListBox_List
                // without changing the ObservableCollection. When ItemsSource is null or its view
                // is not a ListCollectionView, the search is ignored.
                ListCollectionView lcv = CollectionViewSource.GetDefaultView(ListBox_List.ItemsSource) as ListCollectionView;
                if (lcv == null) return;
                // An empty key installs an accept-all predicate rather than removing the filter.
                if (string.IsNullOrEmpty(key))
                {
                    lcv.Filter = new Predicate<object>(item =>
                    {
                        return true;
                    });
                    return;
                }
                // A backup matches when its name contains the key ignoring case, or when its
                // Pinyin contains the upper-cased key; Pinyin itself is not upper-cased. Example:
                // key "ab" matches name "MyAbc" and Pinyin "XABY", but not Pinyin "xaby".
                lcv.Filter = new Predicate<object>(item =>
                {
                    return (item is MKTabBackup && (
                    ((!string.IsNullOrEmpty(((MKTabBackup)(item)).BackupName)) && ((MKTabBackup)item).BackupName.ToLower().Contains(key.ToLower()))
                 || ((!string.IsNullOrEmpty(((MKTabBackup)(item)).Pinyin)) && (((MKTabBackup)item).Pinyin.Contains(key.ToUpper()))))
                 );
                });
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("备份搜索出现异常!", ex);
            }
        }

        /// <summary>
        /// 获取快照uuid选中的号码
        /// </summary>
        /// <returns></returns>
        private List<long> GetSelectedKeywordIds()
        {
            // Returns the keys of the shared selection dictionary in its enumeration order; an
            // empty selection gives an empty list.
            List<long> nums = new List<long>();
            foreach (long key in BKTabRuleBackupDetail.SelectIndexDic.Keys)
            {
                nums.Add(key);
            }
            return nums;
        }

        /// <summary>
        /// 加载左侧的快照列表
        /// </summary>
        public void LoadLeftDisplay(List<MKTabBackup> mlist = null)
        {
            // Reading the snapshots runs on a thread-pool thread; only the binding work is
            // marshaled to the UI thread through InvokeHelper.
            ThreadPool.QueueUserWorkItem(new WaitCallback(obj =>
            {
                ObservableCollection<MKTabBackup> backupList = new ObservableCollection<MKTabBackup>();
                // A supplied list is copied into a new collection; otherwise the snapshots are
                // read from the database for CheckDBKey.
                if (mlist != null)
                {
                    foreach (MKTabBackup item in mlist)
                        backupList.Add(item);
                }
                else
                    backupList = BKTabBackup.GetOBCollection(this.CheckDBKey);
                foreach (var item in backupList)
                {
                    // Statuses recorded by the helper override each item's own status; items
                    // without an entry keep theirs.
                    if (KeywordTabsBackupHelper.BackupStatusDic.ContainsKey(item.Backupuuid))
                    {
                        EBackupStatus status = EBackupStatus.无操作;
                        KeywordTabsBackupHelper.BackupStatusDic.TryGetValue(item.Backupuuid, out status);
                        item.BackupStatus = status;
                    }
                }
                // The collection is fully built and its statuses applied before it is bound.
                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    // SelectedValuePath makes SelectedValue the uuid that
                    // ListBox_List_SelectionChanged and Button_RestorePrice_Click rely on.
                    ListBox_List.SelectedValuePath = "Backupuuid";
                    ListBox_List.DisplayMemberPath = "BackupName";
                    ListBox_List.ItemsSource = backupList;
                    if (backupList.Count > 0)
                    {
                        // If index 0 is already selected, no SelectionChanged is raised, so the
                        // handler is called directly to reload the center; otherwise setting the
                        // index raises it.
                        if (ListBox_List.SelectedIndex == 0)
                            ListBox_List_SelectionChanged(null, null);
                        else
                            ListBox_List.SelectedIndex = 0;
                    }
                    else
                        KeywordTabsBackupHelper.ToClearDisplayCenter();
                });
                // Runs on the worker thread; SetBackupManagerOcc marshals its own UI update.
                SetBackupManagerOcc();
            }));
        }
        #region 新的数据

        /// <summary>
        /// 修改假的添加界面
        /// </summary>
        /// <param name="mbackup"></param>
        /// <param name="ioruord"></param>
        public void InsertOrUpdateOrDeleteToLeftDisplay(MKTabBackup mbackup, bool? ioruord)
        {
            // Until LoadLeftDisplay has bound an ObservableCollection, ItemsSource is not one, and
            // the change is dropped.
            ObservableCollection<MKTabBackup> list = ListBox_List.ItemsSource as ObservableCollection<MKTabBackup>;
            if (list == null) return;
            // ioruord is three-way: true appends, null copies only the status onto the row with
            // the same uuid, and false removes that row. An unknown uuid is ignored in the null
            // and false cases.
            if (ioruord == true)
            {
                list.Add(mbackup);
                return;
            }
            else if (ioruord == null)
            {
                foreach (MKTabBackup m in list)
                {
                    if (m.Backupuuid == mbackup.Backupuuid)
                    {
                        m.BackupStatus = mbackup.BackupStatus;
                        break;
                    }
                }
                return;
            }
            //先确定位置
            MKTabBackup model = null;
            foreach (MKTabBackup m in list)
            {
                if (m.Backupuuid == mbackup.Backupuuid)
                {
                    model = m; break;
                }
            }
            if (model == null) return;
            list.Remove(model);
        }
        #endregion

        /// <summary>
        /// 加载备份详情
        /// </summary>
        /// <param name="backupuuid"></param>
        private void LoadCenterDisplay(string backupuuid)
        {
            // The helper's current uuid and the backupuuid condition are both set before
            // ToDisplayCenter, so every center reload is scoped to one snapshot. The entry is
            // replaced each time, never added twice.
            KeywordTabsBackupHelper.CurrentBackupUuid = backupuuid;
            ColumnWhereDic["backupuuid"] = new List<SqlWhere>() { new SqlWhere() { ColumnName="backupuuid",Connection= ConnectionSign.AND, Search= SearchSign.Equal, Value = backupuuid } };
            KeywordTabsBackupHelper.ToDisplayCenter(CheckDBKey);
        }

        /// <summary>
        /// 改变为item的状态
        /// </summary>
        /// <param name="uuid"></param>
        public void SetItemStatus(string uuid, EBackupStatus bstatus)
        {
            // A missing list or an unknown uuid is ignored; otherwise the first row with the uuid
            // gets the new status.
            if (ListBox_List.ItemsSource == null) return;
            ObservableCollection<MKTabBackup> list = ListBox_List.ItemsSource as ObservableCollection<MKTabBackup>;
            if (list == null) return;
            MKTabBackup model = list.FirstOrDefault(m => m.Backupuuid == uuid);
            if (model == null) return;
            model.BackupStatus = bstatus;
        }


        #region 左右过滤的相关
        /// <summary>
        /// 过滤按钮切换显示相应的过滤器
        /// </summary> 
        private void FilterToggle_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handler is attached for ToggleButton.CheckedEvent on the whole grid, so it
                // checks OriginalSource: only a button named FilterToggle whose Tag is set opens
                // the popup.
                ToggleButton toggle = e.OriginalSource as ToggleButton;
                if (toggle != null && toggle.Tag != null && toggle.Name == "FilterToggle")
                {
                    ShowFilterPopup(toggle);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("打开筛选框出现异常", ex);
            }
        }

        /// <summary>
        /// 过滤按钮里面的逻辑，单独提出来，是为了方便维护， 不能在原来的方法中添加过多的代码，导致可读性不高，
        /// 不方便以后的对代码的维护；
        /// </summary>
        /// <param name="toggle"></param>
        private void ShowFilterPopup(ToggleButton toggle)
        {
            // Tag is expected to hold the column header; any other Tag ends without a popup.
            DataGridColumnHeader dgh = toggle.Tag as DataGridColumnHeader;
            if (dgh == null) return;
            DataGridColumn dc = dgh.Column;
            if (dc == null) return;
            // The header text is what the popup displays, while the lower-cased SortMemberPath is
            // the key for the switch, ColumnWhereDic and FilterItemCache. A column without a sort
            // path gets no filter.
            string column = dc.Header.ToString();
            string bindPath = dc.SortMemberPath.ToLower();
            if (string.IsNullOrEmpty(bindPath)) return;

            FilterEnum type = FilterEnum.TextFilter;
            List<FilterItem> items = new List<FilterItem>();
            // Items cached from the last confirmation for this column are passed in, so the popup
            // starts from them.
            if (FilterItemCache.ContainsKey(bindPath)) items = FilterItemCache[bindPath];
            switch (bindPath)
            {
                case "matetype":
                case "mateid":
                case "mateaccountid":
                    FilterPopup.FilterItemSource = ColumnSearchManager.GetKeywordSource(items);
                    FilterPopup.FilterSignSource = ColumnSearchManager.GetKeywordSign(items);
                    break;
                case "devicetype":
                    // Only devicetype uses the enum filter; the three keyword columns keep the
                    // text filter with sign choices.
                    type = FilterEnum.EnumFilter;
                    FilterPopup.FilterItemSource = ColumnSearchManager.GetDeviceSource(items);
                    break;

            }

            // FilterPopup is static and shared, so its callback is reassigned on every open to
            // point at this window's FilterPopup_Sure.
            FilterPopup.Sure_Delegate = new FilterDelegate(FilterPopup_Sure);
            FilterPopup.Popup(bindPath, column, toggle, type, 2);
        }
        #endregion

        #region     ==========界面显示加载数据===========
        /// <summary>
        /// 设置快照数量显示信息
        /// </summary>
        private void SetBackupManagerOcc()
        {
            // The usage text is computed on the calling thread, which is the worker thread when
            // called from LoadLeftDisplay, and only assigned on the UI thread.
            string occText = SetMainManager.GetFileOcc(SystemSet.ByDataType.Tabs);
            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
                TextBlock_Occ.Text = occText;
            });
        }
        #endregion

        /// <summary>
        /// Runs at most once per window: the flag is set here, and the Sync button sets it
        /// beforehand, so later sync completions skip it.
        /// </summary>
        private void ToLoadFirstDisplay()
        {
            if (isResoreData) return;
            isResoreData = true;
            //----强行加载第一个快照-----
            if (ListBox_List.Items.Count > 0)
            {
                // As in LoadLeftDisplay, the handler is called directly when index 0 is already
                // selected; an empty list clears the center instead.
                if (ListBox_List.SelectedIndex == 0)
                    ListBox_List_SelectionChanged(null, null);
                else
                    ListBox_List.SelectedIndex = 0;
            }
            else
                KeywordTabsBackupHelper.ToClearDisplayCenter();
        }
    }
}
