/*
 * Drives a bidding-analysis grid of Shenma keywords. The constructor wires the tree, search,
 * filter and grid callbacks, and every change of tree selection, quick-search node, sort or search
 * text funnels into loadDataView. loadDataView copies the current UI choices into an MDataView,
 * stamps it with a fresh _loadDataToken and queues it on the thread pool. There _loadDataView
 * builds SqlWhere and SqlSort lists, fetches the matching keyword ids and rebinds
 * BiddingAnalyzesDataHelper and MyListView, which then pulls rows page by page through
 * ProGetIndexByPost and ProLoadDataByPost. Bidding-manager callbacks patch rows already on screen
 * while holding the same lock as the loader, and TreeLoading fills the account and folder trees in
 * the background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using MelriRio.Component;
using MelriRio.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Media;
using Pro.Model;
using Pro.Model.TreeModels;
using Pro.Model.Enum;
using static Pro.Model.Enum.ShenmaEnum;
using Pro.Bll.Bidding;
using Pro.ProBiddingAd.Shenma.Model;
using System.Threading;
using Pro.Model.Bidding;
using MelriRio;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.Model.Shenma;
using Pro.API;
using Pro.API.Shenma;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Log;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.ProBiddingAd.Common;
using RegionManager = Pro.API.Shenma.RegionManagerV3;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingAnalyzes.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingAnalyzes : UserControlTemplate
    {

        #region  局部变量
        /// <summary>
        /// 数据控制锁
        /// </summary>
        static object _loadDataView_lock = "_loaddataview_lock_biddingtasklist_shenma";
        static object updatebidding_lock = "tasklist_updatebidding_lock";
        /// <summary>
        /// 数据加载标识
        /// </summary>
        static string _loadDataToken = MyTools.NewGuid();
        /// <summary>
        /// 侧边框的高度
        /// </summary>
        private double leftsearchviewheight;

        /// <summary>
        /// Raised by both bidding-manager callbacks with a BidAnalyticEvent that carries
        /// single-step increments. Each callback checks it for null first, so nothing is raised
        /// while it has no subscribers.
        /// </summary>
        private event BidAnalyticHandler UpdateBidAnalyticEvent;

        /// <summary>
        /// 左上角的筛选条件的具体的设备
        /// </summary>
        private DBKey aDBKeyBid = new DBKey() { Type = DBType.Shenma_Bidding };
        /// <summary>
        /// 左侧的选定Tree
        /// </summary>
        private MyTreeViewItem userTree = new MyTreeViewItem();
        /// <summary>
        /// Folder-typed root that the constructor adds to LeftRecordView and keeps hidden. The
        /// Loaded handler passes it to TreeLoading, whose Folder case fills BiddingFolderView with
        /// one FolderType node per folder.
        /// </summary>
        private MyTreeViewItem folderTree = new MyTreeViewItem();
        /// <summary>
        /// 搜索的排序
        /// </summary>
        private SqlSort aSqlSort = new SqlSort() { ColumnName = "FinishDate", Order = Order.DESC };
        /// <summary>
        /// 获取当前控制板选择的参数
        /// </summary>
        private DBKey dbKey = new DBKey();
        /// <summary>
        /// Maps account id to account name. The settings handler adds and removes entries, and
        /// duplicate ids are skipped on add. Button_BiddingDetails_Click looks up dbKey.Key here to
        /// pass the account name to the details window.
        /// </summary>
        private Dictionary<string, string> AccountNameDic = new Dictionary<string, string>();
        /// <summary>
        /// Set on the first Loaded, just before the initial settings are replayed. Until then
        /// BiddingTaskList_SettingChanged_Event returns at once and leaves the account tree
        /// untouched.
        /// </summary>
        bool Treeloaded = false;
        /// <summary>
        /// Set in the finally block of the Loaded handler. loadDataView returns early while this is
        /// false, so selection changes raised while the control is being built start no queries.
        /// </summary>
        bool Formloaded = false;
        
        /// <summary>
        /// Whether the details button opens its window. TreeItemChanged resets it to true on every
        /// selection, and folder nodes (Folder and FolderType) set it back to false.
        /// </summary>
        private bool IsPop = true;
        /// <summary>
        /// True while the first tab of BiddingLeftTabControl, the account tree, is active.
        /// loadDataView reads this flag to choose which tree's selection scopes the query.
        /// </summary>
        private bool isLeftTreeView = true;
        #endregion

        #region  初始化
        /// <summary>
        /// Wires everything before the control is loaded. Data loading cannot start here because
        /// Formloaded is still false.
        /// </summary>
        public BiddingAnalyzes()
        {
            InitializeComponent();
            // Subscribes to the shared bidding manager so that rank, price and completion updates
            // reach rows already shown in the grid. Both handlers take _loadDataView_lock.
            ProjectMain.BiddingManager.UpdateBidInfo_Event += new BidTemplate.DelegateUpdateBidInfo(BiddingManager_UpdateBidInfo_Event);
            ProjectMain.BiddingManager.CompleteBidding_Event += new BiddingShenmaManager.DelegateCompleteBidding(BiddingManager_CompleteBidding_Event);
            #region  事件绑定
            //初始化数据信息
            this.Loaded += new RoutedEventHandler(BiddingTaskList_Loaded);
            // The settings event delivers accounts to add, remove or refresh. The Loaded handler
            // also calls this handler directly once to seed the tree.
            this.SettingChanged_Event += new SettingChanged_Event(BiddingTaskList_SettingChanged_Event);

            // The folder tree shares the account tree's handler, so a selection in either tree
            // reaches TreeItemChanged.
            BiddingFolderView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(LeftRecordView_SelectedItemChanged);

            LeftRecordView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(LeftRecordView_SelectedItemChanged);
            LeftSearchView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(LeftSearchView_SelectedItemChanged);
            ChildMenuClick_Event += new RoutedEventHandler(BiddingSettings_ChildMenuClick_Event);
            MenuLeaved_Event += new IsNullDelegate(BiddingSettings_MenuLeaved_Event);

            // Checked and Unchecked share one handler, which reads Box_Visible.IsChecked to decide
            // between the remembered height and 30.
            Box_Visible.Checked += new RoutedEventHandler(Box_Visible_Checked);
            Box_Visible.Unchecked += new RoutedEventHandler(Box_Visible_Checked);
            Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            Button_Export.Click += new RoutedEventHandler(Button_Export_Click);
            Button_BiddingDetails.Click += new RoutedEventHandler(Button_BiddingDetails_Click);

            // Pressing Return in the search box runs the same code as the search button.
            TextBox_SearchValue.KeyUp+=new KeyEventHandler(TextBox_SearchValue_KeyUp);



            m_copy_keyword.Click += new RoutedEventHandler(copy_keyword_Click);


            Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);

            Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);
            #endregion

            #region 表格控制信息
            // The record counter starts at zero records and zero selected, with "/" as its
            // separator label.
            GroupRecordCount.RecordLabelStr = "/";
            GroupRecordCount.RecordCountTextStr = "0";
            GroupRecordCount.SelectedCountTextStr = "0";
            #endregion

            #region 绑定左侧Tree的信息
            // Root "all accounts" node. It has an empty ItemId and the All type, and the scope
            // switch in _loadDataView has no case for it, so selecting it applies no account,
            // plan, group or folder condition. The settings handler appends account nodes beneath
            // it.
            userTree = new MyTreeViewItem();
            userTree.DBKey = new DBKey() { Type = DBType.Shenma_Bidding };
            userTree.Header = "全部账户";
            userTree.ItemId = string.Empty;
            userTree.ItemType = TreeItemType.All;
            LeftRecordView.Items.Add(userTree);

            folderTree = new MyTreeViewItem();
            folderTree.DBKey = aDBKeyBid;
            folderTree.ItemType = TreeItemType.Folder;
            folderTree.Visibility = Visibility.Hidden;
            LeftRecordView.Items.Add(folderTree);
            // Fills LeftSearchView with quick-search nodes.
            // Filter_LabelControl_FilterTemplateCloseEvent repeats this call to rebuild the list.
            QuickSearchManager qsm = new QuickSearchManager();
            qsm.LoadingAnalyzes(this.LeftSearchView);
            #endregion





            #region 数据表格的定义
            // The list view scrolls through MyScrollBar and loads only the visible slice. It uses
            // the delegates assigned below to map positions to keyword ids, fetch rows, copy,
            // select and sort.
            MyListView.MScrollBar = MyScrollBar;

            MyListView.InitControl();
            //复制表格数据
            MyListView.ProCopyItem = ProCopyItem;
            //获取数据索引
            MyListView.ProGetIndexByPost = ProGetIndexByPost;
            //根据数据去获取数据
            MyListView.ProLoadDataByPost = ProLoadDataByPost;
            //设置选中的行数据
            MyListView.ProSetSelectValue = ProSetSelectValue;
            //排序数据
            MyListView.ProSortBindingDataIndex = ProSortBindingDataIndex;
            //选中数据改变
            MyListView.ProSelectCountChanged = ProSelectCountChanged;
            // The grid and the data helper share one selection dictionary that maps keyword id to
            // position. The counters, SelectAll and UnSelectAll all work on this same object.
            MyListView.DicIndexPos = BiddingAnalyzesDataHelper.DicIndexPos;

            // Mouse moves anywhere over this control are forwarded to the list view.
            this.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(CenterGroup_PreviewMouseMove);
            #endregion

            #region 绑定datahelper的变量信息

            // Lets BiddingAnalyzesDataHelper call back into this control to clear, bind or refresh
            // the grid after it changes its index.
            BiddingAnalyzesDataHelper.ProClearMateInfo = ProClearMateInfo;
            BiddingAnalyzesDataHelper.ProBindingGridData = ProBindingGridData;
            BiddingAnalyzesDataHelper.ProUpdateGridData = ProUpdateGridData;
            #endregion

            // Switching tabs changes isLeftTreeView and reloads the data from the newly active
            // tree.
            BiddingLeftTabControl.SelectionChanged += new SelectionChangedEventHandler(BiddingLeftTabControl_SelectionChanged);
            Button_Left_Hiden.Click += new RoutedEventHandler(Button_Left_Hiden_Click);
            Grid_Left_Header.OpenEvent += new RoutedEventHandler(Grid_Left_Header_OpenEvent);
            Grid_Left_Header.CloseEvent += new RoutedEventHandler(Grid_Left_Header_CloseEvent);

        }
        #endregion

        #region   显示隐藏编辑树

        /// <summary>
        /// Collapses the left panel. The header strip stays visible with its content hidden, so the
        /// user can reopen the panel from it.
        /// </summary>
        private void Grid_Left_Header_CloseEvent(object sender, RoutedEventArgs e)
        {
            Button_Left_Hiden.Visibility = Visibility.Hidden;
            Border_Left_Tree.Visibility = Visibility.Hidden;

            Grid_Left_Header.ContentVisible=Visibility.Hidden;
            Grid_Left_Header.Visibility = Visibility.Visible;
            GridSplitter_Left.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Restores the tree border, the hide button and the splitter, and hides the collapsed
        /// header strip.
        /// </summary>
        private void Grid_Left_Header_OpenEvent(object sender, RoutedEventArgs e)
        {
            Button_Left_Hiden.Visibility = Visibility.Visible;
            Border_Left_Tree.Visibility = Visibility.Visible;
            Grid_Left_Header.Visibility=Visibility.Hidden;
            GridSplitter_Left.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// Collapses the panel through the header control's IsChecked state instead of setting
        /// visibilities directly.
        /// </summary>
        private void Button_Left_Hiden_Click(object sender, RoutedEventArgs e)
        {
            Grid_Left_Header.IsChecked = false;
        }

        /// <summary>
        /// Index 0 is the account tree and any other index is the folder tree. The flag is set
        /// before TreeItemChanged so that loadDataView reads the new tab.
        /// </summary>
        private void BiddingLeftTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BiddingLeftTabControl.SelectedIndex == 0)
            {
                isLeftTreeView = true;
                TreeItemChanged(LeftRecordView.SelectedItem as MyTreeViewItem);
            }
            else
            {
                isLeftTreeView = false;
                // When no folder is selected, the first folder is selected so that the folder tab
                // shows a scoped list at once. Selecting a TreeView item can itself raise
                // SelectedItemChanged and start a load before the explicit call below.
                if (BiddingFolderView.SelectedItem == null && BiddingFolderView.Items.Count > 0)
                {
                    ((MyTreeViewItem)BiddingFolderView.Items[0]).IsSelected = true;
                }

                TreeItemChanged(BiddingFolderView.SelectedItem as MyTreeViewItem);
            }
        }
        #endregion

        #region  赋值数据

        #region  调价明细

        /// <summary>
        /// 显示账户或者推广组的信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_BiddingDetails_Click(object sender, RoutedEventArgs e)
        {
            // IsPop is false for folder nodes, which have no single account to show details for.
            if (IsPop)
            {
                string aid = "";
                // aid stays empty when the current key is not a known account id, for example the
                // "all" root, whose DBKey has no Key.
                if (dbKey.Key != null && AccountNameDic.ContainsKey(dbKey.Key)) { aid = AccountNameDic[dbKey.Key]; }
                // The details window is modal and owned by the main window, so the grid is blocked
                // until it closes.
                var window = new Pro.ProBiddingAd.Shenma.Editor.BiddingDetails(dbKey, aid) { Owner = Application.Current.MainWindow };
                window.ShowDialog();
            }
        }


        #endregion

        #region 数据表格的操作
        /// <summary>
        /// 刷新数据加载
        /// </summary>
        public void ProBindingGridData()
        {

            // Resizes the grid's binding to the helper's current index count. Rows are fetched
            // later, on demand.
            MyListView.SetBindingDataIndex(BiddingAnalyzesDataHelper.BindingDataIndex.GetCount());
            
        }
        /// <summary>
        /// 清除当前的数据信息
        /// </summary>
        public void ProClearMateInfo()
        {
            // InvokeOnCheck marshals to this control's thread, so the helper may call this method
            // from a pool thread.
            ThreadContext.InvokeOnCheck(() =>
            {
                MyListView.BindingDataClear();
                GroupRecordCount.RecordCountTextStr = "0";
                GroupRecordCount.SelectedCountTextStr = "0";
                SelectAllCheck.IsChecked = false;
            }, this);
        }

        /// <summary>
        /// 数据选中数量改变
        /// </summary>
        public void ProSelectCountChanged()
        {
            // Keeps the select-all box in three states. For example, with 10 rows bound: 10
            // selected sets it to checked, 0 sets it to unchecked, and 4 sets it to null, the
            // indeterminate state. Each branch assigns only when the box holds a different value.
            ThreadContext.InvokeOnCheck(() =>
            {
                GroupRecordCount.SelectedCountTextStr = BiddingAnalyzesDataHelper.DicIndexPos.Count.ToString();
                if (BiddingAnalyzesDataHelper.DicIndexPos.Count == BiddingAnalyzesDataHelper.BindingDataIndex.GetCount())
                {
                    if (SelectAllCheck.IsChecked == false || SelectAllCheck.IsChecked == null)
                    {
                        SelectAllCheck.IsChecked = true;
                    }
                    return;
                }
                if (BiddingAnalyzesDataHelper.DicIndexPos.Count == 0)
                {
                    if (SelectAllCheck.IsChecked == true || SelectAllCheck.IsChecked == null)
                    {
                        SelectAllCheck.IsChecked = false;
                    }
                    return;
                }
                if (SelectAllCheck.IsChecked != null)
                {
                    SelectAllCheck.IsChecked = null;
                }
            }, this);
        }
        /// <summary>
        /// 刷新数据加载
        /// </summary>
        public void ProUpdateGridData()
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                // Refreshes the grid for a changed index count and resets the counters. The
                // select-all box is cleared only when nothing is selected; other states are left
                // as they are.
                MyListView.UpdateBindingDataIndex(BiddingAnalyzesDataHelper.BindingDataIndex.GetCount());
                
                GroupRecordCount.RecordCountTextStr = BiddingAnalyzesDataHelper.BindingDataIndex.GetCount().ToString();
                GroupRecordCount.SelectedCountTextStr = BiddingAnalyzesDataHelper.DicIndexPos.Count.ToString();
                if (BiddingAnalyzesDataHelper.DicIndexPos.Count == 0)
                {
                    SelectAllCheck.IsChecked = false;
                }
            }, this);
        }

        private void CenterGroup_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Lets the list view handle drag or hover logic that needs mouse moves from outside
            // its own bounds.
            MyListView.ParentControl_PreviewMouseMove(sender, e);
        }
        #endregion

        #region  数据表操作的函数绑定
        /// <summary>
        /// 复制模型
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private void ProCopyItem(object source, object target)
        {
            // Both objects must be BidShenmaAnalyticView. LoadDataByIndex uses Copy to fill a new
            // view from a fetched one, so here source receives target's values.
            BidShenmaAnalyticView sourceModel = source as BidShenmaAnalyticView;
            BidShenmaAnalyticView targetModel = target as BidShenmaAnalyticView;
            sourceModel.Copy(targetModel);
        }
        /// <summary>
        /// 根据开始和结束下标获取索引值
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private List<string> ProGetIndexByPost(int begin, int end)
        {
            // Returns the keyword ids for positions begin to end. The index must hold more than
            // end entries: with 50 entries, begin 40 and end 49 returns ten ids, while end 50
            // returns an empty list. The result is never null.
            List<string> indexs = new List<string>();
            if (BiddingAnalyzesDataHelper.BindingDataIndex != null && BiddingAnalyzesDataHelper.BindingDataIndex.GetCount() > end)
            {
                //获取当前切片绑定的对象
                List<IndexNode> nodeIndexs = BiddingAnalyzesDataHelper.BindingDataIndex[begin, end];
                // The helper's slice can be null, which is treated the same as an out-of-range
                // request.
                if (nodeIndexs == null)
                {
                    return indexs;
                }
                foreach (IndexNode node in nodeIndexs)
                {
                    indexs.Add(node.Index);
                }
                return indexs;
            }
            else
            {
                return indexs;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <param name="indexs"></param>
        /// <returns></returns>
        private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
        {
            // Delegates to LoadDataByIndex, which also appends the requested ids to the caller's
            // indexs list.
            return LoadDataByIndex(start, count, indexs);
        }

        /// <summary>
        /// 设置选中当前数据状态
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        private void ProSetSelectValue(object source, bool value)
        {
            // Marks the row view's own selected flag. The grid's selection set, DicIndexPos, is
            // kept separately.
            BidShenmaAnalyticView kwrord = source as BidShenmaAnalyticView;
            kwrord.ProSelected = value;
        }

        /// <summary>
        /// 排序数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sortDirection"></param>
        private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
        {
            //根绝点击的状态去进行设置排序的参数
            switch (sortDirection)
            {
                //点击顺次进行排序操作
                // 0： 升序   1： 降序   null： 取消排序
                //执行升序的操作
                case ListSortDirection.Ascending:
                    // Clicking a header cycles ascending, descending and none. Any column's sort
                    // replaces the previous one, because aSqlSort holds a single column name.
                    aSqlSort.ColumnName = name;
                    aSqlSort.Order = Order.ASC;
                    break;
                //执行降序的操作
                case ListSortDirection.Descending:
                    aSqlSort.ColumnName = name;
                    aSqlSort.Order = Order.DESC;
                    break;
                //执行取消排序的操作
                default:
                    // Clearing the sort installs a fresh SqlSort. _loadDataView builds sort
                    // clauses only when ColumnName is non-empty, so this ends server-side
                    // ordering; the initial sort is FinishDate descending.
                    aSqlSort = new SqlSort();
                    break;
            }
            //调用数据加载的函数进行数据的加载
            loadDataView();
        }

        #endregion

        #region 树的加载信息
        /// <summary>
        /// 数据加载
        /// </summary>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private ObservableCollection<object> LoadDataByIndex(int start, int count, List<string> indexs)
        {
            // Turns positions into keyword ids and then into row views. It walks from start for
            // count positions and stops at the index size: with 25 entries, start 20 and count 10
            // read positions 20 to 24. The rows are fetched in one call and then re-emitted in id
            // order.
            List<string> ids = new List<string>();
            for (int i = start; i < start + count; i++)
            {
                if (i >= BiddingAnalyzesDataHelper.BindingDataIndex.GetCount())
                {
                    break;
                }

                IndexNode index = BiddingAnalyzesDataHelper.BindingDataIndex[i];
                if (index != null)
                {
                    ids.Add(index.Index);
                }
            }
            // The caller's list receives the ids even when no rows come back, so the grid knows
            // which ids this slice covered.
            indexs.AddRange(ids);
            ObservableCollection<object> ides = new ObservableCollection<object>();
            if (ids == null || ids.Count == 0)
            {
                return ides;
            }
            // One batch query for all ids in the slice, not one query per row.
            List<BidAnalyticView> bTasks = BTask.GetAnalyticList(aDBKeyBid,ids);

            if (bTasks == null)
            {
                return ides;
            }

            // Rows come back in database order, so each id is looked up to keep grid order. Ids
            // with no returned row are skipped, and Convert.ToInt64 throws for an id that is not
            // numeric.
            foreach (string str in ids)
            {
                long _id = Convert.ToInt64(str);
                BidAnalyticView tview = bTasks.Find(c => c.KeywordId == _id);
                if (tview != null)
                {
                    BidShenmaAnalyticView result = new BidShenmaAnalyticView();
                    result.Copy(tview);
                    ides.Add(result);
                }
            }
            // The fetched list is emptied after its items have been copied into new
            // BidShenmaAnalyticView objects.
            bTasks.Clear();
            return ides;
        }
        /// <summary>
        /// 全部选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void binding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Select-all is always available, even when the grid is empty.
            e.CanExecute = true;
        }
        /// <summary>
        /// 点击执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void binding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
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

        /// <summary>
        /// 取消选择
        /// </summary>
        private void UnSelectAll()
        {
            // Skips the work when nothing is selected. Otherwise it clears the shared selection,
            // lets the helper refresh the bound rows, and then sets the box on the UI thread.
            if (BiddingAnalyzesDataHelper.DicIndexPos.Count != 0)
            {
                BiddingAnalyzesDataHelper.DicIndexPos.Clear();
                BiddingAnalyzesDataHelper.BindingDataUpdate(aDBKeyBid);
                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = false;

                }, this);
            }

        }

        /// <summary>
        /// 数据选择
        /// </summary>
        private void SelectAll()
        {
            // Runs only when not everything is selected already. It rebuilds DicIndexPos from the
            // linked index in order, pairing each keyword id with its position 0, 1, 2 and so on.
            // Dictionary.Add throws if the same id appears twice in the list.
            if (BiddingAnalyzesDataHelper.DicIndexPos.Count != BiddingAnalyzesDataHelper.BindingDataIndex.GetCount())
            {
                BiddingAnalyzesDataHelper.DicIndexPos.Clear();
                MyLinkedListNode<IndexNode> mylinknode = BiddingAnalyzesDataHelper.BindingDataIndex.ListDynamic.GetFirst();
                int index = 0;
                while (mylinknode != null)
                {
                    BiddingAnalyzesDataHelper.DicIndexPos.Add(mylinknode.Data.Index, index);
                    index++;
                    if (mylinknode != null)
                        mylinknode = mylinknode.Next;
                }
                BiddingAnalyzesDataHelper.BindingDataUpdate(aDBKeyBid);
                ThreadContext.InvokeOnCheck(() =>
                {
                    SelectAllCheck.IsChecked = true;

                }, this);

            }

        }

        #endregion


        #region 全局事件

        /// <summary>
        /// 筛选界面内容清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
        {
            // Closing the text filter tag clears the search box, so the reload below no longer
            // carries the keyword condition.
            this.TextBox_SearchValue.ClearValue();
            loadDataView();
        }


        /// <summary>
        /// 筛选结果的关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
        {
            // The quick-search tree is rebuilt before reloading, and loadDataView then reads
            // LeftSearchView.SelectedItem from the rebuilt tree.
            new QuickSearchManager().LoadingAnalyzes(this.LeftSearchView);
            loadDataView();
        }



        /// <summary>
        /// 复制当前所选的关键字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void copy_keyword_Click(object sender, RoutedEventArgs e)
        {
            // Copies the keyword text of the selected rows to the clipboard. SelectedIndexs holds
            // keyword ids, not positions.
            List<string> selectInfos = MyListView.SelectedIndexs;
            if (selectInfos.Count <= 0)
            {
                return;
            }
            var keywordids = selectInfos.ToArray();
            List<string> kwords = new List<string>();

            // aDBKeyBid is constructed with DBType.Shenma_Bidding, so the BBidding branch reads
            // from the bidding store. The BKeyWord branch applies to a plain Shenma key.
            if (aDBKeyBid.Type == DBType.Shenma)
            {
                kwords = Bll.Shenma.BKeyWord.GetKeyword(aDBKeyBid, keywordids);
            }
            else
            {
                kwords = BBidding.GetKeywords(aDBKeyBid, keywordids);
            }

            string kwordsstr = string.Empty;
            if (kwords != null)
            {
                foreach (string kword in kwords)
                {
                    // Each keyword is followed by CRLF, so two keywords "a" and "b" become
                    // "a\r\nb\r\n".
                    kwordsstr += kword + "\r\n";
                }
            }

            // The clipboard is left unchanged when no keyword text was found.
            if (!string.IsNullOrEmpty(kwordsstr))
            {
                System.Windows.Clipboard.SetText(kwordsstr);
            }
        }





        /// <summary>
        /// 数据导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            // Exports the selected rows. It requires at least one selection, asks for a path,
            // writes the file, then offers to open it.
            var keywordids = MyListView.SelectedIndexs;
            if (keywordids.Count <= 0)
            {
                MessageDialog.Show("请选择需要导出的调价关键词！", "提示");
                return;
            }

            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Title = "请选择文件";
            saveFileDialog1.Filter = "所有文件(*.csv)|*.csv";
            // The default name is the current timestamp, for example 20240101093000.CSV.
            // AddExtension appends the filter's extension when the user omits one.
            saveFileDialog1.FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".CSV";
            saveFileDialog1.InitialDirectory = "D:\\";
            if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            string fileName = saveFileDialog1.FileName;
            string colCaptionsStr = string.Empty;

            // Columns are separated by tabs, although the file is named .csv. The header order
            // must match the fields appended for each row below.
            colCaptionsStr += "状态\t完成时间\t关键词\t调价设备\t调价地域\t原始排名\t当前排名\t";
            colCaptionsStr += "排名变化\t移动原始出价\t移动出价\t所属推广组\t所属推广计划";

            // Rows are fetched fresh from the store by keyword id rather than taken from the grid,
            // so the export reflects the current database values.
            List<BidAnalyticView> records = BTask.GetAnalyticList(aDBKeyBid, keywordids);

            try
            {
                // Encoding.Unicode writes UTF-16 with a byte-order mark, and the false argument
                // overwrites an existing file.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName, false, Encoding.Unicode))
                {
                    sw.WriteLine(colCaptionsStr);

                    foreach (var record in records)
                    {
                        BidShenmaAnalyticView model = new BidShenmaAnalyticView();
                        model.Copy(record);
                        string potstr = "";
                        // A PostionChange of 1 prints as a rise and -1 as a fall. Any other value
                        // leaves the column empty.
                        if (model.PostionChange == 1)
                        {
                            potstr = "上升";
                        }
                        else if (model.PostionChange == -1)
                        {
                            potstr = "下降";
                        }

                        StringBuilder strb = new StringBuilder();
                        // Times use the yyyy-MM-dd HH:mm:ss pattern and prices two decimals. Each
                        // row is written in the same column order as the header.
                        strb.Append(model.ShowStatus + "\t" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", model.EndTime) + "\t" + model.Keyword + "\t" + model.ShowDevice + "\t" + model.ShowRegion + "\t");
                        strb.Append(model.ShowOrgRank + "\t" + model.ShowCurrentRank + "\t");
                        strb.Append(potstr + "\t" + model.InitMobilePrice.ToString("f2") + "\t" + model.MobilePrice.ToString("f2") + "\t");
                        strb.Append(model.AdGroupName + "\t" + model.CampaignName);
                        sw.WriteLine(strb.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and shown, and the method returns before the
                // success prompt.
                MyLog.BiddingShenma.Print.Error("导出调价记录失败！", ex);
                MessageDialog.Show("导出调价记录失败！", "提示");
                return;
            }

            var result = MessageDialog.Show("数据导出成功！是否直接打开查看", "提示", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                // UseShellExecute opens the file with whatever program the system associates with
                // its extension.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(fileName) { UseShellExecute = true });
            }

        }

        /// <summary>
        /// Variant export built from task-log rows (BTaskLog.GetExportData) instead of analytic
        /// views. It has its own eight-column header and the same dialog and file handling as
        /// Button_Export_Click.
        /// </summary>
        private void Button_Export_org_Click(object sender, RoutedEventArgs e)
        {
            var keywordids = MyListView.SelectedIndexs;
            if (keywordids.Count <= 0)
            {
                MessageDialog.Show("请选择需要导出的调价关键词！", "提示");
                return;
            }

            System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Title = "请选择文件";
            saveFileDialog1.Filter = "所有文件(*.csv)|*.csv";
            saveFileDialog1.FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".CSV";
            saveFileDialog1.InitialDirectory = "D:\\";
            if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            string fileName = saveFileDialog1.FileName;

            List<MTaskLogALL> loggs = BTaskLog.GetExportData(new DBKey() { Type = DBType.Shenma_Bidding }, keywordids);


            try
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName, false, Encoding.Unicode))
                {
                    sw.WriteLine("完成时间\t关键词\t价格\t排名\t参考地区\t计划\t组\t匹配模式");

                    foreach (var record in loggs)
                    {
                        string _postionstr = string.Empty;
                        //报告当前位置
                        switch (record.CurrentPostion)
                        {
                            case EPostionType.Left:
                                // Left and right positions print with a side prefix and the rank.
                                // Rank values 0 and 999 print as "无" instead, as do the Null,
                                // Failing and unknown position types.
                                _postionstr = record.CurrentRank == 0 || record.CurrentRank == 999 ? "无" : "左:" + record.CurrentRank.ToString();
                                break;
                            case EPostionType.Right:
                                _postionstr = record.CurrentRank == 0 || record.CurrentRank == 999 ? "无" : "右:" + record.CurrentRank.ToString();
                                break;
                            case EPostionType.Null:
                            case EPostionType.Failing:
                            default:
                                _postionstr = "无";
                                break;
                        }
                        string _reginon = string.Empty;
                        // The region code is resolved to a display name, and the column stays
                        // blank when the code is not found.
                        var regionmodel = RegionManager.GetRegionItemByCode(record.BRRegion);
                        if (regionmodel != null)
                        {
                            _reginon = regionmodel.areaname;
                        }
                        // The match-type text comes from the enum's attached binder data.
                        string _matchtype = ((MatchType)record.MatchType).GetAttachBinderData();
                        sw.WriteLine(record.CreateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + record.Keyword + "\t"
                            + record.CurrentPrice.ToString("f2") + "\t" + _postionstr + "\t" + _reginon + "\t"
                            + record.Campaign + "\t" + record.AdGroupName + "\t" + _matchtype);
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("导出调价记录失败！", ex);
                MessageDialog.Show("导出调价记录失败！", "提示");
                return;
            }

            var result = MessageDialog.Show("数据导出成功！是否直接打开查看", "提示", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(fileName) { UseShellExecute = true });
            }

        }


        /// <summary>
        /// 回车搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_SearchValue_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Return triggers a search; other keys just edit the text.
            if (e.Key == Key.Return)
            {
                Button_Search_Click(Button_Search, new RoutedEventArgs());
            }
        }
        #endregion

        #region  系统配置
        void BiddingSettings_MenuLeaved_Event()
        {

        }
        /// <summary>
        /// 菜单点击设置事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BiddingSettings_ChildMenuClick_Event(object sender, RoutedEventArgs e)
        {
        }
        #region  初始化
        /// <summary>
        /// 初始化当前调价列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BiddingTaskList_Loaded(object sender, RoutedEventArgs e)
        {
            // On the first Loaded, the current Settings are replayed through the settings handler
            // as added items, which builds the account nodes. Later Loaded events skip that step
            // but still queue the folder-tree and count loads again.
            try
            {
                if (!Treeloaded)
                {
                    // Treeloaded must be set before the call below, because the settings handler
                    // returns immediately while it is false.
                    Treeloaded = true;
                    ISettings iSettings = new ISettings();
                    iSettings.AddItem = Settings;
                    BiddingTaskList_SettingChanged_Event(iSettings);
                    Grid_Left_Header.Visibility = Visibility.Hidden;
                }
                // Both loads run on pool threads and write back to the UI through the Dispatcher.
                ThreadPool.QueueUserWorkItem(TreeLoading, folderTree);
                ThreadPool.QueueUserWorkItem(Loading, null);
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("BiddingTaskAnalyzesList_Loaded", ex);
            }
            finally
            {
                // Formloaded is set in finally, so loadDataView below runs even if the setup above
                // threw.
                Formloaded = true;
            }
            loadDataView();
        }
        

        /// <summary>
        /// 异步加载统计数据
        /// </summary>
        /// <param name="value"></param>
        private void Loading(object value)
        {
            // Totals for the whole bidding store with no account filter. They are queried on a
            // pool thread and written to the labels through BeginInvoke.
            int counts = 0;
            counts = BBidding.GetKeywordBiddingCount(new DBKey() { Type = DBType.Shenma_Bidding }, null);
            int SuccesCounts = 0;
            SuccesCounts = BTask.GetKeywordTaskCount(new DBKey() { Type = DBType.Shenma_Bidding });
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Lb_BidKeywordNum.Content = counts;
                Lb_BidKeywordNumSuccess.Content = SuccesCounts;
            }));
        }

        /// <summary>
        /// 显示关键词的数量
        /// </summary>
        /// <param name="olItem"></param>
        /// <param name="newitem"></param>
        private void DisplayBiddingCount(MyTreeViewItem olItem, MyTreeViewItem newitem)
        {

            // Computes the two counters for a tree node. All reads the global totals. Account,
            // plan and group nodes filter by account id, reusing the current label values when the
            // old node had the same account key. Folder counts across all folders, and FolderType
            // filters by folder uuid.
            MyTreeViewItem tree = newitem;
            if (tree == null)
            {
                return;
            }
            int allRecordCount = 0;
            int allSuccessCount = 0;
            List<SqlWhere> _sqlWhere = new List<SqlWhere>();
            List<SqlWhere> _sqlWhere2 = new List<SqlWhere>();

            switch (tree.ItemType)
            {
                case TreeItemType.All:
                    allRecordCount = BBidding.GetKeywordBiddingCountByWhere(new Pro.Model.DBKey() { Type = Pro.Model.DBType.Shenma_Bidding }, _sqlWhere);
                    allSuccessCount = BTask.GetKeywordTaskCount(new DBKey() { Type = DBType.Shenma_Bidding });
                    break;
                case TreeItemType.Account:
                case TreeItemType.Plan:
                case TreeItemType.Group:
                    // Moving between nodes of the same account, for example between two of its
                    // plans, keeps the displayed counts and skips both queries.
                    if (olItem != null && olItem.DBKey.Key == newitem.DBKey.Key)
                    {
                        allRecordCount = Convert.ToInt32(Lb_BidKeywordNum.Content);
                        allSuccessCount = Convert.ToInt32(Lb_BidKeywordNumSuccess.Content);

                    }
                    else
                    {
                        // The bidding count filters its own table by AccountId. The task count
                        // uses the same value but qualifies the column with table alias "B".
                        SqlWhere _where = new SqlWhere();
                        _where.Connection = ConnectionSign.AND;
                        _where.ColumnName = EBidding.AccountId.ToString();
                        _where.Search = SearchSign.EQUAL;
                        _where.Value = Convert.ToInt64(tree.DBKey.Key);
                        _sqlWhere.Add(_where);

                        allRecordCount = BBidding.GetKeywordBiddingCountByWhere(new Pro.Model.DBKey() { Type = Pro.Model.DBType.Shenma_Bidding }, _sqlWhere);

                        SqlWhere _where2 = new SqlWhere();
                        _where2.Connection = ConnectionSign.AND;
                        _where2.Search = SearchSign.EQUAL;
                        _where2.TableName = "B";
                        _where2.Value = Convert.ToInt64(tree.DBKey.Key);
                        _where2.ColumnName = EBidding.AccountId.ToString();
                        _sqlWhere2.Add(_where2);
                        allSuccessCount = BTask.GetKeywordTaskCountByWhere(new Pro.Model.DBKey() { Type = Pro.Model.DBType.Shenma_Bidding }, _sqlWhere2);
                    }

                    break;
                // With empty condition lists, these calls count keywords in any folder.
                case TreeItemType.Folder:
                    allRecordCount = BFolderRelation.GetKeywordBiddingCountOnFoldByWhere(new Pro.Model.DBKey() { Type = Pro.Model.DBType.Shenma_Bidding }, _sqlWhere);
                    allSuccessCount = BTask.GetKeywordTaskCountForFoldByWhere(new Pro.Model.DBKey() { Type = Pro.Model.DBType.Shenma_Bidding }, _sqlWhere2);
                    break;
                // Filters by the selected folder's uuid, qualified as table "F" for the bidding
                // count and "FFR" for the task count.
                case TreeItemType.FolderType:
                    SqlWhere _fwhere = new SqlWhere();
                    _fwhere.Connection = ConnectionSign.AND;
                    _fwhere.Search = SearchSign.EQUAL;
                    _fwhere.ColumnName = EFolder.Folderuuid.ToString();
                    _fwhere.TableName = "F";
                    _fwhere.Value = tree.ItemId;
                    _sqlWhere.Add(_fwhere);

                    allRecordCount = BFolderRelation.GetKeywordBiddingCountOnFoldByWhere(new Pro.Model.DBKey() { Type = Pro.Model.DBType.Shenma_Bidding }, _sqlWhere);


                    SqlWhere _fwhere2 = new SqlWhere();
                    _fwhere2.Connection = ConnectionSign.AND;
                    _fwhere2.Search = SearchSign.EQUAL;
                    _fwhere2.TableName = "FFR";
                    _fwhere2.ColumnName = EFolder.Folderuuid.ToString();
                    _fwhere2.Value = tree.ItemId;
                    _sqlWhere2.Add(_fwhere2);

                    allSuccessCount = BTask.GetKeywordTaskCountForFoldByWhere(new Pro.Model.DBKey() { Type = Pro.Model.DBType.Shenma_Bidding }, _sqlWhere2);
                    break;
            }
            Lb_BidKeywordNum.Content = allRecordCount;
            Lb_BidKeywordNumSuccess.Content = allSuccessCount;
        }


        /// <summary>
        /// 异步加载树数据
        /// </summary>
        /// <param name="value"></param>
        private void TreeLoading(object value)
        {
            // Loads one level of a tree node and queues the next level. An Account node loads its
            // plans, and each new plan node is queued in turn to load its groups. A Folder node
            // fills BiddingFolderView. Data is read on the pool thread and the items are changed
            // through BeginInvoke.
            MyTreeViewItem tree = value as MyTreeViewItem;
            if (tree == null)
            {
                return;
            }

            switch (tree.IItemType)
            {
                //计划
                case TreeItemType.Account:
                    List<Pro.Model.Shenma.MPlan> plans = BPlan.GetTreePlans(tree.DBKey);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Existing children are cleared first, so reloading an account after a
                        // settings update does not duplicate its plans.
                        tree.Items.Clear();
                        foreach (var plan in plans)
                        {
                            MyTreeViewItem pTree = new MyTreeViewItem();
                            pTree.DBKey = tree.DBKey;
                            pTree.Header = plan.PlanName;
                            pTree.ItemId = plan.PlanId.ToString();
                            // The node shows as normal only when PauseBackup is 不暂停; any other
                            // status marks it as paused.
                            pTree.Pause = plan.PauseBackup == Status.不暂停 ? TreeEnum.StatusType.normal : TreeEnum.StatusType.pause;
                            pTree.ItemType = TreeItemType.Plan;
                            tree.Items.Add(pTree);
                            // Each plan's group loading is queued from the UI callback, after that
                            // plan node has been added.
                            ThreadPool.QueueUserWorkItem(TreeLoading, pTree);
                        }

                    }));

                    break;
                //推广组
                case TreeItemType.Plan:
                    // Groups are fetched by plan id and ordered by group name.
                    List<Pro.Model.Shenma.MGroup> groups = Pro.Bll.Shenma.BGroup.GetTreeGroups(tree.DBKey, tree.ItemId, EGroup.GroupName);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        tree.Items.Clear();
                        foreach (var group in groups)
                        {
                            MyTreeViewItem pTree = new MyTreeViewItem();
                            pTree.DBKey = tree.DBKey;
                            pTree.Header = group.GroupName;
                            pTree.ItemId = group.GroupID.ToString();
                            pTree.Pause = group.PauseBackup == Status.不暂停 ? TreeEnum.StatusType.normal : TreeEnum.StatusType.pause;
                            pTree.ItemType = TreeItemType.Group;
                            tree.Items.Add(pTree);
                        }
                    }));
                    break;
                case TreeItemType.Folder:
                    try
                    {
                        List<MFolder> folders = BFolder.GetTreeFolders(tree.DBKey);
                        // A null result leaves BiddingFolderView as it was, and exceptions are
                        // only logged.
                        if (folders != null)
                        {
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                BiddingFolderView.Items.Clear();

                                foreach (MFolder folder in folders)
                                {
                                    MyTreeViewItem pTree = new MyTreeViewItem();
                                    pTree.DBKey = tree.DBKey;
                                    pTree.Header = folder.Name;
                                    pTree.ItemId = folder.Folderuuid;
                                    pTree.ItemType = TreeItemType.FolderType;
                                    BiddingFolderView.Items.Add(pTree);
                                }
                            }));
                        }
                    }
                    catch (Exception ex)
                    {
                        MyLog.BiddingShenma.Print.Error("", ex);
                    }				
                    break;
            }
        }

        /// <summary>
        /// 当项目状态改变
        /// </summary>
        /// <param name="iSettings"></param>
        private void BiddingTaskList_SettingChanged_Event(ISettings iSettings)
        {
            //等待树加载完毕
            if (!Treeloaded)
            {
                // Changes that arrive before the first Loaded are ignored; the Loaded handler
                // replays the full Settings once it runs.
                return;
            }
            bool isChangeSelect = false;
            if (userTree == null)
            {
                return;
            }
            // An empty account list means this is the first fill, so the root is selected at the
            // end to trigger the first load.
            if (userTree.Items.Count <= 0)
            {
                //刚加载的时候默认选中
                isChangeSelect = true;
            }
            //添加状态
            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    // Accounts whose login failed and accounts on other platforms are left out of
                    // the tree.
                    if (item.State != StateType.LoginFail && item.Platform == PlatformType.Shenma)
                    {
                        MyTreeViewItem uTree = new MyTreeViewItem();
                        // Account nodes use a Shenma key carrying the account id. Their plan and
                        // group children inherit this DBKey, which dbKey and DisplayBiddingCount
                        // later rely on.
                        uTree.DBKey = new DBKey() { Type = DBType.Shenma, Key = item.AccountID };
                        uTree.Header = item.AccountName;
                        uTree.ItemId = item.AccountID;
                        uTree.ItemType = TreeItemType.Account;
                        userTree.Items.Add(uTree);

                        if (!AccountNameDic.ContainsKey(item.AccountID))
                        {
                            AccountNameDic.Add(item.AccountID, item.AccountName);
                        }

                        // Plans for the new account load in the background after the node is
                        // added.
                        ThreadPool.QueueUserWorkItem(TreeLoading, uTree);
                    }
                }
            }

            //删除状态
            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem item in iSettings.RemoveItem)
                {
                    // A removal can happen with nothing selected in the tree.
                    MyTreeViewItem seletedTree = this.LeftRecordView.SelectedItem as MyTreeViewItem;
                    // Compares the selected node's ItemId with the removed account id. When the
                    // removed account itself is selected, the root will be selected instead once
                    // processing ends.
                    if (seletedTree != null && seletedTree.ItemId == item.AccountID)
                    {
                        isChangeSelect = true;
                    }
                    // Iterates backwards so that removing an item does not shift the items still
                    // to be checked.
                    for (int i = userTree.Items.Count - 1; i >= 0; i--)
                    {
                        MyTreeViewItem pTree = userTree.Items[i] as MyTreeViewItem;
                        if (pTree.ItemId == item.AccountID)
                        {
                            userTree.Items.Remove(userTree.Items[i]);
                            if (AccountNameDic.ContainsKey(item.AccountID))
                            {
                                AccountNameDic.Remove(item.AccountID);
                            }
                        }
                    }
                }
                // Reloads once after all removals, so rows from removed accounts drop out of the
                // query scope.
                loadDataView();
            }
            //改变状态
            if (iSettings.UpdateItems != null)
            {
                // An updated account keeps its node; only its plan and group children are
                // reloaded.
                foreach (ISettingItem item in iSettings.UpdateItems)
                {
                    foreach (MyTreeViewItem pTree in userTree.Items)
                    {
                        if (item.AccountID == pTree.ItemId)
                        {
                            ThreadPool.QueueUserWorkItem(TreeLoading, pTree);
                        }
                    }
                }
            }

            //改变选中的设备为用户
            if (isChangeSelect)
            {
                // Expanding and selecting the root raises SelectedItemChanged, which runs
                // TreeItemChanged and loads the unscoped list.
                userTree.IsExpanded = true;
                userTree.IsSelected = true;
            }
        }
        #endregion

        #region  选中的tree的信息的处理
        /// <summary>
        /// 当树改变的时候，刷新列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LeftRecordView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            MyTreeViewItem tree = e.NewValue as MyTreeViewItem;
            TreeItemChanged(tree);
        }
        /// <summary>
        /// 树的选中的事件
        /// </summary>
        /// <param name="tree"></param>
        private void TreeItemChanged(MyTreeViewItem tree)
        {
            // isSelected is passed to loadDataView, which replaces its argument with
            // isLeftTreeView, so the tree used for the query follows the active tab.
            bool isSelected = true;
            if (tree == null)
            {
                return;
            }
            // dbKey follows the selected node for the details window. Plan and group nodes carry
            // their account's DBKey.
            dbKey = tree.DBKey;
            IsPop = true;
            switch (tree.ItemType)
            {
                case TreeItemType.Account:
                    Navigation_Account(tree);
                    break;
                case TreeItemType.Group:
                    //找寻组对应的账户
                    MyTreeViewItem planTree = GetAncestor<MyTreeViewItem>(tree);
                    MyTreeViewItem accountTree = GetAncestor<MyTreeViewItem>(planTree);
                    Navigation_Account(accountTree);
                    break;
                case TreeItemType.Plan:
                    //找寻计划对应的账户
                    MyTreeViewItem pTree = GetAncestor<MyTreeViewItem>(tree);
                    Navigation_Account(pTree);
                    break;
                case TreeItemType.All:
                    LabTs.Content = "";
                    label_navigation_account.Content = tree.Header;
                    label_navigation_account.Tag = tree;
                    break;
                case TreeItemType.FolderType:
                    Navigation_Folder(tree);
                    isSelected = false;
                    break;
                case TreeItemType.Folder:
                    LabTs.Content = "";
                    label_navigation_account.Content = "全部文件夹";
                    label_navigation_account.Tag = tree;
                    // The "all folders" node shows a fixed caption and disables the details
                    // window.
                    IsPop = false;
                    break;
            }

            loadDataView(isSelected);
        }

        private void Navigation_Account(MyTreeViewItem tree)
        {
            if (tree == null)
            {
                return;
            }

            LabTs.Content = "账户名称:";
            label_navigation_account.Content = tree.Header;
            label_navigation_account.Tag = tree;
        }

        /// <summary>
        /// Walks up the visual tree from reference's parent until it finds a T, so reference itself
        /// is never returned. For a plan node this yields its account node.
        /// </summary>
        private static T GetAncestor<T>(DependencyObject reference) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(reference);
            while (!(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent != null ? (T)parent : null;
        }

        private void Navigation_Folder(MyTreeViewItem tree)
        {
            if (tree == null)
            {
                return;
            }

            LabTs.Content = "文件夹名称:";
            label_navigation_account.Content = tree.Header;
            label_navigation_account.Tag = tree;
            IsPop = false;
        }

        /// <summary>
        /// 当快速查找项改变的时候，刷新列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LeftSearchView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Builds the caption for the quick-search filter tag and reloads. The node's value is
            // parsed as an integer and stays 0 when it does not parse. Item types outside the
            // three listed leave the caption empty.
            MyTreeViewItem treeItem = e.NewValue as MyTreeViewItem;
            if (treeItem == null)
            {
                return;
            }
            MyTreeViewItem pTree = treeItem;
            string ss = "";
            int nsearchvalue = 0;
            if (pTree.QuickSearch.Value != null)
            {
                int.TryParse(pTree.QuickSearch.Value.ToString(), out nsearchvalue);
            }
            switch (pTree.ItemType)
            {
                case TreeItemType.BiddingPrice:
                case TreeItemType.BiddingPostion:
                case TreeItemType.ParamName:
                    switch (pTree.QuickSearch.Type)
                    {
                        case EQuickSearch.PriceOrder:
                            ss = "价格 " + pTree.Header;
                            break;
                        case EQuickSearch.RankOrder:
                            ss = "排名 " + pTree.Header;
                            break;
                        case EQuickSearch.BiddingDevice:
                            ss = "调价设备 " + pTree.Header;
                            break;
                        case EQuickSearch.BiddingCompleteStatus:
                            ss = "调价状态 " + pTree.Header.ToString();
                            break;
                        case EQuickSearch.BiddingPause:
                            // Enum values are shown through their attached binder text, so the
                            // caption depends on that mapping.
                            ss = "调价" + ((EBiddingPause)nsearchvalue).GetAttachBinderData();
                            break;
                        case EQuickSearch.BiddingStatus:
                            ss = "调价状态 " + ((EBiddingStatus)nsearchvalue).GetAttachBinderData();
                            break;
                        case EQuickSearch.Quality:
                            ss = "质量度 " + nsearchvalue.ToString();
                            break;
                        case EQuickSearch.MatchType:
                            ss = "匹配模式 " + ((MatchType)nsearchvalue).GetAttachBinderData();
                            break;
                    }
                    break;
            }

            // Setting the caption shows the filter tag. Closing the tag later rebuilds the
            // quick-search tree and reloads.
            Filter_LabelControl.FilterTemplateContext = ss;

            loadDataView();
        }


        /// <summary>
        /// 关键词搜索信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // The search lines are joined with commas only for the tag caption. The query itself
            // reads the lines again in loadDataView, and an empty search leaves the previous
            // caption in place.
            string ss = string.Empty;
            List<string> lines = TextBox_SearchValue.GetLines();
            if (lines != null && lines.Count > 0)
            {
                ss = String.Join(",", lines.ToArray());
                Filter_LabelControl.FilterTextContext = ss;
            }

            loadDataView();
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void loadDataView(bool isLeftTree = true)
        {
            // Calls made before the first Loaded finishes are dropped; the Loaded handler calls
            // this method itself once Formloaded is set.
            if(!Formloaded)
            {
                return;
            }
            // The parameter is overridden by the active tab, so callers cannot choose the tree.
            isLeftTree = isLeftTreeView;

            // A new token marks this request as the latest. Queued or running older requests see a
            // mismatch and stop.
            _loadDataToken = MyTools.NewGuid();
            // The UI state is captured here on the UI thread, because the pool thread that builds
            // the query cannot read the controls.
            var parm = new MDataView()
            {
                LoadDataToken = _loadDataToken,
                IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
                Tree = isLeftTree ? LeftRecordView.SelectedItem as MyTreeViewItem : BiddingFolderView.SelectedItem as MyTreeViewItem,
                Search = LeftSearchView.SelectedItem as MyTreeViewItem,
                SearchValue = this.TextBox_SearchValue.GetLines(),
            };
            ThreadPool.QueueUserWorkItem(_loadDataView, parm);
        }
        /// <summary>
        /// A snapshot of one load request: exact-match flag, search lines, scope node, quick-search
        /// node and the token that identifies the request.
        /// </summary>
        class MDataView
        {
            public bool IsExact { get; set; }
            public List<string> SearchValue { get; set; }
            public MyTreeViewItem Tree { get; set; }
            public MyTreeViewItem Search { get; set; }
            public string LoadDataToken { get; set; }
        }
        /// <summary>
        /// Builds and runs the query for one snapshot. The lock runs requests one at a time and
        /// keeps them apart from the bidding callbacks. The token is checked on entry, before the
        /// query and after it, so only the newest request rebinds the grid.
        /// </summary>
        void _loadDataView(object value)
        {
            var parm = value as MDataView;
            if (parm == null)
            {
                return;
            }
            lock (_loadDataView_lock)
            {
                // A newer request was issued while this one waited for the lock, so this one is
                // discarded.
                if (parm.LoadDataToken != _loadDataToken)
                {
                    return;
                }
                List<string> keywordIds = new List<string>();
                MSearch pquckSearch = new MSearch(){ Type= EQuickSearch.None};
                var tree = parm.Tree;
                var qwsearch = parm.Search;
                if (tree == null)
                {
                    return;
                }
                if (qwsearch != null)
                {
                    pquckSearch = qwsearch.QuickSearch;
                }
                List<SqlWhere> sqlWhere = new List<SqlWhere>();
                // Adds the scope condition. Plan filters by CId, group by AdgroupId and account by
                // AccountId. Folder filters by the keyword ids in any folder, and FolderType by
                // the ids in the chosen folder. Other node types add no scope condition.
                switch (tree.IItemType)
                {
                    case TreeItemType.Plan:
                        if (!string.IsNullOrEmpty(tree.ItemId))
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = EBidding.CId.ToString(), Search = SearchSign.EQUAL, Value = tree.ItemId });
                        }
                        break;
                    case TreeItemType.Group:
                        if (!string.IsNullOrEmpty(tree.ItemId))
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = EBidding.AdgroupId.ToString(), Search = SearchSign.EQUAL, Value = tree.ItemId });
                        }
                        break;
                    case TreeItemType.Account:
                        sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = EBidding.AccountId.ToString(), Search = SearchSign.EQUAL, Value = tree.ItemId });
                        break;
                    //文件夹类型
                    case TreeItemType.Folder:
                        //根据文件夹的id，获取文件夹中的关键字
                        var kfr_list = BFolderRelation.GetKeywordIds(this.aDBKeyBid, new List<SqlWhere>(), null);
                        sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = EBidding.Id.ToString(), Search = SearchSign.IN, Value = kfr_list.ToArray() });
                        break;
                    case TreeItemType.FolderType:
                        //根据文件夹的id，获取文件夹中的关键字
                        if (!string.IsNullOrEmpty(tree.ItemId))
                        {
                            // The folder's uuid restricts the id lookup to that one folder before
                            // the IN condition is added.
                            var kfr_list2 = BFolderRelation.GetKeywordIds(this.aDBKeyBid, new List<SqlWhere>()
                        {
                            new SqlWhere()
                            {
                                ColumnName=EFolder.Folderuuid.ToString(),
                                Search=SearchSign.EQUAL,
                                Value=tree.ItemId
                            }
                        }, null);
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = EBidding.Id.ToString(), Search = SearchSign.IN, Value = kfr_list2.ToArray() });
                        }
                        break;
                }
                switch (pquckSearch.Type)
                {
                    case EQuickSearch.PriceOrder:
                        // Value is unboxed as int, so the quick-search value must be a boxed int.
                        // Its sign picks greater than, less than or equal to zero, for example -1
                        // selects rows whose price went down.
                        if ((int)pquckSearch.Value > 0)
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "PcPriceChange", Search = SearchSign.Greater, Value = 0 });
                        }
                        else if ((int)pquckSearch.Value < 0)
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "PcPriceChange", Search = SearchSign.Less, Value = 0 });

                        }
                        else
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "PcPriceChange", Search = SearchSign.EQUAL, Value = 0 }); ;
                        }
                        break;
                    case EQuickSearch.RankOrder:
                        if ((int)pquckSearch.Value > 0)
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "PostionChange", Search = SearchSign.Greater, Value = 0 });
                        }
                        else if ((int)pquckSearch.Value < 0)
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "PostionChange", Search = SearchSign.Less, Value = 0 });
                        }
                        else
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "PostionChange", Search = SearchSign.EQUAL, Value = 0 }); ;
                        }
                        break;
                    case EQuickSearch.BiddingDevice:
                        // A value of 1 selects Ways in {"2","3"}, and any other value selects the
                        // complement.
                        if ((int)pquckSearch.Value == 1)
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "Ways", Search = SearchSign.IN, Value = new string[] { "2", "3" } });
                        }
                        else
                        {
                            sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "Ways", Search = SearchSign.NotIN, Value = new string[] { "2", "3" } });
                        }
                        break;
                    case EQuickSearch.MatchType:
                        sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = EBidding.MatchType.ToString(), Search = SearchSign.EQUAL, Value = pquckSearch.Value });
                        break;
                    case EQuickSearch.BiddingPause:
                        sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = EBidding.BiddingPause.ToString(), Search = SearchSign.EQUAL, Value = pquckSearch.Value });
                        break;
                    case EQuickSearch.BiddingCompleteStatus:
                        // CompleteStatus uses IN, so the quick-search value is passed through as
                        // the set of accepted statuses.
                        sqlWhere.Add(new SqlWhere() { Connection = ConnectionSign.AND, ColumnName = "CompleteStatus", Search = SearchSign.IN, Value = pquckSearch.Value });
                        break;
                }

                // Search lines become one nested group joined to the rest with AND, whose members
                // are ORed. Lines "a" and "b" give (Keyword LIKE %a% OR Keyword LIKE %b%), or
                // exact equality when IsExact is set. Empty lines are skipped, and the group is
                // added only if a line remains.
                if (parm.SearchValue != null && parm.SearchValue.Count > 0)
                {
                    SqlWhere kusw = new SqlWhere();
                    kusw.Connection = ConnectionSign.AND;
                    kusw.Wheres = new List<SqlWhere>();
                    kusw.Connection = ConnectionSign.AND;
                    foreach (var skvalue in parm.SearchValue)
                    {
                        if (!string.IsNullOrEmpty(skvalue))
                        {
                            kusw.Wheres.Add(new SqlWhere()
                            {
                                Connection = ConnectionSign.OR,
                                ColumnName = EBidding.Keyword.ToString(),
                                Search = parm.IsExact ? SearchSign.EQUAL : SearchSign.LIKE,
                                Value = parm.IsExact ? skvalue : "%" + skvalue + "%"
                            });
                        }
                    }
                    if (kusw.Wheres.Count > 0)
                    {
                        sqlWhere.Add(kusw);
                    }
                }
                List<SqlSort> sqlSorts = new List<SqlSort>();

                string columnName = string.Empty;
                if (!string.IsNullOrEmpty(aSqlSort.ColumnName))
                {
                    // The sort column is lowercased and split on commas, so "FinishDate" becomes
                    // one sort on "finishdate", and "a,b" becomes two sorts that share the same
                    // direction.
                    columnName = aSqlSort.ColumnName.ToLower();
                    string[] cns = columnName.Split(new char[] { ',' });
                    foreach (string cn in cns)
                    {
                        sqlSorts.Add(new SqlSort() { ColumnName = cn, Order = aSqlSort.Order });
                    }
                }

                // Skips the query if a newer request appeared while the conditions were being
                // built.
                if (parm.LoadDataToken != _loadDataToken)
                {
                    return;
                }
                // Returns only the ordered keyword ids. Row data is fetched later, page by page,
                // through LoadDataByIndex.
                keywordIds = BTask.GetKeywordAnsylistIds(aDBKeyBid, sqlWhere, sqlSorts);
                // Checked again because the query may take long; a result that is already stale
                // must not replace the newer binding.
                if (parm.LoadDataToken != _loadDataToken)
                {
                    return;
                }

                //更新绑定值
                BiddingAnalyzesDataHelper.GetBindingDataIndex(keywordIds);
                MyListView.Binding(keywordIds.Count);
                // Dispatcher.Invoke waits for the UI update, so the counters are set before the
                // lock is released. The selected count is reset to 0 with the new result.
                this.Dispatcher.Invoke(() =>
                {
                    GroupRecordCount.SelectedCountTextStr = 0 + "";
                    GroupRecordCount.RecordCountTextStr = MyListView.TotalCount.ToString();
                });
            }
        }

        #endregion
                #endregion


        /// <summary>
        /// Remembers the panel's expanded height whenever it is taller than 30 pixels, then
        /// switches the row between that height and a 30-pixel strip. For example, a 240-pixel
        /// panel collapses to 30 and expands back to 240.
        /// </summary>
        private void Box_Visible_Checked(object sender, RoutedEventArgs e)
        {
            Size size = SearchPanel.RenderSize;
            if (size.Height > 30)
            {
                leftsearchviewheight = SearchPanel.RenderSize.Height;
            }
                       
            Search_Row.Height = Box_Visible.IsChecked == true ? new GridLength(leftsearchviewheight) : new GridLength(30);
        }

        private void SelectedIndexsChanged(int count)
        {
            // Shows the given count as the selected number.
            GroupRecordCount.SelectedCountTextStr = count + "";
        }

        #endregion

        #region  系统服务接口函数
        
        /// <summary>
        /// Updates a visible row with the new position, rank and a Success status. Prices change
        /// only for updates that are not the initial bid. GetItem finds only rows currently loaded
        /// in the grid, so the update is skipped for keywords not on screen. Errors are logged
        /// rather than raised to the bidding manager.
        /// </summary>
        private void BiddingManager_UpdateBidInfo_Event(BidTemplate.MUpdateInfo info)
        {
             try
            {
                object obj;
                // Takes the same lock as _loadDataView, so a row is not patched while the grid is
                // being rebound.
                Monitor.Enter(obj = _loadDataView_lock);
                try
                {
                    BidShenmaAnalyticView view = MyListView.GetItem<BidShenmaAnalyticView>(info.KeywordId.ToString());
                    if (view != null)
                    {
                        view.CurrentPostion = (int)info.AdPostion.Postion;
                        view.CurrentRank = info.AdPostion.Ranking;
                        view.TaskStatus = (int)EBiddingStatus.Success;
                        if (!info.IsIniBid)
                        {
                            view.CurrentPrice = info.Price;
                            view.InitPrice = info.InitPrice;
                            view.MobilePrice = info.MobilePrice;
                            view.PriceRatio = info.MobileRatio;
                        }
                        if (UpdateBidAnalyticEvent != null)
                        {
                            BidAnalyticEvent _event = new BidAnalyticEvent();
                            if (info.IsIniBid)
                            {
                                // An initial bid counts as one new task as well as one step, and a
                                // later update counts as a step only.
                                _event.AddTaskCount += 1;
                            }
                            _event.AddStepCount += 1;
                            UpdateBidAnalyticEvent(_event);
                        }
                    }
                 }
                finally
                {
                    Monitor.Exit(obj);
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("更新竞价信息错误", ex);
            }
        }
        /// <summary>
        /// 完成推广更新回调
        /// </summary>
        /// <param name="biddingInfo"></param>
        private void BiddingManager_CompleteBidding_Event(BiddingShenmaManager.CompleteBiddingInfo biddingInfo)
        {
            // Writes the final status and finish time to the visible row and counts the result
            // once for price and once for rank. The same lock as the loader is held throughout.
            object obj;
            Monitor.Enter(obj = _loadDataView_lock);
            try
            {
                BidShenmaAnalyticView view = MyListView.GetItem<BidShenmaAnalyticView>(biddingInfo.KeywordId.ToString());

                if (view != null)
                {
                    view.TaskStatus = (int)biddingInfo.Bidding.Status;
                    view.EndTime = biddingInfo.Bidding.FinishDate;
                    if (UpdateBidAnalyticEvent != null)
                    {
                        BidAnalyticEvent _event = new BidAnalyticEvent();
                        // The PC price change string is compared with "1" and "-1", and any other
                        // value counts as unchanged.
                        if (biddingInfo.PCPriceChange == "1")
                        {
                            _event.PriceUpCount += 1;
                        }
                        else if (biddingInfo.PCPriceChange == "-1")
                        {
                            _event.PriceDownCount += 1;
                        }
                        else
                        {
                            _event.PriceUnChangeCount += 1;
                        }
                        // A rise in either the PC or the mobile rank counts as up and is checked
                        // first. A PC value of "1" with a mobile value of "-1" therefore counts as
                        // up.
                        if (biddingInfo.PCRankChange == "1" || biddingInfo.MobileRankChange == "1")
                        {
                            _event.RankUpCount += 1;
                        }
                        else if (biddingInfo.PCRankChange == "-1" || biddingInfo.MobileRankChange == "-1")
                        {
                            _event.RankDownCount += 1;
                        }
                        else
                        {
                            _event.RankUnChangeCount += 1;
                        }

                        UpdateBidAnalyticEvent(_event);
                    }
                }
            }
            finally
            {
                Monitor.Exit(obj);
            }
        }
        #endregion

        /// <summary>
        /// The row's button stores the task uuid in its Tag. A missing or empty uuid opens nothing;
        /// otherwise the task-info window opens modally over the main window.
        /// </summary>
        private void ColumnShowLog_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            string uuid = button.Tag as string;

            if (string.IsNullOrEmpty(uuid))
            {
                return;
            }
            var window = new Pro.ProBiddingAd.Shenma.Editor.View.OptimizationTaskInfo(uuid) { Owner = Application.Current.MainWindow };
            window.ShowDialog();
        }
           }
}
