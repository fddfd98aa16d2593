/*
 * Lets the user pick one Baidu-platform account from the shared settings list and records the
 * choice. The constructor stores the incoming account and hooks the search handlers. On Loaded,
 * the list box is filled from MyClass.Settings, and its default collection view is kept so
 * searches can filter it in place. Pressing Return in the search box runs the same filter as the
 * search button. Clicking a radio button in a row makes that row's item the selection, passes its
 * uuid to MyClass.SetCurrentItem and closes the dialog with a true result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pro.ProjectInterfaces;
using Pro.GallaLor.Common;
using System.Collections.ObjectModel;


namespace Pro.GallaLor
{
    /// <summary>
    /// AccountSelector.xaml 的交互逻辑
    /// </summary>
    public partial class AccountSelector : FixedWindow
    {
        public ISettingItem SelectedAccount { get; set; }
        public AccountSelector(ISettingItem item)
        {
            InitializeComponent();
            this.Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
            this.TextBox_Search.KeyDown += new System.Windows.Input.KeyEventHandler(TextBox_Search_KeyDown);
            this.Loaded += new RoutedEventHandler(SelectAccount_Loaded);
            // Kept before Loaded fires so GetSource can mark the matching account as checked.
            SelectedAccount = item;
        }
        #region search function
        /// <summary>
        /// Default view over the list box source; it is assigned on Loaded and reused by every
        /// search.
        /// </summary>
        ListCollectionView listboxView;
        private void TextBox_Search_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Button_Search_Click(null, null);
            }
        }
        void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // Replacing the view's Filter refreshes the list. The trimmed text is matched with a
            // case-sensitive substring test, so " li " keeps "Alice", and empty text keeps every
            // account.
            listboxView.Filter = new Predicate<object>(item =>
            {
                ISettingItem temp = item as ISettingItem;
                if (temp.AccountName.Contains(TextBox_Search.Text.Trim()))
                {
                    return true;
                }
                return false;
            });
            AccountBox.Focus();
        }
        #endregion
        #region load
        private void SelectAccount_Loaded(object sender, RoutedEventArgs e)
        {
            AccountBox.ItemsSource = GetSource();
            // Taken from ItemsSource after that is set, so the filter acts on the same collection
            // the list box shows.
            listboxView =
                                (ListCollectionView)CollectionViewSource.GetDefaultView(AccountBox.
                                ItemsSource);		
        }
        #region source
        /// <summary>
        /// Lists only Baidu accounts, and checks the one whose uuid matches the account
        /// passed in. Returns an empty list when Settings is null.
        /// </summary>
        private ObservableCollection<accountSource> GetSource()
        {
            ObservableCollection<accountSource> list = new ObservableCollection<accountSource>();
            if (MyClass.Settings != null)
            {
                foreach (var item in MyClass.Settings)
                {
                    if (item.Platform == RoutedProtocol.PlatformType.Baidu)
                    {
                        if (SelectedAccount != null && item.AccountUuid == SelectedAccount.AccountUuid)
                        {
                            list.Add(new accountSource() { AccountID = item.AccountID, AccountUuid = item.AccountUuid, AccountName = item.AccountName, accIsChecked = true });
                        }
                        else
                        {
                            list.Add(new accountSource() { AccountID = item.AccountID, AccountUuid = item.AccountUuid, AccountName = item.AccountName, accIsChecked = false });
                        }
                    }
                }
            }
            return list;
        }
        #endregion
        #endregion
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            RadioButton rb = e.OriginalSource as RadioButton;
            rb.IsChecked = true;
            var parent = System.Windows.Media.VisualTreeHelper.GetParent(rb);
            // Climbs from the clicked radio button through its visual parents to the list box row
            // that holds it; that row's Content is the bound account item.
            while (!(parent is ListBoxItem))
            {
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }
            if (parent != null)
            {
                SelectedAccount = (parent as ListBoxItem).Content as ISettingItem;
                MyClass.SetCurrentItem(SelectedAccount.AccountUuid);
                // Setting DialogResult closes a window opened with ShowDialog and makes that call
                // return true.
                this.DialogResult = true;
            }
        }
    }
    public class accountSource : ISettingItem
    {
        /// <summary>
        /// Checked state for the row, set by GetSource to true only for the account whose uuid
        /// matches SelectedAccount.
        /// </summary>
        public bool accIsChecked { get; set; }
    }
}
