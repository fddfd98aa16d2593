using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.TreeModels;

namespace Pro.ProBiddingAd.Sogou.Control
{
    /// <summary>
    /// A node of the Sogou bidding trees (account, plan, group, folder, quick search): the node's kind, the id of
    /// what it stands for, the database it reads from, and a check box (IsChecked) whose change raises CheckedChanged.
    /// A folder node carries its delete and edit commands.
    /// </summary>
    public class MyTreeViewItem : TreeViewItem
    {
        public MyTreeViewItem()
        {
            // The header shows a check box bound to IsChecked, then the text.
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
            HeaderTemplate = new DataTemplate { VisualTree = panel };
            // The background-loaded children are shown as the node's items (Items stays usable for nodes built directly).
            ChildsCollection.CollectionChanged += (s, e) =>
            {
                Items.Clear();
                foreach (MyTreeViewItem child in ChildsCollection) Items.Add(child);
            };
        }

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(MyTreeViewItem),
            new PropertyMetadata(false, (d, e) => ((MyTreeViewItem)d).OnCheckedChanged()));

        public static readonly DependencyProperty CheckBoxVisibilityProperty = DependencyProperty.Register("CheckBoxVisibility", typeof(Visibility), typeof(MyTreeViewItem), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>Raised when IsChecked changes.</summary>
        public event RoutedEventHandler CheckedChanged;

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public Visibility CheckBoxVisibility
        {
            get { return (Visibility)GetValue(CheckBoxVisibilityProperty); }
            set { SetValue(CheckBoxVisibilityProperty, value); }
        }

        /// <summary>The id of what the node stands for (account key, plan id, group id, folder uuid).</summary>
        public string ItemId { get; set; }

        public TreeItemType ItemType { get; set; }

        /// <summary>The node's kind; the same value as ItemType.</summary>
        public TreeItemType IItemType { get { return ItemType; } set { ItemType = value; } }

        /// <summary>The node's text; the same value as Header.</summary>
        public string ItemName { get { return Header as string; } set { Header = value; } }

        /// <summary>The database the node's children are read from.</summary>
        public DBKey DBKey { get; set; }

        /// <summary>The user-side id and unique flag of the account the node belongs to.</summary>
        public string ID { get; set; }

        public string OnlyFlag { get; set; }

        public TreeItemPlatform Platform { get; set; }

        public TreeEnum.StatusType Pause { get; set; }

        /// <summary>The quick search a quick-search node applies.</summary>
        public MSearch QuickSearch { get; set; }

        /// <summary>
        /// The child nodes loaded in the background; the node shows them as its items.
        /// </summary>
        public ObservableCollection<MyTreeViewItem> ChildsCollection { get; } = new ObservableCollection<MyTreeViewItem>();

        /// <summary>A folder node's delete and edit commands and whether its delete button shows.</summary>
        public ICommand FolderDeleteCommand { get; set; }

        public ICommand FolderEditCommand { get; set; }

        public Visibility FolderDeleteVisibility { get; set; }

        private void OnCheckedChanged()
        {
            RoutedEventHandler handler = CheckedChanged;
            if (handler != null) handler(this, new RoutedEventArgs());
        }
    }

    /// <summary>The ad platform a tree node belongs to (the values of Pro.RoutedProtocol.PlatformType, which the page casts).</summary>
    public enum TreeItemPlatform
    {
        Pro, Baidu, Sogou, QH360, Shenma
    }
}
