/*
 * Shows offline budget records for either the whole account or its plans, chosen by the
 * EPhysicalUnit passed in. After loading, LoadData fetches data on a thread-pool thread. Every
 * change to the bound collection or to the controls is queued back to the UI thread with
 * Dispatcher.BeginInvoke. The submit button only closes the window.
 */
using Pro.ProjectInterfaces;
using static Pro.GallaLor.Logic.LCenter;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// OfflineDetail.xaml 的交互逻辑
    /// </summary>
    public partial class OfflineDetail : FixedWindow
    {
        private EPhysicalUnit _unit;
        /// <summary>
        /// Bound to ListView_Data and changed only inside dispatcher callbacks, because WPF rejects
        /// changes from other threads to a collection a view is bound to.
        /// </summary>
        private ObservableCollection<MOffLineCount> source;
        public OfflineDetail(EPhysicalUnit unit)
        {
            InitializeComponent();
            _unit = unit;
            source = new ObservableCollection<MOffLineCount>();
            this.Loaded += OfflineDetail_Loaded;
            Button_Submit.Click += Button_Submit_Click;
        }

        private void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OfflineDetail_Loaded(object sender, RoutedEventArgs e)
        {
            // Binding happens before the background work starts, so rows queued later appear as
            // they are added.
            ListView_Data.ItemsSource = source;
            ThreadPool.QueueUserWorkItem(o =>
            {
                LoadData(_unit);
            });
        }

        public void LoadData(EPhysicalUnit unit)
        {
            // The clear is queued before any add, and BeginInvoke calls at the same priority run
            // in queue order, so old rows are gone before new ones arrive.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                source.Clear();
            }));
            switch (unit)
            {
                case EPhysicalUnit.AccountOffline:
                    loadAccountData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.PlanOffline:
                    loadPlanData();
                    LoadPropose(unit);
                    break;
                default:
                    break;
            }
        }

        private void loadAccountData()
        {
            DalModel.Baidu.MAccount account = AccountLogic.GetMAccount();
            List<MOfflineTime> times = AccountLogic.GetOfflineTime();
            MOffLineCount count = new MOffLineCount();
            count.AccountID = account.AccountID;
            count.AccountName = account.AccountName;
            // The offline-time list is halved with integer division, so 6 entries give a count of
            // 3 and 5 entries give 2.
            count.Count = times.Count / 2;
            count.OfflineTimes = account.BudgetOfflineTime;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                source.Add(count);
                ListView_Data.ItemsSource = source;
                // Account mode shows the account-name column at width 200 and collapses the
                // plan-name column to zero width.
                Column_AccountName.Width = 200;
                Column_PlanName.Width = 0;
            }));
        }

        private void loadPlanData()
        {
            DalModel.Baidu.MAccount account = AccountLogic.GetMAccount();
            List<DalModel.Baidu.MPlan> plans = PlanLogic.GetOfflinePlans();
            foreach (var plan in plans)
            {
                MOffLineCount count = new MOffLineCount();
                count.AccountID = account.AccountID;
                count.AccountName = account.AccountName;
                count.PlanID = plan.PlanID;
                count.PlanName = plan.PlanName;
                count.OfflineTimes = plan.BudgetOfflineTime;
                // For plans the count is the full number of entries deserialized from
                // BudgetOfflineTime, not halved, so a plan with 4 entries shows 4.
                count.Count = MyJson.Deserialize<List<MOfflineTime>>(plan.BudgetOfflineTime).Count;
                // count is declared inside the loop, so each queued callback adds its own record.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    source.Add(count);
                }));
            }
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ListView_Data.ItemsSource = source;
            }));
        }

        /// <summary>
        /// Runs on the pool thread like the loaders, so the suggestion text is set through the
        /// dispatcher.
        /// </summary>
        private void LoadPropose(EPhysicalUnit unit)
        {
            switch (unit)
            {
                case EPhysicalUnit.AccountOffline:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "建议您增加账户每日消耗预算!";
                    }));
                    break;
                case EPhysicalUnit.PlanOffline:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "建议您增加相对应计划的每日消耗预算!";
                    }));
                    break;
                default:
                    break;
            }
        }
    }
}
