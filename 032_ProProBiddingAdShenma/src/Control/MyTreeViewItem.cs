using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.TreeModels;

namespace Pro.ProBiddingAd.Shenma.Control
{
    /// <summary>
    /// A node of the bidding trees (account, plan, group, folder): the node's kind, the id of
    /// what it stands for, the database it reads from and a check box (IsChecked) whose change
    /// raises CheckedChanged.
    /// </summary>
    public class MyTreeViewItem : TreeViewItem
    {
        public MyTreeViewItem()
        {
            // The header shows a check box bound to IsChecked, the text and the state note.
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(MyTreeViewItem), 1), Mode = BindingMode.TwoWay });
            check.SetBinding(UIElement.VisibilityProperty, new Binding("CheckBoxVisibility") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(MyTreeViewItem), 1) });
            check.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(check);
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding());
            text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(text);
            FrameworkElementFactory state = new FrameworkElementFactory(typeof(TextBlock));
            state.SetBinding(TextBlock.TextProperty, new Binding("State") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(MyTreeViewItem), 1) });
            state.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(state);
            HeaderTemplate = new DataTemplate { VisualTree = panel };
        }

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(MyTreeViewItem),
            new PropertyMetadata(false, (d, e) => ((MyTreeViewItem)d).OnCheckedChanged()));

        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(string), typeof(MyTreeViewItem), new PropertyMetadata(""));

        public static readonly DependencyProperty CheckBoxVisibilityProperty = DependencyProperty.Register("CheckBoxVisibility", typeof(Visibility), typeof(MyTreeViewItem), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>Raised when IsChecked changes.</summary>
        public event RoutedEventHandler CheckedChanged;

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>A note shown after the text, e.g. "(推广计划已暂停)".</summary>
        public string State
        {
            get { return (string)GetValue(StateProperty); }
            set { SetValue(StateProperty, value ?? ""); }
        }

        public Visibility CheckBoxVisibility
        {
            get { return (Visibility)GetValue(CheckBoxVisibilityProperty); }
            set { SetValue(CheckBoxVisibilityProperty, value); }
        }

        /// <summary>The id of what the node stands for (account key, plan id, group id, folder uuid).</summary>
        public string ItemId { get; set; }

        public string ParentItemId { get; set; }

        public TreeItemType ItemType { get; set; }

        /// <summary>The node's kind; the same value as ItemType.</summary>
        public TreeItemType IItemType { get { return ItemType; } set { ItemType = value; } }

        /// <summary>The database the node's children are read from.</summary>
        public DBKey DBKey { get; set; }

        public TreeEnum.StatusType Pause { get; set; }

        /// <summary>The quick search a quick-search node applies.</summary>
        public MSearch QuickSearch { get; set; }

        private void OnCheckedChanged()
        {
            RoutedEventHandler handler = CheckedChanged;
            if (handler != null) handler(this, new RoutedEventArgs());
        }
    }
}
