/*
 * Popup that shows an account's current budget and writes a new one. The constructor reads the
 * budget through the account-token API and presets the radio buttons and text box from it. The
 * radio handlers only show or hide the amount input. Confirming checks the account, validates the
 * amount, and sends it through the price updater, where 0 stands for no limit.
 */
using BidKeywordPricing;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Jwsem.sogouapi.Model;
using Jwsem.sogouapi.MyEnum;
using Pro.BidSogou.AccountManager.AccountToken;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common;
using Pro.Bidding.SQLite;
using Pro.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    /// <summary>
    /// AccountBudgetEdit.xaml 的交互逻辑
    /// </summary>
    public partial class AccountBudgetEdit : PopupWindow
    {
        private DBKey _dbkry = null;
        private KeywordPriceUpdater _Ctr = null;

        
        public AccountBudgetEdit(DBKey dbkey)
        {
            InitializeComponent();
            _dbkry = dbkey;
            // Built before the null check, so it exists even when the constructor returns early;
            // the window then only closes.
            _Ctr = new KeywordPriceUpdater(_dbkry, null);
            Button_Cancle.Click += Button_Cancle_Click;
            if (this._dbkry == null)
                return;
            // The account id comes from the key's Key, the same value the confirm handler passes
            // to the account check and the update.
            ApiHeader AuthHeader = AppGlobal.GetAuthHeader(_dbkry.Key.ToLong(), ETokenType.ACCOUNTTOKEN);
            AccountService accountService = new AccountService(AuthHeader);
            
            ApiResult<AccountInfoType> info = accountService.getAccountInfo(true);
            if (info.status != ResultStatus.SUCCESS || info.body == null)
            {
                BidSogouLog.BidSogou.Print.Error("获取账户信息错误:" + info.desc);
                return;
            }
            // A missing budget and a budget of 0 are both shown as no limit, matching the confirm
            // handler, which writes 0 for no limit.
            if(!info.body.budget.HasValue || info.body.budget.Value == 0d)
            {
                RadioButton_NoLimit.IsChecked = true;
                Label_Budget.Visibility = Visibility.Hidden;
                TextBox_Budget.Visibility = Visibility.Hidden;

            }
            else
            {
                RadioButton_Day.IsChecked = true;
                Label_Budget.Visibility = Visibility.Visible;
                // Value is known to be present here, so the text shows the current amount, e.g.
                // 200.
                TextBox_Budget.Text = info.body.budget.ToString();
                TextBox_Budget.Visibility = Visibility.Visible;
                TextBlock_Tip.Content = "请输入上限金额。";
                TextBlock_Tip.Visibility = Visibility.Visible;

            }

            // The other handlers are attached only after the account info is read successfully:
            // after either early return no budget was shown, and confirming with neither radio
            // button checked would write 0 (no limit), so then only cancel works.
            Button_Sure.Click += Button_Sure_Click;
            RadioButton_NoLimit.Click += RadioButton_NoLimit_Click;
            RadioButton_Day.Click += RadioButton_Day_Click;

        }

        private void RadioButton_Day_Click(object sender, RoutedEventArgs e)
        {
            Label_Budget.Visibility = Visibility.Visible;
            TextBox_Budget.Visibility = Visibility.Visible;
            TextBlock_Tip.Content = "请输入上限金额。";
            TextBlock_Tip.Visibility = Visibility.Visible;
        }

        private void RadioButton_NoLimit_Click(object sender, RoutedEventArgs e)
        {
            Label_Budget.Visibility = Visibility.Hidden;
            TextBox_Budget.Visibility = Visibility.Hidden;
            TextBlock_Tip.Visibility = Visibility.Hidden;
        }

        //设置账户预算
        private void Button_Sure_Click(object sender, RoutedEventArgs e)
        {
                // If the account check fails, the handler returns and the window stays open.
                if (!BidGetAccountInf.ValidAccount(_dbkry.Key.ToLong()))
                    return;
                // Stays 0 when the no-limit button is checked, and that 0 is what gets written as
                // no limit.
                double budget = 0;
                if (RadioButton_Day.IsChecked == true)
                {
                    if (!double.TryParse(TextBox_Budget.Text.Trim(), out budget))
                    {
                        TextBlock_Tip.Content = "请选择标准日预算。";
                        return;
                    }
                    // Both ends are accepted: 50 and 10000000 pass, while 49.99 shows the range
                    // tip.
                    if (budget < 50 || budget > 10000000)
                    {
                        TextBlock_Tip.Content = "预算范围：50 - 1000万";
                        return;
                    }
                    // Rejects amounts with a fractional part: 120.5 becomes 12050, and 12050 % 100
                    // is 50, so it is refused; 120 becomes 12000, whose remainder is 0.
                    if (budget * 100 % 100 != 0)
                    {
                        TextBlock_Tip.Content = "请输入上限金额。";
                        return;
                    }
                }
                

            // The window closes only when the update reports success; otherwise it stays open for
            // another try.
            if(_Ctr.RunBudgetUpdate(_dbkry.Key.ToLong(), null, budget, "UpdAccountBudgetInf"))
                this.Close();

        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
