/*
 * Lets the user pick ad groups from one account's plan/group tree, enter a single phone number,
 * and batch-add that number to every chosen group. The tree loads in the background: the account
 * step fetches plans, and each plan then fetches its groups on its own pool thread, with UI
 * changes sent through the Dispatcher. A tree item's IsEnabled flag marks whether it can still be
 * chosen, and it is kept in step with Phone_ListBoxItems by every add and delete path. Confirming
 * validates the phone, builds DicGroupPlan and runs WorkFun under a modal progress bar, with
 * AddCallback driving progress and CompleteFun refreshing the main view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using Pro.ProShenma.Manager;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using MelriRio.Controls;
using MelriRio.Progress.ProgressHandler;
using Pro.Error;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using Pro.Model.TreeModels;
using Pro.ProShenma.Editor.Advanced.View;

namespace Pro.ProShenma.Editor.Adder
{
    /// <summary>
    /// PhoneAdd.xaml 的交互逻辑
    /// </summary>
    public partial class PhoneAdd : FixedWindow
    {
        #region field
        /// <summary>
        /// 处理进度
        /// </summary>
        public MyProgressBar progressBar;
        /// <summary>
        /// 标记(用于控制主界面数据刷新)
        /// </summary>
        public bool ReturnResult = false;

        /// <summary>
        /// Holds the chosen groups shown in the list box; Loaded replaces this instance and binds
        /// the new one, so every later add, remove and count goes through the bound collection.
        /// </summary>
        ObservableCollection<SublinkListBoxItem> Phone_ListBoxItems = new ObservableCollection<SublinkListBoxItem>();
        /// <summary>
        /// Maps group uuid to its plan uuid; rebuilt on each confirm with duplicate groups skipped,
        /// then read by WorkFun and CompleteFun.
        /// </summary>
        Dictionary<string, string> DicGroupPlan = new Dictionary<string, string>();
        DBKey mKey = new DBKey();
        /// <summary>
        /// Plan and group uuids passed in by the caller; TreeLoading uses them to preselect groups
        /// as soon as they load.
        /// </summary>
        private string mPlanUuid = "";
        private string mGroupUuid = "";
        /// <summary>
        /// Trimmed phone text, stored only after validation passes, and sent to BPhone.PhoneAdds.
        /// </summary>
        private string mStrPhone = "";
        private int _groupNum;
        /// <summary>
        /// now the total of groups
        /// </summary>
        public int GroupNum
        {
            get { return this._groupNum; }
            // The setter also writes the count into AllGrounpsNum, so each "+=" from TreeLoading
            // updates the label on the UI thread.
            set { this._groupNum = value; this.AllGrounpsNum.Text = this._groupNum.ToString(); }
        }
        #endregion

        /// <summary>
        /// Only stores the arguments and wires handlers; the tree is built later, when Loaded
        /// fires.
        /// </summary>
        public PhoneAdd(DBKey key, string planuuid, string groupuuid)
        {
            mKey = key;
            mPlanUuid = planuuid;
            mGroupUuid = groupuuid;

            InitializeComponent();
            this.Button_Add_All.Click += Button_Add_All_Click;
            this.Button_Delete_All.Click += Button_Delete_All_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            this.Button_Sure.Click += Button_Sure_Click;
            this.Loaded += this.PhoneAdd_Loaded;

            this.TextBox_Phone.TextChanged += TextBox_Phone_TextChanged;
        }
        void TextBox_Phone_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Editing the phone hides any earlier validation error until the next confirm.
            this.LabelError.Visibility = Visibility.Hidden;
        }
        private void PhoneAdd_Loaded(object sender, RoutedEventArgs e)
        {
            this.Phone_ListBoxItems = new ObservableCollection<SublinkListBoxItem>();
            this.SelectedNum.Text = this.Phone_ListBoxItems.Count.ToString();
            this.ListBox_SelectedGroups.ItemsSource = Phone_ListBoxItems;
            // Queues the tree load and returns at once; the label is then reset to "0", and the
            // pool work raises GroupNum later as each plan's groups arrive.
            this.GetAccount();
            this.AllGrounpsNum.Text = "0";
            this.LabelError.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// 双击事件，添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void TreeView_AllGroups_OnMouseDoubleClick(object sender, MouseButtonEventArgs args)
        {
            if (sender == null)
                return;

            TreeView tree = args.Source as TreeView;
            SublinkTreeViewItem tempItem = tree.SelectedItem as SublinkTreeViewItem;

            if (tempItem == null)
                return;
            // Account items are ignored; a plan item falls past the group branch and only expands
            // its parent.
            if (tempItem.ItemType == TreeItemType.Account)
                return;
            if (tempItem.ItemType == TreeItemType.Group)
            {
                this.AddExcute(tempItem);
            }

            //如果子节点选择添加，则父节点强制展开，以方便观察
            tempItem.ParentItem.IsExpanded = true;
        }
        /// <summary>
        /// 加载账户
        /// </summary>
        private void GetAccount()
        {
            // This account item never enters the TreeView; it only carries the DBKey and type so
            // TreeLoading knows which level to fetch.
            SublinkTreeViewItem item = new SublinkTreeViewItem();
            item.DBKey = mKey;
            item.ItemUuid = mKey.Key;
            item.ItemType = TreeItemType.Account;

            ThreadPool.QueueUserWorkItem(TreeLoading, item);
        }
        /// <summary>
        /// Runs on a thread pool thread: it fetches data off the UI thread, then builds items
        /// inside BeginInvoke, because tree items may only be touched on the UI thread.
        /// </summary>
        void TreeLoading(object value)
        {
            SublinkTreeViewItem tree = value as SublinkTreeViewItem;

            if (tree == null)
                return;

            switch (tree.IItemType)
            {
                case TreeItemType.Account:
                    // Account level: every plan becomes a top-level TreeView item and is queued
                    // separately for its groups, so plans can finish loading in any order.
                    List<MPlan> list = BPlan.GetSubChildAddTreePlans(tree.DBKey);
                    this.Dispatcher.BeginInvoke((Action)delegate
                    {
                        tree.Items.Clear();

                        foreach (var item in list)
                        {
                            SublinkTreeViewItem treeviewitem = new SublinkTreeViewItem();
                            treeviewitem.DBKey = tree.DBKey;
                            treeviewitem.Header = item.PlanName;
                            treeviewitem.ItemUuid = item.Planuuid.ToString();
                            treeviewitem.ItemType = TreeItemType.Plan;
                            treeviewitem.CommandAdd = new MyRoutedCommand(treeviewitem, this.AddExcute);
                            treeviewitem.ParentItem = tree;
                            // Plans go straight into the TreeView root, which is why the button
                            // handlers walk TreeView_AllGroups.Items as plans and their Items as
                            // groups.
                            this.TreeView_AllGroups.Items.Add(treeviewitem);
                            ThreadPool.QueueUserWorkItem(TreeLoading, treeviewitem);
                        }
                    }, null);
                    break;
                case TreeItemType.Plan:
                    //增加计划的查询条件
                    List<MGroup> listg = BGroup.GetSubChildAddTreeGroups(tree.DBKey, tree.ItemUuid);
                    this.Dispatcher.BeginInvoke((Action)delegate
                    {
                        tree.Items.Clear();
                        foreach (var item in listg)
                        {
                            SublinkTreeViewItem treeviewitem = new SublinkTreeViewItem();
                            treeviewitem.DBKey = tree.DBKey;
                            treeviewitem.Header = item.GroupName;
                            treeviewitem.ItemUuid = item.Groupuuid.ToString();
                            treeviewitem.ItemType = TreeItemType.Group;
                            treeviewitem.ParentItem = tree;
                            treeviewitem.CommandAdd = new MyRoutedCommand(treeviewitem, this.AddExcute);
                            // A group with an empty header removes its plan node from the TreeView
                            // and is itself skipped.
                            if (string.IsNullOrEmpty(treeviewitem.Header.ToString()))
                            {
                                this.TreeView_AllGroups.Items.Remove(tree);
                                continue;
                            }
                            tree.Items.Add(treeviewitem);

                            // Preselection: a group whose uuid equals mGroupUuid is added; when
                            // mGroupUuid is empty, every group of mPlanUuid is added, e.g. plan P
                            // with groups A and B puts both A and B in the list, disabled in the
                            // tree.
                            if (item.Groupuuid == this.mGroupUuid)
                            {
                                this.AddExcute(treeviewitem);
                            }
                            else if (string.IsNullOrEmpty(this.mGroupUuid))
                            {
                                if (item.Planuuid == this.mPlanUuid)
                                {
                                    this.AddExcute(treeviewitem);
                                }
                            }
                        }
                        // Adds the full fetched count, including any groups skipped for an empty
                        // header.
                        this.GroupNum += listg.Count;
                    }, null);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 右键菜单添加
        /// </summary>
        /// <param name="param"></param>
        private void AddExcute(object param)
        {
            SublinkTreeViewItem temptviItem = (SublinkTreeViewItem)param;
            if (temptviItem != null)
            {
                //若选择的是计划
                if (temptviItem.HasItems && temptviItem.IItemType == TreeItemType.Plan)
                {
                    foreach (SublinkTreeViewItem itemG in temptviItem.Items)
                    {
                        if (itemG.IsEnabled == true)
                        {
                            SublinkListBoxItem litem = new SublinkListBoxItem();
                            litem.Content = itemG.Header;
                            litem.GroupUuid = itemG.ItemUuid;
                            litem.PlanUuid = itemG.ParentItem.ItemUuid;

                            itemG.IsEnabled = false;
                            Phone_ListBoxItems.Add(litem);
                        }
                    }
                    temptviItem.IsEnabled = false;
                }
                //若选择的是组
                else if (temptviItem.IItemType == TreeItemType.Group && temptviItem.IsEnabled == true)
                {
                    SublinkListBoxItem litem = new SublinkListBoxItem();
                    litem.GroupUuid =  temptviItem.ItemUuid;
                    litem.PlanUuid = temptviItem.ParentItem.ItemUuid;
                    litem.Content = temptviItem.Header;

                    Phone_ListBoxItems.Add(litem);

                    temptviItem.IsEnabled = false;

                    // After a group is added, its parent plan stays enabled only if a sibling is
                    // still enabled: with groups A and B, adding A keeps the plan enabled, and
                    // adding B then disables it.
                    var parentItem = temptviItem.Parent as SublinkTreeViewItem;

                    bool pflag = false;
                    foreach (SublinkTreeViewItem itemG in parentItem.Items)
                    {
                        if (itemG.IsEnabled == true)
                        {
                            pflag = true;
                            break;
                        }
                    }
                    parentItem.IsEnabled = pflag;
                }
            }
            // The count is refreshed on every path, including when nothing was added.
            this.SelectedNum.Text = this.Phone_ListBoxItems.Count.ToString();
        }
        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            // Finds the list item whose template holds the clicked delete button.
            SublinkListBoxItem lsample = (SublinkListBoxItem)this.ListBox_SelectedGroups.ContainerFromElement(sender as Button);
            this.Phone_ListBoxItems.Remove(lsample);
            this.SelectedNum.Text = this.Phone_ListBoxItems.Count.ToString();
            // Re-enables the first tree group whose Header equals the removed item's Content, plus
            // its plan, then stops; later groups with an equal header stay disabled.
            foreach (SublinkTreeViewItem parentItem in this.TreeView_AllGroups.Items)
            {
                foreach (SublinkTreeViewItem tviItem in parentItem.Items)
                {
                    if (tviItem.Header==lsample.Content)
                    {
                        parentItem.IsEnabled = true;
                        tviItem.IsEnabled = true;
                        return;
                    }
                }
            }
        }
        #region 多线程处理程序
        /// <summary>
        /// 进度条完成方法调用
        /// </summary>
        public void CompleteFun(ProgressArgs args)
        {
            // Runs after the progress dialog finishes: it flags the tree items of every submitted
            // group, runs the count check for those group uuids, then refreshes the main display.
            TreeViewManager.AsyncSetBatchItemFlag(mKey, DicGroupPlan);
            BPhone.CountValidation(mKey, DicGroupPlan.Keys.ToList());

            MainManager.FreshDisplay(args);
        }
        /// <summary>
        /// 多线程中执行方法
        /// </summary>
        /// <param name="tag"></param>
        public void WorkFun(object[] tag)
        {
            // A fresh ProgressArgs tagged as phone data is created for each run, so AddedKeys from
            // an earlier run cannot carry over.
            progressBar.ProgressArg = new ProgressArgs();
            progressBar.ProgressArg.DataType = (object)DataType.Phone;
            progressBar.ProgressArg.Clear();

            // The tag array is not read; the groups come from the DicGroupPlan field, and no add
            // is started when that map is empty.
            if (this.DicGroupPlan != null && this.DicGroupPlan.Count > 0)
                BPhone.PhoneAdds(mKey, DicGroupPlan, this.mStrPhone, AddCallback);
        }
        /// <summary>
        /// 批量电话添加的回调函数
        /// </summary>
        private void AddCallback(IAsyncResult ar)
        {
            // Called from BPhone.PhoneAdds with an InsertAsyncCallbackEventResult carried in
            // AsyncState.
            InsertAsyncCallbackEventResult result = ar.AsyncState as InsertAsyncCallbackEventResult;

            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Running:
                    // CurrentNumber is set directly as the bar value, against a maximum equal to
                    // the number of distinct groups.
                    this.progressBar.Value = result.CurrentNumber;
                    break;
                case MyAsyncCallbackModel.StateType.Success:
                    List<string> tag = result.Tag as List<string>;
                    if (tag != null)
                    {
                        this.progressBar.ProgressArg.AddedKeys = tag;
                    }

                    // On success the bar is forced to MaxValue, and the inserted keys are kept in
                    // ProgressArg for the refresh in CompleteFun.
                    this.progressBar.Value = this.progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Failed:
                    // On failure the main tree is cleared and reloaded from its root view.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region Button_Click

        private void Button_Add_All_Click(object sender, RoutedEventArgs e)
        {
            // Moves every still-enabled group of every loaded plan into the list, then collapses
            // and disables the plan; plans with no child items are left untouched.
            foreach (SublinkTreeViewItem item in TreeView_AllGroups.Items)
            {
                if (item.HasItems == true)
                {
                    foreach (SublinkTreeViewItem itemG in item.Items)
                    {
                        if (itemG.IsEnabled == true)
                        {
                            itemG.IsEnabled = false;
                            SublinkListBoxItem litem = new SublinkListBoxItem();
                            litem.Content = itemG.Header;
                            // The click already runs on the UI thread, so this Invoke runs
                            // synchronously and the count at the end includes every item.
                            this.ListBox_SelectedGroups.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
                            {
                                litem.GroupUuid = itemG.ItemUuid;
                                litem.PlanUuid = itemG.ParentItem.ItemUuid;

                                this.Phone_ListBoxItems.Add(litem);
                            }
                    );
                        }
                    }
                    item.IsExpanded = false;
                    item.IsEnabled = false;
                }
            }
            this.SelectedNum.Text = this.Phone_ListBoxItems.Count.ToString();
        }
        private void Button_Delete_All_Click(object sender, RoutedEventArgs e)
        {
            if (this.ListBox_SelectedGroups.Items != null)
                this.Phone_ListBoxItems.Clear();
            foreach (SublinkTreeViewItem parentItem in this.TreeView_AllGroups.Items)
            {
                foreach (SublinkTreeViewItem tviItem in parentItem.Items)
                {
                    parentItem.IsEnabled = true;
                    tviItem.IsEnabled = true;
                }
            }
            this.SelectedNum.Text = this.Phone_ListBoxItems.Count.ToString();

        }
        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            // False tells the caller that nothing was added and the main view needs no refresh.
            this.ReturnResult = false;
            this.Close();
        }
        private void Button_Sure_Click(object sender, RoutedEventArgs e)
        {
            // State from an earlier confirm is reset, so a rejected attempt leaves no stale phone
            // or groups.
            this.mStrPhone = "";
            this.DicGroupPlan.Clear();

            //检查列表框中是否有选中单元
            if (this.Phone_ListBoxItems.Count == 0)
            {
                this.ListBox_SelectedGroups.Focus();
                MessageDialog.Show(Application.Current.MainWindow, "请先选择推广单元！", "提示", MessageBoxButton.OK);
                return;
            }
            if (string.IsNullOrEmpty(this.TextBox_Phone.Text.Trim()))
            {
                this.LabelError.Visibility = Visibility.Visible;
                this.TextBox_Phone.Focus();
                return;
            }
            //校验
            VPhone phoneToValidate = new VPhone()
            {
                PhoneNum = this.TextBox_Phone.Text.Trim(),
            };
            // ToValidate returns the errors found for the phone field; any error at all shows the
            // error label and keeps the dialog open.
            var result = BPhone.ToValidate(new List<VPhone> { phoneToValidate }, new List<EPhone> { EPhone.PhoneNum }, false, true);
            if (result.Count > 0)
            {
                this.LabelError.Visibility = Visibility.Visible;
                this.TextBox_Phone.Focus();
                return;
            }

            this.mStrPhone = this.TextBox_Phone.Text.Trim();

            string strValue = "";
            // Several list items can share a group uuid; TryGetValue keeps only the first, so each
            // group is submitted once, paired with the plan of its first entry.
            foreach (SublinkListBoxItem item in this.Phone_ListBoxItems)
            {
                strValue = "";
                if (!this.DicGroupPlan.TryGetValue(item.GroupUuid, out strValue))
                    this.DicGroupPlan.Add(item.GroupUuid, item.PlanUuid);
            }
            //进行添加计算
            this.progressBar = new MyProgressBar("推广电话新增",
                                            0, this.DicGroupPlan.Count,
                                          WorkFun,
                                          CompleteFun, 100, 0);
            // The progress dialog is modal and shows only after DicGroupPlan is complete; after it
            // closes, the window reports success and closes.
            this.progressBar.ShowDialog(new object[] { this.DicGroupPlan });
            this.ReturnResult = true;
            this.Close();
        }
        #endregion

    }
}
