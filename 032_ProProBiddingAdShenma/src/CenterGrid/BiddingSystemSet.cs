/*
 * Code-behind for a bidding settings panel that keeps two maps of PlatformType.Shenma accounts
 * current from SettingChanged_Event. For each of five rule sets it shows whether stored config
 * exists under the biding_shenma key, and it opens the matching dialog. Every rule dialog gets the
 * map of active setting items. The name map goes to the account loader and the add-account dialog,
 * and both of them write names into it. The list of added accounts is loaded lazily, either on a
 * thread-pool worker queued by the first settings event or by the add-account click, and whichever
 * runs first fills the shared field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.Model;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.Analytics;
using MelriRio;
using Pro.Common;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.Log;
using Pro.Bll.ProConfig;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingSystemSet.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSystemSet : UserControlTemplate
    {
        /// <summary>
        /// The last settings object received from SettingChanged_Event, replaced on every event.
        /// </summary>
        private ISettings mySettings;

        /// <summary>
        /// The lazily filled list of added accounts, where null means not loaded yet;
        /// StartLoginAccount and LoadAddAccountsData both check it before loading.
        /// </summary>
        ObservableCollection<MBidAddAccount> bidAddAccountsSource;
        /// <summary>
        /// Maps account id to setting item and holds only items whose State is not Off; this is the
        /// map handed to each rule dialog.
        /// </summary>
        private Dictionary<long, ISettingItem> dicAccountInf = new Dictionary<long, ISettingItem>();
        /// <summary>
        /// Maps account id to display name for every Shenma item whatever its state, plus the names
        /// written by the account loader and by a successful add.
        /// </summary>
        private Dictionary<long, string> dicAccountName = new Dictionary<long, string>();

        /// <summary>
        /// The config scope shared by all label refreshes and by the add-account save: the
        /// biding_shenma type with an empty key.
        /// </summary>
        private DBKey myConfigKey = new DBKey() { Type = DBType.biding_shenma, Key = string.Empty };
        public BiddingSystemSet()
        {
            InitializeComponent();
            this.Loaded += NewBiddingSetting_Loaded;
            Button_SecondLevelDomain.Click += Button_SecondLevelDomain_Click;
            Button_UnusualKeys.Click += Button_UnusualKeys_Click;
            Button_UrlExclude.Click += Button_UrlExclude_Click;
            Button_CompanyUrl.Click += Button_CompanyUrl_Click;
            Button_ReplaceKeyword.Click += Button_ReplaceKeyword_Click;
            // Because this subscription is made in the constructor, the account maps fill whenever
            // settings are pushed, whether or not the control has loaded yet.
            this.SettingChanged_Event += BiddingSettings_SettingChanged_Event;
        }

        private void BiddingSettings_SettingChanged_Event(ISettings iSettings)
        {
            mySettings = iSettings;
            long account;

            // An added item overwrites an earlier entry with the same id, so a repeated item just
            // refreshes its name and setting.
            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem settingItem in iSettings.AddItem)
                {
                    if (settingItem.Platform == PlatformType.Shenma)
                    {
                        account = 0;
                        // When AccountID does not parse, TryParse leaves account at 0, so the name
                        // is skipped but a non-Off item is still stored under key 0.
                        if (long.TryParse(settingItem.AccountID, out account))
                        {
                            dicAccountName[account] = settingItem.AccountName;
                        }
                        // Off items stay out of the active map, so dialogs do not receive them; an
                        // entry stored by an earlier event is not removed by this branch.
                        if (settingItem.State != StateType.Off)
                        {
                            dicAccountInf[account] = settingItem;
                        }
                    }
                }
            }

            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem settingItem in iSettings.RemoveItem)
                {
                    if (settingItem.Platform == PlatformType.Shenma)
                    {
                        account = 0;
                        // Removal is keyed by the parsed id, and an id that is not present is
                        // ignored.
                        if (long.TryParse(settingItem.AccountID, out account) && dicAccountName.ContainsKey(account))
                        {
                            dicAccountName.Remove(account);
                        }
                        // Only a removed item that is not Off is taken out of the active map,
                        // mirroring the add rule; a failed parse again targets key 0.
                        if (settingItem.State != StateType.Off && dicAccountInf.ContainsKey(account))
                        {
                            dicAccountInf.Remove(account);
                        }
                    }
                }
            }

            // The first settings event starts the account load on a worker so the UI thread does
            // not wait; once the list field is set, later events skip this step.
            if (bidAddAccountsSource == null)
            {
                ThreadPool.QueueUserWorkItem(StartLoginAccount);
            }
        }

        private void NewBiddingSetting_Loaded(object sender, RoutedEventArgs e)
        {
            // Each refresh queries the config store, so one exception stops the remaining
            // refreshes; the exception is only logged and the remaining labels stay untouched.
            try
            {
                FreshSecondUrlData();
                FreshCompanyUrlData();
                FreshUnusualKeys();
                FreshUrlExclude();
                FreshReplaceKeyword();

                SetCound();
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("加载调价设置失败 NewBiddingSetting_Loaded", ex);
            }
        }

        private void FreshSecondUrlData()
        {
            // The label reads "already set" when GetConfigSetByParentID returns true for the
            // second-level-domain parent id, and "not set" otherwise.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MSecondUrl.ConfigParentuuid))
            {
                this.Button_SecondLevelDomain.Content = "已设置";
            }
            else
            {
                this.Button_SecondLevelDomain.Content = "未设置";
            }
        }

        private void Button_SecondLevelDomain_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.bidingmodle, 15, "二级域名点击");
            SecondLevelDomain SecondLevelDomain = new SecondLevelDomain(dicAccountInf);

            SecondLevelDomain.Owner = Application.Current.MainWindow;
            // ShowDialog blocks until the dialog closes, so the Tag check below sees its final
            // value.
            SecondLevelDomain.ShowDialog();

            // Only a Tag equal to "update" triggers a re-read of the label; a null or any other
            // Tag leaves it as it is.
            if ("update".Equals(SecondLevelDomain.Tag))
            {
                FreshSecondUrlData();
            }
        }

        #region 竞争关系设置

        /// <summary>
        /// Returns the cached list and loads it on the first call; the loader returns null on
        /// failure, so a null result is not cached and the next call tries again.
        /// </summary>
        public ObservableCollection<MBidAddAccount> LoadAddAccountsData()
        {
            if (bidAddAccountsSource == null)
            {
                // Loading also writes each stored account name into dicAccountName.
                bidAddAccountsSource = Pro.ProBiddingAd.Shenma.Common.BidAddacountConfig.GetAddAccountList(null, dicAccountName);
            }
            return bidAddAccountsSource;
        }

        #endregion

        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Button_AddAccount_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TrackingManager.Click2(TrackingModuleCode.bidingmodle, 16, "加速账户添加");
                // A null result from a failed load is replaced by an empty list so the count check
                // and Add below can run; that empty list is then cached, so later calls do not
                // reload.
                if (LoadAddAccountsData() == null)
                {
                    bidAddAccountsSource = new ObservableCollection<MBidAddAccount>();
                }
                // The limit is five accounts: with five already listed the user gets a message and
                // no dialog opens, while with four, one more may be added.
                if (bidAddAccountsSource.Count >= 5)
                {
                    MessageDialog.Show("每个用户最多只可添加5个加速账户，请确保所添加账户都可正常使用。", "提示");
                    return;
                }
                AddSpeedAccount addSpeedAccount = new AddSpeedAccount(dicAccountName);
                addSpeedAccount.Owner = Application.Current.MainWindow;
                addSpeedAccount.ShowDialog();
                // isLoginSucess is read after the modal dialog closes, so a cancelled or failed
                // login adds nothing.
                if (addSpeedAccount.isLoginSucess)
                {
                    MBAcountAddOfJeson mBAcountAddOfJeson = addSpeedAccount.AcountJeson;
                    // The name is recorded before the save, so it stays in the map even if the
                    // save below returns null.
                    dicAccountName[mBAcountAddOfJeson.AccountID] = mBAcountAddOfJeson.AccountName;
                    // The Itemuuid of the returned detail row becomes the entry's ItemUuid, which
                    // is the kind of id the store's delete and enable calls take.
                    MConfigDetails mBidAcountAdd = BConfigDetails.AddBidingAcount(myConfigKey, mBAcountAddOfJeson);
                    if (mBidAcountAdd != null)
                    {
                        MBidAddAccount mBidAddAccount = new MBidAddAccount();
                        mBidAddAccount.ItemUuid = mBidAcountAdd.Itemuuid;
                        mBidAddAccount.AccountId = mBAcountAddOfJeson.AccountID;
                        mBidAddAccount.AccountName = mBAcountAddOfJeson.AccountName;
                        // A freshly added account starts as sped up, in use and logged in, because
                        // the dialog has just logged it in; accounts loaded from storage start as
                        // UnLogin instead.
                        mBidAddAccount.IsSpeedUp = true;
                        mBidAddAccount.IsUse = true;
                        mBidAddAccount.LoginStatus = LoginStatusEnum.Logined;
                        mBidAddAccount.Password = mBAcountAddOfJeson.Password;
                        bidAddAccountsSource.Add(mBidAddAccount);
                        SetCound();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in loading, in the dialog or in the save is only logged, and the
                // list keeps whatever was added before the throw.
                MyLog.BiddingShenma.Print.Error("ValidAccount失败", ex);
            }
        }

        #region 加速账户

        private void Button_SpeedUp_OnClick(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        private void SetCound()
        {

        }

        private void Button_Login_OnClick(object sender, RoutedEventArgs e)
        {

        }

        private void AddBidingAccount(object itempar)
        {
        }

        /// <summary>
        /// Runs on a thread-pool thread: it loads the list if needed, makes sure the field is
        /// non-null, then passes each account in list order to AddBidingAccount.
        /// </summary>
        private void StartLoginAccount(object obj)
        {
            if (bidAddAccountsSource == null)
            {
                bidAddAccountsSource = Pro.ProBiddingAd.Shenma.Common.BidAddacountConfig.GetAddAccountList(null, dicAccountName);
            }
            // An empty stored list comes back as an empty collection rather than null, so this
            // branch is reached only when loading threw.
            if (bidAddAccountsSource == null)
            {
                bidAddAccountsSource = new ObservableCollection<MBidAddAccount>();
                return;
            }
            foreach (MBidAddAccount item in bidAddAccountsSource)
            {
                AddBidingAccount(item);
            }
        }

        #region 集团域名设置

        private void FreshCompanyUrlData()
        {
            // Uses the same set/unset labelling as the other rule buttons, keyed by the
            // company-URL parent id.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MCompanyUrl.ConfigParentuuid))
            {
                this.Button_CompanyUrl.Content = "已设置";
            }
            else
            {
                this.Button_CompanyUrl.Content = "未设置";
            }
        }

        private void Button_CompanyUrl_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.bidingmodle, 17, "集团网址点击");
            // Opens the company URL dialog with the active-account map and relabels only when the
            // dialog returns Tag "update".
            CompanyUrl bidBlackKeyConfig = new CompanyUrl(dicAccountInf);
            bidBlackKeyConfig.Owner = Application.Current.MainWindow;
            bidBlackKeyConfig.ShowDialog();
            if ("update".Equals(bidBlackKeyConfig.Tag))
            {
                FreshCompanyUrlData();
            }
        }

        #endregion


        #region 异常词过滤设置


        private void FreshUnusualKeys()
        {
            // The abnormal-keyword label follows the parent id from MExceptionKeyword.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MExceptionKeyword.ConfigParentuuid))
            {
                this.Button_UnusualKeys.Content = "已设置";
            }
            else
            {
                this.Button_UnusualKeys.Content = "未设置";
            }
        }

        private void Button_UnusualKeys_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.bidingmodle, 18, "异常词点击");
            AbnormalKeywordSetting AbnormalKeywordSetting = new AbnormalKeywordSetting(dicAccountInf);

            AbnormalKeywordSetting.Owner = Application.Current.MainWindow;
            AbnormalKeywordSetting.ShowDialog();

            if ("update".Equals(AbnormalKeywordSetting.Tag))
            {
                FreshUnusualKeys();
            }
        }
        #endregion

        #region 网址排除设置

        private void FreshUrlExclude()
        {
            // The URL-exclusion label follows the parent id from MExcludeUrl.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MExcludeUrl.ConfigParentuuid))
            {
                this.Button_UrlExclude.Content = "已设置";
            }
            else
            {
                this.Button_UrlExclude.Content = "未设置";
            }
        }

        private void Button_UrlExclude_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.bidingmodle, 19, "网址排除点击");
            UrlExclude bidBlackKeyConfig = new UrlExclude(dicAccountInf);
            bidBlackKeyConfig.Owner = Application.Current.MainWindow;
            bidBlackKeyConfig.ShowDialog();
            if ("update".Equals(bidBlackKeyConfig.Tag))
            {
                FreshUrlExclude();
            }
        }

        #endregion

        #region 替换关键词设置

        private void Button_ReplaceKeyword_Click(object sender, RoutedEventArgs e)
        {
            TrackingManager.Click2(TrackingModuleCode.bidingmodle, 20, "替换关键词点击");
            // Replacement keywords use the same dialog pattern, and the label refresh is
            // FreshReplaceKeyword below.
            ReplaceKeyword replaceKeyword = new ReplaceKeyword(dicAccountInf);
            replaceKeyword.Owner = Application.Current.MainWindow;
            replaceKeyword.ShowDialog();
            if ("update".Equals(replaceKeyword.Tag))
            {
                FreshReplaceKeyword();
            }
        }

        private void FreshReplaceKeyword()
        {
            // The replacement-keyword label follows the parent id from MReplaceKeyword.
            if (BConfig.GetConfigSetByParentID(myConfigKey, MReplaceKeyword.ConfigParentuuid))
            {
                this.Button_ReplaceKeyword.Content = "已设置";
            }
            else
            {
                this.Button_ReplaceKeyword.Content = "未设置";
            }
        }

        #endregion
    }
}
