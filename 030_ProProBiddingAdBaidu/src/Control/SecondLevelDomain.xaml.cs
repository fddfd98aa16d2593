/*
 * Lets the user keep, per account, a list of second-level URLs and a match flag, stored through
 * BidSecondUrlConfig. The constructor fills the account combo box and selects the remembered
 * index, which fires the selection handler. That handler loads the stored list into the editor and
 * queues a thread-pool call that fetches the account's open domains from the Baidu V4 API and
 * posts them back to the UI thread. The text-change handler keeps a live count of non-empty lines.
 * Save re-reads the editor, drops duplicate lines, then writes or deletes the stored entry before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using Pro.Common;
using Pro.API.Baidu.V4API;
using Pro.API.Baidu.Model;
using Pro.Log;
using MelriRio;
using Pro.ProBiddingAd.Baidu.Common;
using System.Threading;
using Pro.API;
using Pro.API.Baidu;
using Pro.Model.ProConfig;

namespace Pro.ProBiddingAd.Baidu.Control
{
    /// <summary>
    /// SecondLevelDomain.xaml 的交互逻辑
    /// </summary>
    public partial class SecondLevelDomain : Pro.ProjectInterfaces.FixedWindow
    {
        /// <summary>
        /// Maps account ID to its settings item; the constructor replaces it with the caller's
        /// dictionary, and SetDomains reads names and passwords from it on a worker thread.
        /// </summary>
        private Dictionary<long, Pro.ProjectInterfaces.ISettingItem> DicAccountName = new Dictionary<long, Pro.ProjectInterfaces.ISettingItem>();
        public SecondLevelDomain(Dictionary<long, Pro.ProjectInterfaces.ISettingItem> dicAccountName)
        {
            InitializeComponent();
            this.TextBox_Word.TextChanged += new EventHandler(TextBox_Word_TextChanged);
            this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
            this.Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);
            DicAccountName = dicAccountName;
            // Each entry becomes a KeyValue pair so the combo box shows the account name ("Value")
            // and yields the Int64 ID as SelectedValue ("Key"), which the handlers cast back with
            // (Int64).
            var lstKv = new List<KeyValue>();
            foreach (KeyValuePair<Int64, Pro.ProjectInterfaces.ISettingItem> kv in DicAccountName)
            {
                KeyValue k = new KeyValue();
                k.Key = kv.Key;
                k.Value = kv.Value.AccountName;
                lstKv.Add(k);
            }
            this.ComboBox_Accounts.ItemsSource = lstKv;
            this.ComboBox_Accounts.SelectedValuePath = "Key";
            this.ComboBox_Accounts.DisplayMemberPath = "Value";
            this.ComboBox_Accounts.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Accounts_SelectionChanged);
            // The selection handler is attached before this assignment, so selecting an index here
            // loads that account at once. SelectedIdex is static and starts at 0, so a new window
            // opens on the account chosen last in any earlier instance, or on the first account.
            // The count check keeps an index left from a longer earlier list from being applied.
            if (lstKv.Count > SelectedIdex)
            {
                this.ComboBox_Accounts.SelectedIndex = SelectedIdex;
            }
        }


        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.ComboBox_Accounts.SelectedValue == null)
                {
                    return;
                }
                Int64 accountid = (Int64)this.ComboBox_Accounts.SelectedValue;
                if (accountid == 0)
                {
                    return;
                }

                // An empty result means the editor holds no usable line, so the stored entry for
                // this account is deleted and the window closes as after a save.
                List<string> secondurls = GetSecondUrls();
                if (secondurls.Count <= 0)
                {
                    BidSecondUrlConfig.DeleteSecondUrl(accountid);
                    this.Tag = "update";
                    this.Close();
                    return;
                }
                // The limit of 50 is the same bound at which the live counter turns red, though
                // the counter also counts duplicate lines that are dropped here.
                if (secondurls.Count > 50)
                {
                    MessageDialog.Show("设置域名数量不能超过50条!", "提示");
                    this.TextBlock_Domain.Focus();
                    return;
                }

                MSecondUrl second = new MSecondUrl(accountid);
                // An indeterminate check box (null) is stored as false, the same as unchecked.
                if (this.CheckBox_Match.IsChecked.HasValue)
                {
                    if (this.CheckBox_Match.IsChecked.Value)
                    {
                        second.IsOnlySecondUrl = true;
                    }
                    else
                    {
                        second.IsOnlySecondUrl = false;
                    }
                }
                else
                {
                    second.IsOnlySecondUrl = false;
                }
                second.SecondUrls.AddRange(secondurls);

                // A false return leaves the window open with the user's text, so the save can be
                // tried again.
                if (!BidSecondUrlConfig.InsertOrUpdateSecondUrl(second))
                {
                    MessageDialog.Show("保存二级域名失败!", "提示");
                    return;
                }
                // Tag becomes "update" only after the stored entry was written or deleted; cancel,
                // the 50-line stop and failures leave it unchanged.
                this.Tag = "update";
                this.Close();
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("保存二级域名失败", ex);
                MessageDialog.Show("保存二级域名失败!", "提示");

            }
        }
        /// <summary>
        /// 获取二级域名
        /// </summary>
        private List<string> GetSecondUrls()
        {
            // Returns the distinct non-empty editor lines, each trimmed, in order of first
            // appearance. Example: lines " a.com ", "", "a.com", "b.com" give ["a.com", "b.com"];
            // matching is exact, so "A.com" and "a.com" both stay.
            List<string> urls = new List<string>();
            string content = this.TextBox_Word.Text.Trim();
            if (string.IsNullOrEmpty(content))
            {
                return urls;
            }
            var lines = this.TextBox_Word.TextArea.Document.Lines;
            string pattern = @"^\s+|\s+$";
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                string str = this.TextBox_Word.Document.GetText(line.Offset, line.Length).Trim();
                str = Regex.Replace(str, pattern, "");

                if (!string.IsNullOrEmpty(str)&&!urls.Contains(str))
                {
                    urls.Add(str);
                }
            }
            return urls;
        }
        /// <summary>
        /// Static, so the last valid selection is shared by every instance of this window for the
        /// life of the process.
        /// </summary>
        static int SelectedIdex;
        private void ComboBox_Accounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Cleared first so an account with no stored entry, or an invalid selection, never
            // shows the previous account's URLs.
            this.TextBox_Word.Text = "";
            if (this.ComboBox_Accounts.SelectedValue == null)
            {
                return;
            }
            Int64 accountid = (Int64)this.ComboBox_Accounts.SelectedValue;
            if (accountid == 0)
            {
                return;
            }
            SelectedIdex = this.ComboBox_Accounts.SelectedIndex;
            MSecondUrl second = BidSecondUrlConfig.GetSecondUrl(accountid);

            if (second != null)
            {
                this.CheckBox_Match.IsChecked = second.IsOnlySecondUrl;
                string lstUrl = string.Empty;
                if (second.SecondUrls != null)
                {
                    foreach (string str in second.SecondUrls)
                    {
                        // Every URL gets a trailing newline, so the editor ends on an empty line,
                        // which GetSecondUrls and the counter both skip.
                        lstUrl += str + System.Environment.NewLine;
                    }
                }
                this.TextBox_Word.Text = lstUrl;
            }
            else
            {
                this.CheckBox_Match.IsChecked = false;
            }
            //异步获取账户开通域名
            ThreadPool.QueueUserWorkItem(new WaitCallback(SetDomains), accountid);
        }
        /// <summary>
        /// 获取账户开通域名
        /// </summary>
        private void SetDomains(object acctId)
        {
            // Runs on a thread-pool thread with the account ID passed as object. It builds an auth
            // header from the stored name and password plus the shared TokenLibrary token, asks
            // the account service for account info, and joins the first account's openDomains with
            // commas, e.g. ["a.com", "b.com"] becomes "a.com,b.com". A non-succeeded result
            // returns without touching the UI, and an exception is only logged.
            try
            {
                Int64 accountid = (Int64)acctId;
                if (!this.DicAccountName.ContainsKey(accountid))
                {
                    return;
                }
               BaiduAuthHeader auth = new BaiduAuthHeader();
                            auth.Username = this.DicAccountName[accountid].AccountName;
                            auth.Password = this.DicAccountName[accountid].AccountPassword;
                            auth.Token = TokenLibrary.BaiduToken;
                            auth.Target = string.Empty;
                            auth.AccessToken = string.Empty;
                V4_AccountService account = new V4_AccountService(auth);
                List<MAccountInfo> accounts = null;
                Result result = account.getAccountInfo(ref accounts);
                if (result.Status != Pro.API.Baidu.MyEnum.ResultStatus.Succeed)
                {
                    return;
                }
                string strContent = string.Empty;
                if (accounts[0].openDomains != null && accounts[0].openDomains.Length > 0)
                {
                    foreach (string url in accounts[0].openDomains)
                    {
                        strContent += url + ",";
                    }
                    // Drops the comma after the last domain; the guard above ensures at least one
                    // was appended.
                    strContent = strContent.Remove(strContent.Length - 1);
                }
                //委托到UI线程
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.TextBlock_Domain.Text = strContent;
                }));
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取账户域名失败", ex);
            }
        }
        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void TextBox_Word_TextChanged(object sender, EventArgs e)
        {
            // Counts lines that are non-empty after stripping leading and trailing whitespace and
            // shows the count in msg, switching it to red above 50.
            var lines = this.TextBox_Word.TextArea.Document.Lines;
            int number = 0;
            string pattern = @"^\s+|\s+$";
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                string str = this.TextBox_Word.Document.GetText(line.Offset, line.Length);
                str = Regex.Replace(str, pattern, "");
                if (!string.IsNullOrEmpty(str))
                {
                    number++;
                }
            }

            this.msg.Text = number.ToString();
            if (number > 50)
            {
                msg.Foreground = Brushes.Red;
            }
        }
    }
}
