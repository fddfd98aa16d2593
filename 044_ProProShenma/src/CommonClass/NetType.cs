using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Pro.Model;
using Pro.Model.TreeModels;

namespace Pro.ProShenma.CommonClass
{
    /// <summary>
    /// A platform an import file comes from: its name and the database type of its data.
    /// </summary>
    public class NetType
    {
        public string Name { get; set; }
        public DBType Work { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A node of a selection tree (account, plan, group) with a check box. Ticking a node
    /// ticks its children; a parent whose children differ shows the third state (null).
    /// </summary>
    public class MyTreeViewItem : INotifyPropertyChanged
    {
        private object header;
        private bool? isChecked = false;
        private bool isExpanded;
        private Visibility checkBoxVisibility = Visibility.Visible;
        private IEnumerable<MyTreeViewItem> itemsSource;

        public event PropertyChangedEventHandler PropertyChanged;

        public object Header { get { return header; } set { header = value; Notify("Header"); } }

        public TreeItemType ItemType { get; set; }

        public DBKey DBKey { get; set; }

        /// <summary>The uuid of what the node stands for.</summary>
        public string Uid { get; set; }

        /// <summary>The online id of what the node stands for.</summary>
        public long ItemId { get; set; }

        public MyTreeViewItem Parent { get; set; }

        public Visibility CheckBoxVisibility { get { return checkBoxVisibility; } set { checkBoxVisibility = value; Notify("CheckBoxVisibility"); } }

        public bool IsExpanded { get { return isExpanded; } set { isExpanded = value; Notify("IsExpanded"); } }

        public IEnumerable<MyTreeViewItem> ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                if (value != null) foreach (MyTreeViewItem child in value) child.Parent = this;
                Notify("ItemsSource");
            }
        }

        /// <summary>The children (a copy of ItemsSource's list).</summary>
        public List<MyTreeViewItem> Items { get { return itemsSource == null ? new List<MyTreeViewItem>() : itemsSource.ToList(); } }

        public bool? IsChecked
        {
            get { return isChecked; }
            set { SetChecked(value, true, true); }
        }

        /// <summary>The check state (the same as IsChecked).</summary>
        public bool? CheckState { get { return IsChecked; } set { IsChecked = value; } }

        private void SetChecked(bool? value, bool down, bool up)
        {
            if (value == isChecked) return;
            isChecked = value;
            if (down && value.HasValue && itemsSource != null)
                foreach (MyTreeViewItem child in itemsSource) child.SetChecked(value, true, false);
            if (up && Parent != null) Parent.FromChildren();
            Notify("IsChecked");
            Notify("CheckState");
        }

        private void FromChildren()
        {
            List<MyTreeViewItem> children = Items;
            if (children.Count == 0) return;
            bool? state = children[0].IsChecked;
            if (children.Any(c => c.IsChecked != state)) state = null;
            SetChecked(state, false, true);
        }

        private void Notify(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
