/*
 * Edits a per-account list of two-part keyword entries, written one per line with a comma between
 * the parts. Choosing an account in the combo box loads that account's stored list into the
 * editor, and the editor shows a running count of its non-empty lines. Saving checks every line
 * and then stores the list for the selected account. The save runs on a background thread, so all
 * reads and writes of controls go through the dispatcher, including the dialogs in Show and the
 * close in CloseForm. An empty editor deletes the account's stored entries instead of saving an
 * empty list.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using Pro.Log;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using WP = System.Windows;

namespace Pro.ProBiddingAd.Shenma.Control
{
    /// <summary>
    /// ReplaceKeyword.xaml 的交互逻辑
    /// </summary>
    public partial class ReplaceKeyword : FixedWindow
    {
        /// <summary>
        /// Shared by all instances and written only when a nonzero account is selected. The
        /// constructor applies it only if the new list is long enough; for example, index 3 with
        /// two accounts leaves nothing selected.
        /// </summary>
        public static int SelectedIdex = 0; 
        /// <summary>
        /// Maps each account id to its settings item; only AccountName is read here, to label the
        /// combo box.
        /// </summary>
        private Dictionary<long, ISettingItem> DicAccountName = new Dictionary<long, ISettingItem>();

        public ReplaceKeyword(Dictionary<long,ISettingItem> dicAccountInf)
        {
            InitializeComponent();
            DicAccountName = dicAccountInf;
            this.TextBox_Word.TextChanged += TextBox_Word_TextChanged;
            this.Button_Save.Click += Button_Save_Click;
            this.Button_Cancle.Click += Button_Cancle_Click;

            // Each KeyValue carries the account id as Key, which SelectedValuePath exposes as
            // SelectedValue, and the account name as Value for display.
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

            // The index is set after SelectionChanged is attached, so the handler fires and fills
            // the editor with that account's stored entries.
            if (lstAccounts.Count > SelectedIdex)
            {
                ComboBox_Accounts.SelectedIndex = SelectedIdex;
            }
        }
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            // Start() passes null as obj, which SaveKeywordsInf never reads; the parameter only
            // fits the thread delegate signature.
            Thread SaveThread = new Thread(SaveKeywordsInf);
            SaveThread.IsBackground = true;
            SaveThread.Start();
        }

        private void SaveKeywordsInf(object obj)
        {
            try
            {

                string strText = string.Empty;
                long accountId   = 0;
                List<string> KeywordList = new List<string>();
                // Controls and the editor document can only be read on the UI thread, so the
                // button state, text, account and parsed lines are all gathered in one synchronous
                // Invoke. The return on a null selection leaves accountId at 0, which ends the
                // save below.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Button_Save.IsEnabled = false;
                    Button_Save.Content = "保存中...";
                     strText = this.TextBox_Word.Text.Trim();
                    if (this.ComboBox_Accounts.SelectedValue == null)
                        return;
                     accountId = (long)this.ComboBox_Accounts.SelectedValue;
                     KeywordList = GetSecondUrls(strText);
                }));

                // Reached with 0 when no account is selected or the selected id is 0; the finally
                // block still restores the button.
                if (accountId == 0)
                    return;
                List<string> retKeywordList = new List<string>();
                // An editor with no non-empty lines removes the account's stored entries and
                // closes the window as a successful update.
                if (KeywordList.Count <= 0)
                {
                    BidReplaceKeywodConfig.DeleteKword(accountId);
                    CloseForm();
                    return;
                }
                if (KeywordList.Count > 1000)
                {
                    Show("设置域名数量不能超过1000条!", "提示");
                    return;
                }
                foreach (string keyword in KeywordList)
                {
                    if (string.IsNullOrEmpty(keyword))
                        continue;
                    // One invalid line aborts the whole save, so nothing is stored until every
                    // line passes. Lines that differ only in comma form, such as "a,b" and "a，b",
                    // normalize to the same text and are stored once.
                    string strReplaceKeyowrd = GetReplaceKeyowrd(keyword);
                    if (string.IsNullOrEmpty(strReplaceKeyowrd))
                    {
                        Show("【" + keyword + "】为无效的关键词组合，请移除!", "保存失败");
                        return;
                    }
                    if (!retKeywordList.Contains(strReplaceKeyowrd))
                        retKeywordList.Add(strReplaceKeyowrd);
                }
                MReplaceKeyword replaceKeyword = new MReplaceKeyword(accountId);
                replaceKeyword.Keywords.AddRange(retKeywordList);
                if (!BidReplaceKeywodConfig.InsertOrUpdateKeyword(replaceKeyword))
                {
                    Show("保存排除网址失败!", "保存失败");
                    return;
                }
                CloseForm();
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("保存账户排除网址失败：", ex);
                Show("保存账户排除网址失败!", "保存失败");
            }finally{
                // Runs on every exit path, including the early returns and after CloseForm, so the
                // button is re-enabled however the save ends.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Button_Save.Content = "确定";
                    Button_Save.IsEnabled = true;
                })); 
            }
        }

        /// <summary>
        /// Invoke blocks the worker thread until the dialog call returns on the UI thread, so the
        /// save goes no further while a message is being shown.
        /// </summary>
        private void Show(string strMessage,string strTitle="提示")
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                  MessageDialog.Show(strMessage, strTitle);
            }));
        }

        private void CloseForm()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // Tag is set to "update" only on this path; Button_Cancle_Click closes with Tag
                // untouched, which lets the two outcomes be told apart.
                this.Tag = "update";
                this.Close();
            }));
        }

        /// <summary>
        /// Accepts a line only as exactly two non-empty parts split by one comma, each part at most
        /// 40 characters, after turning the full-width comma into an ASCII one; anything else
        /// returns an empty string. For example, "abc，xyz" becomes "abc,xyz", while "a,b,c" (three
        /// parts) and "a," (empty second part) return empty. The parts are not trimmed, so "a, b"
        /// is kept with its space.
        /// </summary>
        private string GetReplaceKeyowrd(string keyword)
        {
            try
            {
                keyword = keyword.Trim();
                if (string.IsNullOrEmpty(keyword))
                    return string.Empty;
                keyword = keyword.Replace('，', ',');
                string[] keys = keyword.Split(new char[] { ',' });
                if (keys.Length != 2)
                    return string.Empty;
                if (string.IsNullOrEmpty(keys[0]) || string.IsNullOrEmpty(keys[1]))
                    return string.Empty;
                if (keys[0].Length > 40 || keys[1].Length > 40)
                    return string.Empty;
                return keyword.Trim();
            }
            catch (Exception ex)
            {
                MyLog.Bidding.Print.Error("GetReplaceKeyowrd[" + keyword + "]失败", ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// Text only guards the empty case; the lines themselves are read from the editor document,
        /// so this must run on the UI thread. Each line is trimmed, blank lines are skipped, and
        /// exact duplicates keep only their first position.
        /// </summary>
        private List<string> GetSecondUrls(string Text)
        {
            List<string> retList = new List<string>();
            string strInput = Text;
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
        private void ComboBox_Accounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The editor is cleared first, so a null or zero id, or an account with no stored
            // entries, shows an empty list rather than the previous account's.
            this.TextBox_Word.Text = "";
            if (this.ComboBox_Accounts.SelectedValue == null)
                return;
            long acctId = (long)this.ComboBox_Accounts.SelectedValue;
            if (acctId == 0)
                return;
            // Remembered only for a real account, so the next window opens on this index.
            SelectedIdex = this.ComboBox_Accounts.SelectedIndex;
            //关键词
            MReplaceKeyword replaceKeyword = BidReplaceKeywodConfig.GetKeyowrds(acctId);
            if (replaceKeyword != null)
            {
                //关键词
                string strSecondUrls = string.Empty;
                if (replaceKeyword.Keywords != null)
                    foreach (string strUrl in replaceKeyword.Keywords)
                        strSecondUrls += strUrl + Environment.NewLine;
                this.TextBox_Word.Text = strSecondUrls;
            }
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void TextBox_Word_TextChanged(object sender, EventArgs e)
        {
            // Recounts all non-empty lines on every edit, without removing duplicates, so the
            // shown number can be higher than what is saved. The count turns red above 20, while
            // the save itself allows up to 1000 lines.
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
            if (nCount > 20)
                this.msg.Foreground = System.Windows.Media.Brushes.Red;
        }
    }
}
