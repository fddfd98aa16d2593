/*
 * Shows a popup for keyword rule backups: the left list box holds backup sets, and the centre grid
 * pages through the rules of the selected set. The user can search the list, rename or delete a
 * set, filter grid columns, sync, and restore the checked rules into the current data. The
 * constructor passes its own methods as callbacks to the static members of
 * KeywordRulesBackupHelper and BKRulesBackupDetail, then loads the list on a worker thread and
 * starts a sync. Selecting a set calls SetKeywordDisplay, which clears the shared selection and
 * stores a backup-id condition next to the column filters in _sqlWheres. It then asks the helper
 * to redraw the grid, and the combined conditions are available through GetSqlWhere.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Controls;
using Pro.BidQH360.Client.ExControls.UserControls.Filter;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyEnums;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.BidQH360.Client.Controls.SearchTextBox;
using Pro.BidQH360.Client.ExControls.UserControls;
using Jwsem.MQSDK;
using Pro.BidQH360.Client.Controls.DataGridView;
using System.IO;
using RightChecks;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// KeywordRulesBackupDetail.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordRulesBackupDetail : PopupWindow
    {
        private EditorImportRuleCommand _EditorImportRuleCommand = new EditorImportRuleCommand();
        /// <summary>
        /// Static, so one popup instance is shared by every window of this type; Sure_Delegate is
        /// therefore rebound to this instance each time the popup is opened.
        /// </summary>
        private static PopupFilter _popupFilter = new PopupFilter();
        /// <summary>
        /// Passed to every database, sync and restore call below; it is the only source of which
        /// database this window works on.
        /// </summary>
        private DBKey _DBKey = null;
        /// <summary>
        /// Once true, UpdateLeftDisplay returns at once. It is set by the first run of
        /// UpdateLeftDisplay and by the Sync button, so a manual sync does not reset the list
        /// selection.
        /// </summary>
        private bool _IsFrist = false;

        /// <summary>
        /// 此变量用于记录每个过滤字段的过滤条件（多个过滤条件之间的and连接符存在_sqlWheres集合）
        /// </summary>
        private Dictionary<string, List<SqlWhere>> _sqlWheres = new Dictionary<string, List<SqlWhere>>();
        /// <summary>
        /// Keyed by the lower-cased column field; keeps the FilterItem list last confirmed for that
        /// column so the popup opens pre-filled, and is emptied together with _sqlWheres.
        /// </summary>
        private Dictionary<string, List<FilterItem>> dic_FilterItems = new Dictionary<string, List<FilterItem>>();
        /// <summary>
        /// Backupuuid of the selected set, empty until a selection is made; every filter change
        /// redraws the grid for this value.
        /// </summary>
        private string CurrentBackupUuid = "";

        public KeywordRulesBackupDetail(Pro.Bidding.SQLite.DBKey dbkey)
        {
            InitializeComponent();
            _DBKey = dbkey;
            // The helper keeps this as a static callback; it is set back to null when the window
            // closes so the helper stops calling into a closed window.
            KeywordRulesBackupHelper.LoadLeftData = LoadLeftDisplay;
            KeywordRulesBackupHelper.RuleBackupDetail = this;

            this.Loaded += KeywordRulesBackupDetail_Loaded;
            this.ListBox_List.SelectionChanged += ListBox_List_SelectionChanged;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.Button_RestorePrice.Click += Button_RestorePrice_Click;
            this.SelectAllCheck.Checked += SelectAllCheck_Checked;
            this.SelectAllCheck.Unchecked += SelectAllCheck_Unchecked;
            // Handler is registered on the grid for the bubbling Checked event, so toggle buttons
            // inside column headers reach CustomeGridMenuToggleButton_Click without individual
            // wiring.
            this.CustomeGridList.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(CustomeGridMenuToggleButton_Click));

            this.aFilterControl.FilterHeaderCloseEvent += AFilterControl_FilterHeaderCloseEvent;
            this.aFilterControl.FilterClearEvent += AFilterControl_FilterClearEvent;

            this.Button_Sync.Click += Button_Sync_Click;
            this.Closing += KeywordRulesBackup_Closing;

            //CustomeGrid数据表格控件的初始化绑定
            this.CustomeGridList.SelectIndexDic = BKRulesBackupDetail.SelectIndexDic;
            this.CustomeGridList.MScrollBar = this.MyScrollBar;
            this.CustomeGridList.InitControl();
            // Copying, paging, index lookup, sorting and selection changes of the grid are all
            // delegated to the helper, which reads CurrentBackupUuid and the filters set by this
            // window.
            this.CustomeGridList.GridCopyItem = KeywordRulesBackupHelper.CopyDetailItem;
            this.CustomeGridList.GridGetIndexByPost = KeywordRulesBackupHelper.GetIndexRange;
            this.CustomeGridList.GridLoadDataByPost = KeywordRulesBackupHelper.LoadDataPage;
            this.CustomeGridList.GridSetSelectValue = KeywordRulesBackupHelper.SetItemSelected;
            this.CustomeGridList.GridSortBindingDataIndex = KeywordRulesBackupHelper.ApplySort;
            this.CustomeGridList.GridSelectCountChanged = KeywordRulesBackupHelper.UpdateSelectState;
            // Callbacks on the static BKRulesBackupDetail side, pointing back into the helper, so
            // that class can reset, recount, scroll or reselect the grid.
            BKRulesBackupDetail.GridClearMateInfo = KeywordRulesBackupHelper.ResetGridDisplay;
            BKRulesBackupDetail.GridUpdateData = KeywordRulesBackupHelper.UpdateGridCounts;
            BKRulesBackupDetail.GridUpdateSrcoll = KeywordRulesBackupHelper.UpdateScrollPosition;
            BKRulesBackupDetail.ToSelectAll = KeywordRulesBackupHelper.RefreshBindingData;
            this.PreviewMouseMove += this.CustomeGridList.ParentControl_PreviewMouseMove;

            // Returns immediately; the list is filled on a worker thread and bound on the UI
            // thread later.
            LoadLeftDisplay();

            // The first callback adds, updates or removes single sets in the list; the second
            // reselects the first set once sync reports back.
            KeywordRulesBackupHelper.SyncData(_DBKey, InsertOrUpdateOrDeleteToLeftDisplay, UpdateLeftDisplay);
        }

        #region  保存快捷键
        private void Copy_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Commands are always enabled; the try/catch only logs.
            try { e.CanExecute = true; }
            catch (Exception ex) { BidQH360ClientLog.BidKeyword.Print.Error(ex); }
        }

        private void Paste_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            try { e.CanExecute = true; }
            catch (Exception ex) { BidQH360ClientLog.BidKeyword.Print.Error(ex); }
        }

        private void SelectAllExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Same effect as ticking the select-all check box.
            KeywordRulesBackupHelper.RefreshBindingData();
        }
        #endregion  保存快捷键

        private void SelectAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unticking select-all clears any current grid selection.
            KeywordRulesBackupHelper.ClearSelectionIfAny();
        }

        private void SelectAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            KeywordRulesBackupHelper.RefreshBindingData();
        }

        private void KeywordRulesBackup_Closing(object sender, CancelEventArgs e)
        {
            KeywordRulesBackupHelper.LoadLeftData = null;
        }

        /// <summary>
        /// 同步修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Sync_Click(object sender, RoutedEventArgs e)
        {
            // Setting the flag first makes the UpdateLeftDisplay callback do nothing, keeping the
            // currently selected set.
            _IsFrist = true;
            KeywordRulesBackupHelper.SyncData(_DBKey, InsertOrUpdateOrDeleteToLeftDisplay, UpdateLeftDisplay);
        }

        public List<SqlWhere> GetSqlWhere()
        {
            // Flattens the per-column lists into one list of conditions. Example: two rulename
            // conditions plus the backup-id entry give three SqlWhere items.
            var sqlWheres = new List<SqlWhere>();
            foreach (var item in _sqlWheres)
            {
                sqlWheres.AddRange(item.Value);
            }
            return sqlWheres;
        }

        /// <summary>
        /// 点击确认回调方法
        /// </summary>
        private void Filter_Sure_Delegate(string filterfield, FilterSign sign, List<FilterItem> filterItemList, FilterEnum filterEnum, string context)
        {
            // Records which column and items were just confirmed on ColumnSearchManager before the
            // where-lists are built from it.
            ColumnSearchManager.CurrentFilter = new FilterItemCurrent()
            {
                ColumnName = filterfield,
                FilterItemList = filterItemList
            };

            dic_FilterItems[filterfield] = filterItemList;

            // A field outside the four cases leaves this list empty, so storing it below clears
            // that column's conditions.
            var searches = new List<SqlWhere>();
            switch (filterfield)
            {
                case "keywordtext":
                case "matchtext":
                case "rulename":
                    searches = ColumnSearchManager.GetKeywordWhereList(filterfield);
                    break;
                case "deviceuuid":
                    searches = ColumnSearchManager.GetDeviceWhereList();
                    break;
            }

            _sqlWheres[filterfield] = searches; //不在addsqlwhere里新增加，是因为一旦筛选情况multigrid_filterItems里的数据会被清空，所以相应的searchItem也同样被情况，导致新增加的数据会消失

            // Redraws the grid; SetKeywordDisplay also rewrites the backup-id condition, so column
            // filters are always combined with the current set.
            SetKeywordDisplay(CurrentBackupUuid);

            int i = 0;
            // Looks for an existing header label for this column; when the loop ends without a
            // match, i equals HeaderList.Count.
            for (; i < aFilterControl.HeaderList.Count; i++)
            {
                if (aFilterControl.HeaderList[i].FilterColumn == filterfield)
                {
                    break;
                }
            }

            // A label is added only for a column not yet shown, so filtering the same column again
            // keeps one label and keeps its first text.
            if (i >= aFilterControl.HeaderList.Count)
            {
                aFilterControl.HeaderList.Add(new FilterLabel() { FilterContext = context, FilterColumn = filterfield});
                aFilterControl.InitNewFilterLabel();
            }

            aFilterControl.FilterClear.Visibility = Visibility.Visible;
            aFilterControl.Visibility = Visibility.Visible;
        }

        #region AFilterControl页眉过滤条过滤相关事件

        /// <summary>
        /// 删除单个过滤条件的回调方法
        /// </summary>
        private void AFilterControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the sender is not a FilterLabel this is null, and the next line throws into
                // the catch, which only logs.
                FilterLabel filterLabel = sender as FilterLabel;

                // Both dictionaries drop the column, so GetSqlWhere and the next popup no longer
                // see its conditions.
                if (_sqlWheres.ContainsKey(filterLabel.FilterColumn))
                    _sqlWheres.Remove(filterLabel.FilterColumn);

                if (dic_FilterItems.ContainsKey(filterLabel.FilterColumn))
                    dic_FilterItems.Remove(filterLabel.FilterColumn);

                for (int i = 0; i < aFilterControl.HeaderList.Count; i++)
                {
                    if (aFilterControl.HeaderList[i].FilterColumn == filterLabel.FilterColumn)
                    {
                        aFilterControl.HeaderList.RemoveAt(i);
                        break;
                    }
                }
                filterLabel.Visibility = Visibility.Collapsed;
                aFilterControl.MainWrapPanel.Children.Remove(filterLabel);
                // Redraws with the remaining filters; the backup-id condition is re-added inside
                // SetKeywordDisplay.
                SetKeywordDisplay(CurrentBackupUuid);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("删除单个过滤条件报错:", ex);             
            }
        }

        /// <summary>
        /// 删除所有过滤条件的回调方法
        /// </summary>
        private void AFilterControl_FilterClearEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The header labels are assumed to be the first HeaderList.Count children of the
                // filter bar's MainWrapPanel. RemoveRange throws if the panel holds fewer; that error is
                // caught and logged.
                aFilterControl.MainWrapPanel.Children.RemoveRange(0, aFilterControl.HeaderList.Count);
                aFilterControl.HeaderList.Clear();
                // This also removes the backup-id entry, which SetKeywordDisplay on the next line
                // puts back.
                _sqlWheres.Clear();
                dic_FilterItems.Clear();
                SetKeywordDisplay(CurrentBackupUuid);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("删除所有过滤条件报错:", ex);
            }
        }

        #endregion

        /// <summary>
        /// 恢复价格
        /// </summary>
        private void Button_RestorePrice_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both checks guard the same case: nothing selected, or an item that is not a
                // MKRulesBackup.
                if (ListBox_List.SelectedValue == null)
                {
                    MessageDialog.Show("请选择一个备份集");
                    return;
                }

                var rulesBackup = ListBox_List.SelectedItem as MKRulesBackup;
                if (rulesBackup == null)
                {
                    MessageDialog.Show("请选择一个备份集");
                    return;
                }

                List<long> ruleIndexs = null;
                // Indexes come from the shared selection dictionary filled by the grid; an empty
                // selection stops here with a message.
                ruleIndexs = GetSelectedInputIndexs();

                if (ruleIndexs == null || ruleIndexs.Count <= 0)
                {
                    MessageDialog.Show("请选择要恢复的规则");
                    return;
                }
                // The permission check runs only after a set and rules are known to be selected.
                if (!RightPermissionChecks.HasCbpPermissionSecond(true))
                    return;

                // Tracking is sent only when SetBackupRules reports success, but DialogResult is
                // set in both cases, which closes the window when it was opened with ShowDialog.
                if (EditorRuleCommand.SetBackupRules(_DBKey, rulesBackup.Backupuuid, ruleIndexs))
                {
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.规则编辑, 5003003L, "恢复规则", "");
                }
                DialogResult = true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("恢复规则值报错：", ex);
            }
        }

        /// <summary>
        /// 删除备份集
        /// </summary>
        private void Button_Del_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row's delete button carries its backup set in Tag.
                var model = ((Button)sender).Tag as MKRulesBackup;
                if (model == null)
                {
                    MessageDialog.Show("请选择编辑集");
                    return;
                }

                if (MessageDialog.Show("确定要删除编辑集【" + model.BackupName + "】？\n注意：这个操作将永久删除该编辑集。", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    Jwsem.MainSDK.V2.MyModels.File.FileSoftData_DelReq data = new FileSoftData_DelReq()
                    {
                        fids = new List<string>() { model.Backupuuid }
                    };
                    // The server copy is deleted first; the local record is removed and the list
                    // reloaded only when the server answers Normal, otherwise the server's message
                    // is shown in the error label.
                    Jwsem.MainSDK.V2.Result ret = APIServiceV2.DelSoftDataFile(data);
                    if (ret.status == ResutStatus.Normal)
                    {
                        BKRulesBackup.DeleteRulesBackup(_DBKey, model.Backupuuid);
                        LoadLeftDisplay();
                    }
                    else
                        Lable_ErrorTs.Content = ret.head.des;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("删除编辑集报错：", ex);
            }
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void KeywordRulesBackupDetail_Loaded(object sender, RoutedEventArgs e)
        {
            // Connects the search box to Search once the window has loaded.
            TextBox_Rule_Backup_Search.SetSearchInfo(Search);
        }

        /// <summary>
        /// 左侧备份集切换时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBox_List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is null while the list is empty or being replaced; nothing is redrawn
            // then.
            if (ListBox_List.SelectedValue == null)
                return;

            // Unticking and then ticking select-all after the reload matters: WPF raises Checked
            // only on a real change, so this forces RefreshBindingData to run for the new set.
            BKRulesBackupDetail.NeedSelectAll = true;
            SelectAllCheck.IsChecked = false;

            // SelectedValuePath is Backupuuid, so this is the set's uuid, not its display name.
            CurrentBackupUuid = ListBox_List.SelectedValue.ToString();
            SetKeywordDisplay(CurrentBackupUuid);
            SelectAllCheck.IsChecked = true;
        }

        private void Button_Del_Backup_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                var model = ((Button)sender).Tag as MKRulesBackup;
                if (model == null)
                {
                    MessageDialog.Show("请选择一个备份集");
                    return;
                }

                // Opens the rename dialog for this set with the current name filled in; the list
                // is reloaded only when the dialog returns true.
                KeywordRulesBackup keywordRulesBackup = new KeywordRulesBackup(_DBKey, model.Backupuuid);
                keywordRulesBackup.Owner = this;

                keywordRulesBackup.TextBox_BackupName.Text = model.BackupName;
                if (keywordRulesBackup.ShowDialog().Value == true)
                {
                    LoadLeftDisplay();
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("修改备份集报错：", ex);
            }
        }

        private void Search(string value)
        {
            try
            {
                // Filters the default view, so the bound collection itself is never changed; if
                // the view is not a ListCollectionView, nothing happens.
                ListCollectionView collectionViewSource = CollectionViewSource.GetDefaultView(ListBox_List.ItemsSource) as ListCollectionView;
                if (collectionViewSource == null)
                    return;

                //当搜索条件发生了变化，重置筛选条件
                if (string.IsNullOrEmpty(value))
                    collectionViewSource.Filter = t => true;
                else
                    collectionViewSource.Filter = t =>
                    {
                        var rulesBackup = t as MKRulesBackup;
                        // The name test lower-cases both sides, while pinyin is compared with the
                        // upper-cased input. Example: typing "ab" matches BackupName "Abc" or a
                        // pinyin value that contains "AB".
                        return (rulesBackup != null && !string.IsNullOrEmpty(rulesBackup.BackupName)
                                            && rulesBackup.BackupName.ToLower()
                                                .Contains(value.ToLower())) ||
                           (rulesBackup != null && !string.IsNullOrEmpty(rulesBackup.pinyin)
                                            && rulesBackup.pinyin.Contains(value.ToUpper()));
                    };
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("筛选备份集报错：", ex);
            }
        }

        /// <summary>
        /// 获取多选选择所有的rule
        /// </summary>
        /// <returns></returns>
        private List<long> GetSelectedInputIndexs()
        {
            List<long> getSelectedInputIndexs = new List<long>();
            // Order follows the dictionary keys; only the keys are used, never the values.
            foreach (long item in BKRulesBackupDetail.SelectIndexDic.Keys)
            {
                getSelectedInputIndexs.Add(item);
            }
            return getSelectedInputIndexs;
        }

        /// <summary>
        /// 左侧编辑集UpdateRuleGled刷新数据，将刷新后备份集的集合显示到左侧区域
        /// </summary>
        public void InsertOrUpdateOrDeleteToLeftDisplay(MKRulesBackup mbackup, bool? ioruord)
        {
            // Works only when the list is bound to an ObservableCollection, so changes show at
            // once; otherwise it returns without effect.
            var mlist = this.ListBox_List.ItemsSource as ObservableCollection<MKRulesBackup>;
            if (mlist == null)
                return;
            // The tri-state argument picks the action: true appends, null copies only BackupStatus
            // onto the matching set, false removes the matching set. A uuid with no match leaves
            // the list unchanged.
            if (ioruord == true)
                mlist.Add(mbackup);
            else if (ioruord == null)
            {
                foreach (var item in mlist)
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
                MKRulesBackup mrule = null;
                foreach (var item in mlist)
                {
                    if (item.Backupuuid == mbackup.Backupuuid)
                    {
                        mrule = item;
                        break;
                    }
                }
                if (mrule == null)
                    return;
                mlist.Remove(mrule);
            }
        }

        /// <summary>
        /// 获取备份集列表数据
        /// </summary>
        public void LoadLeftDisplay(List<MKRulesBackup> mlist = null)
        {
            // Building the list runs on a thread-pool thread, and binding is marshalled back
            // through InvokeHelper on the main form.
            System.Threading.ThreadPool.QueueUserWorkItem(obj =>
            {
                ObservableCollection<MKRulesBackup> backupList = new ObservableCollection<MKRulesBackup>();
                // A passed list is copied into a new collection; without one, the sets are read
                // from the database.
                if (mlist != null)
                {
                    foreach (var item in mlist)
                    {
                        backupList.Add(item);
                    }
                }
                else
                    backupList = BKRulesBackup.GetOBCollection(_DBKey);

                // Statuses already known to the helper are applied to the new items before
                // binding, so in-progress states survive a reload.
                foreach (var mrule in backupList)
                {
                    if (KeywordRulesBackupHelper.BackupStatusDic.ContainsKey(mrule.Backupuuid))
                    {
                        EBackupStatus status = EBackupStatus.Normal;
                        KeywordRulesBackupHelper.BackupStatusDic.TryGetValue(mrule.Backupuuid, out status);
                        mrule.BackupStatus = status;
                    }
                }

                InvokeHelper.Invoke(SetMainManager.MainForm, () =>
                {
                    ListBox_List.SelectedValuePath = "Backupuuid";
                    ListBox_List.DisplayMemberPath = "BackupName";
                    ListBox_List.ItemsSource = backupList;
                    if (backupList.Count > 0)
                    {
                        // Setting SelectedIndex to its current value raises no SelectionChanged,
                        // so the handler is called directly when index 0 is already selected.
                        if (this.ListBox_List.SelectedIndex == 0)
                            ListBox_List_SelectionChanged(null, null);
                        else
                            ListBox_List.SelectedIndex = 0;
                    }
                    else
                    {
                        // With no sets left, the centre grid is cleared instead of showing the
                        // rules of a removed set.
                        KeywordRulesBackupHelper.ToClearDisplayCenter();
                    }
                }, "");

                // Runs on the worker thread after the bind has been queued; it marshals its own UI
                // update.
                AddLogicSetAfter();
            });
        }

        /// <summary>
        /// 设置主界面左侧展示区域
        /// </summary>
        private void SetKeywordDisplay(string backupUuid)
        {
            // Checked rows belong to the previous set or filter, so they are cleared before the
            // grid is redrawn.
            BKRulesBackupDetail.SelectIndexDic.Clear();
            KeywordRulesBackupHelper.CurrentBackupUuid = backupUuid;

            // Replaces rather than appends, so _sqlWheres always holds exactly one backup-id
            // condition. Example: selecting set "X" yields udfrulebackupid Equals "X".
            _sqlWheres["udfrulebackupid"] = new List<SqlWhere>() {new SqlWhere()
            {
                ColumnName = "udfrulebackupid",
                Connection = ConnectionSign.And,
                Search = SearchSign.Equals,
                Value =  backupUuid
            }};

            KeywordRulesBackupHelper.ToDisplayCenter(_DBKey);
        }

        public void SetItemStatus(string uuid, EBackupStatus bstatus)
        {
            // Sets the status of one listed set by uuid; it does nothing if the list is unbound or
            // no set matches.
            if (ListBox_List.ItemsSource == null)
                return;
            var mrules = this.ListBox_List.ItemsSource as IEnumerable<MKRulesBackup>;
            if (mrules == null)
                return;
            var find = mrules.FirstOrDefault(m => m.Backupuuid == uuid);
            if (find == null)
                return;
            find.BackupStatus = bstatus;
        }

        private void CustomeGridMenuToggleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ToggleButton toggleButton = e.OriginalSource as ToggleButton;                                                            //过滤
                // Only the header menu toggle named CustomeChangeMeunToggleButton, with its header
                // in Tag, opens the filter popup; other toggles in the grid are ignored.
                if (toggleButton != null && toggleButton.Tag != null && toggleButton.Name == "CustomeChangeMeunToggleButton")
                    CustomeChangeMeunToggleButton_Click(toggleButton);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("多功能表格控件：CustomeGridMenuToggleButton_Click", ex);
            }
        }

        private void CustomeChangeMeunToggleButton_Click(ToggleButton toggleButton)
        {
            DataGridColumnHeader cHeader = toggleButton.Tag as DataGridColumnHeader;
            if (cHeader == null)
                return;

            DataGridColumn navWidthColumn = cHeader.Column;
            if (navWidthColumn == null)
                return;

            string headText = navWidthColumn.Header.ToString();
            // The filter key is the column's SortMemberPath in lower case; for example, "RuleName"
            // becomes "rulename" and takes the text-filter branch below.
            string filterfield = navWidthColumn.SortMemberPath.ToLower();
            if (string.IsNullOrEmpty(filterfield))
                return;

            FilterEnum filterEnum = FilterEnum.TextFilter;

            List<FilterItem> _filterItem = new List<FilterItem>();
            // Previously confirmed items for this column pre-fill the popup; otherwise it starts
            // from an empty list.
            if (dic_FilterItems.ContainsKey(filterfield))
                _filterItem = dic_FilterItems[filterfield];

            switch (filterfield)
            {
                case "keywordtext":
                case "matchtext":
                case "rulename":
                    _popupFilter.FilterItemSource = ColumnSearchManager.GetKeywordSource(_filterItem);
                    _popupFilter.FilterSignSource = ColumnSearchManager.GetFilterSignSource(_filterItem);
                    break;
                case "deviceuuid":
                    // The device column uses an enum filter and sets no sign source; the three
                    // text columns keep TextFilter and set a sign source.
                    filterEnum = FilterEnum.EnumFilter;
                    _popupFilter.FilterItemSource = ColumnSearchManager.GetDeviceSource(_filterItem);
                    break;
            }
            // Rebound each time because the popup is static and may last have served another
            // window.
            _popupFilter.Sure_Delegate = Filter_Sure_Delegate;
            _popupFilter.Popup(filterfield, headText, toggleButton, filterEnum, 2);
        }

        private void AddLogicSetAfter()
        {
            // The text is read on the calling thread, here the LoadLeftDisplay worker, and only
            // the assignment goes to the UI thread.
            string occText = SetMainManager.GetFileOcc(SetMainManager.CurrentLogicSetId);
            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
                TextBlock_Occ.Text = occText;
            }, "");
        }

        private void UpdateLeftDisplay()
        {
            // Runs its body at most once per flag reset; later calls, or calls after the Sync
            // button, return here.
            if (_IsFrist)
                return;
            _IsFrist = true;

            if (ListBox_List.Items.Count > 0)
            {
                // Same reselect logic as in LoadLeftDisplay, but on the items already bound.
                if (this.ListBox_List.SelectedIndex == 0)
                    ListBox_List_SelectionChanged(null, null);
                else
                    ListBox_List.SelectedIndex = 0;
            }
            else
            {
                KeywordRulesBackupHelper.ToClearDisplayCenter();
            }
        }
    }
}
