using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Model.Bidding.Enum;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Baidu.Common;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Baidu.Control
{
    /// <summary>
    /// 设置账户的集团网址及其竞价方式。保存后 Tag 为 "update"。
    /// </summary>
    public partial class CompanyUrl : FixedWindow
    {
        private readonly Dictionary<long, ISettingItem> accounts;

        public CompanyUrl(Dictionary<long, ISettingItem> dicAccountInf)
        {
            InitializeComponent();
            accounts = dicAccountInf;
            ComboBox_BidType.ItemsSource = System.Enum.GetValues(typeof(ECmpGroupBidType));
            ComboBox_Accounts.ItemsSource = accounts.Select(a => new KeyValuePair<long, string>(a.Key, a.Value.AccountName)).ToList();
            ComboBox_Accounts.SelectedValuePath = "Key";
            ComboBox_Accounts.DisplayMemberPath = "Value";
            ComboBox_Accounts.SelectionChanged += (s, e) => Load();
            Button_Save.Click += Button_Save_Click;
            Button_Cancle.Click += (s, e) => Close();
            if (accounts.Count > 0) ComboBox_Accounts.SelectedIndex = 0;
        }

        private long AccountId
        {
            get { return ComboBox_Accounts.SelectedValue == null ? 0 : (long)ComboBox_Accounts.SelectedValue; }
        }

        private void Load()
        {
            MCompanyUrl url = BidCompanyUrlConfig.GetCompanyUrl(AccountId);
            TextBox_Word.Text = url == null || url.CompanyUrls == null ? string.Empty : string.Join("\r\n", url.CompanyUrls);
            ComboBox_BidType.SelectedItem = url == null ? ECmpGroupBidType.OnlyBidGroup : url.BidType;
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            if (AccountId == 0) return;
            MCompanyUrl url = new MCompanyUrl(AccountId)
            {
                CompanyUrls = TextBox_Word.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(u => u.Trim()).Distinct().ToList(),
                BidType = ComboBox_BidType.SelectedItem == null ? ECmpGroupBidType.OnlyBidGroup : (ECmpGroupBidType)ComboBox_BidType.SelectedItem
            };
            if (url.CompanyUrls.Count == 0) BidCompanyUrlConfig.DeleteSecondUrl(AccountId);
            if (url.CompanyUrls.Count == 0 || BidCompanyUrlConfig.InsertOrUpdateUrl(url))
            {
                Tag = "update";
                Close();
            }
        }
    }
}
