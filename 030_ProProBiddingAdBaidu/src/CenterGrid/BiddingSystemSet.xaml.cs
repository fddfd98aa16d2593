/*
 * Drives the Baidu bidding settings panel. It has four buttons that open the SecondLevelDomain,
 * CompanyUrl, AbnormalKeywordSetting and UrlExclude editors, and a list of helper accounts that
 * can be added, removed, logged in again and toggled. SettingChanged_Event keeps two account maps
 * current and, while the helper list is still unloaded, queues a thread-pool pass that loads the
 * list and checks each account through AddBidingAccount. The Loaded handler relabels the buttons
 * and binds the same list, so the list field is created by whichever thread reaches it first.
 * Storage and Baidu checks go through BidAddacountConfig, and each status change is written
 * straight onto the bound MBidAddAccount row.
 */
using Pro.Analytics;
using Jwsem.Tracking;
using Pro.API.Baidu;
using Pro.API;
using Pro.Bll.ProConfig;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Baidu.Common;
using Pro.ProBiddingAd.Baidu.Model;
using Pro.ProBiddingAd.Baidu.Control;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Pro.RoutedProtocol;
using MelriRio;

namespace Pro.ProBiddingAd.Baidu.CenterGrid
{
    /// <summary>
    /// BiddingSystemSet.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSystemSet : UserControlTemplate
    {
        /// <summary>
        /// Holds the last settings object passed to SettingChanged_Event; within this class it is
        /// only assigned.
        /// </summary>
        private ISettings mySettings;
        /// <summary>
        /// Helper-account rows bound to ListView_SpeedUpAccounts, null until first loaded. The UI
        /// thread and the thread-pool pass from StartLoginAccount may both try to create it, so
        /// every creation goes through Interlocked.CompareExchange, which keeps whichever list was
        /// stored first.
        /// </summary>
        private ObservableCollection<MBidAddAccount> bidAddAccountsSource;
        /// <summary>
        /// Baidu accounts from settings events whose state is not Administrator, keyed by parsed
        /// account id; each settings editor dialog receives this map.
        /// </summary>
        private Dictionary<long, ISettingItem> dicAccountInf = new Dictionary<long, ISettingItem>();
        /// <summary>
        /// Account id to name, filled from settings events, from the stored helper list and from
        /// newly added helpers; AddSpeedAccount receives it.
        /// </summary>
        private Dictionary<long, string> dicAccountName = new Dictionary<long, string>();
        /// <summary>
        /// Equal to the key BidAddacountConfig uses (BiddingConfig type, empty Key), so entries
        /// written from here and from there share one store.
        /// </summary>
        private readonly DBKey myConfigKey = new DBKey { Type = DBType.BiddingConfig, Key = string.Empty };

        public BiddingSystemSet()
        {
            InitializeComponent();
            Loaded += NewBiddingSetting_Loaded;
            Button_SecondLevelDomain.Click += Button_SecondLevelDomain_Click;
            Button_UnusualKeys.Click += Button_UnusualKeys_Click;
            Button_UrlExclude.Click += Button_UrlExclude_Click;
            Button_CompanyUrl.Click += Button_CompanyUrl_Click;
            Button_AddAccount.Click += Button_AddAccount_Click;
            Button_Delete.Click += Button_Delete_Click;
            // Settings events can arrive before Loaded, and the handler for them also starts the
            // first background login pass.
            SettingChanged_Event += BiddingSettings_SettingChanged_Event;
        }

        private void BiddingSettings_SettingChanged_Event(ISettings iSettings)
        {
            mySettings = iSettings;
            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    // Only Baidu accounts are tracked; items for other platforms are skipped.
                    if (PlatformType.Baidu != item.Platform) continue;
                    long accountID = 0;
                    // If AccountID is not a number, accountID stays 0: no name is recorded, but a
                    // non-Administrator item is still stored under key 0.
                    if (long.TryParse(item.AccountID, out accountID))
                    {
                        dicAccountName[accountID] = item.AccountName;
                    }
                    if (StateType.Administrator != item.State)
                    {
                        dicAccountInf[accountID] = item;
                    }
                }
            }

            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem item in iSettings.RemoveItem)
                {
                    if (PlatformType.Baidu != item.Platform) continue;
                    long accountID = 0;
                    if (long.TryParse(item.AccountID, out accountID)
                        && dicAccountName.ContainsKey(accountID))
                    {
                        dicAccountName.Remove(accountID);
                    }
                    // The Administrator test mirrors the add branch, so removal only touches
                    // dicAccountInf for the kind of item that was inserted there.
                    if (StateType.Administrator != item.State && dicAccountInf.ContainsKey(accountID))
                    {
                        dicAccountInf.Remove(accountID);
                    }
                }
            }
            // While the list is still unloaded, each event queues StartLoginAccount. Once that
            // pass has set the field, later events only update the maps.
            if (bidAddAccountsSource == null)
            {
                ThreadPool.QueueUserWorkItem(StartLoginAccount);
            }
        }

        private void NewBiddingSetting_Loaded(object sender, RoutedEventArgs e)
        {
            // A failure while reading config or loading the list is logged, and the panel stays
            // partly filled instead of the exception leaving the handler.
            try
            {
                FreshSecondUrlData();
                FreshCompanyUrlData();
                FreshUnusualKeys();
                FreshUrlExclude();

                // Either builds the list here or reuses the one the background pass created, so
                // both show the same row objects.
                ListView_SpeedUpAccounts.ItemsSource = LoadAddAccountsData();
                SetCound();
            }
            catch (System.Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("加载调价设置失败 NewBiddingSetting_Loaded", ex);
            }
        }

        private void FreshSecondUrlData()
        {
            // The label reflects whether any config entry exists under
            // MSecondUrl.ConfigParentuuid. The other three Fresh methods follow the same pattern
            // with their own parent id.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MSecondUrl.ConfigParentuuid))
            {
                Button_SecondLevelDomain.Content = "已设置";
            }
            else
            {
                Button_SecondLevelDomain.Content = "未设置";
            }
        }

        private void Button_SecondLevelDomain_Click(object sender, RoutedEventArgs e)
        {
            // Tracking id 15. The other editor buttons use 17 to 19, and adding a helper uses 16.
            TrackingManager.Click2(Pro.Analytics.TrackingModuleCode.BiddingBaidu, 15L, "二级域名点击", default(EDepth), "");
            // Modal and owned by the main window, the editor receives the non-Administrator Baidu
            // accounts.
            SecondLevelDomain SecondLevelDomain = new SecondLevelDomain(dicAccountInf);
            SecondLevelDomain.Owner = Application.Current.MainWindow;
            SecondLevelDomain.ShowDialog();
            // Only a Tag equal to "update" on the closed dialog causes a relabel; any other Tag
            // leaves the button text as it was.
            if ("update".Equals(SecondLevelDomain.Tag))
            {
                FreshSecondUrlData();
            }
        }

        #region 加速账户设置

        public ObservableCollection<MBidAddAccount> LoadAddAccountsData()
        {
            if (bidAddAccountsSource == null)
            {
                // GetAddAccountList also writes every stored account name into dicAccountName.
                Interlocked.CompareExchange(ref bidAddAccountsSource, BidAddacountConfig.GetAddAccountList(null, dicAccountName), null);
            }
            foreach (MBidAddAccount addAccount in bidAddAccountsSource)
            {
                // Rows freshly read from config start as UnLogin, so only rows the background pass
                // or a manual login has touched can change here. Any such row whose name
                // BQueueAccount holds is shown as Logined, whatever other status it had.
                if (LoginStatusEnum.UnLogin != addAccount.LoginStatus)
                {
                    if (BQueueAccount.IsExistsAccount(addAccount.AccountName))
                    {
                        addAccount.LoginStatus = LoginStatusEnum.Logined;
                    }
                }
            }
            return bidAddAccountsSource;
        }

        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (ListView_SpeedUpAccounts.SelectedItem == null)
                {
                    return;
                }
                // After a Yes, the config entry is deleted by ItemUuid first. The row then leaves
                // the list and dicAccountName whatever DeleteAccount returns, and dicAccountInf is
                // not touched.
                MBidAddAccount addAccount = ListView_SpeedUpAccounts.SelectedItem as MBidAddAccount;
                if (MessageDialog.Show("是否要移除 “" + addAccount.AccountName + "”账户", "提示信息", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    BidAddacountConfig.DeleteAccount(addAccount.ItemUuid);
                    bidAddAccountsSource.Remove(addAccount);
                    if (dicAccountName.ContainsKey(addAccount.AccountId))
                    {
                        dicAccountName.Remove(addAccount.AccountId);
                    }
                    SetCound();
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Button_Delete失败", ex);
            }
        }

        private void Button_AddAccount_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackingManager.Click2(Pro.Analytics.TrackingModuleCode.BiddingBaidu, 16L, "添加加速账户", default(EDepth), "");
                // Limit of 5 helper accounts, matching the "/5" in the XAML counter. A list not
                // loaded yet is loaded here first (empty if it cannot be read), so the limit is
                // checked on the stored accounts and Add below has a list.
                if (bidAddAccountsSource == null)
                {
                    Interlocked.CompareExchange(ref bidAddAccountsSource, BidAddacountConfig.GetAddAccountList(null, dicAccountName) ?? new ObservableCollection<MBidAddAccount>(), null);
                }
                if (bidAddAccountsSource.Count >= 5)
                {
                    MessageDialog.Show("每个用户最多只可添加5个加速账户，请确保所添加账户都可正常使用。", "提示");
                    return;
                }
                AddSpeedAccount wiAddSpeedAccount = new AddSpeedAccount(dicAccountName);
                wiAddSpeedAccount.Owner = Application.Current.MainWindow;
                wiAddSpeedAccount.ShowDialog();
                // isLoginSucess is read after the modal dialog closes; when it is false nothing is
                // stored.
                if (wiAddSpeedAccount.isLoginSucess)
                {
                    MBAcountAddOfJeson acountJeson = wiAddSpeedAccount.AcountJeson;
                    // The name is recorded before the config write, so it stays in dicAccountName
                    // even if AddBidingAcount returns null.
                    dicAccountName[acountJeson.AccountID] = acountJeson.AccountName;
                    MConfigDetails mConfigDetails = BConfigDetails.AddBidingAcount(myConfigKey, acountJeson);
                    // A null result means no config entry was created, so no row is added and the
                    // counter is unchanged.
                    if (mConfigDetails != null)
                    {
                        MBidAddAccount addAccount = new MBidAddAccount();
                        // ItemUuid links this row to its config entry; deletion and the speed-up
                        // toggle address the entry by it.
                        addAccount.ItemUuid = mConfigDetails.Itemuuid;
                        addAccount.AccountId = acountJeson.AccountID;
                        addAccount.AccountName = acountJeson.AccountName;
                        addAccount.IsSpeedUp = true;
                        addAccount.IsUse = true;
                        // The dialog reported a successful login, so the row starts Logined and
                        // enabled and is not sent through AddBidingAccount.
                        addAccount.LoginStatus = LoginStatusEnum.Logined;
                        addAccount.Password = acountJeson.Password;

                        bidAddAccountsSource.Add(addAccount);
                        SetCound();
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("ValidAccount失败", ex);
            }
        }

        /// <summary>
        /// Stores the toggle state and, when turned on, re-validates the account in the background.
        /// </summary>
        private void Button_SpeedUp_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // ContainerFromElement walks up from the clicked toggle to its ListViewItem; a
                // click that maps to no row yields null.
                ListViewItem viewItem = (ListViewItem)ListView_SpeedUpAccounts.ContainerFromElement((ToggleButton)sender);
                if (viewItem == null)
                {
                    return;
                }
                MBidAddAccount addAccount = viewItem.DataContext as MBidAddAccount;
                if (addAccount == null)
                {
                    return;
                }
                // Saves the row's IsSpeedUp as it stands when this handler runs, as the enabled
                // flag of the entry keyed by ItemUuid.
                BidAddacountConfig.UpdateAccountEnabled(addAccount.ItemUuid, addAccount.IsSpeedUp);
                if (addAccount.IsSpeedUp)
                {
                    // Only switching on starts a background check, and AddBidingAccount may switch
                    // the row back off in memory if that check fails.
                    ThreadPool.QueueUserWorkItem(AddBidingAccount, addAccount);
                }
                SetCound();
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("Button_SpeedUp_OnClick失败", ex);
            }
        }

        private void SetCound()
        {
            // Shows the total row count, enabled or not; with no list yet the text is left as it
            // is.
            if (bidAddAccountsSource == null)
            {
                return;
            }
            TextBlock_SpeedCount.Text = bidAddAccountsSource.Count.ToString();
        }

        private void Button_Login_OnClick(object sender, RoutedEventArgs e)
        {
            ListViewItem viewItem = (ListViewItem)ListView_SpeedUpAccounts.ContainerFromElement((Button)sender);
            if (viewItem != null)
            {
                MBidAddAccount addAccount = viewItem.DataContext as MBidAddAccount;
                if (addAccount == null)
                {
                    return;
                }
                // A second login reuses the add dialog with an empty name map, prefilled with the
                // stored name and the password passed through MyEncryptor.MyDecryption.
                AddSpeedAccount wiAddSpeedAccount = new AddSpeedAccount(new Dictionary<long, string>());
                wiAddSpeedAccount.TextBox_AccountName.Text = addAccount.AccountName;
                wiAddSpeedAccount.TextBox_Pass.Password = MyEncryptor.MyDecryption(addAccount.Password);
                wiAddSpeedAccount.Owner = Application.Current.MainWindow;
                wiAddSpeedAccount.ShowDialog();
                // Only the shown status changes here; nothing is written to config and
                // BQueueAccount is not called.
                if (wiAddSpeedAccount.isLoginSucess)
                {
                    addAccount.LoginStatus = LoginStatusEnum.Logined;
                }
            }
        }

        private void AddBidingAccount(object itempar)
        {
            try
            {
                MBidAddAccount addAccount = itempar as MBidAddAccount;
                if (addAccount == null)
                {
                    return;
                }
                // Runs on a thread-pool thread and sets status directly on the bound row; Logining
                // marks the row as busy while the network checks run.
                addAccount.LoginStatus = LoginStatusEnum.Logining;
                MBAcountAddOfJeson mBAcountAdd = new MBAcountAddOfJeson();
                mBAcountAdd.AccountID = addAccount.AccountId;
                mBAcountAdd.AccountName = addAccount.AccountName;
                mBAcountAdd.Password = MyEncryptor.MyDecryption(addAccount.Password);
                // A row without its own token falls back to the shared TokenLibrary.BaiduToken.
                if (string.IsNullOrEmpty(addAccount.Token))
                {
                    mBAcountAdd.Token = TokenLibrary.BaiduToken;
                }
                else
                {
                    mBAcountAdd.Token = addAccount.Token;
                }

                long accountID;
                // First check: the credentials must pass the account-info call. The returned id is
                // not used here.
                if (!BidAddacountConfig.ValidAccount(mBAcountAdd, out accountID))
                {
                    addAccount.LoginStatus = LoginStatusEnum.LoginFailed;
                    return;
                }
                // Registers the logged-in account in BQueueAccount, which LoadAddAccountsData
                // later reads to show the row as Logined.
                BQueueAccount.AddAccount(mBAcountAdd.AccountName, mBAcountAdd.Password, AccountLoginType.AddSpeedAccount);
                addAccount.LoginStatus = LoginStatusEnum.Logined;
                // Rows with speed-up off stop here, logged in but not tested as helpers.
                if (!addAccount.IsSpeedUp)
                {
                    return;
                }
                // The second check returns 0 to 3. A 0 keeps Logined, a 1 turns speed-up off with
                // LoginEnableFail, and a 2 or 3 turns it off with LoginFailed. These IsSpeedUp
                // changes stay in memory, and the stored enabled flag is not rewritten.
                int i = BidAddacountConfig.ValidbidAccount(mBAcountAdd);
                if (i == 0)
                {
                    addAccount.LoginStatus = LoginStatusEnum.Logined;
                }
                else if (i == 1)
                {
                    addAccount.IsSpeedUp = false;
                    addAccount.LoginStatus = LoginStatusEnum.LoginEnableFail;
                }
                else
                {
                    addAccount.IsSpeedUp = false;
                    addAccount.LoginStatus = LoginStatusEnum.LoginFailed;
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("StartLoginAccount失败", ex);
            }
        }

        private void StartLoginAccount(object obj)
        {
            // Runs on a thread-pool thread queued from SettingChanged_Event. If GetAddAccountList
            // returns null, an empty list is installed so later UI code has one, and no logins
            // run.
            if (bidAddAccountsSource == null)
            {
                Interlocked.CompareExchange(ref bidAddAccountsSource, BidAddacountConfig.GetAddAccountList(null, dicAccountName), null);
            }
            if (bidAddAccountsSource == null)
            {
                Interlocked.CompareExchange(ref bidAddAccountsSource, new ObservableCollection<MBidAddAccount>(), null);
                return;
            }
            List<MBidAddAccount> accounts = null;
            // The snapshot is copied on the UI thread so the loop does not enumerate the bound
            // collection while the UI adds or removes rows. The accounts are then checked one
            // after another on this worker thread.
            Dispatcher.Invoke(new Action(() => accounts = new List<MBidAddAccount>(bidAddAccountsSource)));
            foreach (MBidAddAccount addAccount in accounts)
            {
                this.AddBidingAccount(addAccount);
            }
        }

        #endregion

        #region 公司官网

        private void FreshCompanyUrlData()
        {
            // Same pattern as FreshSecondUrlData, checked against MCompanyUrl.ConfigParentuuid.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MCompanyUrl.ConfigParentuuid))
            {
                Button_CompanyUrl.Content = "已设置";
            }
            else
            {
                Button_CompanyUrl.Content = "未设置";
            }
        }

        private void Button_CompanyUrl_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(Pro.Analytics.TrackingModuleCode.BiddingBaidu, 17L, "集团网址点击", default(EDepth), "");
            // Like the other editors, it receives dicAccountInf, and its label is refreshed only
            // when the dialog's Tag is "update".
            CompanyUrl CompanyUrl = new CompanyUrl(dicAccountInf);
            CompanyUrl.Owner = Application.Current.MainWindow;
            CompanyUrl.ShowDialog();
            if ("update".Equals(CompanyUrl.Tag))
            {
                FreshCompanyUrlData();
            }
        }

        #endregion

        #region 异常词
        private void FreshUnusualKeys()
        {
            // Checked against MExceptionKeyword.ConfigParentuuid under the same config key.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MExceptionKeyword.ConfigParentuuid))
            {
                Button_UnusualKeys.Content = "已设置";
            }
            else
            {
                Button_UnusualKeys.Content = "未设置";
            }
        }

        private void Button_UnusualKeys_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(Pro.Analytics.TrackingModuleCode.BiddingBaidu, 18L, "异常词点击", default(EDepth), "");
            AbnormalKeywordSetting AbnormalKeywordSetting = new AbnormalKeywordSetting(dicAccountInf);
            AbnormalKeywordSetting.Owner = Application.Current.MainWindow;
            AbnormalKeywordSetting.ShowDialog();
            if ("update".Equals(AbnormalKeywordSetting.Tag))
            {
                FreshUnusualKeys();
            }
        }

        #endregion

        #region 网址排除
        private void FreshUrlExclude()
        {
            // Checked against MExcludeUrl.ConfigParentuuid under the same config key.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MExcludeUrl.ConfigParentuuid))
            {
                Button_UrlExclude.Content = "已设置";
            }
            else
            {
                Button_UrlExclude.Content = "未设置";
            }
        }

        private void Button_UrlExclude_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(Pro.Analytics.TrackingModuleCode.BiddingBaidu, 19L, "网址排除点击", default(EDepth), "");
            // Same modal pattern as the other editors, with the relabel tied to the dialog's Tag.
            UrlExclude UrlExclude = new UrlExclude(dicAccountInf);
            UrlExclude.Owner = Application.Current.MainWindow;
            UrlExclude.ShowDialog();
            if ("update".Equals(UrlExclude.Tag))
            {
                FreshUrlExclude();
            }
        }
        #endregion

    }
}
