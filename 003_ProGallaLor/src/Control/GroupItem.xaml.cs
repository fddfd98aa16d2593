/*
 * Shows one group of check results as a header, a progress bar and a list that folds. Clicking the
 * header toggles the expander check box, and that check box's Checked and Unchecked events
 * re-filter the list. Unfolded, every item is shown; folded, only items at Error or Warning level
 * remain, so the problems stay in view. Setting ItemSource binds the collection to the list
 * through the dispatcher. Setting State shows a spinning progress bar while checking or loading
 * and hides it otherwise.
 */
using Pro.GallaLor.Control.Component;
using Pro.GallaLor.Control.PhyItems;
using Pro.GallaLor.MyEnum;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pro.GallaLor.Control
{
    /// <summary>
    /// GroupItem.xaml 的交互逻辑
    /// 模块的检查项目状态
    /// UserControl只把大概状态表示出来，具体的错误，警告信息由列表表示
    /// </summary>
    public partial class GroupItem : UserControl
    {
        /// <summary>
        /// Collection bound to ListBox_Source; kept here so the getter returns the same instance
        /// the list shows.
        /// </summary>
        ObservableCollection<MPhysicalItem> _ItemSource;
        /// <summary>
        /// Last value given to State; RefreshState reads it back through the property.
        /// </summary>
        PhyState _state;

        ///<summary>
        ///构造函数
        ///</summary>
        public GroupItem()
        {
            InitializeComponent();
            // The handlers are attached after InitializeComponent, so a check state set in the
            // XAML does not filter the list; the filter is first set when IsChecked next changes.
            CheckBox_Expander.Checked += CheckBox_Expander_Checked;
            CheckBox_Expander.Unchecked += CheckBox_Expander_Unchecked;
            this.Grid_Header.MouseEnter += Grid_Header_MouseEnter;
            this.Grid_Header.MouseLeave += Grid_Header_MouseLeave;
            this.Grid_Header.MouseDown += Grid_Header_MouseDown;
        }
        /// <summary>
        /// 鼠标点击标题，折叠列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Grid_Header_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Flipping IsChecked raises Checked or Unchecked, which re-filters the list, so a
            // header click ends the same way as a click on the check box itself.
            this.CheckBox_Expander.IsChecked = !this.CheckBox_Expander.IsChecked;
        }
        /// <summary>
        /// 鼠标离开标题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Grid_Header_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Grid_Header.Background = Brushes.Transparent;
        }
        /// <summary>
        /// 鼠标进入标题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Grid_Header_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Grid_Header.Background = Brushes.LightGray;
        }

        /// <summary>
        /// 标识是否打开列表
        /// </summary>
        public bool ListBoxVisible
        {
            get
            {
                // Reads Value directly, so the check box must hold true or false; a null third
                // state would make this throw InvalidOperationException.
                return CheckBox_Expander.IsChecked.Value;
            }
            set
            {
                CheckBox_Expander.IsChecked = value;
            }
        }
        /// <summary>
        /// 检查模块
        /// </summary>
        public ObservableCollection<MPhysicalItem> ItemSource
        {
            get
            {
                return _ItemSource;
            }
            set
            {
                // The field is set on the caller's thread, but the binding must happen on the UI
                // thread; Invoke blocks until the dispatcher has run it.
                _ItemSource = value;
                //如果是跨线程调用
                this.Dispatcher.Invoke(()=>
                {
                    this.ListBox_Source.ItemsSource = _ItemSource;

                });
            }
        }
        /// <summary>
        /// 整体状态
        /// </summary>
        public PhyState State
        {
            get { return _state; }
            set
            {
                _state = value;
                // The progress bar is changed here with no dispatcher call, so State has to be set
                // from the UI thread.
                RefreshState();
            }
        }
        /// <summary>
        /// 刷新状态
        /// </summary>
        private void RefreshState()
        {
            switch (State)
            {
                // Checking and loading look the same: an indeterminate bar that animates without a
                // known percentage.
                case PhyState.PhyIng:
                case PhyState.Loading:
                    ProgressBar_Item.IsIndeterminate = true;
                    ProgressBar_Item.Visibility = Visibility.Visible;
                    break;
                case PhyState.Complete:
                    ProgressBar_Item.IsIndeterminate = false;
                    ProgressBar_Item.Visibility = Visibility.Collapsed;
                    break;
                // Hide and Ready look the same as Complete: the bar is stopped and collapsed, so
                // it takes no layout space.
                case PhyState.Hide:
                case PhyState.Ready:
                    ProgressBar_Item.IsIndeterminate = false;
                    ProgressBar_Item.Visibility = Visibility.Collapsed;
                    break;
                // Any other value leaves the bar as it was.
                default:
                    break;
            }
        }
        /// <summary>
        /// 折叠
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Expander_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshListBoxFilter();
        }
        /// <summary>
        /// 展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Expander_Checked(object sender, RoutedEventArgs e)
        {
            RefreshListBoxFilter();
        }
        /// <summary>
        /// 刷新列表
        /// </summary>
        private void RefreshListBoxFilter()
        {
            if (ListBoxVisible)
            {
                // With no filter, every item is shown, whatever its level.
                this.ListBox_Source.Items.Filter = null;

            }
            else//只显示警告或错误信息
            {
                this.ListBox_Source.Items.Filter = new Predicate<object>((obj) =>
                {
                    MPhysicalItem item=obj as MPhysicalItem;
                    // Folded, a list holding one Error, one Warning and one item at another level
                    // shows two rows; the predicate expects every list entry to be an
                    // MPhysicalItem.
                    if(item.Level==PhyLevel.Error||item.Level==PhyLevel.Warning)
                    {
                        return true;
                    }
                    return false;
                });
            }
        }
    }
}
