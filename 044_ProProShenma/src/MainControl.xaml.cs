/*
 * Hosts the main management view: an account/plan/group navigation tree, a saved-search tree, a
 * tab control of per-material grids and a report date selector. The constructor registers the
 * control as MainManager.Main and wires every handler. Loaded fills the trees on pool threads and
 * selects an account. Selecting an account in the tree resolves it from
 * ShenmaGlobal.CurrentUserList, makes it the current user and has MainManager download or refresh
 * grid data. Tab switches map the shown TabItem to a DataType through CurrentTabType, and refresh,
 * tracking and export calls use that value. Shared state lives in ShenmaGlobal (CurrentDBKey,
 * CurrentUser, FilterArgs) and MainManager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pro.Analytics;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Common.Extensions;

using MelriRio;
using MelriRio.Component;

using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProShenma.Command;
using Pro.ProShenma.Manager;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using ManagerISettingItem = Pro.ProjectInterfaces.ManagerISettingItem;

namespace Pro.ProShenma
{
    public partial class MainControl : UserControlTemplate
    {
        /// <summary>
        /// Each control gets its own new string here, so locking on it only serializes the
        /// DataStatus.C branch of this control's tree selection handler.
        /// </summary>
        private string DownGridDataLock = Pro.Common.MyTools.NewGuid();

        #region 变量

        /// <summary>
        /// Raised only after a tab switch that happens while ShenmaGlobal.CurrentDBKey is set. The
        /// sender is the newly added TabItem.
        /// </summary>
        public event EventHandler TabSelctionChanged;

        /// <summary>
        /// Set at the end of the first Loaded pool work item, from that pool thread. Until then,
        /// switching to the Account tab does not refresh the account report, and later Loaded calls
        /// take the shorter path.
        /// </summary>
        public bool IsLoadedDone = false;

        /// <summary>
        /// Created on first use in MainControl_SettingChanged_Event. It stays null until a settings
        /// change arrives.
        /// </summary>
        private List<ISettingItem> _accountList;

        /// <summary>
        /// The tab whose grid is actually shown. When a container tab (advanced idea or sublink) is
        /// selected, this holds the inner tab last chosen inside it instead.
        /// </summary>
        private TabItem _CurentTabControl;
        /// <summary>
        /// The last selected of the Phone, Sublink and APP tabs. It is null until one of them has
        /// been selected.
        /// </summary>
        private TabItem _CurrentSublinkTabItem;
        /// <summary>
        /// The last selected of the four advanced idea tabs. It is null until one of them has been
        /// selected.
        /// </summary>
        private TabItem _CurrentAdvanceIdeaTabItem;
        /// <summary>
        /// Cache that the CurrentTabType getter updates on every read. The tab selection handler
        /// reads this field directly, right after calling the getter.
        /// </summary>
        private DataType _CurrentTabType;

        /// <summary>
        /// The account found for the selected tree account node, after InitUserInfo. The plan/group
        /// search uses it to scope its queries and refuses to run while it is null.
        /// </summary>
        private ISettingItem user;

        #endregion 变量

        /// <summary>
        /// InitializeComponent must run first because the named elements it creates are subscribed
        /// to below. Registering MainManager.Main lets other code reach this control, for example
        /// the report combo reset queued in LeftRecordView_SelectionChanged.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();
            this.Loaded += MainControl_Loaded;
            //设置临时全局
            MainManager.Main = this;
            // A new CopyEditor replaces the global one each time a MainControl is constructed.
            ShenmaGlobal.ProCopyEditor = new CopyEditor();
            //绑定设置保存成功事件
            SettingChanged_Event += MainControl_SettingChanged_Event;
            //绑定选项卡切换事件
            CenterTabControl.SelectionChanged += CenterTabControl_SelectionChanged;
            LeftRecordView.SelectionChanged += LeftRecordView_SelectionChanged;
            LeftSearchView.SelectionChanged += LeftSearchView_SelectionChanged;
            LeftSearchView.MouseDoubleClick += LeftSearchView_MouseDoubleClick;

            // These are plain assignments rather than +=, so they replace any handler set earlier
            // on Navigate_Control.
            Navigate_Control.AccountClickEvent = NavigateAccountClick;
            Navigate_Control.PlanClickEvent = NavigatePlanClick;
            
            ComboBox_ReportDate.CustomDataChangedEvent += ComboBox_ReportDate_CustomDataChangedEvent;
            // The lower bound is a fixed start date. The upper bound is yesterday, so a custom
            // range can never include today.
            ComboBox_ReportDate.SelectableDateStart = new DateTime(2014, 5, 1);
            ComboBox_ReportDate.SelectableDateEnd = DateTime.Now.Date.AddDays(-1); //自定义日期需选-1天
            ComboBox_ReportDate.Message = "注:自定义日期仅能查看从2014年5月1日开始跨度为1年的报告数据";

            // Opening the splitter narrows it to 10 and closing it widens it to 20, as set in the
            // two handlers below.
            Grid_Spliter.OpenEvent += Grid_Spliter_OpenEvent;
            Grid_Spliter.CloseEvent += Grid_Spliter_CloseEvent;

            Manage_TreeSearch.event_DoSearch += Manage_TreeSearch_event_DoSearch;
            Manage_TreeSearch.event_Selected += Manage_TreeSearch_event_Selected;

            // Both buttons always pass DataType.Account, whichever tab is shown.
            Btn_Upload.Click += (s, e) => MiredorCommands.UploadDataComand.Execute(DataType.Account);
            But_Down.Click += (s, e) => MiredorCommands.DownloadDataComand.Execute(DataType.Account);
        }

       

        /// <summary>
        /// The sender is the selected SearchModel rather than the search control, so it must be a
        /// SearchModel. Results are built in Manage_TreeSearch_event_DoSearch.
        /// </summary>
        private void Manage_TreeSearch_event_Selected(object sender, EventArgs e)
        {
            SearchModel ss = sender as SearchModel;
            switch (ss.ModelType)
            {
                case ESearchModelType.EAccount: TreeViewManager.SelectAccount(ss.ItemUuid); break;
                case ESearchModelType.EPlan: TreeViewManager.SelectPlan(ss.ItemUuid); break;
                // A group is located through its plan, so both ParentUuid (filled from the
                // EGroup.ParentUuid column) and the group's own Uuid are passed.
                case ESearchModelType.EGroup: TreeViewManager.SelectGroup(ss.ParentUuid, ss.ItemUuid); break;
                default: break;
            }
        }

        /// <summary>
        /// 导航树搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Manage_TreeSearch_event_DoSearch(object sender, RoutedEventArgs e)
        {
            // The event comes from a toggle button whose Tag chooses the scope, either "Account"
            // or "PlanGroup". A source that is not a ToggleButton is ignored.
            System.Windows.Controls.Primitives.ToggleButton tb = e.OriginalSource as System.Windows.Controls.Primitives.ToggleButton;
            if (tb == null) return;  
            if (tb.Tag.ToString() == "Account")
            {
                // The click is tracked before the empty-text check, so empty searches are counted
                // too.
                TrackingManager.Click(TrackingModuleCode.Shenma_Center, 4, "导航树搜索账户");

                if (string.IsNullOrEmpty(Manage_TreeSearch.TreeSearchValue)) return;

                // Each search assigns a new collection instead of clearing the old one, so the
                // bound results view is replaced wholesale.
                Manage_TreeSearch.Tree_Search_Source = new ObservableCollection<SearchModel>();
                var list = ManagerISettingItem.ManagerISetting.GetList(DBKey.UserNameIndex);
                // Case-insensitive substring match over the settings items listed by
                // DBKey.UserNameIndex, keeping only IsCommon items. For example, typing "ab"
                // matches an account named "MyAbc".
                var result = list.Where(item => item.AccountName.ToLower().Contains(Manage_TreeSearch.TreeSearchValue.ToLower()) && item.IsCommon);
                foreach (var item in result)
                {
                    SearchModel search = new SearchModel();
                    search.ItemName = item.AccountName;
                    search.ItemID = item.AccountID;
                    search.ItemUuid = item.AccountUuid;
                    search.ModelType = ESearchModelType.EAccount; 
                    Manage_TreeSearch.Tree_Search_Source.Add(search);
                }
            }
            // The plan/group search works inside the selected account only, so it returns early
            // when no account is selected or the text is empty.
            if (tb.Tag.ToString() == "PlanGroup")
            {
                TrackingManager.Click(TrackingModuleCode.Shenma_Center, 5, "导航树搜索计划");
                if (string.IsNullOrEmpty(Manage_TreeSearch.TreeSearchValue) || user == null) return;
                // Expands the tree node whose Id, as a string, equals the selected account's
                // AccountID. Nodes are matched by ID, not by Uuid.
                foreach (EditorTreeModel item in LeftRecordView.MyTreeView.Items)
                {
                    if (item.Id.ToString() == user.AccountID)
                    {
                        item.IsExpanded = true;
                    }
                }
                // The results are replaced before AccountID is checked, so a null AccountID leaves
                // an empty result list.
                Manage_TreeSearch.Tree_Search_Source = new ObservableCollection<SearchModel>();
                if (user.AccountID != null)
                {
                    // The same key (type ShenmaPlan, keyed by the account ID) is passed to both
                    // the plan reader and the group reader below.
                    DBKey key = new DBKey() { Type = DBType.ShenmaPlan, Key = user.AccountID };
                    List<SqlWhere> sqlwhere = new List<SqlWhere>();
                    SqlWhere where = new SqlWhere();
                    where.ColumnName = EPlan.Name.ToString();//"Name"
                    where.Connection = ConnectionSign.OR;
                    where.Search = SearchSign.Like;
                    where.Value = "%" + Manage_TreeSearch.TreeSearchValue + "%";
                    sqlwhere.Add(where);
                    SqlSort order = new SqlSort();
                    order.ColumnName = EPlan.Name.ToString();//"Name";
                    order.Order = Order.Asc;
                    // Only the three listed columns are read, and rows come sorted by name
                    // ascending. A plan's parent is the account itself, so ParentID and ParentUuid
                    // come from the selected user rather than from the row.
                    BPlan.GetDataReader(key, sqlwhere, new List<SqlSort>() { order }, null, null, (System.Data.Common.DbDataReader reader) =>
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                SearchModel search = new SearchModel();
                                search.ItemName = reader[EPlan.Name.ToString()].ToString();
                                search.ParentID = user.AccountID;
                                search.ParentUuid = user.AccountUuid;
                                search.ItemID = reader[EPlan.PlanID.ToString()].ToString();
                                search.ItemUuid = reader[EPlan.Id.ToString()].ToString();
                                search.ModelType = ESearchModelType.EPlan;
                                Manage_TreeSearch.Tree_Search_Source.Add(search);
                            }
                        }
                    }, EPlan.Name, EPlan.PlanID, EPlan.Id);
                    // This is a second, separate query, so all matching plans are listed first and
                    // then all matching groups, each block sorted by name. Group rows carry their
                    // own parent columns.
                    SqlWhere where2 = new SqlWhere();
                    where2.ColumnName = EGroup.Name.ToString();//"Name"
                    where2.Connection = ConnectionSign.OR;
                    where2.Search = SearchSign.Like;
                    where2.Value = "%" + Manage_TreeSearch.TreeSearchValue + "%";
                    SqlSort order2 = new SqlSort();
                    order2.ColumnName = EGroup.Name.ToString();//"Name";
                    order2.Order = Order.Asc;
                    BGroup.GetDataReader(key, new List<SqlWhere>() { where2 }, new List<SqlSort>() { order2 }, null, null, (System.Data.Common.DbDataReader reader) =>
                    {
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                SearchModel search = new SearchModel();
                                search.ItemName = reader[EGroup.Name.ToString()].ToString();
                                search.ParentID = reader[EGroup.ParentID.ToString()].ToString();
                                search.ParentUuid = reader[EGroup.ParentUuid.ToString()].ToString();
                                search.ItemID = reader[EGroup.GroupID.ToString()].ToString();
                                search.ItemUuid = reader[EGroup.Id.ToString()].ToString();
                                search.ModelType = ESearchModelType.EGroup;
                                Manage_TreeSearch.Tree_Search_Source.Add(search);
                            }
                        }
                    }, EGroup.Name, EGroup.ParentID, EGroup.ParentUuid, EGroup.GroupID, EGroup.Id);
                }
            }
        }

        /// <summary>
        /// 当前选中的TabType
        /// </summary>
        public DataType CurrentTabType
        {
            // Compares the current tab's Name against each known tab in turn. Names are distinct,
            // so at most one branch assigns. If none matches, the previous cached value is
            // returned unchanged. A null current tab gives Default, for example when a container
            // tab is selected before any of its inner tabs. Any exception is logged and also
            // yields Default.
            get
            {
                try
                {
                    if (_CurentTabControl != null)
                    {
                        if (_CurentTabControl.Name == AdvancedAPPTab.Name)
                        {
                            _CurrentTabType = DataType.AdvancedAPP;
                        }
                        if (_CurentTabControl.Name == AdvancedCssTab.Name)
                        {
                            _CurrentTabType = DataType.AdvancedCss;
                        }
                        if (_CurentTabControl.Name == AdvancedImgLinkTab.Name)
                        {
                            _CurrentTabType = DataType.AdvancedImgLink;
                        }
                        if (_CurentTabControl.Name == AdvancedGoldenTab.Name)
                        {
                            _CurrentTabType = DataType.AdvancedGold;
                        }
                        if (_CurentTabControl.Name == IdeaTab.Name)
                        {
                            _CurrentTabType = DataType.Idea;
                        }
                        if (_CurentTabControl.Name == SublinkTab.Name)
                        {
                            _CurrentTabType = DataType.Sublink;
                        }
                        if (_CurentTabControl.Name == PhoneTab.Name)
                        {
                            _CurrentTabType = DataType.Phone;
                        }
                        if (_CurentTabControl.Name == APPTab.Name)
                        {
                            _CurrentTabType = DataType.APP;
                        }
                        if (_CurentTabControl.Name == KeywordTab.Name)
                        {
                            _CurrentTabType = DataType.Keyword;
                        }
                        if (_CurentTabControl.Name == GroupTab.Name)
                        {
                            _CurrentTabType = DataType.Group;
                        }
                        if (_CurentTabControl.Name == PlanTab.Name)
                        {
                            _CurrentTabType = DataType.Plan;
                        }
                        if (_CurentTabControl.Name == AccountTab.Name)
                        {
                            _CurrentTabType = DataType.Account;
                        }
                        if (_CurentTabControl.Name == AdvancedSeniorProduct.Name)
                        {
                            _CurrentTabType = DataType.AdvancedSeniorProduct;
                        }
                    }
                    else
                    {
                        _CurrentTabType = DataType.Default;
                    }
                }
                catch (Exception ex)
                {

                    MyLog.Shenma.Print.Error("Error CurrentTabType", ex);
                    _CurrentTabType = DataType.Default;
                }
                return _CurrentTabType;
            }
        }

        /// <summary>
        /// Set from the export button's Tag. An unknown Tag leaves the value from the previous
        /// export, or the enum default before any export.
        /// </summary>
        private ShenmaEnum.Operate ExportType { get; set; }

        #region 属性

        public List<ISettingItem> AccountList
        {
            get { return _accountList; }
            set { _accountList = value; }
        }

        /// <summary>
        /// Falls back to the first item of CenterTabControl and stores it in _CurentTabControl. As
        /// a result, reading this property also changes what CurrentTabType reports.
        /// </summary>
        public TabItem CurrentTabControl
        {
            get
            {
                if (_CurentTabControl == null && CenterTabControl.HasItems)
                {
                    return _CurentTabControl = CenterTabControl.Items[0] as TabItem;
                }
                return _CurentTabControl;
            }
        }

        #endregion 属性

        /// <summary>
        /// 初始化报告下拉框数据
        /// </summary>
        /// <param name="item">若传入该值，则使用该值覆盖原下拉框</param>
        public void InitReportDateComboBoxSource(MReportDateComboBoxItem item = null)
        {
            // With an item, the combo list becomes that single item, selected by its Uuid. Without
            // one, the combo rebuilds its own list. The catch rethrows unchanged.
            try
            {
                if (item != null)
                {
                    ComboBox_ReportDate.SetCustomDateList(new List<MReportDateComboBoxItem>() { item }, item.Uuid);
                }
                else
                {
                    ComboBox_ReportDate.SetCustomDateList();
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        #region 场景事件

        /// <summary>
        /// Ignored until MainManager.MainTree exists, that is, before the tree has been built.
        /// </summary>
        public void NavigateAccountClick(object tag, NavigateEventArgs args)
        {
           if (MainManager.MainTree != null)
            TreeViewManager.SelectAccount(args.Uuid);
        }

        public void NavigatePlanClick(object tag, NavigateEventArgs args)
        {

            if (MainManager.MainTree != null)
             TreeViewManager.SelectPlan(args.Uuid);
        }

        #endregion 场景事件

        #region 基本操作方法

        /// <summary>
        /// 选项卡切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CenterTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event, so selections in nested selectors such as grids
            // or combo boxes also bubble here. Only additions that are TabItems are handled.
            if (e.AddedItems.Count > 0)
            {
                TabItem item = e.AddedItems[0] as TabItem;

                if (item != null)
                {
                    // Remembers which inner tab was last chosen inside each container tab, so the
                    // container can be resolved later.
                    if (item.Name == PhoneTab.Name || item.Name == SublinkTab.Name || item.Name == APPTab.Name)
                    {
                        _CurrentSublinkTabItem = item;
                    }
                    else if (item.Name == AdvancedCssTab.Name || item.Name == AdvancedAPPTab.Name || item.Name == AdvancedImgLinkTab.Name || item.Name == AdvancedGoldenTab.Name)
                    {
                        _CurrentAdvanceIdeaTabItem = item;
                    }
                    // Selecting a container tab resolves to its remembered inner tab. If no inner
                    // tab has been chosen yet, the current tab becomes null and CurrentTabType
                    // becomes Default.
                    if (item.Name == AdvancedIdeaMainTab.Name)
                    {
                        _CurentTabControl = _CurrentAdvanceIdeaTabItem;
                    }
                    else if (item.Name == SublinkMainTab.Name)
                    {
                        _CurentTabControl = _CurrentSublinkTabItem;
                    }
                    else
                    {
                        _CurentTabControl = item;
                    }
                    // The CurrentTabType getter called here refreshes _CurrentTabType, which the
                    // next check reads directly. This call must therefore stay before that check.
                    if (IsLoadedDone && CurrentTabType == DataType.Account)
                    {
                        MainManager.Main.AccountCenter.DoReportDisplay();
                    }
                    if(_CurrentTabType != DataType.Default)
                    {
                        // The tracking code is 100 plus the enum's integer value, and the label
                        // comes from the enum's attached binder data.
                        TrackingManager.Show(TrackingModuleCode.Shenma_Center, 100 + (int)_CurrentTabType, _CurrentTabType.GetAttachBinderData());
                    }
                    // The shared report combo is hidden on the Account tab, because AccountCenter
                    // keeps its own report date selector.
                    if (CurrentTabType == DataType.Account)
                    {
                        ComboBox_ReportDate.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        ComboBox_ReportDate.Visibility = System.Windows.Visibility.Visible;
                    }

                    if (ShenmaGlobal.CurrentDBKey != null)
                    {
                        // The refresh uses MainManager.CurrentDataType, not CurrentTabType.
                        // Nothing is refreshed and no event is raised while no account key is set.
                        MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, MainManager.CurrentDataType, ShenmaGlobal.FilterArgs);
                        if (TabSelctionChanged != null) TabSelctionChanged(e.AddedItems[0], e);
                    }
                }
            }
        }



        /// <summary>
        /// 更新报告
        /// </summary>
        private void ComboBox_ReportDate_CustomDataChangedEvent(object sender, CustomDataChangedEventArgs args)
        {
            // The tracking code is 1100 plus the current data type's integer value.
            TrackingManager.Click(TrackingModuleCode.Shenma_Center, (long) (1100 + MainManager.CurrentDataType), MainManager.CurrentDataType.GetAttachBinderData() + "更新报告");
            bool flag = false;
            // The Empty item turns reports off: every center hides its report columns, export is
            // disabled and no data is fetched.
            if (args.Item.ItemType == MReportDateComboBoxItemType.Empty)
            {
                flag = false;
                ComboBox_ReportDate.ToolTip = "查看统计报告";
            }
            else
            {
                if (args.IsNew)
                {
                    // A newly defined custom range is installed as the combo's only item and
                    // selected. This branch does not fetch a report.
                    InitReportDateComboBoxSource(args.Item);
                }
                else if (ShenmaGlobal.CurrentUser != null)
                {
                    // An existing range with a current user fetches the materials report for that
                    // range and then forces a refresh. Without a current user, nothing is fetched,
                    // but reports are still shown.
                    DateTime start = args.Item.StartDateTime;
                    DateTime end = args.Item.EndDateTime;
                    ComboBox_ReportDate.ToolTip = string.Format("{0} - {1}", start.ToString("yyyy年MM月dd日"), end.ToString("yyyy年MM月dd日"));

                    ComandManager manager = new ComandManager(ShenmaGlobal.CurrentDBKey);
                    manager.GetMaterialsReportComand(ShenmaGlobal.CurrentUser, start, end);
                    MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, MainManager.CurrentDataType, ShenmaGlobal.FilterArgs, true);

                }
                flag = true;
            }
            // All eleven centers receive the same flag, so report columns are shown or hidden
            // together.
            PlanCenter.SetReportVisibility(flag);
            GroupCenter.SetReportVisibility(flag);
            IdeaCenter.SetReportVisibility(flag);
            KeyWordCenter.SetReportVisibility(flag);
            SublinkCenter.SetReportVisibility(flag);
            PhoneCenter.SetReportVisibility(flag);
            APPCenter.SetReportVisibility(flag);
            AdvancedAPPCenter.SetReportVisibility(flag);
            AdvancedCssCenter.SetReportVisibility(flag);
            AdvancedGoldenCenter.SetReportVisibility(flag);
            AdvancedImgLinkCenter.SetReportVisibility(flag);
            ExportReport.IsEnabled = flag;
            if (flag)
            {
                // DataGrid.ScrollIntoView with a null item brings only the given column into view,
                // here the last column of each listed grid.
                GroupCenter.CenterGroupGrid.ScrollIntoView(null, this.GroupCenter.CenterGroupGrid.Columns[this.GroupCenter.CenterGroupGrid.Columns.Count - 1]);
                PlanCenter.CenterPlanGrid.ScrollIntoView(null, this.PlanCenter.CenterPlanGrid.Columns[this.PlanCenter.CenterPlanGrid.Columns.Count - 1]);
                IdeaCenter.CenterIdeaGrid.ScrollIntoView(null, this.IdeaCenter.CenterIdeaGrid.Columns[this.IdeaCenter.CenterIdeaGrid.Columns.Count - 1]);
                KeyWordCenter.CenterKeyWordGrid.ScrollIntoView(null, this.KeyWordCenter.CenterKeyWordGrid.Columns[this.KeyWordCenter.CenterKeyWordGrid.Columns.Count - 1]);
                SublinkCenter.CenterSublinkGrid.ScrollIntoView(null, this.SublinkCenter.CenterSublinkGrid.Columns[this.SublinkCenter.CenterSublinkGrid.Columns.Count - 1]);
                PhoneCenter.CenterPhoneGrid.ScrollIntoView(null, this.PhoneCenter.CenterPhoneGrid.Columns[this.PhoneCenter.CenterPhoneGrid.Columns.Count - 1]);
                APPCenter.CenterAPPGrid.ScrollIntoView(null, this.APPCenter.CenterAPPGrid.Columns[this.APPCenter.CenterAPPGrid.Columns.Count - 1]);
                AdvancedAPPCenter.CenterAdvancedAPPGrid.ScrollIntoView(null, this.AdvancedAPPCenter.CenterAdvancedAPPGrid.Columns[this.AdvancedAPPCenter.CenterAdvancedAPPGrid.Columns.Count - 1]);
                AdvancedCssCenter.CenterAdvancedCssGrid.ScrollIntoView(null, this.AdvancedCssCenter.CenterAdvancedCssGrid.Columns[this.AdvancedCssCenter.CenterAdvancedCssGrid.Columns.Count - 1]);
            }
        }

        /// <summary>
        /// 导出报告
        /// </summary>
        private void ExportReport_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is exported unless a date range is selected.
            MReportDateComboBoxItem current = ComboBox_ReportDate.SelectedItem;
            if (current == null) return;

            DateTime start = current.StartDateTime;
            DateTime end = current.EndDateTime;
            Button btn = sender as Button;
            // The button Tag "Day" exports per day and "Summarize" exports a summary. The export
            // uses CurrentTabType, not MainManager.CurrentDataType.
            switch (btn.Tag.ToString())
            {
                case "Day":
                    ExportType = ShenmaEnum.Operate.ExportByDay;
                    break;
                case "Summarize":
                    ExportType = ShenmaEnum.Operate.ExportBySummarize;
                    break;
            }
            MiredorCommands.ExportReportExcute(ExportType, CurrentTabType, start, end);
        }

        /// <summary>
        /// Grid_Spliter 恢复事件
        /// </summary>
        private void Grid_Spliter_CloseEvent(object sender, RoutedEventArgs e)
        {
            this.Grid_Spliter.Width = 20;
        }

        /// <summary>
        /// Grid_Spliter 打开事件
        /// </summary>
        private void Grid_Spliter_OpenEvent(object sender, RoutedEventArgs e)
        {
            this.Grid_Spliter.Width = 10;
        }

        /// <summary>
        /// Runs for every change in the account/plan/group tree. It first copies the selected tree
        /// item into the shared FilterArgs.
        /// </summary>
        private void LeftRecordView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(MainManager.MainTree != null)
            {
                ShenmaGlobal.FilterArgs.EditorTreeSelectedItem = Pro.ProShenma.Manager.MainManager.MainTree.SelectedItem;
            }
            
            if (MainManager.MainTree.AccountNode != null && ShenmaGlobal.CurrentUserList.Count > 0)
            {
                // The account is found by matching AccountUuid to the node's Uuid. A switch to
                // another account is detected by comparing CurrentDBKey.Key with the node's Id.
                user = ShenmaGlobal.CurrentUserList.Find(u => u.AccountUuid.Equals(MainManager.MainTree.AccountNode.Uuid));
                if (user != null)
                {
                    //如果选中的账户不是当前账户
                    if (ShenmaGlobal.CurrentDBKey == null || !ShenmaGlobal.CurrentDBKey.Key.Equals(MainManager.MainTree.AccountNode.Id))
                    {
                        // InitUserInfo runs only when the selection moves to another account. The
                        // user is passed by ref, so the call can replace the reference held in
                        // user.
                        BAccount.InitUserInfo(ref user);
                    }
                    // With status C, a newly chosen account becomes current and its grid data is
                    // downloaded, while the same account only gets a forced refresh. With L_Data
                    // or L_Meta, a new account becomes current and is displayed from local data.
                    // Any other status changes nothing here.
                    switch (user.Datastatus)
                    {
                        case DataStatus.C:
                            lock (DownGridDataLock)
                            {
                                if (ShenmaGlobal.CurrentDBKey == null || !ShenmaGlobal.CurrentDBKey.Key.Equals(MainManager.MainTree.AccountNode.Id))
                                {
                                    BUser.SetShenmaCurrentUser(user);
                                    MainManager.DownGridData(user);
                                }
                                else
                                {
                                    MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, MainManager.CurrentDataType, ShenmaGlobal.FilterArgs, true);
                                }
                            }
                            break;
                        case DataStatus.L_Data:
                        case DataStatus.L_Meta:
                            if (ShenmaGlobal.CurrentDBKey == null || !ShenmaGlobal.CurrentDBKey.Key.Equals(MainManager.MainTree.AccountNode.Id))
                            {
                                BUser.SetShenmaCurrentUser(user);
                                if (MainManager.CurrentDataType == DataType.Account)
                                {
                                    MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Account, ShenmaGlobal.FilterArgs, true);
                                }
                                else
                                {
                                    // The Account view is refreshed first in both branches; the
                                    // current type is refreshed as well only when it differs from
                                    // Account.
                                    MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, DataType.Account, ShenmaGlobal.FilterArgs, true);
                                    MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, MainManager.CurrentDataType, ShenmaGlobal.FilterArgs, true);
                                }
                                // The report date lists of AccountCenter and of this control are
                                // rebuilt through ThreadContext.BeginInvoke against the main
                                // control, and only when the account changes.
                                ThreadContext.BeginInvoke(() =>
                                {
                                    //初始化报告范围菜单
                                    MainManager.Main.AccountCenter.InitReportDateComboBoxSource();
                                    MainManager.Main.InitReportDateComboBoxSource();
                                }, MainManager.Main);
                            }
                            else
                            {
                                MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, MainManager.CurrentDataType, ShenmaGlobal.FilterArgs, true);
                            }
                            break;
                    }
                }
                

            }
            else
            {
                // The current user is cleared only when the user list is empty, not merely when no
                // account node is selected.
                if(ShenmaGlobal.CurrentUserList.Count == 0)
                ShenmaGlobal.CurrentUser = null;
            }
            // The navigation bar is rebuilt on every tree selection, whichever branch ran above.
            MainManager.InitMainNavigate();
            //判断当前是否为神马账户
            if (ShenmaGlobal.CurrentDBKey != null)
            {
                // Download is enabled only for a Shenma key; with no key the button keeps its
                // last state.
                But_Down.IsEnabled = ShenmaGlobal.CurrentDBKey.Type == DBType.Shenma;
            }
        }


        /// <summary>
        /// 左侧搜索树切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftSearchView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The search node and its template searches are stored in FilterArgs before the null
            // check, so clearing the selection also clears them.
            TrackingManager.Click(TrackingModuleCode.Shenma_Center, 6, "快速筛选");
            ShenmaGlobal.FilterArgs.SearchTreeSelectedItem = Pro.ProShenma.Manager.MainManager.SearchTree.SelectedItem;
            ShenmaGlobal.FilterArgs.TemplateSearchs = Pro.ProShenma.CommonClass.BShenmaSearch.GetTemplateSearchs(ShenmaGlobal.FilterArgs.SearchTreeSelectedItem);
            if (Pro.ProShenma.Manager.MainManager.SearchTree.SelectedItem != null)
            {
                // Every node of the search tree applies its search and refreshes; a root's search
                // type (none, or a template without items) shows all rows.
                if (Pro.ProShenma.Manager.MainManager.SearchTree.SelectedItem.DataType == TreeDataType.Search)
                {
                    // The filter template must be set before FreshDisplay so that the refresh
                    // applies it. This refresh uses CurrentTabType.
                    MainManager.SetFilterTemplate(ShenmaGlobal.CurrentDBKey);
                    MainManager.FreshDisplay(ShenmaGlobal.CurrentDBKey, CurrentTabType, ShenmaGlobal.FilterArgs);
                }
            }
        }

        /// <summary>
        /// 高级搜索模板: a double click on the node adds a template, on a template edits (renames) it.
        /// </summary>
        private void LeftSearchView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The node is taken from the DataContext of the clicked element, so clicks whose
            // source is not a FrameworkElement, or has no TreeBaseModel context, do nothing.
            FrameworkElement clicked = e.OriginalSource as FrameworkElement;
            TreeBaseModel node = clicked == null ? null : clicked.DataContext as TreeBaseModel;
            if (node == null) return;
            // The add command receives no parameter, while the edit command receives the clicked
            // node.
            if (node.ItemType == TreeItemType.ADSearchTemplate) MiredorCommands.SearchModelAddCommand.Execute(null);
            else if (node.ItemType == TreeItemType.ADSearchDetail) MiredorCommands.SearchModelEditCommand.Execute(node);
        }

        /// <summary>
        /// Loaded can fire again whenever the control is re-added to the visual tree. Advanced tab
        /// visibility is therefore recomputed on every load from ShenmaValidate.IsShowAdv.
        /// </summary>
        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            TrackingManager.Show(TrackingModuleCode.Shenma_Center, 1, "显示物料管理");
            if (ShenmaValidate.IsShowAdv)
            {
                AdvancedAPPTab.Visibility = System.Windows.Visibility.Visible;
                AdvancedCssTab.Visibility = System.Windows.Visibility.Visible;
                AdvancedGoldenTab.Visibility = System.Windows.Visibility.Visible;
                AdvancedImgLinkTab.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                AdvancedAPPTab.Visibility = System.Windows.Visibility.Collapsed;
                AdvancedCssTab.Visibility = System.Windows.Visibility.Collapsed;
                AdvancedGoldenTab.Visibility = System.Windows.Visibility.Collapsed;
                AdvancedImgLinkTab.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The first load builds the tree off the UI thread if it has no root yet. It then
            // selects an account: first one whose Id equals the routed LocationTree value,
            // otherwise the first account when none is selected.
            if(!IsLoadedDone)
            {
                ThreadPool.QueueUserWorkItem(obj => {
                    if(MainManager.MainTree.RootNode == null) MainManager.InitTreeData();
                    if (MainManager.MainTree.RootNode != null && MainManager.MainTree.RootNode.Children.Count > 0)
                    {
                        object assign = ShenmaGlobal.RoutedArgs.Get(OperationType.LocationTree);
                        string assignId = "";
                        if (assign != null)
                        {
                            assignId = assign.ToString();
                        }
                        TreeBaseModel assignaccount = MainManager.MainTree.RootNode.Children.FirstOrDefault(a => a.Id.Equals(assignId));
                        if (assignaccount != null)
                        {
                            TreeViewManager.SelectAccount(assignaccount);
                        }
                        else if (MainManager.MainTree.AccountNode == null)
                        {
                            TreeViewManager.SelectAccount(MainManager.MainTree.RootNode.Children[0]);
                        }
                    }
                    // The search tree is filled in its own work item. IsLoadedDone is set without
                    // waiting for that fill to finish.
                    ThreadPool.QueueUserWorkItem(obj2 => {
                        if (MainManager.SearchTree.MyTreeView.Items.Count == 0)
                            Pro.ProShenma.Manager.MainManager.InitSearchTreeData();
                    });
                    IsLoadedDone = true; 
                });
            }
            else
            {
                // Later loads only ensure that some account is selected, using the first child of
                // the root.
                if (MainManager.MainTree.RootNode != null && MainManager.MainTree.RootNode.Children.Count > 0 && MainManager.MainTree.AccountNode == null)
                    TreeViewManager.SelectAccount(MainManager.MainTree.RootNode.Children[0]);
            }
            //判断是否可以使用
            if (!ProIsEnabled)
            {
                MessageDialog.Show("当前没有合适的卧龙推广账户，请先添加卧龙推广账户！", "提示信息", MessageBoxButton.OK);
                if (Routed_Event != null) Routed_Event(new Routed() { Navigation = NavigationType.AssignNavigation, Operation = OperationType.Tab, Value = "账户管理" });
            }
        }

        /// <summary>
        /// 账户设置变更
        /// </summary>
        /// <param name="iSettings"></param>
        private void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            // Only WinShenma items are tracked here. Added items in the Action state are skipped.
            if (AccountList == null) AccountList = new List<ISettingItem>();

            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    if (item.State != StateType.Action && item.Platform == PlatformType.WinShenma)
                    {
                        // Removing before adding keeps one entry per item, as judged by
                        // ISettingItem equality, and moves it to the end. MainManager.AddUser is
                        // still called for an item already present.
                        if (AccountList.Contains(item))
                        {
                            AccountList.Remove(item);
                        }
                        AccountList.Add(item);
                        MainManager.AddUser(item);
                    }
                }
            }
            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem item in iSettings.RemoveItem)
                {
                    if (item.Platform == PlatformType.WinShenma)
                    {
                        // List.Remove does nothing for an item that is not in the list, but
                        // MainManager.RemoveUser is still called.
                        AccountList.Remove(item);
                        MainManager.RemoveUser(item);
                    }
                }
            }
            if (iSettings.UpdateItems != null)
            {
                foreach (ISettingItem item in iSettings.UpdateItems)
                {
                    if (item.Platform == PlatformType.WinShenma)
                    {
                        // Updates go only to MainManager. AccountList keeps its existing entries
                        // unchanged.
                        MainManager.UpdateUser(item);
                    }
                }
            }

        }

        #endregion 基本操作方法
    }
}
