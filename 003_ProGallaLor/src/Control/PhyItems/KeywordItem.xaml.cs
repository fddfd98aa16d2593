/*
 * Code-behind for a collapsible keyword panel whose list of MPhysicalItem entries is filtered by
 * an expander check box and whose progress bar follows State. Clicking the header flips the check
 * box, and the resulting Checked or Unchecked event calls RefreshListBoxFilter. Expanded shows all
 * items, collapsed shows only Error and Warning ones. ItemSource assigns the list on the UI thread
 * through the Dispatcher.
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
    /// KeywordItem.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordItem : UserControl
    {
        ObservableCollection<MPhysicalItem> _ItemSource;
        /// <summary>
        /// True while the expander box is checked, meaning no filter is applied; assigning it goes
        /// through the check box, so its events refresh the filter.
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
                // The synchronous Invoke marshals the ItemsSource assignment onto the thread that
                // owns the ListBox, which lets background code hand over a new collection.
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
            // RefreshState writes to the progress bar directly, without the Dispatcher, so State
            // has to be set from the UI thread.
            set { _state = value; RefreshState(); }
        }
        private void RefreshState()
        {
            // Only Loading and PhyIng make the bar visible and indeterminate; Complete, Hide and
            // Ready collapse it, and unlisted values change nothing.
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
        public KeywordItem()
        {
            InitializeComponent();
            //for listbox
            this.CheckBox_Expander.Checked += new RoutedEventHandler(CheckBox_Expander_Checked);
            // Hooked up after InitializeComponent, so no filter exists until the check box changes
            // for the first time.
            this.CheckBox_Expander.Unchecked += new RoutedEventHandler(CheckBox_Expander_Unchecked);
            //for display
            this.Grid_Header.MouseEnter += new MouseEventHandler(Grid_Header_MouseEnter);
            this.Grid_Header.MouseLeave += new MouseEventHandler(Grid_Header_MouseLeave);
            this.Grid_Header.MouseDown += new MouseButtonEventHandler(Grid_Header_MouseDown);
        }

        void Grid_Header_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CheckBox_Expander.IsChecked = !(CheckBox_Expander.IsChecked);
        }

        void Grid_Header_MouseLeave(object sender, MouseEventArgs e)
        {
            Grid_Header.Background = Brushes.Transparent;
        }

        void Grid_Header_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hover pair overwrites the header's Background with LightGray on enter and
            // Transparent on leave, replacing whatever the markup set.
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
            if (this.ListBoxVisible)
            {
                this.ListBox_Source.Items.Filter = null;
            }
            else
            {
                // When collapsed, an item passes only with Level Error or Warning: among four
                // items rated Error, Warning and two others, two remain visible.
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
