/*
 * Runs a popup that lists keyword rule backups on the left and shows the keywords of the selected
 * backup in a grid on the right, from which the user restores chosen keywords. The constructor
 * hands the grid's copying, indexing, loading, sorting and selection work to static
 * KeywordRulesBackupHelper and BKRulesBackupDetail delegates. It then loads the backup list from
 * the local store on a worker thread and starts a server sync, whose callbacks add, update or
 * remove list items. Choosing a backup runs listCenter, which clears the selected indices,
 * replaces the backup condition in colSqlWhere and asks the helper to reload the grid. Column
 * filters add entries to the same dictionary, and GetSqlWhere flattens it. Restoring sends the
 * keys of BKRulesBackupDetail.SelectIndexDic along with the backup uuid.
 */
using Jw.ExControl;
using Jw.Login.V4;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding.SQLite;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.Controls.DataGridView;
using Pro.BidShenma.Client.ExControls.UserControls.Filter;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using FilterSign = MelriRio.Filter.FilterSign;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
  /// <summary>
  /// 公共出价-出价减价备份列表
  /// </summary>
  public partial class KeywordRulesBackupDetail : PopupWindow
  {
    private EditorImportRuleCommand mcommand = new EditorImportRuleCommand();
    DBKey currentDBKey = null;
    /// <summary>
    /// Static, so every window of this type shares one popup, and its sources and Sure_Delegate are
    /// reassigned each time a header opens it.
    /// </summary>
    private static PopupFilter filter = new PopupFilter();
    private bool aLoadSelect = false;//是否已全选加载
    /// <summary>
    /// Where conditions keyed by column name, so a column never has more than one entry. listCenter
    /// also stores the backup condition here under "wordStatus", so GetSqlWhere always includes it
    /// once a backup has been shown.
    /// </summary>
    private Dictionary<string, List<SqlWhere>> colSqlWhere = new Dictionary<string, List<SqlWhere>>();
    /// <summary>
    /// Last filter items chosen per column, kept so that reopening a column's filter shows them
    /// again.
    /// </summary>
    private Dictionary<string, List<FilterItem>> colFilterItem = new Dictionary<string, List<FilterItem>>();
    /// <summary>
    /// Set by the sync button before its sync starts, and by SyncFinished itself, so SyncFinished
    /// selects the first backup only once, and not at all if the user has already pressed sync.
    /// </summary>
    private bool ClickSync = false;//没全开进行加载数据

    public KeywordRulesBackupDetail(DBKey dbkey)
    {
      this.InitializeComponent();
      currentDBKey = dbkey;
      // The helper keeps this window and its list loader in static members, so the last window
      // constructed is the one the helper calls back into.
      KeywordRulesBackupHelper.RuleBackupDetail = this;
      KeywordRulesBackupHelper.LoadLeftData = LoadLeftDisplay;
      // The search box is given its callback only after Loaded, once the template parts it uses
      // exist.
      Loaded += (a, b) => { TextBox_Rule_Backup_Search.SetSearchInfo(TextBox_Search_Event); };
      ListBox_List.SelectionChanged += LeftDisplay_Change;
      Button_Cancle.Click += Button_Cancle_Click;
      Button_RestorePrice.Click += RestorePrice_Click;
      SelectAllCheck.Checked += SelectRow_Checked_ForHead;
      SelectAllCheck.Unchecked += SelectRow_Unchecked_ForHead;
      // Handles ToggleButton.Checked as it bubbles up from inside the grid, so the filter toggles
      // in column headers reach ColumnHeader_Click without being wired one by one.
      CustomeGridList.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(ColumnHeader_Click));
      aFilterControl.FilterHeaderCloseEvent += aFilterControl_FilterHeaderCloseEvent;
      aFilterControl.FilterClearEvent += aFilterControl_FilterClearEvent;
      Button_Sync.Click += Button_Synchronization_Click;
      Closing += Window_Closing;
      #region 设置控件
      CustomeGridList.SelectIndexDic = Bll.BidData.BKRulesBackupDetail.SelectIndexDic;
      CustomeGridList.MScrollBar = MyScrollBar;
      CustomeGridList.InitControl();
      CustomeGridList.GridCopyItem = KeywordRulesBackupHelper.CopyDetail;
      CustomeGridList.GridGetIndexByPost = KeywordRulesBackupHelper.GetBindingIndexRange;
      CustomeGridList.GridLoadDataByPost = KeywordRulesBackupHelper.LoadBindingPage;
      CustomeGridList.GridSetSelectValue = KeywordRulesBackupHelper.SetItemSelected;
      CustomeGridList.GridSortBindingDataIndex = KeywordRulesBackupHelper.SortHandler;
      CustomeGridList.GridSelectCountChanged = KeywordRulesBackupHelper.UpdateSelectAllState;
      Bll.BidData.BKRulesBackupDetail.GridClearMateInfo = KeywordRulesBackupHelper.ResetGridState;
      Bll.BidData.BKRulesBackupDetail.GridUpdateData = KeywordRulesBackupHelper.RefreshBindingCounts;
      Bll.BidData.BKRulesBackupDetail.GridUpdateSrcoll = KeywordRulesBackupHelper.UpdateScrollState;
      Bll.BidData.BKRulesBackupDetail.ToSelectAll = KeywordRulesBackupHelper.SyncSelectionFromIndex;
      this.PreviewMouseMove += CustomeGridList.ParentControl_PreviewMouseMove;//列表拖动效果

      #endregion
      // The local backup list is shown first, on a worker thread, and the server sync that follows
      // reports its changes through InsertOrUpdateOrDeleteToLeftDisplay and then SyncFinished.
      LoadLeftDisplay();
      KeywordRulesBackupHelper.SyncData(currentDBKey, InsertOrUpdateOrDeleteToLeftDisplay, SyncFinished);
    }
    private void DataGrid_CanExecute2(object sender, CanExecuteRoutedEventArgs e)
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
    private void DataGrid_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // Rebuilds the grid's selection from the index dictionary, the same call that runs when the
      // header box is checked.
      KeywordRulesBackupHelper.SyncSelectionFromIndex();
    }
    private void SelectRow_Checked_ForHead(object sender, RoutedEventArgs e)
    {
      KeywordRulesBackupHelper.SyncSelectionFromIndex();
    }
    private void SelectRow_Unchecked_ForHead(object sender, RoutedEventArgs e)
    {
      KeywordRulesBackupHelper.RemoveSelectTrueHandler();
    }
    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Unhooks the list loader so the helper no longer reloads the left list of a window that is
      // closing.
      KeywordRulesBackupHelper.LoadLeftData = null;
    }

    /// <summary>
    /// 从服务器同步数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Button_Synchronization_Click(object sender, RoutedEventArgs e)
    {
      // Set before the sync starts so SyncFinished returns early and does not reselect the first
      // backup after a manual sync.
      ClickSync = true;
      KeywordRulesBackupHelper.SyncData(currentDBKey, this.InsertOrUpdateOrDeleteToLeftDisplay, SyncFinished);
    }

    /// <summary>
    /// 得到where语句
    /// </summary>
    /// <returns></returns>
    public List<SqlWhere> GetSqlWhere()
    {
      // Concatenates every column's conditions, including the backup condition under "wordStatus",
      // in dictionary order. The result is empty only before any backup or filter has been
      // applied.
      List<SqlWhere> sqlWhereList = new List<SqlWhere>();
      foreach (var col in colSqlWhere)
        sqlWhereList.AddRange(col.Value);
      return sqlWhereList;
    }


    private void OnFilterChanged(string FilterColumn, FilterSign FilterSign, List<FilterItem> FilterItemList, FilterEnum filterFrom, string filterContext)
    {
      // CurrentFilter is assigned before the switch, because the where builders below are passed
      // only column names and not FilterItemList.
      ColumnSearchManager.CurrentFilter = new FilterItemCurrent
      {
        ColumnName = FilterColumn,
        FilterItemList = FilterItemList
      };
      colFilterItem[FilterColumn] = FilterItemList;
      List<SqlWhere> sqlWhereList = new List<SqlWhere>();

      switch (FilterColumn)
      {
        // The text columns build keyword-style conditions; wordproductname passes null as the
        // second argument, while the other two pass their own column name.
        case "wordkeyword":
          sqlWhereList = ColumnSearchManager.GetKeywordWhereList(FilterColumn, "wordkeyword");
          break;
        case "wordtitle":
          sqlWhereList = ColumnSearchManager.GetKeywordWhereList(FilterColumn, "wordtitle");
          break;
        case "wordproductname":
          sqlWhereList = ColumnSearchManager.GetKeywordWhereList(FilterColumn, null);
          break;
        case "worddevice":
          sqlWhereList = ColumnSearchManager.GetDeviceWhereList();
          break;
        // Any other column stores an empty condition list, so it adds nothing to GetSqlWhere.
        default:
          break;
      }
      colSqlWhere[FilterColumn] = sqlWhereList;

      SqlWhere sqlWhere = new SqlWhere();
      sqlWhere.Connection = ConnectionSign.Or;
      sqlWhere.Wheres = new List<SqlWhere>();
      foreach (var sqlW in colSqlWhere.Values)
        sqlWhere.Wheres.AddRange(sqlW);
      // Reloads the grid for the current backup with the new conditions; this also clears the
      // selected indices.
      listCenter(clickLeftItem);

      int ii;
      // When the loop finds no header for this column, ii ends equal to Count. For example, with
      // headers [wordtitle] and a new filter on worddevice, ii becomes 1 == Count and a label is
      // added. A column that already has a label keeps it.
      for (ii = 0; ii < aFilterControl.HeaderList.Count; ii++)
      {
        if (aFilterControl.HeaderList[ii].FilterColumn == FilterColumn)
        {
          break;
        }

      }

      if (ii >= aFilterControl.HeaderList.Count)
      {
        aFilterControl.HeaderList.Add(new FilterLabel
        {
          FilterContext = filterContext,
          FilterColumn = FilterColumn,
        });
        aFilterControl.InitNewFilterLabel();
      }

      aFilterControl.FilterClear.Visibility = Visibility.Visible;
      aFilterControl.Visibility = Visibility.Visible;
    }

    private void aFilterControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
    {
      try
      {
        // The sender is the label being closed; its FilterColumn names the entries to drop from
        // both dictionaries.
        FilterLabel item = sender as FilterLabel;
        if (colSqlWhere.ContainsKey(item.FilterColumn))
          colSqlWhere.Remove(item.FilterColumn);
        if (colFilterItem.ContainsKey(item.FilterColumn))
          colFilterItem.Remove(item.FilterColumn);

        // 从请求字段列表中减少一个
        for (int i = 0; i < aFilterControl.HeaderList.Count; i++)
        {
          if (aFilterControl.HeaderList[i].FilterColumn == item.FilterColumn)
          {   // 请求字段列表中相同字段，列表中移出
            // Only the first header with this column is removed, which matches OnFilterChanged
            // adding at most one per column.
            aFilterControl.HeaderList.RemoveAt(i);
            break;
          }
        }


        item.Visibility = Visibility.Collapsed;
        // The label is hidden and taken out of the panel, then the grid is reloaded without that
        // column's conditions.
        aFilterControl.MainWrapPanel.Children.Remove(item);
        listCenter(clickLeftItem);
      }
      catch (Exception ex)
      {
        BidShenmaClientLog.BidKeyword.Print.Error("删除筛选文字", ex);
      }
    }

    private void aFilterControl_FilterClearEvent(object sender, RoutedEventArgs e)
    {
      try
      {
        // Removes the first HeaderList.Count children of the panel, so this relies on the filter
        // labels being the panel's leading children, one per header.
        aFilterControl.MainWrapPanel.Children.RemoveRange(0, aFilterControl.HeaderList.Count);
        aFilterControl.HeaderList.Clear();
        // This also drops the "wordStatus" backup condition, but listCenter just below writes it
        // back.
        colSqlWhere.Clear();
        colFilterItem.Clear();
        listCenter(clickLeftItem);
      }
      catch (Exception ex)
      {
        BidShenmaClientLog.BidKeyword.Print.Error("删除筛选文字", ex);
      }
    }

    /// <summary>
    /// 将关键词备份恢复到原始关键词
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RestorePrice_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // Both a selected value and an MKRulesBackup item are needed, since the backup's uuid is
        // what the restore uses.
        if (ListBox_List.SelectedValue == null)
        {
          ExControls.Windows.MessageDialog.Show("没有需要恢复的备份");
          return;
        }
        MKRulesBackup backUp = ListBox_List.SelectedItem as MKRulesBackup;
        if (backUp == null)
        {
          ExControls.Windows.MessageDialog.Show("没有需要恢复的备份");
          return;
        }
        // Selected rows come from the keys of SelectIndexDic; an empty selection stops here with a
        // prompt.
        List<long> listSelect = GetSelect();
        if (listSelect == null || listSelect.Count <= 0)
        {
          ExControls.Windows.MessageDialog.Show("请选择你要恢复的关键词");
          return;
        }
        // Permission is checked only after the inputs are valid, and a failed check returns
        // without closing.
        if (!Confirmations.RightChecker.CheckCbpRightAlt(true)) return;
        // Only the tracking click depends on the restore result. The window closes with a true
        // result once the call returns without throwing, whatever it returned.
        if (EditorRuleCommand.SetBackupRules(currentDBKey, backUp.Backupuuid, listSelect))
          TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.关键词出价相关, 5003003,
            "恢复备份关键词出价按钮", "");
        DialogResult = true;
      }
      catch (Exception ex)
      {
        BidShenmaClientLog.BidKeyword.Print.Error("恢复指定备份", ex);
      }

    }

    private void OnConfirmDel(object sender, RoutedEventArgs e)
    {
      try
      {
        // Each delete button carries its backup in Tag, so this handler serves every row of the
        // left list.
        MKRulesBackup backUp = (sender as Button).Tag as MKRulesBackup;
        if (backUp == null)
        {
          ExControls.Windows.MessageDialog.Show("没有需要删除的备份");
          return;
        }
        if (ExControls.Windows.MessageDialog.Show("确认删除备份：" + backUp.BackupName + " 吗？",
            "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
        {
          FileSoftData_DelReq request = new FileSoftData_DelReq
          {
            fids = new List<string> { backUp.Backupuuid }

          };

          // The server file is deleted first. The local record is removed and the list reloaded
          // only when the server reports success; otherwise the server's description is shown in
          // the error label.
          var result = APIServiceV2.DelSoftDataFile(request);

          if (result.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.success)
          {
            BKRulesBackup.DeleteRulesBackup(currentDBKey, backUp.Backupuuid);
            LoadLeftDisplay();
          }
          else
            Lable_ErrorTs.Content = result.head.des;
        }
      }
      catch (Exception ex)
      {
        BidShenmaClientLog.Client.Print.Error("删除备份失败:", ex);
      }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Button_Cancle_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void OnSearch(object sender, RoutedEventArgs e)
    {
      try
      {
        MKRulesBackup backUp = (sender as Button).Tag as MKRulesBackup;
        if (backUp == null)
        {
          ExControls.Windows.MessageDialog.Show("没有需要修改的备份");
          return;
        }
        // Opens the backup editor for this uuid with the current name filled in, and reloads the
        // left list only when the editor returns true.
        KeywordRulesBackup keywordRuleBackup = new KeywordRulesBackup(currentDBKey, backUp.Backupuuid);
        keywordRuleBackup.Owner = this;
        keywordRuleBackup.TextBox_BackupName.Text = backUp.BackupName;
        if (keywordRuleBackup.ShowDialog().Value)
        {
          LoadLeftDisplay();
        }
      }
      catch (Exception ex)
      {
        BidShenmaClientLog.Client.Print.Error("修改备份失败:", ex);
      }
    }

    private void TextBox_Search_Event(string searchText)
    {
      try
      {
        // Filters the default view of the bound collection rather than the collection itself. A
        // null view means the list has no source yet.
        System.Windows.Data.ListCollectionView aa = (System.Windows.Data.ListCollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(ListBox_List.ItemsSource);

        if (aa == null)
        {
          //不存在左侧列表，所以不能操作
          return;
        }
        string text = searchText;
        if (string.IsNullOrEmpty(text))
        {
          // An empty search shows every backup.
          aa.Filter = p => true;
        }
        else
        {
          aa.Filter = item =>
          {
            var mitem = item as MKRulesBackup;
            // The name is matched case-insensitively. If that fails, pinyin is matched against the
            // upper-cased text without changing pinyin itself, so "ab" matches a name containing
            // "AB" or a pinyin containing "AB", but not a lower-case pinyin "ab".
            bool result = mitem != null && !string.IsNullOrEmpty(mitem.BackupName) && mitem.BackupName.ToLower().Contains(text.ToLower());
            if (!result)
            {
              result = mitem != null && !string.IsNullOrEmpty(mitem.pinyin) && mitem.pinyin.Contains(text.ToUpper());
            }
            return result;
          };
        }
      }
      catch (Exception ex)
      {
        BidShenmaClientLog.Client.Print.Error("搜索备份关键词", ex);

      }
    }
    private List<long> GetSelect()
    {
      List<long> listSelect = new List<long>();
      // The dictionary's keys are the selected row indices; its values are not used here.
      foreach (var idx in BKRulesBackupDetail.SelectIndexDic.Keys)
      {
        listSelect.Add(idx);
      }
      return listSelect;
    }

    /// <summary>
    /// 备份列表显示到左侧控件
    /// </summary>
    /// <param name="mlist"></param>
    public void LoadLeftDisplay(List<MKRulesBackup> mlist = null)
    {
      // Loading runs on the thread pool so reading the local store does not block the window.
      // Binding is marshalled to the main form afterwards.
      ThreadPool.QueueUserWorkItem((obj) =>
      {
        ObservableCollection<MKRulesBackup> backupList = new ObservableCollection<MKRulesBackup>();
        // A given list is copied into a new collection; without one, the backups are read from the
        // local store for currentDBKey.
        if (mlist != null)
        {
          foreach (var backup in mlist)
          {
            backupList.Add(backup);
          }
        }
        else
          backupList = BKRulesBackup.GetOBCollection(currentDBKey);
        foreach (var item in backupList)
        {
          // A status recorded in the helper's BackupStatusDic overrides the stored status, so
          // backups whose status is being tracked show it after a reload.
          if (KeywordRulesBackupHelper.BackupStatusDic.ContainsKey(item.Backupuuid))
          {
            EBackupStatus bstatus = EBackupStatus.无;
            KeywordRulesBackupHelper.BackupStatusDic.TryGetValue(item.Backupuuid, out bstatus);
            item.BackupStatus = bstatus;
          }
        }
        Client.Common.InvokeHelper.Invoke(SetMainManager.MainForm, () =>
        {
          ListBox_List.SelectedValuePath = "Backupuuid";
          ListBox_List.DisplayMemberPath = "BackupName";
          ListBox_List.ItemsSource = backupList;
          if (backupList.Count > 0)
          {
            // When index 0 is already selected, setting it again raises no SelectionChanged, so
            // LeftDisplay_Change is called directly to refresh the grid. An empty list clears the
            // grid instead.
            if (ListBox_List.SelectedIndex == 0)
              LeftDisplay_Change(null, null);
            else
              ListBox_List.SelectedIndex = 0;
          }
          else
            KeywordRulesBackupHelper.ToClearDisplayCenter();
        }, "");
        // Runs on the worker thread after the binding request. ShowFileOcc computes its text there
        // and marshals only the assignment.
        ShowFileOcc();
      });
    }


    /// <summary>
    /// 根据备份数据新增、修改或删除左侧备份列表项
    /// </summary>
    /// <param name="mbackup"></param>
    /// <param name="ioruord"></param>
    public void InsertOrUpdateOrDeleteToLeftDisplay(MKRulesBackup mbackup, bool? ioruord)
    {
      // Reads ListBox_List, so it must run on the UI thread. Before the first load has bound a
      // collection it does nothing.
      ObservableCollection<MKRulesBackup> backupList = ListBox_List.ItemsSource as ObservableCollection<MKRulesBackup>;
      if (backupList == null)
      {
        return;
      }
      // true adds, null updates only the status of the first item with the same uuid, and false
      // removes that item. An unknown uuid on update or delete is ignored.
      if (ioruord == true)//新增
      {
        backupList.Add(mbackup);
      }
      else if (ioruord == null)//修改
      {
        foreach (var item in backupList)
        {
          if (item.Backupuuid == mbackup.Backupuuid)
          {
            item.BackupStatus = mbackup.BackupStatus;
            break;
          }
        }
      }
      else//删除
      {
        MKRulesBackup backupItem = null;
        foreach (var item in backupList)
        {
          if (item.Backupuuid == mbackup.Backupuuid)
          {
            backupItem = item;
            break;
          }
        }
        if (backupItem == null)
          return;
        backupList.Remove(backupItem);
      }
    }

    /// <summary>
    /// Uuid of the backup last chosen in the left list; filter changes reload the grid with it.
    /// </summary>
    string clickLeftItem = "";
    void listCenter(string uuid)
    {
      // Selections belong to the previous grid contents, so they are cleared before the helper
      // reloads the grid.
      Pro.BidShenma.Bll.BidData.BKRulesBackupDetail.SelectIndexDic.Clear();
      KeywordRulesBackupHelper.CurrentBackupUuid = uuid;
      // Replaces the backup condition each time, so only one "wordStatus" entry ever exists.
      // Conditions set on other columns stay in place across backup switches.
      colSqlWhere["wordStatus"] = new List<SqlWhere>
      {
         new SqlWhere
         {
           ColumnName="wordStatus",
           Connection=ConnectionSign.Or,//匹配符
           Search=SearchSign.LIKE,//搜索符
           Value = uuid,
         }
      };
      KeywordRulesBackupHelper.ToDisplayCenter(currentDBKey);
    }

    /// <summary>
    /// 开始执行备份的时候设置备份当前的执行状态
    /// </summary>
    /// <param name="uuid"></param>
    /// <param name="bstatus"></param>
    public void SetItemStatus(string uuid, EBackupStatus bstatus)
    {
      // Silently does nothing when the list is not bound yet or holds no backup with this uuid.
      if (this.ListBox_List.ItemsSource == null)
        return;
      ObservableCollection<MKRulesBackup> itemList = this.ListBox_List.ItemsSource as ObservableCollection<MKRulesBackup>;
      if (itemList == null)
        return;
      MKRulesBackup backup = itemList.FirstOrDefault(m => m.Backupuuid == uuid);
      if (backup == null)
        return;
      backup.BackupStatus = bstatus;
    }

    #region 单纯的列表展示形式
    private void ColumnHeader_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        ToggleButton toggleButton = e.OriginalSource as ToggleButton;
        // Only header toggles named "StateCol" whose Tag is the column header open a filter; every
        // other Checked event bubbling out of the grid is ignored.
        if (toggleButton == null || toggleButton.Tag == null || toggleButton.Name != "StateCol")
          return;
        DataGridColumnHeader gridheader = toggleButton.Tag as DataGridColumnHeader;
        if (gridheader == null)
          return;
        DataGridColumn header = gridheader.Column;
        if (header == null)
          return;
        string headName = header.Header.ToString();
        // The column name is lower-cased before it is compared, so every case label here is
        // written in lower case.
        string colName = header.SortMemberPath.ToLower();
        if (string.IsNullOrEmpty(colName))
          return;
        FilterEnum filterFrom = FilterEnum.TextFilter;
        List<FilterItem> filterItems = new List<FilterItem>();
        if (colFilterItem.ContainsKey(colName))
          filterItems = colFilterItem[colName];
        // Text columns get item and sign sources built from the column's saved items, and
        // worddevice uses an enum filter. Any other column keeps whatever sources the shared popup
        // last had.
        switch (colName)
        {
          case "wordkeyword":
          case "wordtitle":
          case "wordproductname":
            filter.FilterItemSource = ColumnSearchManager.GetSrcFilterItems(filterItems);
            filter.FilterSignSource = ColumnSearchManager.GetSrcFilterSigns(filterItems);
            break;
          case "worddevice":
            filterFrom = FilterEnum.EnumFilter;
            filter.FilterItemSource = ColumnSearchManager.GetDeviceSource(filterItems);
            break;
        }
        // OnFilterChanged receives the chosen items when the popup is confirmed.
        filter.Sure_Delegate = OnFilterChanged;
        filter.Popup(colName, headName, toggleButton, filterFrom, 2);
      }
      catch (Exception ex)
      {
        BidShenmaClientLog.BidKeyword.Print.Error("展示筛选窗口", ex);
      }
    }

    #endregion

    #region 内部事件处理


    private void LeftDisplay_Change(object sender, SelectionChangedEventArgs e)//左侧点击备份名称
    {
      // Also reached with null arguments from LoadLeftDisplay and SyncFinished; SelectedValue is
      // the Backupuuid set as SelectedValuePath.
      if (ListBox_List.SelectedValue == null)
        return;
      SelectAllCheck.IsChecked = false;//这里的操作是防止加载数据很慢全部按钮没有全选而默认加载出来的数据选中状态bug，这里先全部取消选中，等加载完成后全选
      clickLeftItem = ListBox_List.SelectedValue.ToString();
      listCenter(clickLeftItem);
      // Checking the box raises SelectRow_Checked_ForHead, which reapplies select-all to the newly
      // loaded rows.
      SelectAllCheck.IsChecked = true;
    }
    #endregion

    /// <summary>
    /// 助手联动展示备份列表中恢复数字
    /// </summary>
    private void ShowFileOcc()
    {
      // The text is fetched for the backup table on the calling thread, and only the TextBlock
      // update is marshalled to the main form.
      string occText = SetMainManager.GetFileOcc(DhcConstDataEditorRuleBackup.DATABASE_TABLE_RULESBACKUP);
      Client.Common.InvokeHelper.Invoke(SetMainManager.MainForm, () =>
      {
        TextBlock_Occ.Text = occText;
      }, "");
    }

    /// <summary>
    /// 完成同步的时候进行回调，继续传递回调函数到数据列表，从远程加载数据到本地
    /// </summary>
    /// <returns></returns>
    private void SyncFinished()
    {
      // The first completion after construction selects the first backup, like LoadLeftDisplay
      // does. Once ClickSync is true, later completions return here.
      if (ClickSync)
        return;
      ClickSync = true;
      if (this.ListBox_List.Items.Count > 0)
      {
        if (ListBox_List.SelectedIndex == 0)
          LeftDisplay_Change(null, null);
        else
          ListBox_List.SelectedIndex = 0;
      }
      else
        KeywordRulesBackupHelper.ToClearDisplayCenter();
    }
  }
}
