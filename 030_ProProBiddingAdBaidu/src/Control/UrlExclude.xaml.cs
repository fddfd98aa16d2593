/*
 * A dialog for picking an account and entering one domain per line to exclude from it. On save, a
 * background thread resolves each domain to an IP address and sends the IP list to the account
 * through BidExcludeUrlConfig.UpdateAccountIP. Only after that call succeeds does it store the
 * domain list locally, or delete it, and close with Tag "update". Leaving the editor empty means
 * clearing: the previously saved domains are resolved again and sent with the delete flag.
 * Switching account reloads that account's saved domains, the static SelectedIdex reopens the last
 * chosen account, and worker-thread UI access goes through Dispatcher.Invoke in Show and
 * CloseForm.
 */
using Pro.API;
using Pro.API.Baidu;
using Pro.Common;
using Pro.Log;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Baidu.Common;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Pro.ProBiddingAd.Baidu.Control
{
    /// <summary>
    /// UrlExclude.xaml 的交互逻辑
    /// </summary>
    public partial class UrlExclude : Pro.ProjectInterfaces.FixedWindow
    {
        /// <summary>
        /// 账户选中的索引
        /// </summary>
        public static int SelectedIdex;

        /// <summary>
        /// Maps account id to its settings; it fills the combo box and supplies the credentials
        /// used when saving.
        /// </summary>
        private Dictionary<long, ISettingItem> DicAccountName = new Dictionary<long, ISettingItem>();

        public UrlExclude(Dictionary<long, ISettingItem> dicAccountInf)
        {
            this.InitializeComponent();
            this.DicAccountName = dicAccountInf;
            this.TextBox_Word.TextChanged += new EventHandler(this.TextBox_Word_TextChanged);
            this.Button_Save.Click += new RoutedEventHandler(this.Button_Save_Click);
            this.Button_Cancle.Click += new RoutedEventHandler(this.Button_Cancle_Click);

            List<KeyValue> lstItem = new List<KeyValue>();
            foreach (var d in DicAccountName)
            {
                KeyValue k = new KeyValue();
                k.Key = d.Key;
                k.Value = d.Value.AccountName;
                lstItem.Add(k);
            }
            this.ComboBox_Accounts.ItemsSource = lstItem;
            this.ComboBox_Accounts.SelectedValuePath = "Key";
            this.ComboBox_Accounts.DisplayMemberPath = "Value";
            this.ComboBox_Accounts.SelectionChanged += new SelectionChangedEventHandler(this.ComboBox_Accounts_SelectionChanged);
            // The remembered index may be out of range if fewer accounts are passed in this time.
            // Setting SelectedIndex raises the handler attached above, which loads that account's
            // saved domains.
            if (lstItem.Count > UrlExclude.SelectedIdex)
            {
                this.ComboBox_Accounts.SelectedIndex = UrlExclude.SelectedIdex;
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            // Saving runs off the UI thread so DNS lookups and the remote call do not freeze the
            // window; as a background thread it does not keep the process alive.
            Thread currentThread = new Thread(new ParameterizedThreadStart(this.SaveIPInf));
            currentThread.IsBackground = true;
            currentThread.Start();
        }

        private void SaveIPInf(object obj)
        {
            try
            {
                string strText = string.Empty;
                long accountId = 0;

                List<string> urlList = new List<string>();

                // Invoke is synchronous, so the values captured from the controls are set before
                // the worker continues.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.Button_Save.IsEnabled = false;
                    this.Button_Save.Content = "保存中...";

                    strText = this.TextBox_Word.Text.Trim();
                    // This return leaves only the lambda: accountId stays 0, the check below ends
                    // the save, and the finally block re-enables the button.
                    if (this.ComboBox_Accounts.SelectedValue == null) return;
                    accountId = (long)this.ComboBox_Accounts.SelectedValue;
                    urlList = this.GetSecondUrls(strText);
                }
                ));
                if (accountId == 0) return;
                List<string> IpList = new List<string>();
                bool isDeleteOp = false;
                // An empty editor turns the save into a clear, which needs the stored domains to
                // find which IPs to remove.
                if (urlList.Count <= 0)
                {
                    isDeleteOp = true;
                    MExcludeUrl addInf = BidExcludeUrlConfig.GetExcludeUrl(accountId);
                    if (addInf == null || addInf.ExcludeUrls.Count <= 0)
                    {
                        //当前不存在网址配置
                        BidExcludeUrlConfig.DeleteUrl(accountId);
                        CloseForm();
                        return;
                    }
                    //移除已有的网址
                    urlList.AddRange(addInf.ExcludeUrls);
                }
                else if (urlList.Count > 20)
                {
                    this.Show("设置域名数量不能超过20条!", "提示");
                    return;
                }

                foreach (string u in urlList)
                {
                    string ip = this.GetIPAddr(u);
                    if (string.IsNullOrEmpty(ip))
                    {
                        // When clearing, an unresolvable domain is skipped so the remaining
                        // entries can still be removed; when adding, it aborts the save.
                        if (isDeleteOp) continue;
                        this.Show("【" + u + "】无法访问或为无效的网址，请移除!", "保存失败");
                        return;
                    }
                    string IpRegex = @"^(25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]{1}[0-9]{1}|[1-9]{1}|0[1-9]{1}[0-9]{1}|00[1-9]{1})\." +
                                  @"(25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]{1}[0-9]{1}|[1-9]{1}|0[1-9]{1}[0-9]{1}|00[1-9]{1}|0)\." +
                                  @"(25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]{1}[0-9]{1}|[1-9]{1}|0[1-9]{1}[0-9]{1}|00[1-9]{1}|0)\." +
                                  @"((25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]{1}[0-9]{1}|[1-9]{1}|0[1-9]{1}[0-9]{1}|00[1-9]{1}|0))$";

                    Regex regex = new Regex(IpRegex, RegexOptions.IgnoreCase);
                    // Only resolved addresses matching the dotted four-part pattern are accepted
                    // when adding, so a host with no IPv4 record is reported as an invalid domain.
                    // When clearing, whatever resolved is passed on.
                    if (!isDeleteOp && !regex.Match(ip).Success)
                    {
                        this.Show("【" + u + "】无法访问或为无效的网址，请移除!", "保存失败");
                        return;
                    }
                    // Two domains on the same host yield one IP, so the list sent can be shorter
                    // than urlList.
                    if (!IpList.Contains(ip)) IpList.Add(ip);
                }

                // An accountId missing from the dictionary throws here and ends in the catch
                // block.
                BaiduAuthHeader baiduHeader = new BaiduAuthHeader()
                {
                    Username = DicAccountName[accountId].AccountName,
                    Password = DicAccountName[accountId].AccountPassword,
                    Token = TokenLibrary.BaiduToken
                };

                // Every failure state returns before the local config is touched, so local data
                // changes only after the remote update succeeds.
                BidExcludeUrlConfig.UpdateIPState ret = BidExcludeUrlConfig.UpdateAccountIP(IpList, baiduHeader, accountId, isDeleteOp);
                if (ret == BidExcludeUrlConfig.UpdateIPState.TooMuchIP)
                {
                    this.Show("保存排除网址失败,账户中添加的排除IP超过最大条数(200条)!", "保存失败");
                    return;
                }
                else if (ret == BidExcludeUrlConfig.UpdateIPState.ParaError || ret == BidExcludeUrlConfig.UpdateIPState.Fail)
                {
                    this.Show("保存排除网址失败,百度服务端返回错误!", "保存失败");
                    return;
                }
                // The local entry is deleted only after the remote IPs were removed.
                if (isDeleteOp)
                {
                    BidExcludeUrlConfig.DeleteUrl(accountId);
                    CloseForm();
                    return;
                }
                // Domains, not IPs, are stored; a later clear resolves them again, so a host whose
                // address has changed may yield a different IP.
                MExcludeUrl adds = new MExcludeUrl(accountId);
                adds.ExcludeUrls.AddRange(urlList);
                if (!BidExcludeUrlConfig.InsertOrUpdateUrl(adds))
                {
                    this.Show("保存排除网址失败!", "保存失败");
                    return;
                }
                CloseForm();
            }
            catch (Exception ex)
            {
                // The finally block below also runs on every early return above, so the button is
                // always restored.
                MyLog.BiddingBaidu.Print.Error("保存账户排除网址失败：", ex);
                this.Show("保存账户排除网址失败!", "保存失败");
            }
            finally
            {
                this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.Button_Save.Content = "确定";
                            this.Button_Save.IsEnabled = true;
                        }
                    ));
            }
        }

        /// <summary>
        /// Marshals the dialog onto the UI thread; Invoke makes the worker wait until the delegate
        /// returns.
        /// </summary>
        private void Show(string strMessage, string strTitle = "提示")
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    MelriRio.MessageDialog.Show(strMessage, strTitle);
                }
                ));
        }

        /// <summary>
        /// Tag is set to "update" before closing only after a successful save or clear; Cancel
        /// closes without it.
        /// </summary>
        private void CloseForm()
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    this.Tag = "update";
                    this.Close();
                }));
        }

        /// <summary>
        /// An empty string covers both a failed lookup and a host with no addresses, and callers
        /// treat both as unreachable.
        /// </summary>
        private string GetIPAddr(string url)
        {
            try
            {
                IPHostEntry entity = Dns.GetHostEntry(url);
                if (entity.AddressList == null || entity.AddressList.Length <= 0)
                {
                    return string.Empty;
                }
                // One address is used, an IPv4 one where the host has it. Other addresses of the
                // same host are not excluded.
                var ipv4 = entity.AddressList.FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                return (ipv4 ?? entity.AddressList[0]).ToString();
            }
            catch (Exception ex)
            {
                MyLog.Bidding.Print.Error("网址[" + url + "]获取IP失败", ex);
                return string.Empty;
            }
        }

        //获取二级域名
        private List<string> GetSecondUrls(string Text)
        {
            List<string> UrlList = new List<string>();
            string strText = Text;
            if (string.IsNullOrEmpty(strText)) return UrlList;
            // Lines are taken from the editor's document model, so each DocumentLine's offset and
            // length excludes the line break.
            IList<ICSharpCode.AvalonEdit.Document.DocumentLine> lines = this.TextBox_Word.TextArea.Document.Lines;
            string pattern = @"^\s+|\s+$";
            for (int i = 0; i < lines.Count; i++)
            {
                ICSharpCode.AvalonEdit.Document.DocumentLine line = lines[i];
                string content = this.TextBox_Word.Document.GetText(line.Offset, line.Length).Trim();
                content = Regex.Replace(content, pattern, "");
                if (!string.IsNullOrEmpty(content))
                {
                    if (!UrlList.Contains(content)) UrlList.Add(content);
                }
            }
            return UrlList;
        }

        //账户切换
        private void ComboBox_Accounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Cleared first so a null selection or an account with no saved config leaves an empty
            // editor.
            this.TextBox_Word.Text = "";
            if (this.ComboBox_Accounts.SelectedValue == null) return;
            long accountId = (long)this.ComboBox_Accounts.SelectedValue;
            if (accountId == 0)
            {
                return;
            }
            // The index is remembered only for a real account id.
            UrlExclude.SelectedIdex = this.ComboBox_Accounts.SelectedIndex;
            MExcludeUrl addInf = BidExcludeUrlConfig.GetExcludeUrl(accountId);
            if (addInf != null)
            {
                string str = string.Empty;
                if (addInf.ExcludeUrls != null)
                {
                    foreach (string u in addInf.ExcludeUrls)
                    {
                        // Each domain is followed by a newline, so the editor ends with an empty
                        // line that parsing and counting ignore.
                        str += u + Environment.NewLine;
                    }
                }
                this.TextBox_Word.Text = str;
            }
        }

        /// <summary>
        /// Closing here leaves Tag unset, so nothing is saved or reported as updated.
        /// </summary>
        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void TextBox_Word_TextChanged(object sender, EventArgs e)
        {
            // Counts non-blank lines including duplicates, so the shown number can exceed what
            // GetSecondUrls returns: "a.com" twice counts 2.
            IList<ICSharpCode.AvalonEdit.Document.DocumentLine> lines = this.TextBox_Word.TextArea.Document.Lines;
            int i1 = 0;
            string pattern = @"^\s+|\s+$";
            for (int i = 0; i < lines.Count; i++)
            {
                ICSharpCode.AvalonEdit.Document.DocumentLine line = lines[i];
                string content = this.TextBox_Word.Document.GetText(line.Offset, line.Length);
                content = Regex.Replace(content, pattern, "");
                if (!string.IsNullOrEmpty(content))
                {
                    i1++;
                }
            }
            this.msg.Text = i1.ToString();
            // Red marks more than 20 entries, the same limit the save enforces.
            if (i1 > 20) this.msg.Foreground = Brushes.Red;
        }
    }
}
