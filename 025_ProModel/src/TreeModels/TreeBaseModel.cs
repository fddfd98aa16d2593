using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Pro.Model.Common;
using Pro.ProjectInterfaces;
using static Pro.Model.Enum.TreeEnum;
using StateType = Pro.Model.Enum.TreeEnum.StateType;

namespace Pro.Model.TreeModels
{
    /// <summary>
    /// A node of a navigation tree. Its children are loaded on demand by LoadChildren, after which
    /// HasLoaded is set; SetFlag marks a loaded node (its state and error flags).
    /// </summary>
    public class TreeBaseModel : INotifyPropertyChanged
    {
        bool isSelected, isExpanded;
        bool? checkState = false;

        public TreeBaseModel(TreeBaseModel parent)
        {
            Parent = parent;
            Children = new ObservableCollection<TreeBaseModel>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DBKey MKey { get; set; }
        public TreeBaseModel Parent { get; set; }
        public ObservableCollection<TreeBaseModel> Children { get; set; }
        public bool HasLoaded { get; set; }
        public TreeItemType ItemType { get; set; }
        public TreeDataType DataType { get; set; }
        public StateType ItemState { get; set; }
        public ErrorType ItemError { get; set; }
        public long Id { get; set; }
        public string Name { get; set; }
        public string Uuid { get; set; }
        public string ServerId { get; set; }
        public int SearchType { get; set; }
        public List<MSearchItem> ItemData { get; set; }
        public List<ISettingItem> Accounts { get; set; }

        public Func<TreeBaseModel, List<TreeBaseModel>> LoadChildren { get; set; }

        public Func<TreeBaseModel, List<TreeBaseModel>> LoadChildrenFun
        {
            get { return LoadChildren; }
            set { LoadChildren = value; }
        }

        public Action<TreeBaseModel> SetFlag { get; set; }

        public Action<TreeBaseModel> SetFlagFun
        {
            get { return SetFlag; }
            set { SetFlag = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; OnPropertyChanged("IsExpanded"); }
        }

        /// <summary>
        /// The tick of the node; null when only some of its children are ticked.
        /// </summary>
        public bool? CheckState
        {
            get { return checkState; }
            set { checkState = value; OnPropertyChanged("CheckState"); }
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
