using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Baidu.Common;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Baidu.Control
{
    /// <summary>
    /// 设置账户的异常词条件：出价高于或低于建议价的百分比。保存后 Tag 为 "update"。
    /// </summary>
    public partial class AbnormalKeywordSetting : FixedWindow
    {
        private readonly Dictionary<long, ISettingItem> accounts;

        public AbnormalKeywordSetting(Dictionary<long, ISettingItem> dicAccountInf)
        {
            InitializeComponent();
            accounts = dicAccountInf;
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
            MExceptionKeyword item = BidExceptKeywordConfig.GetExceptionKeyword(AccountId);
            TextBox_High.Text = item == null ? string.Empty : item.HighPercent.ToString();
            TextBox_Low.Text = item == null ? string.Empty : item.LowPercent.ToString();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            int high, low;
            if (AccountId == 0 || !int.TryParse(TextBox_High.Text.Trim(), out high) || !int.TryParse(TextBox_Low.Text.Trim(), out low))
            {
                return;
            }
            if (BidExceptKeywordConfig.InsertOrUpdateItem(new MExceptionKeyword(AccountId) { HighPercent = high, LowPercent = low }))
            {
                Tag = "update";
                Close();
            }
        }
    }
}
