/*
 * Edits a per-account list of second-level domains, together with a flag that limits matching to
 * second-level domains only. Choosing an account loads the stored list and flag into the editor
 * and check box. It then queries the Shenma account service on a thread pool thread and posts the
 * account's open domains, comma-joined, into TextBlock_Domain. Saving runs on the UI thread: an
 * empty editor deletes the stored entry, more than 10 lines is refused, and otherwise the list and
 * flag are stored and the window closes with Tag set to "update". The last chosen combo box index
 * is kept in a static field for the next window.
 */
using ICSharpCode.AvalonEdit.Document;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using WP = System.Windows;
using WC = System.Windows.Controls;
using ICSharpCode.AvalonEdit.Editing;
using System.Windows.Input;

namespace Pro.ProBiddingAd.Shenma.Control
{
    /// <summary>
    /// SecondLevelDomain.xaml 的交互逻辑
    /// </summary>
    public partial class SecondLevelDomain : FixedWindow
    {
        /// <summary>
        /// Private to this window type and written only when a nonzero account is selected.
        /// </summary>
        private static int SelectedIdex = 0;

        /// <summary>
        /// Also checked by SetDomains, which skips any account not present in it.
        /// </summary>
        private Dictionary<long, ISettingItem> DicAccountName = new Dictionary<long, ISettingItem>();
        public SecondLevelDomain(Dictionary<long, ISettingItem> dicAccountName)
        {
            InitializeComponent();
            this.TextBox_Word.TextChanged += TextBox_Word_TextChanged;
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;
            
            DicAccountName = dicAccountName;

            List<KeyValue> lstAccounts = new List<KeyValue>();
            foreach (var item in DicAccountName)
            {
                KeyValue mgeinf = new KeyValue();
                mgeinf.Key = item.Key;
                mgeinf.Value = item.Value.AccountName;
                lstAccounts.Add(mgeinf);
            }
            ComboBox_Accounts.ItemsSource = lstAccounts;
            ComboBox_Accounts.SelectedValuePath = "Key";
            ComboBox_Accounts.DisplayMemberPath = "Value";
            ComboBox_Accounts.SelectionChanged += ComboBox_Accounts_SelectionChanged;

            // Assigning the index after the handler is attached loads that account's stored entry
            // and starts the domain lookup.
            if (lstAccounts.Count > SelectedIdex)
            {
                ComboBox_Accounts.SelectedIndex = SelectedIdex;
            }
         
        }

        private void Button_Save_Click(object sender, WP.RoutedEventArgs e)
        {
            try
            {
                if (this.ComboBox_Accounts.SelectedValue == null)
                    return;
                long acctId = (long)this.ComboBox_Accounts.SelectedValue;
                if (acctId == 0)
                    return;

                List<string> urlList = this.GetSecondUrls();
                // An empty editor clears the account's stored domains and still closes the window
                // with Tag set to "update".
                if(urlList.Count<=0)
                {
                    //清除二级域名
                    BidSecondUrlConfig.DeleteSecondUrl(acctId);
                    this.Tag = "update";
                    this.Close();
                    return;
                }
                // Duplicates are already removed, so the limit counts distinct lines. The editor
                // content is left as it is, and focus moves to TextBlock_Domain.
                if (urlList.Count > 10)
                {
                    MessageDialog.Show("设置域名数量不能超过10条!", "提示");
                    this.TextBlock_Domain.Focus();
                    return;
                }

                MSecondUrl second = new MSecondUrl(acctId);
                // IsChecked is nullable; an indeterminate (null) state is stored as false.
                if (this.CheckBox_Match.IsChecked.HasValue && this.CheckBox_Match.IsChecked.Value)
                    second.IsOnlySecondUrl = true;
                else
                    second.IsOnlySecondUrl = false;
                second.SecondUrls.AddRange(urlList);

                if (!BidSecondUrlConfig.InsertOrUpdateSecondUrl(second))
                {
                    MessageDialog.Show("保存二级域名失败!", "提示");
                    return;
                }
                this.Tag = "update";
                this.Close();
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("保存二级域名失败", ex);
                MessageDialog.Show("保存二级域名失败!", "提示");
            }
        }

        /// <summary>
        /// Reads the editor itself, so it must run on the UI thread. Each document line is trimmed,
        /// blank lines are skipped, and exact duplicates keep only their first position.
        /// </summary>
        private List<string> GetSecondUrls()
        {
            List<string> retList = new List<string>();
            string strInput = this.TextBox_Word.Text.Trim();
            if (string.IsNullOrEmpty(strInput))
                return retList;
            IList<DocumentLine> DocLines = this.TextBox_Word.TextArea.Document.Lines;

            // 使用正则表达式把前后空格替换
            string pattern = @"^\s+|\s+$";
            for (int i = 0; i < DocLines.Count; i++)
            {
                DocumentLine line = DocLines[i];

                string strLineText = this.TextBox_Word.Document.GetText(line.Offset, line.Length).Trim();
                strLineText = Regex.Replace(strLineText, pattern, "");

                if (!string.IsNullOrEmpty(strLineText) && !retList.Contains(strLineText))
                    retList.Add(strLineText);
            }

            return retList;
        }

        /// <summary>
        /// 账户发生变化
        /// </summary>
        private void ComboBox_Accounts_SelectionChanged(object sender, WC.SelectionChangedEventArgs e)
        {
            // Cleared first, so a null or zero id, or an account with no stored entry, does not
            // show the previous account's domains.
            this.TextBox_Word.Text = "";
            if (this.ComboBox_Accounts.SelectedValue == null)
                return;
            long acctId = (long)this.ComboBox_Accounts.SelectedValue;
            if (acctId == 0)
                return;
            SelectedIdex = this.ComboBox_Accounts.SelectedIndex;
            MSecondUrl second = BidSecondUrlConfig.GetSecondUrl(acctId);
            // With no stored entry, the check box is reset to false; the editor was already
            // cleared above.
            if (second != null)
            {
                //设置域名只匹配二级域名
                this.CheckBox_Match.IsChecked = second.IsOnlySecondUrl;
                //二级域名
                string strSecondUrls = string.Empty;
                if (second.SecondUrls != null)
                    foreach (string strUrl in second.SecondUrls)
                        strSecondUrls += strUrl + Environment.NewLine;
                this.TextBox_Word.Text = strSecondUrls;
            }
            else
            {
                //设置域名只匹配二级域名
                this.CheckBox_Match.IsChecked = false;
            }

            //设置域名
            ThreadPool.QueueUserWorkItem(SetDomains, acctId);
        }

        /// <summary>
        /// Runs on a thread pool thread. acctId arrives boxed as a long from the selection handler,
        /// so a plain cast unboxes it. A null result or any status other than OK leaves
        /// TextBlock_Domain unchanged, and exceptions are only logged. The domains are joined with
        /// commas and the trailing comma is removed: ["a.com","b.com"] gives "a.com,b.com", and no
        /// domains gives an empty string.
        /// </summary>
        private void SetDomains(object acctId)
        {
            try
            {
                long nAcctId = (long)acctId;
                if (!DicAccountName.ContainsKey(nAcctId))
                    return;

                ShenmaAuthHeader authHeader = BiddingShenmaInstance.getAuthHeader(nAcctId);
                AccountService service = new AccountService(authHeader);
                Pro.API.Shenma.Model.MAccountInfo result = null;
                string[] fileter = new string[] { "account_all" };
                Pro.API.Shenma.Model.Result res = service.getAccountInfo(fileter, out result);
                if (res == null || res.Status != Pro.API.Shenma.MyEnum.ResultStatus.OK)
                    return;
                string strContent = string.Empty;
                if (result != null && result.openDomains != null && result.openDomains.Length > 0)
                {
                    foreach (string domain in result.openDomains)
                        strContent += domain + ",";
                    strContent = strContent.Remove(strContent.Length - 1);
                }
                // TextBlock_Domain can only be set on the UI thread; BeginInvoke queues the update
                // there without waiting.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                {
                    this.TextBlock_Domain.Text = strContent;
                }));
        }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("获取账户域名失败", ex);
            }
        }

        private void Button_Cancle_Click(object sender, WP.RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Counts non-empty lines on each edit, before duplicates are removed, and turns the count
        /// red above 10, the same limit the save enforces.
        /// </summary>
        private void TextBox_Word_TextChanged(object sender, EventArgs e)
        {
            IList<DocumentLine> DocLines = this.TextBox_Word.TextArea.Document.Lines;
            int nCount = 0;
            // 使用正则表达式把前后空格替换
            string pattern = @"^\s+|\s+$";
            for (int i = 0; i < DocLines.Count; i++)
            {
                DocumentLine line = DocLines[i];
                string strLineText = this.TextBox_Word.Document.GetText(line.Offset, line.Length);
                strLineText = Regex.Replace(strLineText, pattern, "");
                if (!string.IsNullOrEmpty(strLineText))
                    nCount++;
            }
            this.msg.Text = nCount.ToString();
            if (nCount > 10)
                this.msg.Foreground = System.Windows.Media.Brushes.Red;
        }
    }
}
