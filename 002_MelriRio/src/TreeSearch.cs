using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MelriRio
{
    /// <summary>
    /// A search box for a tree: the toggle buttons (Tag "Account" and "PlanGroup") raise
    /// event_DoSearch, the owner fills Tree_Search_Source with what it found, and picking a result
    /// raises event_Selected with that SearchModel as sender.
    /// </summary>
    public class TreeSearch : UserControl
    {
        private readonly TextBox searchBox = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private readonly ListBox results = new ListBox { MaxHeight = 300, MinWidth = 200 };
        private readonly Popup popup;
        private ObservableCollection<SearchModel> source;

        public TreeSearch()
        {
            popup = new Popup { Child = results, StaysOpen = false, Placement = PlacementMode.Bottom, PlacementTarget = searchBox };
            ToggleButton account = new ToggleButton { Content = "账户", Tag = "Account", Margin = new Thickness(2, 0, 0, 0) };
            ToggleButton planGroup = new ToggleButton { Content = "计划/单元", Tag = "PlanGroup", Margin = new Thickness(2, 0, 0, 0) };
            foreach (ToggleButton button in new[] { account, planGroup })
            {
                button.Click += Search_Click;
            }
            searchBox.KeyDown += (s, e) =>
            {
                if (e.Key == System.Windows.Input.Key.Enter)
                {
                    account.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, account));
                }
            };
            results.SelectionChanged += Results_SelectionChanged;
            DockPanel dock = new DockPanel();
            DockPanel.SetDock(planGroup, Dock.Right);
            DockPanel.SetDock(account, Dock.Right);
            dock.Children.Add(planGroup);
            dock.Children.Add(account);
            dock.Children.Add(searchBox);
            Content = dock;
        }

        public event RoutedEventHandler event_DoSearch;

        public event EventHandler event_Selected;

        public string TreeSearchValue
        {
            get { return searchBox.Text.Trim(); }
        }

        public string SearchToolTip
        {
            get { return searchBox.ToolTip as string; }
            set { searchBox.ToolTip = value; }
        }

        /// <summary>
        /// The results shown under the box; a new list opens the result popup.
        /// </summary>
        public ObservableCollection<SearchModel> Tree_Search_Source
        {
            get { return source; }
            set
            {
                source = value;
                results.ItemsSource = value;
                popup.IsOpen = value != null;
            }
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton button = (ToggleButton)sender;
            button.IsChecked = false;
            if (event_DoSearch != null)
            {
                event_DoSearch(this, new RoutedEventArgs(e.RoutedEvent, button));
            }
        }

        private void Results_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SearchModel picked = results.SelectedItem as SearchModel;
            if (picked == null)
            {
                return;
            }
            popup.IsOpen = false;
            if (event_Selected != null)
            {
                event_Selected(picked, EventArgs.Empty);
            }
            results.SelectedItem = null;
        }
    }
}
