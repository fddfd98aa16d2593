/*
 * Shows a list of plans or groups chosen by the EPhysicalUnit passed in. Construction sets the
 * title. Once the window loads, a busy adorner covers the list and the fetch runs on a thread-pool
 * thread. Each load method queries the logic layer on that thread, then marshals the list, count
 * and column layout back to the UI thread with Dispatcher.BeginInvoke, hiding the adorner.
 * LoadPropose then queues the matching advice text. Any unit other than the three handled leaves
 * the title unset and the adorner visible.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Pro.ProjectInterfaces;
using Pro.GallaLor.Layer;
using static Pro.GallaLor.Logic.LCenter;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// Interaction logic for EmptyDetail.xaml
    /// </summary>
    public partial class EmptyDetail : FixedWindow
    {
        /// <summary>
        /// Set once in the constructor and read later by the Loaded handler and the worker thread;
        /// it never changes afterwards.
        /// </summary>
        private EPhysicalUnit _unit; //诊断物料枚举

        public EmptyDetail(EPhysicalUnit unit)
        {
            InitializeComponent();
            _unit = unit;
            //初始化标题名
            InitTitle(_unit);
            // The adorner layer is looked up only after Loaded, when ListView_Data is part of the
            // window's visual tree.
            this.Loaded += StatusDetail_Loaded;
            Button_Submit.Click += Button_Submit_Click;
        }

        private void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Assigned in the Loaded handler before the worker is queued, so the dispatched callbacks
        /// that hide it always see a value.
        /// </summary>
        AdornerLayer layer;
        private void StatusDetail_Loaded(object sender, RoutedEventArgs e)
        {
            layer = AdornerLayer.GetAdornerLayer(ListView_Data);
            layer.Add(new ProAdorner(ListView_Data));
            layer.Visibility = Visibility.Visible;

            // LoadData runs on a thread-pool thread so the query does not block the UI. Code on
            // that thread must not touch controls directly, which is why every update below goes
            // through Dispatcher.
            System.Threading.ThreadPool.QueueUserWorkItem(delegate
                                                              {
                                                                  LoadData(_unit);
                                                              });
        }

        /// <summary>
        /// 初窗体标题
        /// </summary>
        /// <param name="unit"></param>
        public void InitTitle(EPhysicalUnit unit)
        {
            // A value outside the three cases matches nothing, so the title keeps whatever the
            // XAML set.
            switch (unit)
            {
                case EPhysicalUnit.PlanEmpty:
                    this.Title = "无数据的推广计划";
                    break;
                case EPhysicalUnit.GroupEmpty:
                    this.Title = "无数据的推广组";
                    break;
                case EPhysicalUnit.GroupLess:
                    this.Title = "数据量不足的推广组";
                    break;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="unit"></param>
        public void LoadData(EPhysicalUnit unit)
        {
            // Each case loads its list and then queues the advice text. Both updates are
            // dispatched at the same priority, so the list update runs before the advice text is
            // set.
            switch (unit)
            {
                case EPhysicalUnit.PlanEmpty:
                    loadEmptyPlanData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.GroupEmpty:
                    loadEmptyGroupData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.GroupLess:
                    loadLessGroupData();
                    LoadPropose(unit);
                    break;
            }
        }

        /// <summary>
        /// 加载无数据的计划
        /// </summary>
        private void loadEmptyPlanData()
        {
            // Runs on the worker thread; only the resulting list is handed to the UI thread.
            List<MEmptyData> list = PlanLogic.GetListEmptyPlan();

            Dispatcher.BeginInvoke(new Action(delegate
                                                  {
                                                      ListView_Data.ItemsSource = list;
                                                      Label_DataCount.Content = list.Count; //数据量

                                                      //隐藏不需要的列
                                                      Column_GroupName.Width = 0;
                                                      // Width 0 collapses these three columns for plan
                                                      // rows. The two group lists instead collapse only
                                                      // Column_GroupCount.
                                                      Column_KeywordCount.Width = 0;
                                                      Column_IdeaCount.Width = 0;
                                                      // Hiding the adorner last in the same callback
                                                      // removes the busy overlay only after the list is
                                                      // bound.
                                                      layer.Visibility = Visibility.Hidden;
                                                  })); //绑定到窗体
        }

        /// <summary>
        /// 加载组中的空物料
        /// </summary>
        private void loadEmptyGroupData()
        {
            List<MEmptyData> list = GroupLogic.GetListEmptyGroup();

            Dispatcher.BeginInvoke(new Action(delegate
                                                  {
                                                      ListView_Data.ItemsSource = list;
                                                      Label_DataCount.Content = list.Count; //数据量
                                                      //隐藏不需要的列
                                                      Column_GroupCount.Width = 0;
                                                      layer.Visibility = Visibility.Hidden;
                                                  })); //绑定到窗体
        }

        /// <summary>
        /// 加载数据量不足的组
        /// </summary>
        private void loadLessGroupData()
        {
            // Follows the same flow as the empty-group load with a different query, and uses the
            // same column layout.
            List<MEmptyData> list = GroupLogic.GetListLessGroup();

            Dispatcher.BeginInvoke(new Action(delegate
                                                  {
                                                      ListView_Data.ItemsSource = list;
                                                      Label_DataCount.Content = list.Count; //数据量

                                                      //隐藏不需要的列
                                                      Column_GroupCount.Width = 0;
                                                      layer.Visibility = Visibility.Hidden;
                                                  })); //绑定到窗体
        }

        /// <summary>
        /// 加载处理建议
        /// </summary>
        /// <param name="unit"></param>
        private void LoadPropose(EPhysicalUnit unit)
        {
            // Both empty cases share one advice text and the shortage case has its own. Each write
            // is dispatched because this method also runs on the worker thread.
            switch (unit)
            {
                case EPhysicalUnit.PlanEmpty:
                    Dispatcher.BeginInvoke(new Action(delegate
                                                          {
                                                              TextBlock_Propose.Text = "建议您编辑物料修复空目录的问题.";
                                                          }));
                    break;
                case EPhysicalUnit.GroupEmpty:
                    Dispatcher.BeginInvoke(new Action(delegate
                                                          {
                                                              TextBlock_Propose.Text = "建议您编辑物料修复空目录的问题.";
                                                          }));
                    break;
                case EPhysicalUnit.GroupLess:
                    Dispatcher.BeginInvoke(new Action(delegate
                                                          {
                                                              TextBlock_Propose.Text = "建议您编辑物料修复物料不足的问题.";
                                                          }));
                    break;
            }
        }
    }
}
