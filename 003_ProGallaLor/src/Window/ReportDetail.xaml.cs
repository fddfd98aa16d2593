/*
 * Lists promotion plans or promotion groups that had no impressions, or impressions but no clicks,
 * as chosen by the EPhysicalUnit given to the constructor. The constructor sets the title for the
 * unit. On Loaded an adorner is placed over the list before the matching query runs on a
 * thread-pool thread. Each of the four loaders binds its rows and count on the UI thread via
 * Dispatcher.BeginInvoke, hides the columns that do not apply by setting their width to 0, and
 * collapses the adorner. LoadPropose then posts a short description of the unit to the same
 * thread, and the submit button only closes the window.
 */
using Pro.GallaLor.Layer;
using static Pro.GallaLor.Logic.LCenter;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// 报表单元详细窗口
    /// </summary>
    public partial class ReportDetail : FixedWindow
    {
        /// <summary>
        /// Only assigned in the constructor; it drives the title, the query, the visible columns
        /// and the description text.
        /// </summary>
        EPhysicalUnit _unit;

        /// <summary>
        /// Shared between the Loaded handler, which creates and shows it, and the dispatcher
        /// callbacks, which collapse it.
        /// </summary>
        AdornerLayer layer = null;//AdornerLayer遮盖

        public ReportDetail(EPhysicalUnit unit)
        {
            // Creates the named controls used below and by the handlers, so it has to come first.
            this.InitializeComponent();
            this._unit = unit;

            this.InitTitle(this._unit);

            this.Loaded += StatusDetail_Loaded;
            this.Button_Submit.Click += Button_Submit_Click;
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Submit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatusDetail_Loaded(object sender, RoutedEventArgs e)
        {
            // Found after loading, when the list view sits in a visual tree that provides the
            // adorner layer.
            layer = AdornerLayer.GetAdornerLayer(this.ListView_Data);
            layer.Add(new ProAdorner(this.ListView_Data));
            layer.Visibility = Visibility.Visible;

            // LoadData blocks on the logic calls, so it runs on a pool thread and posts every
            // control change back through the Dispatcher.
            System.Threading.ThreadPool.QueueUserWorkItem(obj =>
            {
                LoadData(_unit);
            });
        }

        /// <summary>
        /// 根据不同单元标题
        /// </summary>
        /// <param name="unit"></param>
        public void InitTitle(EPhysicalUnit unit)
        {
            // Any other unit leaves the title as it was.
            switch (unit)
            {
                case EPhysicalUnit.PlanImpression:
                    this.Title = "无展现的推广计划";
                    break;
                case EPhysicalUnit.PlanClick:
                    this.Title = "有展现无点击的推广计划";
                    break;
                case EPhysicalUnit.GroupImpression:
                    this.Title = "无展现的推广组";
                    break;
                case EPhysicalUnit.GroupClick:
                    this.Title = "有展现无点击的推广组";
                    break;
            }
        }

        /// <summary>
        /// 根据不同单元加载数据
        /// </summary>
        /// <param name="unit"></param>
        public void LoadData(EPhysicalUnit unit)
        {
            // Each case pairs a loader with LoadPropose. Both queue work on the dispatcher, so the
            // rows are applied before the description. An unmatched unit fetches nothing and the
            // adorner stays up.
            switch (unit)
            {
                case EPhysicalUnit.PlanImpression:
                    loadNoImpressionPlanData();
                    this.LoadPropose(unit);
                    break;
                case EPhysicalUnit.PlanClick:
                    loadNoClickPlanData();
                    this.LoadPropose(unit);
                    break;
                case EPhysicalUnit.GroupImpression:
                    loadNoImpressionGroupData();
                    this.LoadPropose(unit);
                    break;
                case EPhysicalUnit.GroupClick:
                    loadNoClickGroupData();
                    this.LoadPropose(unit);
                    break;
            }
        }
        /// <summary>
        /// 没有展现的推广计划
        /// </summary>
        private void loadNoImpressionPlanData()
        {
            List<MReportData> items = PlanLogic.GetListNoImpressionPlan();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = items;
                this.Label_DataCount.Content = items.Count;

                // Plan rows are shown without the idea, keyword and group columns, and the click
                // column is hidden as well, leaving the impression column visible.
                this.Column_IdeaTitle.Width = 0;
                this.Column_KeywordName.Width = 0;
                this.Column_GroupName.Width = 0;
                this.Column_Click.Width = 0;

                layer.Visibility = Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 没有点击的推广计划
        /// </summary>
        private void loadNoClickPlanData()
        {
            List<MReportData> items = PlanLogic.GetListNoClickPlan();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = items;
                this.Label_DataCount.Content = items.Count;

                // Unlike the no-impression plan view, this one hides the impression column and
                // keeps the click column.
                this.Column_IdeaTitle.Width = 0;
                this.Column_KeywordName.Width = 0;
                this.Column_GroupName.Width = 0;
                this.Column_Impression.Width = 0;

                layer.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// 没有展现的推广组
        /// </summary>
        private void loadNoImpressionGroupData()
        {
            List<MReportData> items = GroupLogic.GetListNoImpressionGroup();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = items;
                this.Label_DataCount.Content = items.Count;

                // Group views keep the group column; only the idea, keyword and click columns are
                // hidden.
                this.Column_IdeaTitle.Width = 0;
                this.Column_KeywordName.Width = 0;
                this.Column_Click.Width = 0;

                layer.Visibility = Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 没有点击的推广组
        /// </summary>
        private void loadNoClickGroupData()
        {
            List<MReportData> items = GroupLogic.GetListNoClickGroup();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = items;
                this.Label_DataCount.Content = items.Count;

                // Same layout as the no-impression group view, but the impression column is hidden
                // instead of the click column.
                this.Column_IdeaTitle.Width = 0;
                this.Column_KeywordName.Width = 0;
                this.Column_Impression.Width = 0;

                layer.Visibility = Visibility.Collapsed;
            }));
        }
        
        /// <summary>
        /// Posts the description for the unit. It is queued after the loader's update, so it is
        /// applied once the rows are shown.
        /// </summary>
        private void LoadPropose(EPhysicalUnit unit)
        {
            switch (unit)
            {
                case EPhysicalUnit.PlanImpression:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "无展现的推广计划.";
                    }));
                    break;
                case EPhysicalUnit.PlanClick:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "无点周的推广计划.";
                    }));
                    break;
                case EPhysicalUnit.GroupImpression:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "无展现的推广组.";
                    }));
                    break;
                case EPhysicalUnit.GroupClick:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "无点击的推广组.";
                    }));
                    break;
            }
        }        
    }
}
