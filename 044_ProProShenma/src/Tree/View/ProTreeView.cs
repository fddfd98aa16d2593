using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.Model.TreeModels;
using Pro.ProShenma.Manager;
using Telerik.Windows.Controls;

namespace Pro.ProShenma.Tree.View
{
    /// <summary>
    /// The account tree of the editor (accounts, plans, groups), also used for the quick-search
    /// tree and the export tree. It shows TreeBaseModel nodes (Name, a check box on export and
    /// import trees) and loads a node's children when it is expanded or selected.
    /// </summary>
    public class ProTreeView : UserControl
    {
        /// <summary>The tree control; its items are the TreeBaseModel nodes.</summary>
        public TreeView MyTreeView { get; private set; }

        /// <summary>The root node given to Loading.</summary>
        public TreeBaseModel RootNode { get; set; }

        /// <summary>Raised when the selected node changes.</summary>
        public event SelectionChangedEventHandler SelectionChanged;

        public ProTreeView()
        {
            MyTreeView = new ProTree();
            MyTreeView.ItemTemplateSelector = new TemplateSelector
            {
                EditorTemplate = MakeTemplate(false),
                BiddingTemplate = MakeTemplate(false),
                SearchTemplate = MakeTemplate(false),
                SearchValueTemplate = MakeTemplate(false),
                SearchModelTemplate = MakeTemplate(false),
                SearchModelValueTemplate = MakeTemplate(false),
                ExportTemplate = MakeTemplate(true),
                UploadTemplate = MakeTemplate(true)
            };
            Style style = new Style(typeof(TreeViewItem));
            style.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay }));
            style.Setters.Add(new Setter(TreeViewItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            MyTreeView.ItemContainerStyle = style;
            MyTreeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(OnItemExpanded));
            MyTreeView.SelectedItemChanged += OnSelectedItemChanged;
            Content = MyTreeView;
        }

        private static HierarchicalDataTemplate MakeTemplate(bool withCheckBox)
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            if (withCheckBox)
            {
                FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
                check.SetBinding(CheckBox.IsCheckedProperty, new Binding("CheckState") { Mode = BindingMode.TwoWay });
                check.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
                panel.AppendChild(check);
            }
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            panel.AppendChild(text);
            return new HierarchicalDataTemplate { ItemsSource = new Binding("Children"), VisualTree = panel };
        }

        /// <summary>
        /// The selected node; setting it selects the node and expands its parents.
        /// </summary>
        public TreeBaseModel SelectedItem
        {
            get { return MyTreeView.SelectedItem as TreeBaseModel; }
            set
            {
                if (value == null)
                {
                    TreeBaseModel current = SelectedItem;
                    if (current != null) current.IsSelected = false;
                    return;
                }
                for (TreeBaseModel p = value.Parent; p != null; p = p.Parent) p.IsExpanded = true;
                value.IsSelected = true;
            }
        }

        /// <summary>
        /// The account the selected node belongs to (the selected node itself for an account),
        /// or null when nothing under an account is selected.
        /// </summary>
        public TreeBaseModel AccountNode
        {
            get
            {
                for (TreeBaseModel n = SelectedItem; n != null; n = n.Parent)
                {
                    if (n.ItemType == TreeItemType.Account || n.ItemType == TreeItemType.AccountType) return n;
                }
                return null;
            }
        }

        /// <summary>The item container of the selected node, or null before it is shown.</summary>
        public RadTreeViewItem SelectedRadTreeViewItem
        {
            get { return SelectedItem == null ? null : FindContainer(MyTreeView, SelectedItem) as RadTreeViewItem; }
        }

        /// <summary>
        /// Shows a root: a Root node shows its children, any other node shows itself. Children
        /// not yet loaded are loaded first.
        /// </summary>
        public void Loading(TreeBaseModel root)
        {
            RootNode = root;
            if (root == null) return;
            EnsureLoaded(root);
            MyTreeView.ItemsSource = null;
            MyTreeView.Items.Clear();
            if (root.ItemType == TreeItemType.Root)
                MyTreeView.ItemsSource = root.Children;
            else
            {
                MyTreeView.ItemsSource = new ObservableCollection<TreeBaseModel> { root };
                root.IsExpanded = true;
            }
        }

        /// <summary>
        /// Empties the tree; the root keeps its place but forgets its children, so the next
        /// Loading reads them again.
        /// </summary>
        public void Clear()
        {
            MyTreeView.ItemsSource = null;
            MyTreeView.Items.Clear();
            if (RootNode != null)
            {
                RootNode.Children.Clear();
                RootNode.HasLoaded = false;
            }
        }

        /// <summary>Scrolls the node's container into view, when it is shown.</summary>
        public void BringIntoView(TreeBaseModel node)
        {
            TreeViewItem container = FindContainer(MyTreeView, node);
            if (container != null) container.BringIntoView();
        }

        private static void EnsureLoaded(TreeBaseModel node)
        {
            if (node != null && !node.HasLoaded && node.LoadChildrenFun != null)
                TreeViewManager.LoadChildern(node);
        }

        private void OnItemExpanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = e.OriginalSource as TreeViewItem;
            TreeBaseModel node = item == null ? null : item.DataContext as TreeBaseModel;
            if (node == null) return;
            EnsureLoaded(node);
            // Children are loaded one level ahead so that their expanders show.
            foreach (TreeBaseModel child in node.Children) EnsureLoaded(child);
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeBaseModel node = e.NewValue as TreeBaseModel;
            if (node != null)
            {
                EnsureLoaded(node);
                foreach (TreeBaseModel child in node.Children) EnsureLoaded(child);
            }
            SelectionChangedEventHandler handler = SelectionChanged;
            if (handler != null)
            {
                System.Collections.IList removed = e.OldValue == null ? new object[0] : new[] { e.OldValue };
                System.Collections.IList added = e.NewValue == null ? new object[0] : new[] { e.NewValue };
                handler(this, new SelectionChangedEventArgs(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, removed, added));
            }
        }

        private static TreeViewItem FindContainer(ItemsControl parent, object item)
        {
            if (parent == null) return null;
            TreeViewItem direct = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (direct != null) return direct;
            foreach (object child in parent.Items)
            {
                TreeViewItem childContainer = parent.ItemContainerGenerator.ContainerFromItem(child) as TreeViewItem;
                TreeViewItem found = FindContainer(childContainer, item);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A tree whose item containers are RadTreeViewItems.</summary>
        private class ProTree : TreeView
        {
            protected override DependencyObject GetContainerForItemOverride() { return new RadTreeViewItem(); }
            protected override bool IsItemItsOwnContainerOverride(object item) { return item is TreeViewItem; }
        }
    }
}
