using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Model.Bidding.Enum;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Sogou.Control
{
    /// <summary>
    /// 设置搜狗账户的集团网址及其竞价方式（BidCompanyUrlConfig）。保存后 Tag 为 "update"。
    /// </summary>
    public partial class CompanyUrl : FixedWindow
    {
        public CompanyUrl(Dictionary<long, ISettingItem> dicAccountInf)
        {
            InitializeComponent();
            ComboBox_BidType.ItemsSource = System.Enum.GetValues(typeof(ECmpGroupBidType));
            Button_Save.Click += Button_Save_Click;
            Button_Cancle.Click += (s, e) => Close();
            ShowAccounts(ComboBox_Accounts, dicAccountInf, Load);
        }

        private long AccountId
        {
            get { return SelectedAccount(ComboBox_Accounts); }
        }

        /// <summary>
        /// Lists the accounts in box (id as value, name shown) and loads the first one; load runs on each choice.
        /// </summary>
        internal static void ShowAccounts(ComboBox box, Dictionary<long, ISettingItem> accounts, Action load)
        {
            box.ItemsSource = accounts.Select(a => new KeyValuePair<long, string>(a.Key, a.Value.AccountName)).ToList();
            box.SelectedValuePath = "Key";
            box.DisplayMemberPath = "Value";
            box.SelectionChanged += (s, e) => load();
            if (accounts.Count > 0) box.SelectedIndex = 0;
        }

        internal static long SelectedAccount(ComboBox box)
        {
            return box.SelectedValue == null ? 0 : (long)box.SelectedValue;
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
