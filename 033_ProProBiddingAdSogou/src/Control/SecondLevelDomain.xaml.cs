using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Sogou.Control
{
    /// <summary>
    /// 设置搜狗账户的二级域名（BidSecondUrlConfig）：清空即删除该账户的设置。保存后 Tag 为 "update"。
    /// </summary>
    public partial class SecondLevelDomain : FixedWindow
    {
        public SecondLevelDomain(Dictionary<long, ISettingItem> dicAccountInf)
        {
            InitializeComponent();
            Button_Save.Click += Button_Save_Click;
            Button_Cancle.Click += (s, e) => Close();
            CompanyUrl.ShowAccounts(ComboBox_Accounts, dicAccountInf, Load);
        }

        private long AccountId
        {
            get { return CompanyUrl.SelectedAccount(ComboBox_Accounts); }
        }

        private void Load()
        {
            MSecondUrl second = BidSecondUrlConfig.GetSecondUrl(AccountId);
            TextBox_Word.Text = second == null || second.SecondUrls == null ? string.Empty : string.Join("\r\n", second.SecondUrls);
            CheckBox_Match.IsChecked = second != null && second.IsOnlySecondUrl;
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            if (AccountId == 0) return;
            List<string> urls = TextBox_Word.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(u => u.Trim()).Where(u => u.Length > 0).Distinct().ToList();
            if (urls.Count == 0)
            {
                BidSecondUrlConfig.DeleteSecondUrl(AccountId);
            }
            else if (!BidSecondUrlConfig.InsertOrUpdateSecondUrl(new MSecondUrl(AccountId) { SecondUrls = urls, IsOnlySecondUrl = CheckBox_Match.IsChecked == true }))
            {
                return;
            }
            Tag = "update";
            Close();
        }
    }
}
