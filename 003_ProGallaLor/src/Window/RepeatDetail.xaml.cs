/*
 * Shows duplicated promotion groups or duplicated keywords, chosen by the EPhysicalUnit given to
 * the constructor. On Loaded the list view is first bound to an empty ObservableCollection, an
 * adorner is added over it, and the query starts on a thread-pool thread. Each loader rebinds the
 * list to the fetched List, sets the count, resizes the plan, group and keyword columns for that
 * kind of data, and collapses the adorner. All of these steps run on the UI thread through
 * Dispatcher.BeginInvoke. The suggestion text is posted the same way after the data.
 */
using Pro.GallaLor.Layer;
using static Pro.GallaLor.Logic.LCenter;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// 重复明细窗口
    /// </summary>
    public partial class RepeatDetail : FixedWindow
    {
        /// <summary>
        /// 单元
        /// </summary>
        EPhysicalUnit _unit;
        /// <summary>
        /// 数据源
        /// </summary>
        private ObservableCollection<MRepeatData> source;

        AdornerLayer layer = null;//AdornerLayer遮盖

        public RepeatDetail(EPhysicalUnit unit)
        {
            this.InitializeComponent();

            this._unit = unit;
            this.source = new ObservableCollection<MRepeatData>();

            this.Loaded += RepeatDetail_Loaded;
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
        private void RepeatDetail_Loaded(object sender, RoutedEventArgs e)
        {
            // Binds the empty collection so the list shows no rows while the adorner is displayed;
            // the loaders later replace this binding with their own list.
            this.ListView_Data.ItemsSource = source;

            layer = AdornerLayer.GetAdornerLayer(this.ListView_Data);
            layer.Add(new ProAdorner(this.ListView_Data));
            layer.Visibility = Visibility.Visible;

            ThreadPool.QueueUserWorkItem(obj =>
            {
                LoadData(_unit);
            });
        }

        /// <summary>
        /// 根据不同单元加载数据
        /// </summary>
        /// <param name="unit"></param>
        public void LoadData(EPhysicalUnit unit)
        {
            // Queued from the pool thread because the collection is bound to the list view and may
            // only be changed on the UI thread. It is queued ahead of the loader's rebinding, so
            // it runs first.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                source.Clear();
            }));

            // Units other than the two repeat cases fetch nothing, which leaves the adorner
            // visible.
            switch (unit)
            {
                case EPhysicalUnit.GroupRepeat:
                    this.loadRepeatGroupData();
                    this.LoadPropose(unit);
                    break;
                case EPhysicalUnit.KeywordRepeat:
                    this.loadRepeatKeywordData();
                    this.LoadPropose(unit);
                    break;                
            }
        }
        /// <summary>
        /// 推广组重复数据
        /// </summary>
        private void loadRepeatGroupData()
        {
            List<MRepeatData> items = null;
            items = GroupLogic.GetListReportGroup();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = items;
                this.Label_DataCount.Content = items.Count;

                // Group duplicates have no keyword, so the keyword column is hidden with width 0
                // and its space goes to plan and group: 150 + 150 + 0 = 300, the same total as the
                // keyword view's 100 + 100 + 100.
                this.Column_PlanName.Width = 150;
                this.Column_GroupName.Width = 150;
                this.Column_KeywordName.Width = 0;
                layer.Visibility = Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 推广关键词重复数据
        /// </summary>
        private void loadRepeatKeywordData()
        {
            List<MRepeatData> items = null;
            // Runs on the pool thread; only the UI updates below are dispatched.
            items = KeywordLogic.GetListRepeatKeyword();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = items;
                this.Label_DataCount.Content = items.Count;
                this.Column_PlanName.Width = 100;
                this.Column_GroupName.Width = 100;
                this.Column_KeywordName.Width = 100;
                layer.Visibility = Visibility.Collapsed;
            }));
        }

        private void LoadPropose(EPhysicalUnit unit)
        {
            switch (unit)
            {
                // Both cases post the same suggestion text.
                case EPhysicalUnit.GroupRepeat:                    
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "建议您编辑物料减少重复的数据.!";
                    }));
                    break;
                case EPhysicalUnit.KeywordRepeat:                    
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "建议您编辑物料减少重复的数据.!";
                    }));
                    break;
            }
        }
        
    }
}
