/*
 * Shows, in a dialog, the list of problem items for one EPhysicalUnit kind, with a caption and a
 * suggestion line chosen by that kind. The constructor stores the unit and sets the title; when
 * the window loads, a ProAdorner is placed over ListView_Data and the fetch is queued on the
 * thread pool. LoadData runs on that worker thread, calls one loader that fetches a
 * List<MStatusData> from the matching logic class, then posts the list, count and column changes
 * back to the UI thread through the Dispatcher and hides the adorner layer. LoadPropose then posts
 * the suggestion text the same way.
 */
using MelriRio;
using Pro.GallaLor.Layer;
using static Pro.GallaLor.Logic.LCenter;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// StatusDetail.xaml 的交互逻辑
    /// </summary>
    public partial class StatusDetail : FixedWindow
    {
        /// <summary>
        /// Set once by the constructor and read on both the UI thread and the worker thread;
        /// nothing reassigns it afterwards.
        /// </summary>
        private EPhysicalUnit _unit;
        /// <summary>
        /// Assigned in StatusDetail_Loaded before the worker is queued, and every loader's UI
        /// callback hides it, so it must be set before LoadData can run.
        /// </summary>
        private AdornerLayer layer;
        /// <summary>
        /// The title is set here, before the window shows, while loading waits for Loaded, when the
        /// list's visual tree and adorner layer exist.
        /// </summary>
        public StatusDetail(EPhysicalUnit unit)
        {
            InitializeComponent();
            _unit = unit;
            InitTitle(_unit);
            this.Loaded += StatusDetail_Loaded;
            Button_Submit.Click += Button_Submit_Click;
        }

        /// <summary>
        /// The submit button only closes the window; nothing is saved or sent.
        /// </summary>
        private void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        private void StatusDetail_Loaded(object sender, RoutedEventArgs e)
        {
            // The adorner layer is shown over the list while the fetch runs and is hidden again by
            // whichever loader completes.
            layer = AdornerLayer.GetAdornerLayer(ListView_Data);
            layer.Add(new ProAdorner(ListView_Data));
            layer.Visibility = Visibility.Visible;
            // The fetch runs on a thread-pool thread, so the loaders must not touch controls
            // directly and instead marshal every UI change through Dispatcher.BeginInvoke.
            ThreadPool.QueueUserWorkItem(param =>
            {
                LoadData(_unit);
            });
        }

        /// <summary>
        /// Maps each known unit to a fixed caption; an unlisted unit leaves Title unchanged. Being
        /// public, it can replace the caption later without reloading data.
        /// </summary>
        public void InitTitle(EPhysicalUnit unit)
        {
            switch (unit)
            {
                case EPhysicalUnit.PlanPause:
                    Title = "暂停推广的推广计划";
                    break;
                case EPhysicalUnit.PlanLessBudget:
                    Title = "推广预算不足的推广计划";
                    break;
                case EPhysicalUnit.GroupPause:
                    Title = "暂停推广的推广组";
                    break;
                case EPhysicalUnit.KeywordPause:
                    Title = "暂停推广的关键词";
                    break;
                case EPhysicalUnit.KeywordNoPromote:
                    Title = "不宜推广的关键词";
                    break;
                case EPhysicalUnit.KeywordNoSearch:
                    Title = "搜索无效的关键词";
                    break;
                case EPhysicalUnit.KeywordLessSearch:
                    Title = "搜索量过低的关键词";
                    break;
                case EPhysicalUnit.IdeaPause:
                    Title = "暂停推广的创意";
                    break;
                case EPhysicalUnit.IdeaNoPromote:
                    Title = "不宜推广的创意";
                    break;
                case EPhysicalUnit.IdeaNoSearch:
                    Title = "搜索无效的创意";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs off the UI thread. Each known unit calls its loader, then LoadPropose; both post to
        /// the dispatcher from this same thread at the same default priority, so the list update is
        /// processed before the suggestion text. An unlisted unit posts nothing, so the adorner
        /// layer stays visible.
        /// </summary>
        public void LoadData(EPhysicalUnit unit)
        {
            switch (unit)
            {
                case EPhysicalUnit.PlanPause:
                    loadPausePlanData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.PlanLessBudget:
                    loadLessBudgetPlanData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.GroupPause:
                    loadPauseGroupData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.KeywordPause:
                    loadPauseKeywordData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.KeywordNoPromote:
                    loadNoPromoteKeywordData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.KeywordNoSearch:
                    loadNoSearchKeywordData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.KeywordLessSearch:
                    loadLessSearchKeywordData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.IdeaPause:
                    loadPauseIdeaData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.IdeaNoPromote:
                    loadNoPromoteIdeaData();
                    LoadPropose(unit);
                    break;
                case EPhysicalUnit.IdeaNoSearch:
                    loadNoSearchIdeaData();
                    LoadPropose(unit);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Plan rows have no group, keyword or idea, so those three columns are collapsed to zero
        /// width; the fetch itself runs on the calling worker thread and only the control changes
        /// are posted.
        /// </summary>
        private void loadPausePlanData()
        {
            List<MStatusData> result = PlanLogic.GetListPausePlan();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                // The label receives Count as a plain number, a snapshot taken when the callback
                // runs rather than a binding that follows the list.
                this.Label_DataCount.Content = result.Count;
                this.Column_IdeaTitle.Width = 0;
                this.Column_KeywordName.Width = 0;
                this.Column_GroupName.Width = 0;
                // Hiding the layer inside the same callback as the binding keeps the adorner shown
                // until the data is in place.
                layer.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Same column layout as the paused-plan view; only the source list differs.
        /// </summary>
        private void loadLessBudgetPlanData()
        {
            List<MStatusData> result = PlanLogic.GetListLessBudgetPlan();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_IdeaTitle.Width = 0;
                this.Column_KeywordName.Width = 0;
                this.Column_GroupName.Width = 0;
                layer.Visibility = Visibility.Hidden;

            }));
        }

        /// <summary>
        /// Group rows keep the group column but hide the idea-title and keyword-name columns.
        /// </summary>
        private void loadPauseGroupData()
        {
            List<MStatusData> result = GroupLogic.GetListPauseGroup();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_IdeaTitle.Width = 0;
                this.Column_KeywordName.Width = 0;
                layer.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Keyword views hide only the idea-title column; the three keyword loaders below repeat
        /// this layout with a different source list.
        /// </summary>
        private void loadPauseKeywordData()
        {
            List<MStatusData> result = KeywordLogic.GetListPauseKeyword();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_IdeaTitle.Width = 0;
                layer.Visibility = Visibility.Hidden;

            }));
        }

        private void loadNoPromoteKeywordData()
        {
            List<MStatusData> result = KeywordLogic.GetListNoPromoteKeyword();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_IdeaTitle.Width = 0;
                layer.Visibility = Visibility.Hidden;
            }));
        }

        private void loadNoSearchKeywordData()
        {
            List<MStatusData> result = KeywordLogic.GetListNoSearchKeyword();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_IdeaTitle.Width = 0;
                layer.Visibility = Visibility.Hidden;
            }));
        }

        private void loadLessSearchKeywordData()
        {
            List<MStatusData> result = KeywordLogic.GetListLessSearchKeyword();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_IdeaTitle.Width = 0;
                layer.Visibility = Visibility.Hidden;
            }));
        }

        /// <summary>
        /// Idea views hide the keyword-name column and keep the idea title, the reverse of the
        /// keyword views; the two idea loaders below do the same.
        /// </summary>
        private void loadPauseIdeaData()
        {
            List<MStatusData> result = IdeaLogic.GetListPauseIdea();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_KeywordName.Width = 0;
                layer.Visibility = Visibility.Hidden;
            }));
        }

        private void loadNoPromoteIdeaData()
        {
            List<MStatusData> result = IdeaLogic.GetListNoPromoteIdea();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_KeywordName.Width = 0;
                layer.Visibility = Visibility.Hidden;

            }));
        }

        private void loadNoSearchIdeaData()
        {
            List<MStatusData> result = IdeaLogic.GetListNoSearchIdea();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.ListView_Data.ItemsSource = result;
                this.Label_DataCount.Content = result.Count;
                this.Column_KeywordName.Width = 0;
                layer.Visibility = Visibility.Hidden;

            }));
        }

        /// <summary>
        /// Posts one fixed suggestion line per unit to TextBlock_Propose. The four paused kinds
        /// share one text, and the not-promotable and search-invalid kinds each share theirs across
        /// keywords and ideas; an unlisted unit leaves the text block as it was.
        /// </summary>
        private void LoadPropose(EPhysicalUnit unit)
        {
            switch (unit)
            {
                case EPhysicalUnit.PlanPause:
                    // BeginInvoke is needed because this runs on the worker thread that called
                    // LoadData; it returns at once without waiting for the text to be set.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.TextBlock_Propose.Text = "建议您编辑物料修复暂停推广问题.";
                        }));
                    break;
                case EPhysicalUnit.PlanLessBudget:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复推广预算不足问题.";
                    }));
                    break;
                case EPhysicalUnit.GroupPause:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复暂停推广问题.";
                    }));
                    break;
                case EPhysicalUnit.KeywordPause:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复暂停推广问题.";
                    }));
                    break;
                case EPhysicalUnit.KeywordNoPromote:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复不宜推广问题.";
                    }));
                    break;
                case EPhysicalUnit.KeywordNoSearch:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复搜索无效问题.";
                    }));
                    break;
                case EPhysicalUnit.KeywordLessSearch:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复搜索量过低问题.";
                    }));
                    break;
                case EPhysicalUnit.IdeaPause:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复暂停推广问题.";
                    }));
                    break;
                case EPhysicalUnit.IdeaNoPromote:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复不宜推广问题.";
                    }));
                    break;
                case EPhysicalUnit.IdeaNoSearch:
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.TextBlock_Propose.Text = "建议您编辑物料修复搜索无效问题.";
                    }));
                    break;
                default:
                    break;
            }
        }


    }
}
