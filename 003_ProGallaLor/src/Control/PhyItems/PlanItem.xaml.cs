/*
 * Code-behind for a plan panel that shows MPhysicalItem entries in a list beneath a header and
 * toggles between all items and only Error and Warning items. The header click flips
 * CheckBox_Expander, whose events reset the list filter. The State setter shows a spinning
 * progress bar while loading or working and hides it otherwise. ItemSource hands the collection to
 * the ListBox via the Dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

using Pro.GallaLor.Control.Component;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Control.PhyItems
{
    /// <summary>
    /// PlanItem.xaml 的交互逻辑
    /// </summary>
    public partial class PlanItem : UserControl
    {
        ObservableCollection<MPhysicalItem> _ItemSource;
        /// <summary>
        /// Reads and writes the expander box; checked means the full list, unchecked means the
        /// Error and Warning filter.
        /// </summary>
        public bool ListBoxVisible
        {
            get { return CheckBox_Expander.IsChecked.Value; }
            set { CheckBox_Expander.IsChecked = value; }
        }
        public ObservableCollection<MPhysicalItem> ItemSource
        {
            get { return _ItemSource; }
            set
            {
                _ItemSource = value;
                // Invoke blocks until the UI thread has assigned ItemsSource, so callers on other
                // threads see the ListBox bound when the setter returns.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.ListBox_Source.ItemsSource = _ItemSource;
                }));
            }
        }
        private PhyState _state;
        public PhyState State
        {
            get { return _state; }
            set { _state = value; RefreshState(); }
        }
        private void RefreshState()
        {
            // Complete, Hide and Ready stop and collapse the bar, Loading and PhyIng start it
            // spinning, and other enum values leave it untouched.
            switch (this.State)
            {
                case PhyState.Complete:
                    this.ProgressBar_Item.IsIndeterminate = false;
                    this.ProgressBar_Item.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case PhyState.Hide:
                case PhyState.Ready:
                    this.ProgressBar_Item.IsIndeterminate = false;
                    this.ProgressBar_Item.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case PhyState.Loading:
                case PhyState.PhyIng:
                    this.ProgressBar_Item.IsIndeterminate = true;
                    this.ProgressBar_Item.Visibility = System.Windows.Visibility.Visible;
                    break;
              
            }
        }
        public PlanItem()
        {
            InitializeComponent();
            //for listbox
            this.CheckBox_Expander.Checked += new RoutedEventHandler(CheckBox_Expander_Checked);
            // Attached only after InitializeComponent, so a checked state from markup triggers no
            // filtering at load time.
            this.CheckBox_Expander.Unchecked += new RoutedEventHandler(CheckBox_Expander_Unchecked);
            //for display
            this.Grid_Header.MouseEnter += new MouseEventHandler(Grid_Header_MouseEnter);
            this.Grid_Header.MouseLeave += new MouseEventHandler(Grid_Header_MouseLeave);
            this.Grid_Header.MouseDown += new MouseButtonEventHandler(Grid_Header_MouseDown);
        }

        void Grid_Header_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The toggle raises Checked or Unchecked, and those handlers refilter, so header
            // clicks and direct ListBoxVisible changes behave alike.
            CheckBox_Expander.IsChecked = !(CheckBox_Expander.IsChecked);
        }

        void Grid_Header_MouseLeave(object sender, MouseEventArgs e)
        {
            Grid_Header.Background = Brushes.Transparent;
        }

        void Grid_Header_MouseEnter(object sender, MouseEventArgs e)
        {
            Grid_Header.Background = Brushes.LightGray;
        }
        //for listbox
        void CheckBox_Expander_Unchecked(object sender, RoutedEventArgs e)
        {
            RefreshListBoxFilter();
        }

        void CheckBox_Expander_Checked(object sender, RoutedEventArgs e)
        {
            RefreshListBoxFilter();
        }
        //for listbox
        private void RefreshListBoxFilter()
        {
            // Setting Filter to null clears any earlier predicate, so an expanded list shows every
            // item again.
            if (this.ListBoxVisible)
            {
                this.ListBox_Source.Items.Filter = null;
            }
            else
            {
                // Accepts only items whose Level is Error or Warning: ten items with three
                // Warnings and no Errors leave three on screen while collapsed.
                this.ListBox_Source.Items.Filter = ((obj =>
                {
                    var item = obj as MPhysicalItem;

                    if (item.Level == PhyLevel.Error || item.Level == PhyLevel.Warning)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }));
            }
        }


    }
}
