/*
 * Sogou bidding settings panel with four per-account options: second-level domain, company URLs,
 * abnormal keywords and excluded URLs. For each option it shows whether a config is set and opens
 * a modal editor. Account changes reach it through the SettingChanged_Event handler, which keeps
 * two dictionaries keyed by the numeric account id. Every editor receives the dictionary of
 * accounts that are not initializing. When the control loads, all four button labels are read from
 * the config store. When an editor closes with Tag "update", only that option's label is read
 * again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Pro.Model.ProConfig;
using Pro.Model;
using Pro.Bll.ProConfig;
using Pro.Model.Bidding;
using Pro.Common;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
    /// <summary>
    /// BiddingSystemSet.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSystemSet : Pro.ProjectInterfaces.UserControlTemplate
    {
        /// <summary>
        /// Last settings snapshot passed to the change handler; the handler replaces it on every
        /// event.
        /// </summary>
        private ISettings mySettings = null;

        /// <summary>
        /// Sogou accounts whose state is not Initializing, keyed by parsed account id. The same
        /// dictionary object is handed to each editor dialog, so an editor sees the accounts
        /// present when it was opened.
        /// </summary>
        private Dictionary<long, ISettingItem> dicAccountInf = new Dictionary<long, ISettingItem>();
        /// <summary>
        /// Names of Sogou accounts whose AccountID parsed as a number, including initializing
        /// accounts.
        /// </summary>
        private Dictionary<long, string> dicAccountName = new Dictionary<long, string>();

        /// <summary>
        /// Config store location: DBType.XmlConMccAccount with an empty Key. The Bid*Config helpers
        /// use the same key, so these labels reflect the records they write.
        /// </summary>
        private DBKey myConfigKey = new DBKey { Type = DBType.XmlConMccAccount, Key = string.Empty };

        public BiddingSystemSet()
        {
            InitializeComponent();

            // Labels are refreshed on Loaded, not in the constructor, so the store is read again
            // each time the control is loaded into the visual tree.
            this.Loaded += new RoutedEventHandler(NewBiddingSetting_Loaded);

            Button_SecondLevelDomain.Click += new RoutedEventHandler(Button_SecondLevelDomain_Click);
            Button_UnusualKeys.Click += new RoutedEventHandler(Button_UnusualKeys_Click);

            Button_UrlExclude.Click += new RoutedEventHandler(Button_UrlExclude_Click);
            Button_CompanyUrl.Click += new RoutedEventHandler(Button_CompanyUrl_Click);

            this.SettingChanged_Event += new SettingChanged_Event(BiddingSettings_SettingChanged_Event);
        }

        /// <summary>
        /// Applies an account delta. AddItem entries are inserted or overwritten, and RemoveItem
        /// entries are deleted. Items whose platform is not Sogou are ignored, and a duplicate id
        /// simply replaces the earlier entry through the indexer.
        /// </summary>
        void BiddingSettings_SettingChanged_Event(ISettings iSettings)
        {
            mySettings = iSettings;
            long accountId = 0;

            #region 添加账号
            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    if (Pro.RoutedProtocol.PlatformType.Sogou == item.Platform)
                    {
                        accountId = 0;
                        // If AccountID does not parse, TryParse leaves accountId at 0 and no name
                        // is stored. A non-initializing item is still put into dicAccountInf under
                        // key 0.
                        if (long.TryParse(item.AccountID, out accountId))
                        {
                            dicAccountName[accountId] = item.AccountName;
                        }

                        // Initializing accounts are kept out of the editors' account dictionary,
                        // but their names are recorded above.
                        if (item.State != StateType.Initializing)
                        {
                            dicAccountInf[accountId] = item; 
                        }
                    } 
                }
            }
            #endregion

            #region 移除账号
            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem item in iSettings.RemoveItem)
                {
                    if (Pro.RoutedProtocol.PlatformType.Sogou == item.Platform)
                    {
                        accountId = 0;
                        if (long.TryParse(item.AccountID, out accountId))
                        {
                            if (dicAccountName.ContainsKey(accountId))
                            {
                                dicAccountName.Remove(accountId); 
                            }
                        }

                        // Removal mirrors the add rule: only non-initializing items are taken out
                        // of dicAccountInf.
                        if (item.State != StateType.Initializing)
                        {
                            if (dicAccountInf.ContainsKey(accountId))
                            {
                                dicAccountInf.Remove(accountId); 
                            }
                        }
                         
                    }
                }
            }
            #endregion
        }
 
        /// <summary>
        /// One try block covers all four refreshes. If one throws, the error is logged and the
        /// refreshes after it do not run, so their labels keep their XAML content.
        /// </summary>
        void NewBiddingSetting_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.FreshSecondUrlData();
                this.FreshCompanyUrlData();
                this.FreshUnusualKeys();
                this.FreshUrlExclude();
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.BiddingSogou.Print.Error("加载调价设置失败 NewBiddingSetting_Loaded", ex);
            }
        }



        /// <summary>
        /// 设置二级域名
        /// </summary>
        private void FreshSecondUrlData()
        {
            // The bool from GetConfigSetByParentID for this option's parent uuid chooses the
            // label: false shows 未设置 (not set), true shows 已设置 (set). The label is the same for
            // all accounts.
            bool isSet = BConfig.GetConfigSetByParentID(myConfigKey, MSecondUrl.ConfigParentuuid);

            if (!isSet)
            {
                this.Button_SecondLevelDomain.Content = "未设置";
            }
            else
            {
                this.Button_SecondLevelDomain.Content = "已设置";
            }
        }

        void Button_SecondLevelDomain_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the editor closes. The editor reports a save by setting its
            // Tag to "update"; any other Tag, null included, leaves the label unchanged.
            Pro.ProBiddingAd.Sogou.Control.SecondLevelDomain second = new Pro.ProBiddingAd.Sogou.Control.SecondLevelDomain(this.dicAccountInf);
            second.Owner = Application.Current.MainWindow;
            second.ShowDialog();
            if ("update".Equals(second.Tag))
            {
                this.FreshSecondUrlData();
            }
        }

        #region SetCompanyUrl
        private void FreshCompanyUrlData()
        {
            // Same label rule as the second-level domain, using the company URL parent uuid.
            bool isSet = BConfig.GetConfigSetByParentID(myConfigKey, MCompanyUrl.ConfigParentuuid);
            if (!isSet)
            {
                this.Button_CompanyUrl.Content = "未设置";
            }
            else
            {
                this.Button_CompanyUrl.Content = "已设置";
            }
        }
        void Button_CompanyUrl_Click(object sender, RoutedEventArgs e)
        {
            // The company URL editor follows the same Tag "update" protocol as the other three
            // dialogs.
            Pro.ProBiddingAd.Sogou.Control.CompanyUrl second = new Pro.ProBiddingAd.Sogou.Control.CompanyUrl(this.dicAccountInf);
            second.Owner = Application.Current.MainWindow;
            second.ShowDialog();
            if ("update".Equals(second.Tag))
            {
                this.FreshCompanyUrlData();
            }
        }
        #endregion


        #region UnusualKeys
        /// <summary>
        /// 设置异常词
        /// </summary>
        private void FreshUnusualKeys()
        {
            // Label reflects the abnormal-keyword parent uuid.
            bool isSet = BConfig.GetConfigSetByParentID(myConfigKey, MExceptionKeyword.ConfigParentuuid);

            if (!isSet)
            {
                this.Button_UnusualKeys.Content = "未设置";
            }
            else
            {
                this.Button_UnusualKeys.Content = "已设置";
            }
        }
        /// <summary>
        /// 设置异常词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_UnusualKeys_Click(object sender, RoutedEventArgs e)
        {
            // The abnormal-keyword editor gets the non-initializing accounts and signals a save
            // through Tag.
            Pro.ProBiddingAd.Sogou.Control.AbnormalKeywordSetting second = new ProBiddingAd.Sogou.Control.AbnormalKeywordSetting(this.dicAccountInf);
            second.Owner = Application.Current.MainWindow;
            second.ShowDialog();
            if ("update".Equals(second.Tag))
            {
                FreshUnusualKeys();
            }
        }

        /// <summary>
        /// 设置排除网址
        /// </summary>
        private void FreshUrlExclude()
        {
            // Label reflects the excluded-URL parent uuid.
            bool isSet = BConfig.GetConfigSetByParentID(myConfigKey, MExcludeUrl.ConfigParentuuid);

            if (!isSet)
            {
                this.Button_UrlExclude.Content = "未设置";
            }
            else
            {
                this.Button_UrlExclude.Content = "已设置";
            }
        }

        void Button_UrlExclude_Click(object sender, RoutedEventArgs e)
        {
            // Only a Tag of "update" causes the excluded-URL label to be read again.
            Pro.ProBiddingAd.Sogou.Control.UrlExclude second = new ProBiddingAd.Sogou.Control.UrlExclude(this.dicAccountInf);
            second.Owner = Application.Current.MainWindow;
            second.ShowDialog();
            if ("update".Equals(second.Tag))
            {
                this.FreshUrlExclude();
            }
        }
        #endregion


    }
}
