/*
 * Models one node of a checkable tree whose view binds to it through property-change
 * notifications. Setting IsChecked copies the value into the three-state CheckState and then,
 * depending on Level, passes it down or up one step. An Agent node copies its state into its
 * direct children's CheckState, and a Custom node recomputes its Parent's CheckState from all of
 * its siblings. Only CheckState is written during this cascade, so neither the children nor the
 * parent run their own IsChecked logic, and the cascade stops after one level. The caller must
 * wire up Parent and Children for either direction to have any effect.
 */
using System;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows;

namespace Pro.ProReportCenter.QH360.Control
{
    public class CustomItem : INotifyPropertyChanged
    {
        #region 属性

        /// <summary>
        /// Backing value for the two-state check; the three-state display lives in CheckState.
        /// </summary>
        private bool _IsChecked;
        /// <summary>
        /// 自定义组件CheckBox选中状态属性
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                OnPropertyChanged("IsChecked");
                // The notification is raised before the cascade, so listeners see the new
                // IsChecked while CheckState still holds its old value.
                this.IsCheckedChanged();
            }
        }

        /// <summary>
        /// Starts unchecked; within this class, null (mixed) is only ever set on a parent by a
        /// child's cascade.
        /// </summary>
        private bool? _CheckState = false;
        /// <summary>
        /// 自定义组件CheckBox的三态属性
        /// </summary>
        public bool? CheckState
        {
            get { return _CheckState; }
            set
            {
                _CheckState = value;
                OnPropertyChanged("CheckState");
            }
        }

        /// <summary>
        /// Nothing in this class sets a child's Parent, so adding a child here does not link it
        /// back to this node.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CustomItem> _Children;
        /// <summary>
        /// 自定义组件TreeViewItem的子项属性
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CustomItem> Children
        {
            get { return _Children; }
            set
            {
                _Children = value;
                OnPropertyChanged("Children");
            }
        }

        private string id;
        /// <summary>
        /// 自定义组件TreeViewItem的Id
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string uuid;
        /// <summary>
        /// 自定义组件TreeViewItem的Uuid
        /// </summary>
        public string Uuid
        {
            get { return uuid; }
            set { uuid = value; }
        }

        private string name;
        /// <summary>
        /// 自定义组件TreeViewItem的名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private CustomItem parent;
        /// <summary>
        /// 自定义组件TreeViewItem的父节点
        /// </summary>
        public CustomItem Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                OnPropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Level raises no change notification, so an icon chosen from it is refreshed only when
        /// something raises ItemIcon.
        /// </summary>
        private ItemLevel _Level;
        /// <summary>
        /// 自定义组件TreeViewItem的Level
        /// </summary>
        public ItemLevel Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private System.Windows.Visibility _Visible;
        /// <summary>
        /// 自定义组件TreeViewItem的是否可见
        /// </summary>
        public System.Windows.Visibility Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                OnPropertyChanged("Visible");
            }
        }

        private BitmapImage _ItemIcon = new BitmapImage();
        /// <summary>
        /// 自定义组件TreeViewItem的ItemIcon样式
        /// </summary>
        public BitmapImage ItemIcon
        {
            get
            {
                // The getter rebuilds the image from Level on every read. System nodes get the
                // user icon, and Agent and Custom nodes get the account icon. A value stored
                // through the setter is replaced on the next read, so the setter mainly serves to
                // raise the ItemIcon notification that makes bindings read again.
                string uriPath = "/Pro.Resources;component/BaseResources/";
                if (this.Level == ItemLevel.System)
                {
                    this._ItemIcon = new BitmapImage(new Uri(uriPath + @"png_tree_user_default.png", UriKind.Relative));
                }
                else
                {
                    this._ItemIcon = new BitmapImage(new Uri(uriPath + @"png_tree_account_default.png", UriKind.Relative));
                }
                return this._ItemIcon;
            }
            set
            {
                this._ItemIcon = value;
                OnPropertyChanged("ItemIcon");
            }
        }
        #endregion

        #region OnPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name; nothing happens when no handler is
        /// attached.
        /// </summary>
        public void OnPropertyChanged(string value)
        {
            if (null != PropertyChanged)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(value));
            }
        }

        /// <summary>
        /// CheckBox绑定属性值变化处理事件
        /// </summary>
        private void IsCheckedChanged()
        {
            // CheckState copies IsChecked, so both stay in step after this method runs. A null
            // (mixed) state takes IsChecked. Afterwards CheckState is never null, so the Value
            // read below cannot fail.
            if (CheckState == null)
            {
                CheckState = IsChecked;
            }
            else
            {
                CheckState = IsChecked;
            }

            // System nodes match neither case and cascade nothing.
            switch (Level)
            {
                //代理节点
                case ItemLevel.Agent:
                    //子节点级联状态同步
                    if (Children != null && Children.Count > 0)
                    {
                        // Only each child's CheckState changes; its IsChecked keeps its old value.
                        foreach (CustomItem item in Children)
                        {
                            item.CheckState = CheckState;
                        }
                    }
                    return;
                //渠道节点
                case ItemLevel.Custom:
                    //级联状态同步
                    bool? state = CheckState;

                    bool node = state.Value;

                    bool flag = false;  //记录同级子节点状态是否一致
                    if (Parent != null)
                    {
                        // The loop includes this node itself, which always matches node, so only
                        // siblings can set flag. Example: if this node becomes true and its
                        // siblings are false and false, flag is true and the parent turns mixed;
                        // if all siblings are true, Parent.CheckState becomes true.
                        foreach (CustomItem item in Parent.Children)
                        {
                            bool? itemState = item.CheckState;
                            //只要有一个状态不相同，则标记true，退出循环
                            if (itemState.Value != node)
                            {
                                flag = true;
                                break;
                            }
                        }

                        //跟父节点状态同步
                        if (flag)
                        {
                            // Null shows the parent as mixed; the parent's own IsChecked is not
                            // changed.
                            Parent.CheckState = null;
                        }
                        else
                        {
                            Parent.CheckState = node;
                        }
                    }
                    return;
            }
            return;
        }
        #endregion
    }
    public enum ItemLevel
    {
        /// <summary>
        /// 系统
        /// </summary>
        System,
        /// <summary>
        /// 代理
        /// </summary>
        Agent,
        /// <summary>
        /// 自定义
        /// </summary>
        Custom
    }
}
