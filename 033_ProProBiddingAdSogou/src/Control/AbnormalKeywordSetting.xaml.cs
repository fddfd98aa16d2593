/*
 * Edits the upper and lower percentage limits used to flag abnormal keywords, one pair per
 * advertising account. The constructor fills the account combo box from the supplied dictionary
 * and selects the last-used index. That selection triggers the handler, which loads the account's
 * stored limits into the checkboxes and text boxes through SetCheckStat. Saving first validates
 * the enabled limits. It then deletes the account's entry when both limits are off, or writes it
 * through BidExceptKeywordConfig otherwise, and sets Tag to "update" before closing so the opener
 * can tell that a change was saved.
 */
using Pro.Common;
using Pro.ProBiddingAd.Sogou.Common;
using MelriRio;
using Pro.Log;
using Pro.Model.ProConfig;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


namespace Pro.ProBiddingAd.Sogou.Control
{
    /// <summary>
    /// AbnormalKeywordSetting.xaml 的交互逻辑
    /// </summary>
    public partial class AbnormalKeywordSetting : FixedWindow
    {
        /// <summary>
        /// Maps account id to setting item; the constructor replaces it with the caller's
        /// dictionary, which supplies the names shown in the combo box.
        /// </summary>
        private Dictionary<long, ISettingItem> DicAccountName = new Dictionary<long, ISettingItem>();
        public AbnormalKeywordSetting(Dictionary<long, ISettingItem> DicAccount)
        {
            InitializeComponent();
            DicAccountName = DicAccount;
            this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
            this.Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);
            // Both Checked and Unchecked go to one handler, which copies the checkbox state onto
            // the enabled state of its text box.
            this.chk_High.Checked += new RoutedEventHandler(chk_High_Checked);
            this.chk_High.Unchecked += new RoutedEventHandler(chk_High_Checked);
            this.chk_Lower.Checked += new RoutedEventHandler(chk_Lower_Checked);
            this.chk_Lower.Unchecked += new RoutedEventHandler(chk_Lower_Checked);
            // Starts from the defaults so the form is consistent even when no account gets
            // selected below.
            SetCheckStat(null);

            List<KeyValue> MyListItem = new List<KeyValue>();
            KeyValue MyItem;
            foreach (KeyValuePair<long, ISettingItem> MyValuePair in DicAccountName)
            {
                MyItem = new KeyValue();
                MyItem.Key = MyValuePair.Key;
                MyItem.Value = MyValuePair.Value.AccountName;
                MyListItem.Add(MyItem);
            }
            ComboBox_Accounts.ItemsSource = MyListItem;
            ComboBox_Accounts.SelectedValuePath = "Key";
            ComboBox_Accounts.DisplayMemberPath = "Value";
            // Subscribed before SelectedIndex is set, so the selection made next loads the stored
            // limits for that account.
            ComboBox_Accounts.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Accounts_SelectionChanged);
            // The remembered index is applied only when the list is long enough; for example,
            // index 3 with two accounts leaves nothing selected and the defaults in place.
            if (MyListItem.Count > SelectedIdex)
                ComboBox_Accounts.SelectedIndex = SelectedIdex;
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ComboBox_Accounts.SelectedValue == null)
                {
                    return;
                }
                long AccountId = (long)ComboBox_Accounts.SelectedValue;
                if (AccountId == 0)
                {
                    return;
                }
                MExceptionKeyword myKeyword = new MExceptionKeyword(AccountId);
                double myPercentInt;
                if (chk_High.IsChecked.Value)
                {
                    myPercentInt = 0;
                    // Accepts decimals from 1 to 1000 inclusive; an empty or non-numeric box fails
                    // TryParse and shows the same message.
                    if (!double.TryParse(TextBox_HighPercent.Text, out myPercentInt) || myPercentInt < 1 || myPercentInt > 1000)
                    {
                        MessageDialog.Show("选择异常比例时，比例值需在1%到1000%之间！", "提示");
                        TextBox_HighPercent.Focus();
                        return;
                    }
                    // Convert.ToInt32 rounds half to even, so 70.5 is stored as 70 and 71.5 as 72.
                    myKeyword.HighPercent = Convert.ToInt32(myPercentInt);
                }
                else
                {
                    myKeyword.HighPercent = 0;
                }
                if (chk_Lower.IsChecked.Value)
                {
                    myPercentInt = 0;
                    if (!double.TryParse(TextBox_LowerPercent.Text, out myPercentInt) || myPercentInt < 1 || myPercentInt > 1000)
                    {
                        MessageDialog.Show("选择异常比例时，比例值需在1%到1000%之间！", "提示");
                        TextBox_LowerPercent.Focus();
                        return;
                    }
                    myKeyword.LowPercent = Convert.ToInt32(myPercentInt);
                }
                else
                {
                    myKeyword.LowPercent = 0;
                }

                // With both limits off, the account entry is removed rather than stored as zeros,
                // and the window still closes as updated.
                if (myKeyword.LowPercent <= 0 && myKeyword.HighPercent <= 0)
                {
                    BidExceptKeywordConfig.DeleteItem(AccountId);
                    Tag = "update";
                    this.Close();
                    return;
                }

                if (!BidExceptKeywordConfig.InsertOrUpdateItem(myKeyword))
                {
                    MessageDialog.Show("设置账户调价异常词失败!", "提示");
                    return;
                }
                Tag = "update";
                this.Close();


            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置账户调价异常词失败：", ex);
                MessageDialog.Show("设置账户调价异常词失败!", "提示");

            }
        }

        void chk_Lower_Checked(object sender, RoutedEventArgs e)
        {
            TextBox_LowerPercent.IsEnabled = chk_Lower.IsChecked.Value;
        }

        void chk_High_Checked(object sender, RoutedEventArgs e)
        {
            TextBox_HighPercent.IsEnabled = chk_High.IsChecked.Value;
        }
        /// <summary>
        /// Static, so the last chosen account index carries over to the next window opened in this
        /// process.
        /// </summary>
        private static int SelectedIdex = 0;
        void ComboBox_Accounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ComboBox_Accounts.SelectedValue == null)
            {
                return;
            }
            long AccountId = (long)ComboBox_Accounts.SelectedValue;
            if (AccountId == 0)
            {
                return;
            }
            // Only a real account id updates the remembered index; a null or zero value leaves
            // both the form and the index unchanged.
            SelectedIdex = ComboBox_Accounts.SelectedIndex;
            MExceptionKeyword myKeyword = BidExceptKeywordConfig.GetExceptionKeyword(AccountId);
            SetCheckStat(myKeyword);

        }

        /// <summary>
        /// A null record, or one with both limits at zero or below, shows both boxes unchecked with
        /// the default 70. Otherwise each limit is shown on its own and is enabled only when above
        /// zero.
        /// </summary>
        private void SetCheckStat(MExceptionKeyword myKeyword)
        {
            string default_percent = "70";
            if (myKeyword == null || (myKeyword.HighPercent <= 0 && myKeyword.LowPercent <= 0))
            {
                chk_High.IsChecked = false;
                TextBox_HighPercent.IsEnabled = false;
                TextBox_HighPercent.Text = default_percent;

                chk_Lower.IsChecked = false;
                TextBox_LowerPercent.IsEnabled = false;
                TextBox_LowerPercent.Text = default_percent;
                return;
            }
            if (myKeyword.HighPercent > 0)
            {
                chk_High.IsChecked = true;
                TextBox_HighPercent.IsEnabled = true;
                TextBox_HighPercent.Text = myKeyword.HighPercent.ToString();
            }
            else
            {
                chk_High.IsChecked = false;
                TextBox_HighPercent.IsEnabled = false;
                TextBox_HighPercent.Text = default_percent;
            }
            if (myKeyword.LowPercent > 0)
            {
                chk_Lower.IsChecked = true;
                TextBox_LowerPercent.IsEnabled = true;
                TextBox_LowerPercent.Text = myKeyword.LowPercent.ToString();
            }
            else
            {
                chk_Lower.IsChecked = false;
                TextBox_LowerPercent.IsEnabled = false;
                TextBox_LowerPercent.Text = default_percent;
            }
        }
        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
