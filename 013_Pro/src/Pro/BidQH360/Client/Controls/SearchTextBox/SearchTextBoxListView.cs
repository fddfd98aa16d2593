/*
 * A user control that lists search-history entries for the history text box and reports picks and
 * deletions back to it. Its only link to the host is the OperParam callbacks that Init receives.
 */
using Pro.BidQH360.Client.BidKeyword;
using Pro.Bidding.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.Common.Extensions;
using BidQH360ClientLog = Pro.BidQH360.Client.Common.BidQH360ClientLog;
namespace Pro.BidQH360.Client.Controls.SearchTextBox
{
    /// <summary>
    /// Host callbacks and history key given to the list view, so it can change the host without
    /// referencing it.
    /// </summary>
    public class OperParam
    {
        public string AUnique { get; set; }
        public Action<object> SetItems { get; set; }
        public Action<string> SetText { get; set; }
        public Action<bool> Check { get; set; }
    }

    public partial class SearchTextBoxListView : UserControl
    {
        OperParam OperParam;

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(SearchTextBoxListView));

    
        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set
            {
                SetValue(ItemsSourceProperty, value);
                // A value that is not IEnumerable reaches the inner list as null.
                ListView_Default.ItemsSource = value as IEnumerable;
            }
        }


        public SearchTextBoxListView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Must be called before any row is clicked, since both handlers read OperParam.
        /// </summary>
        public void Init(OperParam operParam)
        {
            this.OperParam = operParam;
        }
        private void ButtonDeleteItem_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn == null) return;
            // Each row's delete button carries its history text in Tag; the store deletes that
            // entry under the host's key.
            var tag = btn.Tag as string;
            if (tag == null) return;
            var list = AppSystemCofig.DelHistorySearch(OperParam.AUnique, tag);
            OperParam.SetItems?.Invoke(list);
        }

        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var border = sender as Border;
            if (border == null) return;
            var tag = border.Tag as string;
            if (tag == null) return;
            OperParam?.SetText(tag);
            OperParam?.Check(false);
            // Marking the event handled stops the mouse-down from going on to the list, after the
            // text is set and the popup toggle unchecked.
            e.Handled = true;
        }
    }
}
