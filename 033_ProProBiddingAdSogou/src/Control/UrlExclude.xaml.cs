/*
 * Lets the user keep, for each ad account, a list of up to 20 excluded host names. On save, each
 * host is resolved to an IP address, the IP set is sent to the account, and the host list is
 * stored locally. The constructor fills the account combo box. Picking an account loads its saved
 * hosts into the editor, and a static index remembers that choice for the next window. Saving runs
 * on a background thread: it reads the controls through the dispatcher and sends every dialog,
 * button change and close back to the UI thread. Saving with an empty editor resends the stored
 * hosts' IPs with the empty-text flag set and then deletes the stored host list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Pro.Common;
using Pro.Model;
using Pro.ProjectInterfaces;
using System.Text.RegularExpressions;
using Pro.API.Sogou;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.Model.ProConfig;
using Pro.Model.Bidding;
using MelriRio;
using System.Net;
using MelriRio.Component;
using Pro.Exceptions;
using Pro.Log;
using System.Threading;
using System.Windows.Threading;

namespace Pro.ProBiddingAd.Sogou.Control
{
    /// <summary>
    /// UrlExclude.xaml 的交互逻辑
    /// </summary>
    public partial class UrlExclude : FixedWindow
    {
        /// <summary>
        /// Static, so every window instance shares the last chosen combo index, and it outlives the
        /// window; it is set on each account change and reapplied by the constructor.
        /// </summary>
        public static int SelectedIdex = 0;
        /// <summary>
        /// Keyed by account id; the constructor replaces it with the caller's dictionary, which the
        /// combo list is built from.
        /// </summary>
        private Dictionary<long, ISettingItem> DicAccountName = new Dictionary<long, ISettingItem>();
        public UrlExclude(Dictionary<long, ISettingItem> dicAccountInf)
            : base()
        {
            InitializeComponent();
            DicAccountName = dicAccountInf;
            TextBox_Word.TextChanged += new EventHandler(TextBox_Word_TextChanged);
            Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
            Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);
            //绑定账户名称
            List<KeyValue> list = new List<KeyValue>();
            foreach (var item in DicAccountName)
            {
                var kv = new KeyValue();
                kv.Key = item.Key;
                kv.Value = item.Value.AccountName;
                list.Add(kv);
            }
            ComboBox_Accounts.ItemsSource = list;
            // Items are KeyValue pairs, so SelectedValue yields the Key, and the later casts to
            // long depend on Key holding a long account id.
            ComboBox_Accounts.SelectedValuePath = "Key";
            ComboBox_Accounts.DisplayMemberPath = "Value";
            // The handler is attached before the remembered index is applied below, so setting
            // SelectedIndex fires it and loads that account's saved hosts into the editor.
            ComboBox_Accounts.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Accounts_SelectionChanged);
            ////加载上次使用过的账户
            if (list.Count > SelectedIdex)
            {
                // Guarded because the remembered index may come from a window that had more
                // accounts; for example, index 3 with only 2 accounts leaves nothing selected.
                ComboBox_Accounts.SelectedIndex = SelectedIdex;
            }
        }

        /// <summary>
        /// 保存指定账户的设置
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            // Resolving host names can block, so saving runs off the UI thread; IsBackground lets
            // the process exit without waiting for this thread.
            Thread thread = new Thread(SaveIPInf);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 保存IP排除
        /// </summary>
        private void SaveIPInf(object obj)
        {
            try
            {
                var strText = string.Empty;
                long accountId = 0;
                List<string> urlList = new List<string>();
                List<string> iplist = new List<string>();
                bool isNullText = false;
                // The controls belong to the UI thread, so they are read through a synchronous
                // Invoke; the return inside only leaves the delegate, which leaves accountId at 0
                // so the check below ends the save.
                Dispatcher.Invoke(new Action(delegate
                      {
                          Button_Save.IsEnabled = false;
                          Button_Save.Content = "保存中...";
                          strText = TextBox_Word.Text.Trim();
                          if (ComboBox_Accounts.SelectedValue == null)
                          {
                              return;
                          }
                          accountId = (long)ComboBox_Accounts.SelectedValue;
                          //获取页面排除网址				
                          urlList = GetSecondUrls(strText);
                      }));
                // Returning here still runs the finally block, which restores the button.
                if (accountId == 0) { return; }

                // With an empty editor, the stored hosts are reused so their IPs can be sent with
                // the empty-text flag; if none are stored, the stored entry is just deleted and
                // the window closes.
                if (urlList.Count <= 0)
                {
                    isNullText = true;
                    var exUrl = BidExcludeUrlConfig.GetExcludeUrl(accountId);
                    if (exUrl == null || exUrl.ExcludeUrls.Count <= 0)
                    {
                        BidExcludeUrlConfig.DeleteUrl(accountId);
                        CloseForm();
                        return;
                    }
                    else
                    {
                        urlList.AddRange(exUrl.ExcludeUrls);
                    }
                }
                else if (urlList.Count > 20)
                {
                    // Exactly 20 hosts is allowed, the same limit at which the editor's counter
                    // turns red.
                    Show("设置域名数量不能超过20条!");
                    return;
                }

                // Hosts are resolved in turn: in normal mode the first failure aborts the whole
                // save, while in empty-text mode unresolvable stored hosts are skipped.
                foreach (var url in urlList)
                {                    
                    //获取页面排除网址IP
                    string ip = GetIPAddr(url);
                    if (string.IsNullOrEmpty(ip))
                    {
                        if (isNullText)
                        {
                            continue;
                        }
                        Show("【" + url + "】无法访问或为无效的网址，请移除!", "保存失败");
                        return;
                    }
                    // Accepts dotted IPv4 only, each octet 0-255 with optional leading zeros in
                    // later positions; GetIPAddr prefers an IPv4 address, so only a host with no
                    // IPv4 record fails this check and the save is rejected.
                    var regex = "^(25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]{1}[0-9]{1}|[1-9]{1}|0[1-9]{1}[0-9]{1}|00[1-9]{1})" +
                                                              "\\.(25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]{1}[0-9]{1}|[1-9]{1}|0[1-9]{1}[0-9]{1}|00[1-9]{1}|0)" +
                                                              "\\.(25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]{1}[0-9]{1}|[1-9]{1}|0[1-9]{1}[0-9]{1}|00[1-9]{1}|0)" +
                                                              "\\.((25[0-5]|2[0-4][0-9]|1[0-9]{2}|[1-9]{1}[0-9]{1}|[1-9]{1}|0[1-9]{1}[0-9]{1}|00[1-9]{1}|0))$";

                    Regex reg = new Regex(regex, RegexOptions.IgnoreCase);
                    // In empty-text mode the IPv4 check is skipped, so an IPv6 address returned by
                    // GetIPAddr is kept.
                    if ((!isNullText) && !reg.Match(ip).Success)
                    {
                        Show("【" + url + "】无法访问或为无效的网址，请移除!", "保存失败");
                        return;
                    }
                    // Several hosts can resolve to one IP, such as two subdomains on the same
                    // server, so each IP is sent once.
                    if (!iplist.Contains(ip))
                    {
                        iplist.Add(ip);
                    }
                }

                // Only the three results handled below stop the save; any other result counts as
                // success.
                BidExcludeUrlConfig.UpdateIPState res = BidExcludeUrlConfig.UpdateAccountIP(iplist, accountId, isNullText);
                if (res == BidExcludeUrlConfig.UpdateIPState.TooMuchIP)
                {
                    Show("保存排除网址失败,账户中添加的排除IP超过最大条数(200条)!", "保存失败");
                    return;
                }
                else if (res == BidExcludeUrlConfig.UpdateIPState.ParaError || res == BidExcludeUrlConfig.UpdateIPState.Fail)
                {
                    Show("保存排除网址失败,神马服务端返回错误!", "保存失败");
                    return;
                }

                // In empty-text mode the stored host list is deleted after the IP update instead
                // of being rewritten.
                if (isNullText)
                {
                    BidExcludeUrlConfig.DeleteUrl(accountId);
                    CloseForm();
                    return;
                }

                // The stored record keeps the host names as entered, without duplicates, rather
                // than the IPs; these names are what the editor shows next time.
                var emptyIPObj = new MExcludeUrl(accountId);
                emptyIPObj.ExcludeUrls.AddRange(urlList);
                if (!BidExcludeUrlConfig.InsertOrUpdateUrl(emptyIPObj))
                {
                    Show("保存排除网址失败!", "保存失败");
                    return;
                }
                CloseForm();
            }
            catch (Exception ex)
            {
                // Any exception, including one from DNS or the config store, ends here, and the
                // finally block still re-enables the button.
                MyLog.BiddingShenma.Print.Error("保存账户排除网址失败：", ex);
                Show("保存账户排除网址失败!", "保存失败");
            }
            finally
            {
                // Runs on every path, even after CloseForm, restoring the caption and enabling the
                // button.
                Dispatcher.Invoke(new Action(delegate
                {
                    Button_Save.Content = "确定";
                    Button_Save.IsEnabled = true;
                }));
            }
        }

        /// <summary>
        /// Callable from the worker thread; because Invoke is synchronous, the worker waits until
        /// the user closes the dialog.
        /// </summary>
        private void Show(string strMessage, string strTitle = "提示")
        {
            Dispatcher.Invoke(new Action(delegate
                                         {
                                             MessageDialog.Show(strMessage, strTitle);
                                         }));
        }
        /// <summary>
        /// Sets Tag to "update" and closes on the UI thread; the save path calls this only after
        /// the stored data was changed or deleted.
        /// </summary>
        private void CloseForm()
        {
            Dispatcher.Invoke(new Action(delegate
            {
                Tag = "update";
                Close();
            }
            ));
        }
        /// <summary>
        /// 由URL地址得到其IP地址
        /// </summary>
        private string GetIPAddr(string url)
        {
            try
            {
                // Lookup failures throw and are caught below, so callers only ever get an address
                // string or an empty string.
                IPHostEntry ipHost = Dns.GetHostEntry(url);
                if (ipHost.AddressList == null || ipHost.AddressList.Length <= 0)
                {
                    return string.Empty;
                }
                // The first IPv4 address wins; only when there is none is the first entry
                // returned, and in normal mode the save's IPv4 check then rejects it.
                var ipv4 = ipHost.AddressList.FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                return (ipv4 ?? ipHost.AddressList[0]).ToString();
            }
            catch(Exception ex)
            {
                MyLog.Bidding.Print.Error("网址[" + url + "]获取IP失败", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 得到屏蔽二级域名
        /// </summary>
        private List<string> GetSecondUrls(string Text)
        {
            // The Text argument only decides the empty case; lines are read straight from the
            // editor document, so this must run on the UI thread, as it does inside the save's
            // Invoke.
            var iplist = new List<string>();
            string s = Text;
            if (string.IsNullOrEmpty(s))
            {
                return iplist;
            }

            IList<ICSharpCode.AvalonEdit.Document.DocumentLine> documentLines = TextBox_Word.TextArea.Document.Lines;
            String reg = @"^\s+|\s+$";
            for (int i = 0; i < documentLines.Count; i++)
            {
                ICSharpCode.AvalonEdit.Document.DocumentLine docline = documentLines[i];
                string text = TextBox_Word.Document.GetText(docline.Offset, docline.Length).Trim();
                text = Regex.Replace(text, reg, "");
                // Blank lines and exact repeats are dropped, and first-seen order is kept;
                // comparison is case-sensitive. Example: lines "a.com", " a.com ", "" and "b.com"
                // give [a.com, b.com].
                if (!string.IsNullOrEmpty(text) && !iplist.Contains(text))
                {
                    iplist.Add(text);
                }
            }
            return iplist;
        }

        /// <summary>
        /// 切换账户
        /// </summary>
        private void ComboBox_Accounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Cleared first so that a deselection or an id of 0 leaves the editor empty; clearing
            // also fires TextChanged, which resets the counter.
            TextBox_Word.Text = "";
            if (ComboBox_Accounts.SelectedValue == null)
            {
                return;
            }
            long accountId = (long)ComboBox_Accounts.SelectedValue;
            if (accountId == 0) { return; }
            // Remembered only for a real account id, so an id of 0 never becomes the default.
            SelectedIdex = ComboBox_Accounts.SelectedIndex;
            var emptyIPObj = BidExcludeUrlConfig.GetExcludeUrl(accountId);
            //获取账户屏蔽二级域名
            if (emptyIPObj != null)
            {
                var str = string.Empty;
                if (emptyIPObj.ExcludeUrls != null)
                {
                    foreach (var ip in emptyIPObj.ExcludeUrls)
                    {
                        // Each host gets its own line ending in a newline, the layout
                        // GetSecondUrls splits back into hosts; the trailing empty line is ignored
                        // there.
                        str += ip + System.Environment.NewLine;
                    }
                }
                TextBox_Word.Text = str;
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 编辑内容改变事件
        /// </summary>
        private void TextBox_Word_TextChanged(object sender, EventArgs e)
        {
            // Counts the same non-blank lines that GetSecondUrls collects, but keeps duplicates,
            // so two identical lines count as 2.
            IList<ICSharpCode.AvalonEdit.Document.DocumentLine> documentLines = TextBox_Word.TextArea.Document.Lines;
            int count = 0;
            String reg = @"^\s+|\s+$";
            for (int i = 0; i < documentLines.Count; i++)
            {
                ICSharpCode.AvalonEdit.Document.DocumentLine docline = documentLines[i];
                string text = TextBox_Word.Document.GetText(docline.Offset, docline.Length);
                text = Regex.Replace(text, reg, "");
                if (!string.IsNullOrEmpty(text))
                {
                    count++;
                }
            }
            msg.Text = count.ToString();
            // Red marks a count above the save limit of 20.
            if (count > 20)
            {
                msg.Foreground = Brushes.Red;
            }
        }
    }
}
