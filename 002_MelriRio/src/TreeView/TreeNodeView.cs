using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MelriRio.TreeView
{
    /// <summary>
    /// Level of a region node: a province, a city, or a district below a city.
    /// </summary>
    public enum RegionsEnum
    {
        Country,
        Parent,
        Inherite
    }

    /// <summary>
    /// A node of a check box tree. Checking a node checks or clears all nodes below it, and every
    /// node above shows checked, cleared, or null when its children differ.
    /// </summary>
    public class TreeNodeView : INotifyPropertyChanged
    {
        private readonly TreeNodeView parent;
        private bool? isChecked = false;
        private bool isEnabled = true;
        private string name;

        public TreeNodeView()
        {
            Children = new ObservableCollection<TreeNodeView>();
        }

        public TreeNodeView(TreeNodeView parent)
            : this()
        {
            this.parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<TreeNodeView> Children { get; set; }

        public int Count
        {
            get { return Children == null ? 0 : Children.Count; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; Changed("Name"); }
        }

        public string Code { get; set; }

        public RegionsEnum RegionsType { get; set; }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Changed("IsEnabled"); }
        }

        public bool? IsChecked
        {
            get { return isChecked; }
            set { SetChecked(value, true, true); }
        }

        public void Append(TreeNodeView child)
        {
            Children.Add(child);
        }

        public void Add(TreeNodeView child)
        {
            Append(child);
        }

        public override string ToString()
        {
            return Name;
        }

        private void SetChecked(bool? value, bool down, bool up)
        {
            if (value == isChecked)
            {
                return;
            }
            isChecked = value;
            if (down && value.HasValue && Children != null)
            {
                foreach (TreeNodeView child in Children)
                {
                    child.SetChecked(value, true, false);
                }
            }
            if (up && parent != null)
            {
                parent.Recount();
            }
            Changed("IsChecked");
        }

        /// <summary>
        /// Takes the state its children agree on, or null when they differ.
        /// </summary>
        private void Recount()
        {
            bool? state = null;
            for (int i = 0; i < Children.Count; i++)
            {
                bool? c = Children[i].IsChecked;
                if (i == 0)
                {
                    state = c;
                }
                else if (state != c)
                {
                    state = null;
                    break;
                }
            }
            SetChecked(state, false, true);
        }

        private void Changed(string property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
