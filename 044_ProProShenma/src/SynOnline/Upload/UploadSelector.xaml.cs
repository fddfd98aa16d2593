/*
 * Shows the account's plans in a tree as the first step of the account upload wizard and reports
 * which plans are ticked. On the first Loaded event the plans are fetched on a thread-pool thread
 * with BPlan.GetModifyPlans. The tree is then built inside ThreadContext.Invoke, with the account
 * as the root and one child per plan, all ticked. UploadMain calls GetSelectedPlanId when the user
 * presses Next and passes the result to the check step.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using Pro.ProjectInterfaces;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProShenma.CommonClass;
using MelriRio;

namespace Pro.ProShenma.SynOnline.Upload
{
    /// <summary>
    /// UploadSelector.xaml 的交互逻辑
    /// </summary>
    public partial class UploadSelector : UserControl
    {
        #region Property

        /// <summary>
        /// Supplies the account name for the tree root and the account ID for the database key.
        /// </summary>
        private ISettingItem _user = null;

        //aDBKey
        private DBKey aDBKey = null;

        //计划列表
        private List<VPlan> plansList = null;

        //加载初始化
        private bool IsLoaded = false;

        #endregion

        #region Methods

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="user">账户ISettingItem</param>
        public UploadSelector(ISettingItem user)
        {
            InitializeComponent();
            //属性初始化
            _user = user;
            // The same key is used for the plan query and is stored on each plan item in the tree.
            aDBKey = new DBKey { Key = user.AccountID.ToString(), Type = DBType.ShenmaMatch };
            //绑定事件
            this.Loaded += UploadSelector_Loaded;
            //初始化设置
            TreeView_Selector.IsEnabled = true;
            // The spinner stays hidden until Loaded starts the plan query.
            WaitingEllipse.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_All_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_All_Checked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Locks the plan tree while this radio button is unticked and unlocks it when it is ticked
        /// again; the ticks already in the tree are not changed.
        /// </summary>
        private void RadioButton_Selector_Unchecked(object sender, RoutedEventArgs e)
        {
            TreeView_Selector.IsEnabled = false;
        }

        private void RadioButton_Selector_Checked(object sender, RoutedEventArgs e)
        {
            TreeView_Selector.IsEnabled = true;
        }

        private void UploadSelector_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again each time UploadMain re-adds this control to Carrier, so the flag
            // keeps the tree, and the user's ticks, from being rebuilt.
            if (!IsLoaded)
            {
                WaitingEllipse.Visibility = Visibility.Visible;
                // The query runs off the UI thread while the spinner shows.
                ThreadPool.QueueUserWorkItem(TreeLoading);
                IsLoaded = true;
            }
        }

        private void TreeLoading(object value)
        {
            //获取需要更新的计划
            this.LoadData();
            //加载数据
            List<MyTreeViewItem> treeSource = new List<MyTreeViewItem>();
            // The tree items and the TreeView are only touched inside this Invoke call, after the
            // query has finished on the pool thread.
            ThreadContext.Invoke(() =>
            {
                MyTreeViewItem topItem = new MyTreeViewItem { Header = _user.AccountName, ItemType = TreeItemType.Account, CheckBoxVisibility = Visibility.Visible };
                topItem.IsChecked = true;
                // A null plan list leaves a ticked account root with no children, and
                // GetSelectedPlanId then returns an empty list.
                if (plansList != null)
                {
                    foreach (VPlan item in plansList)
                    {
                        MyTreeViewItem planItem = new MyTreeViewItem();
                        planItem.Parent = topItem;
                        planItem.DBKey = aDBKey;
                        planItem.Header = item.PlanName;
                        planItem.Uid = item.Planuuid;
                        planItem.ItemId = item.PlanId;
                        planItem.ItemType = TreeItemType.Plan;
                        // Every plan starts ticked, so pressing Next without changes selects all
                        // of the account's plans.
                        planItem.IsChecked = true;
                        treeSource.Add(planItem);
                    }
                }
                topItem.ItemsSource = treeSource;
                TreeView_Selector.ItemsSource = new List<MyTreeViewItem>() { topItem };
                topItem.IsExpanded = true;
                WaitingEllipse.Visibility = Visibility.Collapsed;
            }, this);
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            // Only the plans that BPlan.GetModifyPlans returns for this account key are listed.
            List<VPlan> listPlan = Pro.Bll.Shenma.BPlan.GetModifyPlans(aDBKey);
            plansList = listPlan;
        }

        /// <summary>
        /// 获取选中的计划id 数组
        /// </summary>
        /// <returns></returns>
        public List<string> GetSelectedPlanId()
        {
            List<String> pids = new List<string>();
            // An empty tree, for example before the background load has filled it, gives an empty
            // list.
            if (TreeView_Selector.Items != null && TreeView_Selector.Items.Count == 0)
            {
                return pids;
            }
            MyTreeViewItem topItem = (MyTreeViewItem)TreeView_Selector.Items[0];

            if (topItem == null || topItem.Items.Count == 0)
            {
                return pids;
            }
            foreach (MyTreeViewItem item in topItem.Items)
            {
                // Unticked plans are skipped; the list holds each ticked plan's Uid, which is its
                // Planuuid, rather than its numeric ItemId.
                if (item.CheckState.Value == false)
                    continue;
                MPlan Plan = new MPlan();
                Plan.PlanId = item.ItemId;
                Plan.Planuuid = item.Uid;
                pids.Add(Plan.Planuuid);
            }
            return pids;
        }
        #endregion
    }
}
