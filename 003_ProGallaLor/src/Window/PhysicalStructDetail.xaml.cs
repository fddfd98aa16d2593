/*
 * Displays the results of a structure check as pairs of expanders, each holding a list view: empty
 * plans and groups, keyword and idea entries in two further categories, and repeated groups and
 * keywords. Loading hides all nine expanders. Each Set method then reveals one pair, appends the
 * item count to both headers, expands one of the two and binds copies of the passed lists. The Set
 * methods queue their work on the dispatcher, so callers on any thread can use them.
 */
using Pro.ProjectInterfaces;
using Pro.GallaLor.Control;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pro.GallaLor.Window
{
    /// <summary>
    /// PhysicalStructDetail.xaml 的交互逻辑
    /// </summary>
    public partial class PhysicalStructDetail : FixedWindow
    {
        public PhysicalStructDetail()
        {
            InitializeComponent();
            this.Loaded += PhysicalStructDetail_Loaded;
            Button_Submit.Click += Button_Submit_Click;
        }

        private void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Starts with every expander hidden so that only categories filled by a Set call are
        /// shown. If a Set call's queued work runs before this handler, its pair is hidden again.
        /// </summary>
        private void PhysicalStructDetail_Loaded(object sender, RoutedEventArgs e)
        {
            Explander_EmptyGroup.Visibility = Visibility.Hidden;
            Explander_EmptyPlan.Visibility = Visibility.Hidden;
            Explander_MathKeywordGroup.Visibility = Visibility.Hidden;
            Explander_MathIdeaGroup.Visibility = Visibility.Hidden;
            Explander_LessKeywordGroup.Visibility = Visibility.Hidden;
            Explander_LessIdeaGroup.Visibility = Visibility.Hidden;
            Explander_RepeatGroup.Visibility = Visibility.Hidden;
            Explander_RepeatKeyword.Visibility = Visibility.Hidden;
            Explander_RepeatIdea.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the empty-plan and empty-group pair and expands the plan list. A null list fails
        /// on Count inside the callback. An empty one shows a count of 0 and an empty list.
        /// </summary>
        public void SetEmptyData(List<DataCount> emptyPlan, List<DataCount> emptyGroup)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Explander_EmptyPlan.Visibility = Visibility.Visible;
                // The header is appended to, not replaced: a header "X" with 3 plans becomes
                // "X(数量:3)", and a second call adds another suffix.
                Explander_EmptyPlan.Header += "(数量:" + emptyPlan.Count + ")";
                Explander_EmptyGroup.Visibility = Visibility.Visible;
                Explander_EmptyGroup.Header += "(数量:" + emptyGroup.Count + ")";
                Explander_EmptyPlan.IsExpanded = true;
                // The list is copied into a new collection, so later changes to the caller's list
                // do not reach the view.
                ListView_EmptyPlan.ItemsSource = new ObservableCollection<DataCount>(emptyPlan);
                ListView_EmptyGroup.ItemsSource = new ObservableCollection<DataCount>(emptyGroup);
            }));
        }

        /// <summary>
        /// Same pattern for this keyword and idea pair, but here the idea list is expanded.
        /// </summary>
        public void SetMathData(List<DataCount> mathKeyword, List<DataCount> mathIdea)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Explander_MathKeywordGroup.Visibility = Visibility.Visible;
                Explander_MathKeywordGroup.Header += "(数量:" + mathKeyword.Count + ")";
                Explander_MathIdeaGroup.Visibility = Visibility.Visible;
                Explander_MathIdeaGroup.Header += "(数量:" + mathIdea.Count + ")";
                Explander_MathIdeaGroup.IsExpanded = true;
                ListView_MathKeywordGroup.ItemsSource = new ObservableCollection<DataCount>(mathKeyword);
                ListView_MathIdeaGroup.ItemsSource = new ObservableCollection<DataCount>(mathIdea);
            }));
        }

        /// <summary>
        /// Same pattern for the second keyword and idea pair, expanding the keyword list.
        /// </summary>
        public void SetLessData(List<DataCount> lesskeyword, List<DataCount> lessidea)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Explander_LessKeywordGroup.Visibility = Visibility.Visible;
                Explander_LessKeywordGroup.Header += "(数量:" + lesskeyword.Count + ")";
                Explander_LessIdeaGroup.Visibility = Visibility.Visible;
                Explander_LessIdeaGroup.Header += "(数量:" + lessidea.Count + ")";
                Explander_LessKeywordGroup.IsExpanded = true;
                ListView_LessKeywordGroup.ItemsSource = new ObservableCollection<DataCount>(lesskeyword);
                ListView_LessIdeaGroup.ItemsSource = new ObservableCollection<DataCount>(lessidea);
            }));
        }

        /// <summary>
        /// Same pattern with RepeatCount rows for repeated groups and keywords, expanding the group
        /// list.
        /// </summary>
        public void SetRepeatData(
            List<RepeatCount> repeatgroup,
            List<RepeatCount> repeatkeyword
            )
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                Explander_RepeatGroup.Visibility = Visibility.Visible;
                Explander_RepeatGroup.Header += "(数量:" + repeatgroup.Count + ")";
                Explander_RepeatKeyword.Visibility = Visibility.Visible;
                Explander_RepeatKeyword.Header += "(数量:" + repeatkeyword.Count + ")";
                Explander_RepeatGroup.IsExpanded = true;
                ListView_RepeatGroup.ItemsSource = new ObservableCollection<RepeatCount>(repeatgroup);
                ListView_RepeatKeyword.ItemsSource = new ObservableCollection<RepeatCount>(repeatkeyword);
            }));
        }
    }
}
