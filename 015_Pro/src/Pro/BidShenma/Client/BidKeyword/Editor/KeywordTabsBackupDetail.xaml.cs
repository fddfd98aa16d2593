/*
 * Drives a popup window that lists saved tab backups on the left and shows the rule records of the
 * selected backup in a paged grid. From there the user can filter the grid, restore checked rules,
 * and delete, edit or search backups. The constructor registers the window with the static
 * KeywordTabsBackupHelper and gives the grid its paging, selection, sort and copy callbacks, so
 * most data loading runs through that helper while this class keeps the query conditions and the
 * list state. Selecting a backup or changing a column filter rewrites _WheresDic and asks the
 * helper to redisplay the grid, and GetSqlWhere flattens those conditions. The left list is built
 * on a thread-pool thread and applied on the UI thread, while a background sync reports added,
 * changed or removed backups through InsertOrUpdateOrDeleteToLeftDisplay before SyncDataEnd
 * selects the first entry.
 */
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Pro.BidSqlite;
using Pro.BidShenma.Client.ExControls.UserControls.Filter;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.Common;
using Jwsem.MainSDK.V2.MyModels.File;
using FilterSign = MelriRio.Filter.FilterSign;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// KeywordTabsBackupDetail.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordTabsBackupDetail : ExControls.Windows.PopupWindow
    {
        private EditorImportRuleCommand _edit = new EditorImportRuleCommand();

        /// <summary>
        /// 筛选对象
        /// </summary>
        static PopupFilter _popupFilter = new PopupFilter();
        /// <summary>
        /// 数据库连接的key （快照数据库所在的账号ID）
        /// </summary>
        DBKey _Dbkey = null;

        /// <summary>
        /// Set by the first SyncDataEnd run and by the refresh button. Once it is true, SyncDataEnd
        /// no longer reselects the first backup, so a manual refresh leaves the current selection
        /// and grid as they are.
        /// </summary>
        bool _InitReloadSh = false;
        //当前备份选中的uuid
        string CurrentBackupUuid = "";
        bool isLoadData = false;
        

        /// <summary>
        /// Query conditions keyed by column name: one entry per filtered column from BtnClicked,
        /// plus the backup-uuid entry written by LoadCenterData. A new filter on a column replaces
        /// that column's list rather than adding to it.
        /// </summary>
        Dictionary<string, List<SqlWhere>> _WheresDic = new Dictionary<string, List<SqlWhere>>();
        /// <summary>
        /// 方便筛选框标题渲染
        /// </summary>
        Dictionary<string, List<FilterItem>> _filterItemDicEnumFilter = new Dictionary<string, List<FilterItem>>();

        /// <summary>
        /// Wires everything before any data arrives. The window registers itself and
        /// LoadLeftDisplay on the helper and the grid gets its callbacks; only then is the left
        /// list loaded asynchronously and the sync started. The sync's per-item callback edits the
        /// list only once LoadLeftDisplay has set an ObservableCollection as ItemsSource, and
        /// earlier reports are dropped.
        /// </summary>
        public KeywordTabsBackupDetail(Pro.Bidding.SQLite.DBKey dbkey)
        {
            InitializeComponent();
            _Dbkey = dbkey;
            //1、应用启动加载左侧的复制列表，2、增删改查，3、导入后刷新
            KeywordTabsBackupHelper.LoadLeftData = LoadLeftDisplay;
            //加载tababck中的具体数据
            KeywordTabsBackupHelper.TabBackupDetail = this;
            this.Loaded += KeywordTabsBackupDetail_Loaded;
            ListBox_List.SelectionChanged += ListBox_List_SelectionChanged;
            Button_Cancle.Click += Button_Cancle_Click;
            //事件绑定
            Button_RestorePrice.Click += Button_RestorePrice_Click;
            SelectAllCheck.Checked += SelectAllCheck_Checked;
            SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;
            this.ResizeMode = System.Windows.ResizeMode.CanResizeWithGrip;
            aFilterControl.FilterHeaderCloseEvent += BtnClicked;
            aFilterControl.FilterClearEvent += BtnAllClicked;
            Button_Sync.Click += Button_Sync_Click;
            this.Closing += KeywordTabsBackupDetail_Closing;
            ///1、默认全部全选操作如果先全选
            ///1、如果先选择了删除按钮等执行导致取消全选执行全部不选中，应为全选框取消行为。
            SelectAllCheck.Checked += SelectAllCheck_Checked;
            SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;
            #region 写回以来数据的回调
            // The grid and BKTabRuleBackupDetail share one SelectIndexDic, so the rows checked in
            // the grid are exactly the keys GetAllCheckId later reads as rule ids for a restore.
            CustomeGridList.SelectIndexDic = BKTabRuleBackupDetail.SelectIndexDic;
            CustomeGridList.MScrollBar = this.MyScrollBar;
            // InitControl runs after SelectIndexDic and the scroll bar are assigned. The callbacks
            // set after it route paging (index range and page load), row selection, sorting, copy
            // and select-all updates to KeywordTabsBackupHelper. BKTabRuleBackupDetail calls back
            // into the same helper to reset the grid, recount it, rescroll it and refresh the
            // select-all box.
            CustomeGridList.InitControl();
            //列表中的复制
            CustomeGridList.GridCopyItem = KeywordTabsBackupHelper.ItemOp;
            //数据索引分页
            CustomeGridList.GridGetIndexByPost = KeywordTabsBackupHelper.GetIndexRange;
            //数据根据索引查询
            CustomeGridList.GridLoadDataByPost = KeywordTabsBackupHelper.LoadDataPage;
            //数据选中选取控制
            CustomeGridList.GridSetSelectValue = KeywordTabsBackupHelper.SetItemSelected;
            
            //表格排序方法绑定
            CustomeGridList.GridSortBindingDataIndex = KeywordTabsBackupHelper.ApplySort;
            //删除添加记录的绑定
            CustomeGridList.GridSelectCountChanged = KeywordTabsBackupHelper.UpdateSelectAllState;
            //删除添加记录时，增加详情信息删除
            BKTabRuleBackupDetail.GridClearMateInfo = KeywordTabsBackupHelper.ResetGrid;
            //更新表格的
            BKTabRuleBackupDetail.GridUpdateData = KeywordTabsBackupHelper.RefreshGridCounts;
            //更新表格滚动
            BKTabRuleBackupDetail.GridUpdateSrcoll = KeywordTabsBackupHelper.RefreshGridScroll;
            //刷新后对全选的回调，修改选中状态
            BKTabRuleBackupDetail.ToSelectAll = KeywordTabsBackupHelper.RefreshSelectAllState;//回调设置全选
            #endregion
            //窗口的鼠标移动事件交给表格处理
            this.PreviewMouseMove += CustomeGridList.ParentControl_PreviewMouseMove;
            //默认加载本地左侧数据和数据
            LoadLeftDisplay();
            //加载系统备份数据
            KeywordTabsBackupHelper.SyncData(_Dbkey,InsertOrUpdateOrDeleteToLeftDisplay, SyncDataEnd);
        }

        /// <summary>
        /// The value command can always run; the try only routes a failure of the assignment to the
        /// log.
        /// </summary>
        private void QueryWithValue(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same as QueryWithValue: the delete command is always enabled.
        /// </summary>
        private void QueryWithDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = true;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
            }
        }

        /// <summary>
        /// The delete command only refreshes the select-all state through the helper; no rows are
        /// removed in this method.
        /// </summary>
        private void CmdDeleteSelected_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            KeywordTabsBackupHelper.RefreshSelectAllState();
        }

        /// <summary>
        /// Unchecking select-all clears the whole selection through the helper.
        /// </summary>
        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            KeywordTabsBackupHelper.ClearSelection();
        }

        /// <summary>
        /// Checking select-all defers to RefreshSelectAllState, the same helper method the
        /// constructor hands to BKTabRuleBackupDetail.ToSelectAll.
        /// </summary>
        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            KeywordTabsBackupHelper.RefreshSelectAllState();
        }
        /// <summary>
        /// 关闭窗口前置空加载列表事件
        /// </summary>
        private void KeywordTabsBackupDetail_Closing(object sender, CancelEventArgs e)
        {
            // Detaches the loader from the static helper, so later calls to LoadLeftData no longer
            // reach this window's list once it is closing.
            KeywordTabsBackupHelper.LoadLeftData = null;
        }

        /// <summary>
        /// Flattens every column's conditions, including the backup-uuid condition from
        /// LoadCenterData, into one list in the dictionary's enumeration order. An empty dictionary
        /// yields an empty list.
        /// </summary>
        public List<SqlWhere> GetSqlWhere()
        {
            List<SqlWhere> list = new List<SqlWhere>();
            foreach (var item in _WheresDic)
            {
                list.AddRange(item.Value);
            }
            return list;
        }
        /// <summary>
        /// 刷新按钮
        /// </summary>
        private void Button_Sync_Click(object sender, RoutedEventArgs e)
        {
            // Setting the flag first makes SyncDataEnd skip its reselect step for this refresh, so
            // only the per-item callback updates the list.
            _InitReloadSh = true;
            KeywordTabsBackupHelper.SyncData(_Dbkey, InsertOrUpdateOrDeleteToLeftDisplay, SyncDataEnd);
        }

        /// <summary>
        /// Confirm handler of the popup filter. It remembers the chosen items for the column so the
        /// popup can show them again, turns them into SQL conditions and reloads the grid for the
        /// current backup. It then adds a header label for the column if none exists yet.
        /// </summary>
        void BtnClicked(string column, FilterSign sign, List<FilterItem> items, FilterEnum filterEnum, string context)
        {
            // The chosen column and items are published on ColumnSearchManager.CurrentFilter
            // before any of the where lists below are built.
            ColumnSearchManager.CurrentFilter = new FilterItemCurrent()
            {
                ColumnName = column,
                FilterItemList = items
            };
            _filterItemDicEnumFilter[column] = items;
            List<SqlWhere> wheres = new List<SqlWhere>();
            // Only the mt, tabName, keyword and device columns produce conditions. mt and tabName
            // pass their column name and keyword passes null. Any other column leaves the list
            // empty, which still overwrites that column's previous conditions.
            switch (column)
            {
                case ChooseEnum._mt:
                    wheres = ColumnSearchManager.GetKeywordWhereList(column, ChooseEnum._mtColumn);
                    break;
                case ChooseEnum._tabName:
                    wheres = ColumnSearchManager.GetKeywordWhereList(column, ChooseEnum._tabNameColumn);
                    break;
                case ChooseEnum._keyword:
                    wheres = ColumnSearchManager.GetKeywordWhereList(column, null);
                    break;
                case ChooseEnum._device:
                    wheres = ColumnSearchManager.GetDeviceWhereList();
                    break;
            }
            _WheresDic[column] = wheres;
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.Connection = ConnectionSign.And;
            sqlWhere.Wheres = new List<SqlWhere>();
            foreach (var item in _WheresDic.Values)
            {
                sqlWhere.Wheres.AddRange(item);
            }
            // Reloading goes through LoadCenterData, which rewrites the backup-uuid condition and
            // asks the helper to redisplay with the updated _WheresDic.
            LoadCenterData(CurrentBackupUuid);
            //2、根据列名，找到filter前面那个标题
            var index = aFilterControl.HeaderList.Count;
            // index starts at Count as a not-found marker, and the first header whose FilterColumn
            // matches ends the search. For example, with three headers and a match at position 1,
            // index becomes 1 and no label is added.
            for (int i = 0; i < aFilterControl.HeaderList.Count; i++)
            {
                if (aFilterControl.HeaderList[i].FilterColumn == column)
                {
                    index = i;
                    break;
                }
            }
            // 1、如果筛选标题不存在，则直接添加
            if (index == aFilterControl.HeaderList.Count)
            {
                // A label is added only on the first filter for a column; filtering that column
                // again keeps its existing label and the context text it was created with.
                FilterLabel fLabel = new FilterLabel();
                fLabel.FilterContext = context;
                fLabel.FilterColumn = column;
                aFilterControl.HeaderList.Add(fLabel);
                aFilterControl.InitNewFilterLabel();
            }
            aFilterControl.FilterClear.Visibility = Visibility.Visible;
            aFilterControl.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// Header close handler that removes one column's filter. Both dictionary entries, the
        /// HeaderList entry and the label itself are removed before the grid reloads, so the next
        /// popup for that column opens without remembered items.
        /// </summary>
        private void BtnClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                FilterLabel fLabel = sender as FilterLabel;
                // If sender is not a FilterLabel, fLabel is null and this access throws; the catch
                // logs it and nothing is removed.
                if (_WheresDic.ContainsKey(fLabel.FilterColumn))
                    _WheresDic.Remove(fLabel.FilterColumn);
                if (_filterItemDicEnumFilter.ContainsKey(fLabel.FilterColumn))
                    _filterItemDicEnumFilter.Remove(fLabel.FilterColumn);

                for (int i = 0; i < aFilterControl.HeaderList.Count; i++)
                {
                    //1、筛选标题列表中存在相应条件就移除
                    if (aFilterControl.HeaderList[i].FilterColumn == fLabel.FilterColumn)
                    {
                        // Only the first header for the column is removed; BtnClicked adds at most
                        // one per column.
                        aFilterControl.HeaderList.RemoveAt(i);
                        break;
                    }
                }
                //2、移除自身列表
                fLabel.Visibility = Visibility.Collapsed;
                // The label is both collapsed and taken out of the wrap panel before the grid is
                // reloaded without that column's conditions.
                aFilterControl.MainWrapPanel.Children.Remove(fLabel);
                LoadCenterData(CurrentBackupUuid);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error($"BtnClicked移除FilterLabel_OnClicked出错！", ex);
            }
        }

        /// <summary>
        /// Clear-all handler: drops every filter label and condition, then reloads the current
        /// backup.
        /// </summary>
        private void BtnAllClicked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removes as many children from the start of MainWrapPanel as there are headers,
                // so this relies on the filter labels holding the first positions of the panel.
                aFilterControl.MainWrapPanel.Children.RemoveRange(0, aFilterControl.HeaderList.Count);
                aFilterControl.HeaderList.Clear();
                // Clearing also drops the backup-uuid entry. LoadCenterData puts it back right
                // after, so the grid stays limited to the current backup.
                _WheresDic.Clear();
                _filterItemDicEnumFilter.Clear();
                LoadCenterData(CurrentBackupUuid);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error($"BtnAllClicked移除出错！", ex);
            }
        }

        /// <summary>
        /// 区域还原到背景
        /// </summary>
        private void Button_RestorePrice_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Two checks: nothing is selected, or the selected item is not an MKTabBackup.
                // Both show the same prompt and stop.
                if (this.ListBox_List.SelectedValue == null)
                {
                    MessageDialog.Show("请选择要选择的备份项!");
                    return;
                }
                MKTabBackup mKTabBackup = this.ListBox_List.SelectedItem as MKTabBackup;
                if (mKTabBackup == null)
                {
                    MessageDialog.Show("请选择要选择的备份项!");
                    return;
                }
                //再根据界面展示的详情数据选择数据还原
                List<long> idList = GetAllCheckId();
                // Rule ids come from the shared SelectIndexDic keys; with no checked rows the
                // restore stops here with a prompt.
                if (idList == null || idList.Count <= 0)
                {
                    MessageDialog.Show("请选择要还原的规则!");
                    return;
                }
                ///关联id也需要还原 
                ///查询规则数据和关联id表数据到本地找不到的需要添加进去
                if (AccountSyncService.KeywordTabsTasks.StartRestoreTabs(_Dbkey, new TabsBackupItem()
                {
                    RulesBackupDetails = BKTabRuleBackupDetail.GetTabRuleDetailByBackupuuidAndKeywords(_Dbkey, mKTabBackup.Backupuuid, idList),
                    Tabs = BKTabBackupDetail.GetTabDetailByBackupuuid(_Dbkey, mKTabBackup.Backupuuid),
                    TabRelations = BKTabRelationBackupDetail.GetTabRelDetailByBackupuuid(_Dbkey, mKTabBackup.Backupuuid)
                }))
                {
                    // The restore item carries only the checked rules, but all tabs and tab
                    // relations of the backup. The tracking call runs only when StartRestoreTabs
                    // returns true.
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.Tab, 5003003, "还原价格区域备份文件", "");
                }
                // Once the checks above pass, DialogResult is set whether StartRestoreTabs
                // returned true or false, which closes the dialog; only an exception keeps it
                // open.
                this.DialogResult = true;

            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error($"区域还原到背景里面出错！", ex);
            }
        }


        /// <summary>
        /// 删除备份数据
        /// </summary>
        private void Button_DeleteListItem(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row's delete button carries its backup in Tag; a missing Tag, or a Tag of
                // another type, shows a prompt instead.
                MKTabBackup mKTabBackup = ((Button)sender).Tag as MKTabBackup;
                if (mKTabBackup == null)
                {
                    MessageDialog.Show("请选择要还原的备份项!");
                    return;
                }

                //确认后删除文件和数据库记录
                if (MessageDialog.Show("确认删除 " + mKTabBackup.BackupName + " ？",
                    "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {

                    FileSoftData_DelReq req = new FileSoftData_DelReq()
                    {
                        fids = new List<string>() { mKTabBackup.Backupuuid }
                    };

                    // The server-side file whose fid is the Backupuuid is deleted first. Local
                    // records are removed and the list reloaded only on an ok status; otherwise
                    // the returned description is shown in Lable_ErrorTs and the local data is
                    // kept.
                    var delres = APIServiceV2.DelSoftDataFile(req);
                    if (delres.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.ok)
                    {
                        BKTabBackup.DeleteTabRulesBackup(_Dbkey, mKTabBackup.Backupuuid);
                        LoadLeftDisplay();
                    }
                    else
                        Lable_ErrorTs.Content = delres.head.des;



                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error($"删除区域备份信息出错！", ex);
            }
        }

        /// <summary>
        /// 右侧关闭窗口
        /// </summary>
        private void Button_Cancle_Click(object sender, RoutedEventArgs e) => Close();

        /// <summary>
        /// 绑定搜索框的搜索事件
        /// </summary>
        private void KeywordTabsBackupDetail_Loaded(object sender, RoutedEventArgs e)
        {
            // Each value the search box reports is passed to Search, which filters the left list.
            TextBox_Tab_Backup_Search.SetSearchInfo(Search);
        }

        /// <summary>
        /// 区域切换(左侧备份区域切换)
        /// </summary>
        private void ListBox_List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // LoadLeftDisplay and SyncDataEnd also call this directly with null arguments. Neither
            // argument is read, and with no selected value the grid is left unchanged.
            if (this.ListBox_List.SelectedValue == null)
                return;
            //1、清除缓存
            BKTabRuleBackupDetail.NeedSelectAll = true;

            //2、刷新界面
            CurrentBackupUuid = this.ListBox_List.SelectedValue.ToString();
            // The uuid is the SelectedValue, i.e. Backupuuid via the SelectedValuePath set in
            // LoadLeftDisplay. NeedSelectAll is raised before the reload.
            LoadCenterData(CurrentBackupUuid);

        }
        /// <summary>
        /// 列表编辑
        /// </summary>
        private void TabBackupEditor(object sender, RoutedEventArgs e)
        {
            try
            {
                // The edit button passes its backup through Tag, like the delete button.
                MKTabBackup mKTabBackup = ((Button)sender).Tag as MKTabBackup;
                if (mKTabBackup == null)
                {
                    Client.ExControls.Windows.MessageDialog.Show("请选择要编辑的备份记录!");
                    return;
                }

                KeywordTabsBackup keywordTabBackupEditor = new KeywordTabsBackup(_Dbkey, mKTabBackup.Backupuuid);
                keywordTabBackupEditor.Owner = this;
                keywordTabBackupEditor.TextBox_BackupName.Text = mKTabBackup.BackupName;
                // The editor opens modally with the current name prefilled. The left list is
                // reloaded only when it returns true, and that reload selects the first backup
                // again.
                if ((bool)keywordTabBackupEditor.ShowDialog())
                {
                    LoadLeftDisplay();
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error($"区域备份编辑出错！", ex);
            }
        }

        /// <summary>
        /// 搜索事件
        /// </summary>
        private void Search(string value)
        {
            try
            {
                // GetDefaultView of a null ItemsSource gives null, so searching before the list
                // has loaded does nothing.
                ListCollectionView collectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(ListBox_List.ItemsSource);
                if (collectionView == null)
                {
                    return;
                }
                // Matches when the lower-cased name contains the lower-cased input, or when Pinyin
                // contains the upper-cased input with Pinyin's own case unchanged. For example,
                // input "ab" matches name "Abc" and Pinyin "XABY", but not Pinyin "xaby".
                bool Filter(object item)
                {
                    if (item is MKTabBackup mAdQualificationBackup)
                        return (!string.IsNullOrEmpty(mAdQualificationBackup.BackupName) && mAdQualificationBackup.BackupName.ToLower().Contains(value.ToLower())) || (!string.IsNullOrEmpty(mAdQualificationBackup.Pinyin) && mAdQualificationBackup.Pinyin.Contains(value.ToUpper()));
                    return false;
                }

                // An empty input sets a filter that accepts every item.
                if (string.IsNullOrEmpty(value))
                {
                    collectionView.Filter = (item) => { return true; };
                }
                else
                {
                    collectionView.Filter = Filter;
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error($"区域备份列表搜索出错！", ex);
            }
        }

        /// <summary>
        /// Copies the keys of the shared SelectIndexDic, i.e. the checked rows, as rule ids; the
        /// list is empty when nothing is checked.
        /// </summary>
        private List<long> GetAllCheckId()
        {
            List<long> idList = new List<long>();
            foreach (var item in BKTabRuleBackupDetail.SelectIndexDic.Keys)
            {
                idList.Add(item);
            }
            return idList;
        }



        #region 左侧复制列表

        /// <summary>
        /// 加载数据库左侧导入展示记录
        /// </summary>
        public void LoadLeftDisplay(List<MKTabBackup> mlist = null)
        {
            //左侧备份刷新线程池
            ThreadPool.QueueUserWorkItem((obj) =>
            {
                // Builds the list off the UI thread. A passed list is copied into a new
                // collection; otherwise the backups are read from the database for _Dbkey.
                ObservableCollection<MKTabBackup> backupList = new ObservableCollection<MKTabBackup>();
                if (mlist != null)
                {
                    foreach (MKTabBackup item in mlist)
                    {
                        backupList.Add(item);
                    }
                }
                else
                    backupList = BKTabBackup.GetOBCollection(_Dbkey);

                //3、根据同步状态记录更新备份状态
                foreach (var item in backupList)
                {
                    // Statuses the sync recorded in BackupStatusDic override the stored ones for
                    // matching uuids; backups with no entry keep their status.
                    if (KeywordTabsBackupHelper.BackupStatusDic.ContainsKey(item.Backupuuid))
                    {
                        EBackupStatus status = EBackupStatus.Detaulst;
                        KeywordTabsBackupHelper.BackupStatusDic.TryGetValue(item.Backupuuid, out status);
                        item.BackupStatus = status;
                    }
                }
                //4、主线程更新控件数据
                Client.Common.InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    // ItemsSource and selection are set only inside InvokeHelper.Invoke on the
                    // main form, since WPF controls must be touched on their UI thread.
                    this.ListBox_List.SelectedValuePath = "Backupuuid";
                    this.ListBox_List.DisplayMemberPath = "BackupName";
                    this.ListBox_List.ItemsSource = backupList;
                    // Setting SelectedIndex to 0 when it is already 0 raises no SelectionChanged,
                    // so that case calls the handler directly; either way the first backup's rules
                    // load. An empty list clears the grid instead.
                    if (backupList.Count > 0)
                    {
                        //在选中条件下，需要手动触发
                        if (this.ListBox_List.SelectedIndex == 0)
                            this.ListBox_List_SelectionChanged(null, null);
                        else
                            this.ListBox_List.SelectedIndex = 0;
                    }
                    else
                    {
                        //加载为空
                        KeywordTabsBackupHelper.ToClearDisplayCenter();
                    }
                });
                //5、获取文件占用信息并显示
                string occText = SetMainManager.GetFileOcc(SetAccount.GetUserId());
                // File occupancy for the current user is fetched on the worker thread, and only
                // the text assignment is marshalled back.
                Client.Common.InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    TextBlock_Occ.Text = occText;
                });
            });
        }
        #endregion

        #region 加载字段信息
        /// <summary>
        /// 备份数据同步时更新左侧列表
        /// ioruord为true表示新增，为null表示更新状态，为false表示删除
        /// </summary>
        public void InsertOrUpdateOrDeleteToLeftDisplay(MKTabBackup mbackup, bool? ioruord)
        {
            // Edits the bound collection in place so the ListBox updates without a reload. If
            // ItemsSource is not an ObservableCollection, for example before the first load, the
            // report is dropped.
            ObservableCollection<MKTabBackup> mbackupList = ListBox_List.ItemsSource as ObservableCollection<MKTabBackup>;
            if (mbackupList == null) return;
            // true appends the item. null copies only BackupStatus onto the first item with the
            // same Backupuuid, and false removes the first such item. An unknown uuid changes
            // nothing in the null and false cases.
            if (ioruord == true)
            {
                mbackupList.Add(mbackup);
            }
            else if (ioruord == null)
            {
                foreach (var item in mbackupList)
                {
                    if (item.Backupuuid == mbackup.Backupuuid)
                    {
                        item.BackupStatus = mbackup.BackupStatus;
                        break;
                    }
                }
            }
            else
            {
                MKTabBackup tempModel = null;
                foreach (var item in mbackupList)
                {
                    if (item.Backupuuid == mbackup.Backupuuid)
                    {
                        tempModel = item;
                        break;
                    }
                }
                if (tempModel == null) return;
                mbackupList.Remove(tempModel);
            }
        }
        /// <summary>
        /// 加载区域的数据信息
        /// </summary>
        private void LoadCenterData(string uuid)
        {
            // The helper's CurrentBackupUuid and the backup-uuid condition get the same uuid
            // before redisplay. The condition list is replaced, not appended, so switching backups
            // never stacks uuid filters.
            KeywordTabsBackupHelper.CurrentBackupUuid = uuid;
            _WheresDic[ChooseEnum._backupUuid] = new List<SqlWhere>() { new SqlWhere() { ColumnName = ChooseEnum._backupUuid, Connection = ConnectionSign.And, Search = SearchSign.Equal, Value = uuid } };
            //整合查询条件，传入查询对象
            KeywordTabsBackupHelper.ToDisplayCenter(_Dbkey);
        }
        #endregion
        /// <summary>
        /// 检查数据状态
        /// </summary>
        public void SetItemStatus(string uuid, EBackupStatus bstatus)
        {
            // Sets the status of the first list item with the given uuid. It returns without
            // change when the list is not loaded, holds another type or has no match.
            if (ListBox_List.ItemsSource == null) return;
            IEnumerable<MKTabBackup> lbbackups = ListBox_List.ItemsSource as IEnumerable<MKTabBackup>;
            if (lbbackups == null) return;
            MKTabBackup mKeywordBackup = lbbackups.FirstOrDefault(m => m.Backupuuid == uuid);
            if (mKeywordBackup == null) return;
            mKeywordBackup.BackupStatus = bstatus;
        }


        #region 创建筛选弹出对象
        /// <summary>
        /// 通过筛选框
        /// </summary>
        private void CreateFilter(object sender, RoutedEventArgs e)
        {
            try
            {
                // Handles clicks bubbling up from column headers. Only a ToggleButton named
                // toggleButton whose Tag is set opens the popup; any other source is ignored.
                ToggleButton toggleButton = e.OriginalSource as ToggleButton;
                if (toggleButton == null || (toggleButton.Tag == null || toggleButton.Name != "toggleButton")) return;
                InitFilter(toggleButton);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error($"创建弹出的筛选框出错", ex);
            }
        }

        private void InitFilter(ToggleButton toggleButton)
        {
            DataGridColumnHeader header = toggleButton.Tag as DataGridColumnHeader;
            if (header == null) return;
            DataGridColumn dataGridColumn = header.Column;
            if (dataGridColumn == null) return;
            // The header text is passed to the popup as the field name. The lower-cased
            // SortMemberPath is compared with the ChooseEnum names and keys both dictionaries.
            string fieldname = dataGridColumn.Header.ToString();
            string column = dataGridColumn.SortMemberPath.ToLower();
            if (string.IsNullOrEmpty(column)) return;
            //初始化筛选对话框
            FilterEnum filterEnum = FilterEnum.TextFilter;
            List<FilterItem> itemsEnterd = new List<FilterItem>();
            // Items chosen earlier for this column are handed back, so the popup reopens in its
            // previous state.
            if (_filterItemDicEnumFilter.ContainsKey(column))
                itemsEnterd = _filterItemDicEnumFilter[column];

            // The three text columns share a keyword item source and sign source. Device switches
            // to an enum filter and sets no sign source. Any other column sets no sources here.
            switch (column)
            {
                case ChooseEnum._mt:
                case ChooseEnum._tabName:
                case ChooseEnum._keyword:

                    _popupFilter.FilterItemSource = ColumnSearchManager.GetKeywordSource(itemsEnterd);
                    _popupFilter.FilterSignSource = ColumnSearchManager.GetKeywordSignSource(itemsEnterd);
                    break;
                case ChooseEnum._device:
                    filterEnum = FilterEnum.EnumFilter;
                    _popupFilter.FilterItemSource = ColumnSearchManager.GetDeviceSource(itemsEnterd);
                    break;
            }
            // _popupFilter is static and shared by every instance of this window, so the confirm
            // delegate is pointed at this window's BtnClicked each time a popup opens.
            _popupFilter.Sure_Delegate = new FilterDelegate(BtnClicked);
            _popupFilter.Popup(column, fieldname, toggleButton, filterEnum, 2);
        }

        #endregion

        /// <summary>
        /// Completion callback of SyncData. On the first completion only, it selects the first
        /// backup, or calls the selection handler directly when index 0 is already selected since
        /// that raises no event; an empty list clears the grid. The refresh button sets the flag
        /// beforehand, so its syncs skip this step.
        /// </summary>
        void SyncDataEnd()
        {
            //1、防止两次刷新列表
            if (_InitReloadSh)
                return;
            _InitReloadSh = true;
            if (ListBox_List.Items.Count > 0)
            {
                if (this.ListBox_List.SelectedIndex == 0)//可能会触发一次切换
                    ListBox_List_SelectionChanged(null, null);
                else
                    this.ListBox_List.SelectedIndex = 0;
            }
            else
            {
                KeywordTabsBackupHelper.ToClearDisplayCenter();
            }
        }
    }
}
