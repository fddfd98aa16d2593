/*
 * Shows a list of keywords with quality problems, either with no quality score or with too low a
 * score, chosen by the EPhysicalUnit given to the constructor. The constructor sets the title from
 * the unit. On Loaded the window places an adorner over the list, then fetches the rows on a
 * thread-pool thread. The rows, the row count and a suggestion text are handed back to the UI
 * thread through Dispatcher.BeginInvoke, and the adorner is collapsed once the rows are bound. The
 * submit button only closes the window.
 */
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Pro.GallaLor.Layer;
using System.Windows.Documents;
using static Pro.GallaLor.Logic.LCenter;
using Pro.GallaLor.MyEnum;
using Pro.GallaLor.Model;


namespace Pro.GallaLor.Window
{
    /// <summary>
    /// 状态详细窗口
    /// </summary>
    public partial class QualityDetail : FixedWindow
    {
        /// <summary>
        /// Only assigned in the constructor, and read by the Loaded handler to pick which query to
        /// run.
        /// </summary>
        EPhysicalUnit _unit;

        /// <summary>
        /// Created and shown in the Loaded handler, then collapsed from the dispatcher callbacks,
        /// which run on the UI thread after Loaded has set it.
        /// </summary>
        AdornerLayer layer = null;//AdornerLayer遮盖

        public QualityDetail(EPhysicalUnit unit)
        {
            // Must run before Button_Submit is used below, because the named XAML elements are
            // created here.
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
            // Looked up here rather than in the constructor because the list view's adorner layer
            // can only be found once the window's visual tree is loaded.
            layer = AdornerLayer.GetAdornerLayer(this.ListView_Data);
            layer.Add(new ProAdorner(this.ListView_Data));
            layer.Visibility = Visibility.Visible;

            // The query runs off the UI thread so the window stays responsive, so LoadData and the
            // loaders it calls may touch controls only through the Dispatcher.
            ThreadPool.QueueUserWorkItem(obj =>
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
            // Units other than the two keyword quality cases leave the title as it was.
            switch (unit)
            {
                case EPhysicalUnit.KeywordNoQuality:
                    this.Title = "无质量度的关键词";
                    break;
                case EPhysicalUnit.KeywordLessQuality:
                    this.Title = "质量度过低的关键词";
                    break;
            }
        }

        /// <summary>
        /// 根据不同单元加载数据
        /// </summary>
        /// <param name="unit"></param>
        public void LoadData(EPhysicalUnit unit)
        {
            // If the unit matches neither case, nothing is fetched or posted back, so the adorner
            // stays visible.
            switch (unit)
            {
                case EPhysicalUnit.KeywordNoQuality:
                    loadNoQualityKeywordData();
                    this.LoadPropose(unit);
                    break;
                case EPhysicalUnit.KeywordLessQuality:
                    loadLessQualityKeywordData();
                    this.LoadPropose(unit);
                    break;
            }
        }
        /// <summary>
        /// 没有质量度的关键词化
        /// </summary>
        private void loadNoQualityKeywordData()
        {
            List<MQualityData> items = null;
            // Runs on the pool thread; the list is captured by the closure below and bound on the
            // UI thread.
            items = KeywordLogic.GetListNoQualityKeyword();
            // Queued before LoadPropose queues its text, so the rows, the count and the collapsed
            // adorner are applied first.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = items;
                this.Label_DataCount.Content = items.Count;
                layer.Visibility = Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// 质量度过低的关键词
        /// </summary>
        private void loadLessQualityKeywordData()
        {
            List<MQualityData> items = null;
            items = KeywordLogic.GetListLessQualityKeyword();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = items;
                this.Label_DataCount.Content = items.Count;
                layer.Visibility = Visibility.Collapsed;
            }));
        }

        private void LoadPropose(EPhysicalUnit unit)
        {
            switch (unit)
            {
                case EPhysicalUnit.KeywordNoQuality:                    
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "建议您编辑物料修复无质量度问题.";
                    }));
                    break;
                case EPhysicalUnit.KeywordLessQuality:                    
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        TextBlock_Propose.Text = "建议您编辑物料修复质量度过低问题.";
                    }));
                    break;
            }
        }        
    }
}
