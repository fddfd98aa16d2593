/*
 * Runs a WPF page that either walks the chosen Baidu account through a five-step setup wizard for
 * malicious-click protection (confirm site, deploy code, set rule, exclude IPs, success) or, once
 * protection is on or paused, shows a one-row settings grid whose commands open modal dialogs for
 * the code, IP exclusions, rules, blacklist, on/off status and whitelist. The account comes from
 * ProjectMain.currentSelectedAccount on load or from the SelectAccount dialog, whose list is kept
 * up to date by SettingChanged_Event. Each server request goes through a MyAgainstServer instance
 * and reads the reply from its Result property right after the call. Next and Back enforce the
 * step order by switching on CurrentControl.Name. ExistIps and onlineips hold the server's
 * exclusion and whitelist as last fetched, and the save methods diff the edited text against them,
 * so a fetch must come before its save.
 */
using Pro.API;
using Pro.API.Baidu;
using Pro.API.Baidu.Model;
using Pro.API.Baidu.V4API;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using Pro.Log;
using Pro.Model.General;
using Pro.ProjectInterfaces;
using Pro.ProPreventMaliciousClick.Common;
using Pro.ProPreventMaliciousClick.Control;
using Pro.ProPreventMaliciousClick.Enum;
using Pro.ProPreventMaliciousClick.Model;
using Pro.RoutedProtocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Pro.ProPreventMaliciousClick.CenterGrid
{
    /// <summary>
    /// PreventSet.xaml 的交互逻辑
    /// </summary>
    public partial class PreventSet : UserControlTemplate
    {
        /// <summary>
        /// Setting the domain pushes it into the confirm-site step's domain box and into the grid
        /// row _accMalici, each only if it exists, with null turned into an empty string.
        /// SetDomains sets it through the dispatcher, so the text boxes are always written on the
        /// UI thread.
        /// </summary>
        public string Domain
        {
            get { return this._domain; }
            set
            {
                this._domain = value;
                if (confirmSites_Control != null)
                {
                    this.confirmSites_Control.TextBox_Domain.Text = string.IsNullOrEmpty(Domain) ? "" : Domain;
                }
                if (_accMalici!=null)
                {
                  _accMalici.accountDomain = string.IsNullOrEmpty(Domain) ? "" : Domain;
                }
            }
        }

        /// <summary>
        /// Setting the current step also checks the matching navigation radio button. Next and Back
        /// branch on this control's Name, so it should always hold one of the five step controls.
        /// </summary>
        public UserControl CurrentControl
        {
            get { return this._currentControl; }
            set
            {
                this._currentControl = value;
                NavigationFocus(this._currentControl);
            }
        }

        /// <summary>
        /// The setter mirrors AccountName into the header label and the confirm-site account box,
        /// and clears both on null. Most handlers below read CurrentAccount.AccountID directly, so
        /// they expect an account to have been chosen first.
        /// </summary>
        private ISettingItem CurrentAccount
        {
            get { return this._currentAccount; }
            set
            {
                this._currentAccount = value;
                this.Label_AccountName.Content = CurrentAccount == null ? null : CurrentAccount.AccountName;
                if (this.confirmSites_Control != null)
                    this.confirmSites_Control.TextBox_Account.Text = CurrentAccount == null ? "" : CurrentAccount.AccountName;
            }
        }
        

        /// <summary>
        /// Wires the wizard buttons, the success step's open button, resizing, loading and the
        /// settings event that fills AccountList. The single myAgainstServer made here serves the
        /// requests that run on the UI thread or on threads the UI thread joins.
        /// </summary>
        public PreventSet()
        {
            InitializeComponent();
            this.Button_Back.Click += Button_Back_Click;
            this.Button_Next.Click += Button_Next_Click;
            this.Button_Account.Click += Button_Account_Click; 
            this.success_Control.Button_Open.Click += Button_Open_Click;
            this.SizeChanged += PreventSet_SizeChanged;
            this.SettingChanged_Event += MainControl_SettingChanged_Event;
            this.Loaded += PreventSet_Loaded;
            myAgainstServer = new MyAgainstServer();

            // SetDomains is started through this delegate by Task.Run on a thread-pool thread,
            // and its task is never read. SetDomains therefore catches its own exceptions.
            _delDomain = new DelDomain(SetDomains);

            // These delegates exist so that the whitelist calls can run on a pool thread.
            // FuncAddWhiteIp binds to the (long, string) overload of AddIpToWhiteList, not the
            // (string, string) one, because of its signature.
            FuncDeleteWhiteIp = DeleteIpFromWhiteList;
            FuncAddWhiteIp = AddIpToWhiteList;
        }

        /// <summary>
        /// The account's custom IP exclusions as last read by getUserIpBlacklist. AddIpBlackList
        /// compares the edited list against it to decide which IPs to remove from Baidu and which
        /// to add.
        /// </summary>
        List<string> ExistIps = new List<string>();
        /// <summary>
        /// Lines of the edited exclusion text, rebuilt on every AddIpBlackList call.
        /// </summary>
        List<string> ListIps = new List<string>();
        /// <summary>
        /// Lines of the edited whitelist text, rebuilt on every AddIpToWhiteList(string, string)
        /// call.
        /// </summary>
        List<string> localips = new List<string>();
        /// <summary>
        /// IPs on the server whitelist as last read by GetIPWhiteList, used as the baseline for the
        /// whitelist diff.
        /// </summary>
        List<string> onlineips = new List<string>();
        /// <summary>
        /// The list shown in the blacklist dialog. After a successful fetch it is the same
        /// collection object as blist, so rows removed from blist disappear from the dialog at
        /// once.
        /// </summary>
        ObservableCollection<MBlackList> _allblist = new ObservableCollection<MBlackList>();

        /// <summary>
        /// Width unit for the five navigation radio buttons, recomputed on every resize.
        /// </summary>
        private double _width { get; set; }
        /// <summary>
        /// The blacklist as last deserialized by getAllBlackList. DeleteIP_Excute removes rows from
        /// it and shows its count.
        /// </summary>
        ObservableCollection<MBlackList> blist = new ObservableCollection<MBlackList>();
        /// <summary>
        /// The single row of the settings grid, recreated by every SetDataGridSource call. The
        /// Domain setter and changeStatus_excute update whichever row is current.
        /// </summary>
        AccountMalicious _accMalici;
        /// <summary>
        /// The dialog currently being built or shown. Each command handler creates a new one, and
        /// getAllBlackList, DeleteIP_Excute and the search handlers write its count text.
        /// </summary>
        CommonControl _commonControl;

        Func<long, string, bool> FuncDeleteWhiteIp;
        Func<long, string, bool> FuncAddWhiteIp;

        private DelDomain _delDomain;
        private MyAgainstServer myAgainstServer;
        private string _domain;
        private UserControl _currentControl;
        /// <summary>
        /// Null until the first settings event. Holds only Baidu accounts, one per AccountID, and
        /// is handed to the account selector as its items.
        /// </summary>
        private ObservableCollection<ISettingItem> AccountList;
        private ISettingItem _currentAccount;


        void PreventSet_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Splits the width less a 20-pixel margin into fifths. For ActualWidth 1020, _width is
            // 200, so Radio_Site gets 200 and the other four buttons get 210 each.
            _width = (ActualWidth - 20) / 5;
            this.Radio_Code.Width = _width + 10;
            this.Radio_IP.Width = _width + 10;
            this.Radio_Rule.Width = _width + 10;
            this.Radio_Site.Width = _width;
            this.Radio_Success.Width = _width + 10;
        }

        void PreventSet_Loaded(object sender, RoutedEventArgs e)
        {
            // Takes the account already selected elsewhere in the program.
            this.CurrentAccount = ProjectMain.currentSelectedAccount == null ? null : ProjectMain.currentSelectedAccount;

            // With no account, the user is prompted and the selector opens. The selector itself
            // fetches domains and picks the wizard or the grid once an account is confirmed, and
            // the view then returns to the confirm-site step.
            if (CurrentAccount == null)
            {
                if (MessageDialog.Show("请选择账户！", "提示信息", MessageBoxButton.OK) == MessageBoxResult.OK)
                {
                    ShowAccountControl();
                }
                this.CurrentControl = confirmSites_Control;
            }
            if (CurrentAccount != null)
            {
                // The domain fetch runs on a pool thread and is not awaited, while the status
                // check below runs on the UI thread and decides whether the wizard or the settings
                // grid is shown.
                Task.Run(() => _delDomain(CurrentAccount));
                IsAccountSetRuleToControl(CurrentAccount.AccountID);
            }
        }

        void Button_Account_Click(object sender, RoutedEventArgs e)
        {
            this.ShowAccountControl();
        }

        void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            // The list is created lazily because this event can arrive before the account selector
            // is ever opened.
            if (this.AccountList == null)
            {
                this.AccountList = new ObservableCollection<ISettingItem>();
            }

            if (iSettings.AddItem != null)
            {
                foreach (ISettingItem item in iSettings.AddItem)
                {
                    // Added items replace any entry with the same AccountID. A non-Baidu item with
                    // that ID removes the old entry and is not added back.
                    if (this.AccountList.Any(i => i.AccountID == item.AccountID))
                    {
                        this.AccountList.Remove(this.AccountList.FirstOrDefault(i => i.AccountID == item.AccountID));
                    }
                    if (item.Platform == PlatformType.BaiDu)
                    {
                        this.AccountList.Add(item);
                    }
                }
            }
            if (iSettings.RemoveItem != null)
            {
                foreach (ISettingItem item in iSettings.RemoveItem)
                {
                    // Removing an ID that is not in the list passes null to Remove, which leaves
                    // the collection unchanged.
                    if (item.Platform == PlatformType.BaiDu)
                        this.AccountList.Remove(this.AccountList.FirstOrDefault(i => i.AccountID == item.AccountID));
                }
            }
            if (iSettings.UpdateItems != null)
            {
                foreach (ISettingItem item in iSettings.UpdateItems)
                {
                    if (item.Platform == PlatformType.BaiDu)
                    {
                        // First throws if an updated Baidu account was never added, and the
                        // catch-free handler lets that exception escape to the event's caller.
                        var queryAccount = AccountList.Where(i => i.AccountID == item.AccountID).First();
                        this.AccountList.Remove(queryAccount);
                        this.AccountList.Add(item);
                    }
                }
            }
        }

        void Button_Open_Click(object sender, RoutedEventArgs e)
        {
            // Passes 1 to OpenFxMalice to turn protection on. On success the program switches to
            // its overview page through ProjectMain.gotocontrol.
            if (OpenFxMalice(this.CurrentAccount.AccountID,1))
            {
                ProjectMain.gotocontrol("防护概况");
            }
            else
            {
                MessageDialog.Show("开启失败！", "提示信息", MessageBoxButton.OK);
            }
        }

        private void SetDomains(ISettingItem account)
        {
            try
            {
                // Builds a Baidu auth header from the account's own name and password plus the
                // shared token, and asks the V4 account service for the openDomains field only.
                BaiduAuthHeader header = new BaiduAuthHeader();
                header.Username = account.AccountName;
                header.Password = account.AccountPassword;
                header.Token = TokenLibrary.BaiduToken;
                header.Target = string.Empty;
                header.AccessToken = string.Empty;
                V4_AccountService service = new V4_AccountService(header);
                List<MAccountInfo> result = new List<MAccountInfo>();
                Result res = service.getAccountInfo(ref result, new EAccountField[] {
                    EAccountField.openDomains});
                // The method stops silently unless the reply description is "success" and at least
                // one account record came back.
                if (res.Res == null || res.Res.desc != "success")
                {
                    return;
                }
                if (result == null || result.Count < 1)
                {
                    return;
                }

                // Joins the first record's domains with commas, then drops the trailing comma.
                // ["a.com","b.com"] gives "a.com,b.com," and then "a.com,b.com". An empty array
                // leaves the text empty.
                string strContent = string.Empty;
                foreach (string str in result[0].openDomains)
                {
                    strContent += (str + ",");
                }
                if (result[0].openDomains.Length > 0)
                {
                    strContent = strContent.Remove(strContent.Length - 1);
                }
                // Runs on a pool thread, so the result is posted to the UI thread before it
                // touches any control.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Domain = strContent;
                }));
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("获取账户域名失败", e);
            }
        }

        private bool OpenFxMalice(string accountid, Int32 open)
        {
            try
            {
                // Callers pass 1 to turn protection on and 0 to turn it off. A non-numeric account
                // ID throws inside the try and ends as false.
                MOpenFxMaliceParams _params = new MOpenFxMaliceParams(Convert.ToInt64(accountid));
                _params.open = open.ToString();

                // Succeeds only when the request reports Succeed and the reply's result prints as
                // exactly "True". Any other text, or a missing result, counts as failure.
                if (TaskResult.Succeed != myAgainstServer.GetOpenFxMalice(_params))
                {
                    return false;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return false;
                }
                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("开启防恶意点击失败", e);
                return false;
            }
        }


        private string GetFxMaliceCode(string accountid)
        {
            try
            {
                MGetFxMaliceCodeParams _params = new MGetFxMaliceCodeParams(Convert.ToInt64(accountid));

                if (TaskResult.Succeed != myAgainstServer.GetFxMaliceCode(_params))
                {
                    return "";
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return "";
                }
                return myAgainstServer.Result.result.ToString();
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("获取代码失败", e);
                return "";
            }
        }
        //获取异步js 代码
        public string GetFxMaliceJsCode(string accountid)
        {
            try
            {
                // Sends network BAIDU and the literal userId "1" with the account ID. It returns
                // "" on any failure, so the code box is simply left empty. Callers run it on a
                // thread they join.
                MGetFxMaliceJsCodeParams _params = new MGetFxMaliceJsCodeParams(accountid.ToInt64());

                _params.network = NetWork.BAIDU.ToString();
                _params.userId = "1";
                if (TaskResult.Succeed != myAgainstServer.GetFxMaliceJsCode(_params))
                {
                    return "";
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return "";
                }
                return myAgainstServer.Result.result.ToString();
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("获取JS代码失败", e);
                return "";
            }
        }

        private bool SetFxmaliceParams(string accountid, string times, string interval)
        {
            try
            {
                // Times and interval go to the server as the raw text from the boxes, with no
                // range check here. The ID is converted first, so a bad ID is logged as an
                // exception even when the values are empty.
                MSetFxMaliceParams _params = new MSetFxMaliceParams(Convert.ToInt64(accountid));
                _params.interval = interval;
                _params.times = times;
                // Empty times or interval returns false without sending anything. setRule_excute
                // depends on this when it calls the method after its own emptiness check.
                if (string.IsNullOrEmpty(_params.interval) || string.IsNullOrEmpty(_params.times))
                {
                    return false;
                }

                if (TaskResult.Succeed != myAgainstServer.SetFxMaliceParams(_params))
                {
                    return false;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return false;
                }
                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("设置防恶意点击参数失败", e);
                return false;
            }
        }

        /// <summary>
        /// ip排除
        /// </summary>
        /// <param name="accountid"></param>
        /// <param name="strIps"></param>
        /// <returns></returns>
        private bool AddIpBlackList(string accountid, string strIps)
        {
            try
            {
                // The wizard's exclusion step runs this on a thread it does not wait for, beside
                // the page's other requests, so it takes its own server object.
                MyAgainstServer myAgainstServer = new MyAgainstServer();
                //将输入的IP地址按行转换为List
                ListIps.Clear();
                List<string> deletelist = new List<string>();
                List<string> addlist = new List<string>();

                BaiduAuthHeader header = new BaiduAuthHeader()
                {
                    Username = CurrentAccount.AccountName,
                    Password = CurrentAccount.AccountPassword,
                    Token = TokenLibrary.BaiduToken
                };
                // Splits on CRLF only and drops a single trailing empty line. "A\r\nB\r\n" gives
                // ["A","B",""] and then ["A","B"]. Trimmed empty input gives [""] and then an
                // empty list. Blank lines in the middle are kept.
                ListIps = strIps.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList<string>();
                if (ListIps.Last() == "")
                {
                    ListIps.RemoveAt(ListIps.Count - 1);
                }
                //保存该账户在线的IP有哪些需要修改的
                deletelist = ExistIps.Except(ListIps).ToList<string>();
                // With ExistIps {A,B} and ListIps {B,C}, A is removed from Baidu and C is added.
                // In the wizard ExistIps holds whatever the last getUserIpBlacklist left, which is
                // empty if none ran.
                addlist = ListIps.Except(ExistIps).ToList<string>();
                if (deletelist.Count() > 0)
                {
                    // The last argument is true for the removal list and false for the additions.
                    // Only the additions' result is checked.
                    myAgainstServer.UpdateAccountIP(deletelist, header, long.Parse(accountid), true);
                }
                if (addlist.Count > 0)
                {
                    MyAgainstServer.UpdateIPState state = myAgainstServer.UpdateAccountIP(addlist, header, long.Parse(accountid), false);
                    // The limit in the message is not checked locally. The state comes back from
                    // UpdateAccountIP, and the method returns before the history record below is
                    // written.
                    if (state == MyAgainstServer.UpdateIPState.TooMuchIP)
                    {
                        MessageDialog.Show("保存排除网址失败,账户中添加的排除IP超过最大条数(200条)!", "保存失败", MessageBoxButton.OK);
                        MyLog.MyAgainstServer.Print.Error("添加Ip排除失败：保存排除网址失败,账户中添加的排除IP超过最大条数(200条)!");
                        return false;
                    }
                    else if (state == MyAgainstServer.UpdateIPState.ParaError || state == MyAgainstServer.UpdateIPState.Fail)
                    {
                        MessageDialog.Show("保存排除网址失败,百度服务端返回错误!", "保存失败");
                        MyLog.MyAgainstServer.Print.Error("添加Ip排除失败：保存排除网址失败,百度服务端返回错误");
                        return false;
                    }
                }
                //保存历史数据库的IP有哪些需要修改的
                MAddIpUserBlacklistParams _params = new MAddIpUserBlacklistParams(Convert.ToInt64(accountid));
                // The whole edited list, not just the difference, is saved to the custom blacklist
                // record. IpToComma turns "A\r\nB" into "A,B".
                _params.ips = IpToComma(strIps);
                if (TaskResult.Succeed != myAgainstServer.AddIpUserBlacklist(_params))
                {
                    return false;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return false;
                }
                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("添加自定义黑名单（IP排除）失败", e);
                return false;
            }
        }

        /// <summary>
        /// 获取拦截参数设置
        /// </summary>
        /// <param name="accountid"></param>
        /// <returns></returns>
        public MMaliceParams GetFxMaliceParams(string accountid)
        {
            try
            {
                // Every failure path returns a fresh MMaliceParams, so the rule dialog shows that
                // object's default values. Otherwise the reply text is deserialized as JSON.
                MGetFxMaliceParams _params = new MGetFxMaliceParams(Convert.ToInt64(accountid));

                if (TaskResult.Succeed != myAgainstServer.GetFxMaliceParams(_params))
                {
                    return new MMaliceParams();
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return new MMaliceParams();
                }
                return MyJson.Deserialize<MMaliceParams>(myAgainstServer.Result.result.ToString());
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("获取拦截参数失败", e);
                return new MMaliceParams();
            }
        }

        public string getUserIpBlacklist(string accountid)
        {
            string strIps = "";
            // ExistIps is cleared before the request, so after a failure the next AddIpBlackList
            // diff starts from an empty baseline.
            ExistIps.Clear();
            try
            {
                MGetUserIpBlacklistParams _params = new MGetUserIpBlacklistParams(Convert.ToInt64(accountid));

                if (TaskResult.Succeed != myAgainstServer.GetUserBlackList(_params))
                {
                    return "";
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return "";
                }
                // The reply is comma-separated and empty entries are skipped. "A,,B," fills
                // ExistIps with [A,B] and returns "A\r\nB\r\n". After an exception the text
                // gathered so far is returned.
                string[] ips = myAgainstServer.Result.result.ToString().Split(',');
                if (ips == null)
                {
                    return "";
                }
                foreach (string ip in ips)
                {
                    if (!string.IsNullOrEmpty(ip))
                    {
                        ExistIps.Add(ip);
                        strIps = strIps + ip + "\r\n";
                    }
                }
                return strIps;
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("获取自定义黑名单失败", e);
                return strIps;
            }
        }
        /// <summary>
        /// 获取所有黑名单
        /// </summary>
        /// <param name="accountid"></param>
        /// <returns></returns>
        public ObservableCollection<MBlackList> getAllBlackList(string accountid)
        {
            try
            {
                MGetAllBlackListParams _params = new MGetAllBlackListParams(Convert.ToInt64(accountid));

                if (TaskResult.Succeed != myAgainstServer.GetAllBlackList(_params))
                {
                    return new ObservableCollection<MBlackList>();
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return new ObservableCollection<MBlackList>();
                }
                string strContent = myAgainstServer.Result.result.ToString();

                // Replaces blist itself, so DeleteIP_Excute always works on the most recently
                // fetched list.
                blist = MyJson.Deserialize<ObservableCollection<MBlackList>>(strContent);
                //解决MyJson反序列化date时慢1分钟问题以及消除Null问题
                for (int i = 0; i < blist.Count; i++)
                {
                    if (string.IsNullOrEmpty(blist[i].ip))
                    {
                        blist.RemoveAt(i);
                        i--;
                        continue;
                    }
                    // Dates arrive as Java epoch milliseconds and are rewritten as "yyyy-MM-dd
                    // HH:mm:ss" text. A region that is the literal "null" becomes empty.
                    blist[i].date = string.Format("{0:yyyy-MM-dd HH:mm:ss}", MyTools.GetJavaCalendarTimeInMillisToDateTime(Convert.ToInt64(blist[i].date)));
                    if (blist[i].region == "null")
                    {
                        blist[i].region = "";
                    }
                }
                // Called from a worker thread that the UI thread joins, so the count is queued
                // rather than set directly. It runs after the join returns, and _commonControl
                // already points at the dialog being built.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _commonControl.TextBlock_Count.Text = blist.Count.ToString();
                }));
                return blist;    
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("获取所有黑名单失败", e);
                return new ObservableCollection<MBlackList>();
            }
        }

        private void DeleteIP_Excute(System.Collections.IList ips)
        {
            // Nothing happens when no row is selected.
            if (ips.Count == 0)
            {
                return;
            }

            var deleteIps = new List<string>();
            string strIps = "";
            // Several selections produce a trailing comma, so A and B become "A,B,". A single
            // selection becomes just "A". The IPs are copied out first because removing rows from
            // the bound collection also takes them out of SelectedItems, which is the list being
            // read.
            if (ips.Count > 1)
            {
                for (int i = 0; i < ips.Count; i++)
                {
                    deleteIps.Add((ips[i] as MBlackList).ip);
                    strIps = strIps + (ips[i] as MBlackList).ip + ",";
                }
            }
            else
            {
                deleteIps.Add((ips[0] as MBlackList).ip);
                strIps = (ips[0] as MBlackList).ip;
            }

            MBlackList m;
            foreach (var item in deleteIps)
            {
                // Removes the first row per IP from blist. The dialog's list view shows the same
                // collection, so the rows vanish immediately and the count below is the unfiltered
                // total.
                m = blist.Where(r => r.ip == item).FirstOrDefault();

                if (m != null)
                { blist.Remove(m); }
            }

            _commonControl.TextBlock_Count.Text = blist.Count().ToString();

            // The server delete is started on a pool thread and not awaited, so the dialog stays
            // responsive.
            Func<string, string, bool> func = DeleteIPFromBList;
            Task.Run(() => func(CurrentAccount.AccountID, strIps));
        }

       
        /// <summary>
        /// 删除黑名单的IP
        /// </summary>
        /// <param name="accountid"></param>
        /// <param name="strIps"></param>
        /// <returns></returns>
        private bool DeleteIPFromBList(string accountid, string strIps)
        {
            try
            {
                // Runs on a pool thread beside the page's other requests: own server object.
                MyAgainstServer myAgainstServer = new MyAgainstServer();
                // Sends the comma text exactly as DeleteIP_Excute built it, together with network
                // BAIDU.
                MDeleteIPFromBListParams _params = new MDeleteIPFromBListParams(Convert.ToInt64(accountid));
                _params.ips = strIps;
                _params.network = NetWork.BAIDU.ToString();
                if (TaskResult.Succeed != myAgainstServer.DeleteIPFromBList(_params))
                {
                    return false;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return false;
                }
                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("删除黑名单里的IP失败", e);
                return false;
            }
        }

        private string IpToComma(string strIp)
        {
            // Only CRLF pairs are converted. "A\r\nB" becomes "A,B", and a lone "\n" stays as it
            // is.
            return strIp.Replace("\r\n", ",");
        }

        /// <summary>
        /// 检测是否开启防恶意点击
        /// </summary>
        /// <param name="accountid"></param>
        /// <returns></returns>
        private PreventStatus CheckPreventStatus(string accountid)
        {
            try
            {
                // Gives three results. Open when the status check prints "True", otherwise Pause
                // if CheckIsOld prints "True", otherwise Close. Every failure or exception counts
                // as Close.
                MCheckFxMaliceStatusParams _params = new MCheckFxMaliceStatusParams(Convert.ToInt64(accountid));

                if (myAgainstServer.checkFxMaliceStatus(_params) != TaskResult.Succeed)
                {
                    return PreventStatus.Close;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return PreventStatus.Close;
                }
                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return PreventStatus.Open;
                }
                return CheckIsOld(accountid);
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("检测账户是否开始防恶意点击失败", e);
                return PreventStatus.Close;
            }
        }

        private PreventStatus CheckIsOld(string accountid)
        {
            try
            {
                // Sends the same parameter type as the status check and maps a "True" reply to
                // Pause and everything else to Close.
                MCheckFxMaliceStatusParams _params = new MCheckFxMaliceStatusParams(Convert.ToInt64(accountid));

                if (myAgainstServer.CheckIsOld(_params) != TaskResult.Succeed)
                {
                    return PreventStatus.Close;
                }
                if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
                {
                    return PreventStatus.Close;
                }
                if (myAgainstServer.Result.result.ToString() == "True")
                {
                    return PreventStatus.Pause;
                }
                return PreventStatus.Close;
            }
            catch (Exception e)
            {
                MyLog.MyAgainstServer.Print.Error("检测账户是否开启过失败", e);
                return PreventStatus.Close;
            }
        }

        private string GetIPWhiteList(string accountid)
        {
            // Has no try/catch, so exceptions reach the calling thread. It returns "" on a failed
            // request and null when the whitelist is empty.
            string strIps = null;

            onlineips.Clear();

            MGetIpWhiteListParams _params = new MGetIpWhiteListParams(accountid.ToInt64());
            _params.network = NetWork.BAIDU.ToString();
            if (TaskResult.Succeed != myAgainstServer.GetIpWhiteList(_params))
            {
                return "";
            }
            if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
            {
                return "";
            }
            
            // The reply is a JSON object whose keys are the IPs; the values are ignored. onlineips
            // is refilled from those keys in the same pass.
            Dictionary<string, string> whiteList = MyJson.Deserialize<Dictionary<string, string>>(myAgainstServer.Result.result.ToString());

            foreach (var data in whiteList)
            {
                strIps = strIps + data.Key + "\r\n";
                onlineips.Add(data.Key);
            }

            return strIps;
        }

        private bool AddIpToWhiteList(string accountid, string strips)
        {
            bool resultBool = true;
            localips.Clear();
            List<string> deletelist = new List<string>();
            List<string> addlist = new List<string>();

            // Parses the edited text the same way as the exclusion list. onlineips {A,B} with
            // local {B,C} removes A and adds C.
            localips = strips.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList<string>();
            if (localips.Last() == "")
            {
                localips.RemoveAt(localips.Count - 1);
            }

            //在线IP有，本地没有，则删除在线中有本地没有的IP
            deletelist = onlineips.Except(localips).ToList<string>();
            //在线IP没有，本地有，则添加在线中没有本地有的IP
            addlist = localips.Except(onlineips).ToList<string>();
            // All deletions go out in one request with a trailing comma, so {A,B} is sent as
            // "A,B,". The request is queued through FuncDeleteWhiteIp and not awaited.
            if (deletelist.Count() > 0)
            {
                string ip = null;
                foreach (string str in deletelist)
                {
                    ip = ip + str + ",";
                }
                Task.Run(() => FuncDeleteWhiteIp(accountid.ToInt64(), ip)).ContinueWith(result => resultBool = result.Result);
            }

            if (addlist.Count() > 0)
            {
                // Each added IP gets its own pool-thread request because the add call takes a
                // single ip. The method returns resultBool as it stands when the loop ends.
                foreach (string s in addlist)
                {
                    Task.Run(() => FuncAddWhiteIp(long.Parse(accountid), s)).ContinueWith(result => resultBool = false);
                }
            }

            return resultBool;
        }

        public bool DeleteIpFromWhiteList(long accountId, string ip)
        {
            // Runs on a pool thread beside the add calls: own server object.
            MyAgainstServer myAgainstServer = new MyAgainstServer();
            // Sends network BAIDU and the comma-joined IPs, and succeeds only on a "True" reply.
            MDeleteIpFromWhiteListParams _params = new MDeleteIpFromWhiteListParams(accountId);
            _params.network = NetWork.BAIDU.ToString();
            _params.ips = ip;
            if (TaskResult.Succeed != myAgainstServer.DeleteIpFromWhitelist(_params))
            {
                return false;
            }
            if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
            {
                return false;
            }
            if (myAgainstServer.Result.result.ToString() == "True")
            {
                return true;
            }
            return false;
        }

        public bool AddIpToWhiteList(long accountid, string ip)
        {
            // Runs on a pool thread per IP, beside the delete call: own server object.
            MyAgainstServer myAgainstServer = new MyAgainstServer();
            // Adds one IP per request, and succeeds only on a "True" reply.
            MAddIpToWhiteListParams _params = new MAddIpToWhiteListParams(accountid);
            _params.network = NetWork.BAIDU.ToString();
            _params.ip = ip;
            if (TaskResult.Succeed != myAgainstServer.AddIpToWhiteList(_params))
            {
                return false;
            }
            if (myAgainstServer.Result == null || myAgainstServer.Result.result == null)
            {
                return false;
            }
            if (myAgainstServer.Result.result.ToString() == "True")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 暂停服务
        /// </summary>
        /// <returns></returns>
        private bool PauseShowMethod()
        {
            // Makes a status request on the calling thread. When the account is paused it shows a
            // message and returns true, and the dialogs' confirm handlers then return without
            // saving.
            if (CheckPreventStatus(CurrentAccount.AccountID) == PreventStatus.Pause)
            {
                MessageDialog.Show("该账户已暂停防恶意点击服务，修改服务状态以开启！", "提示信息", MessageBoxButton.OK);
                return true;
            }
            else
            {
                return false;
            }
        }

        private void IsAccountSetRuleToControl(string accountid)
        {
            // Open and Pause both lead to the settings grid. Close resets the wizard to its first
            // step.
            PreventStatus status = CheckPreventStatus(accountid);
            if (status != PreventStatus.Close)
            {
                SetDataGridSource(); 
                SetPanel.Visibility = Visibility.Visible;
                UnSetPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Seeds the rule step with 60 seconds and 20 times, clears the exclusion text,
                // shows only the confirm-site step, hides Back and enables Next.
                setRule_Control.TextBox_Seconds.Text = "60";
                setRule_Control.TextBox_Times.Text = "20";
                excludeIp_Control.TextBox_Word.Text = "";
                SetControlVisible(confirmSites_Control, Visibility.Visible);
                SetControlVisible(deployCode_Control, Visibility.Collapsed);
                SetControlVisible(setRule_Control, Visibility.Collapsed);
                SetControlVisible(excludeIp_Control, Visibility.Collapsed);
                SetControlVisible(success_Control, Visibility.Collapsed);
                Button_Back.Visibility = Visibility.Collapsed;
                Button_Next.Visibility = Visibility.Visible;
                Button_Next.IsEnabled = true;
                this.CurrentControl = confirmSites_Control;
                SetPanel.Visibility = Visibility.Collapsed;
                UnSetPanel.Visibility = Visibility.Visible;
            }
        }

        private void ShowAccountControl()
        {
            // Modal selector over the main window, filled from AccountList and preselecting the
            // current account.
            var control = new SelectAccount();
            control.ItemsSource = this.AccountList;
            control.Owner = Application.Current.MainWindow;
            control.SelectedAccount = this.CurrentAccount == null ? null : this.CurrentAccount;
            control.ShowDialog();
           
            if (control.ReturnResult)
            {
                // A different account also becomes ProjectMain.currentSelectedAccount and is
                // handed to the exclusion and rule step controls. Re-confirming the same account
                // skips this part.
                if (this.CurrentAccount == null || this.CurrentAccount.AccountID != control.SelectedAccount.AccountID)
                {
                    this.CurrentAccount = ProjectMain.currentSelectedAccount = control.SelectedAccount;
                    this.Label_AccountName.Content = control.SelectedAccount.AccountName;
                    excludeIp_Control.accountId = CurrentAccount.AccountID;
                    setRule_Control.accountID = CurrentAccount.AccountID;
                }
                // Any confirmation, even of the same account, refetches the domains, returns to
                // the first step and re-checks the status. Cancelling changes nothing.
                if (CurrentAccount != null)
                {
                    Task.Run(() => _delDomain(CurrentAccount));
                    this.CurrentControl = confirmSites_Control;
                    IsAccountSetRuleToControl(CurrentAccount.AccountID);
                }
            }
        }

        private void NavigationFocus(UserControl _control)
        {
            // Maps a step control's Name to its radio button. Any other name leaves the radios as
            // they are.
            if (_control.Name == "confirmSites_Control")
            {
                this.Radio_Site.IsChecked = true;
            }
            else if (_control.Name == "deployCode_Control")
            {
                this.Radio_Code.IsChecked = true;
            }
            else if (_control.Name == "excludeIp_Control")
            {
                this.Radio_IP.IsChecked = true;
            }
            else if (_control.Name == "setRule_Control")
            {
                this.Radio_Rule.IsChecked = true;
            }
            else if (_control.Name == "success_Control")
            {
                this.Radio_Success.IsChecked = true;
            }
        }

        private void InitSetRule(UserControl uc)
        {
            // Runs on entering the deploy step. The fetch thread is joined, so the UI thread waits
            // and the code box receives the finished text.
            if (uc.Name == "deployCode_Control")
            {
                string strFxMaliceCode = string.Empty;
                Thread th = new Thread(() =>
                {
                    strFxMaliceCode = GetFxMaliceJsCode(CurrentAccount.AccountID);
                });
                th.IsBackground = true;
                th.Start();
                th.Join();
                this.deployCode_Control.TextBox_Code.Text = strFxMaliceCode;
                deployCode_Control.currentAccount = CurrentAccount;
            }
            // Runs on leaving the rule step. The values are saved on the UI thread, and the result
            // does not affect the step change Button_Next_Click has already made.
            if (uc.Name == "setRule_Control")
            {
                string times = this.setRule_Control.TextBox_Times.Text.Trim();
                string seconds = this.setRule_Control.TextBox_Seconds.Text.Trim();
                SetFxmaliceParams(CurrentAccount.AccountID, times, seconds);
            }
            // Runs on leaving the exclusion step. The thread is not joined, so the success step
            // shows while the save is still running.
            if (uc.Name == "excludeIp_Control")
            {
                string strIps = this.excludeIp_Control.TextBox_Word.Text.Trim();
                Thread th = new Thread(() =>
                {
                    AddIpBlackList(CurrentAccount.AccountID, strIps);
                });
                th.IsBackground = true;
                th.Start();
            }
        }

        private void Button_Next_Click(object sender, RoutedEventArgs e)
        {
            deployCode_Control.currentAccount = CurrentAccount;
            // Without an account the user is sent to the selector and the step does not advance.
            if (CurrentAccount == null && MessageDialog.Show("请选择账户！", "提示信息", MessageBoxButton.OK) == MessageBoxResult.OK)
            {
                ShowAccountControl();
                return;
            }
            // Steps advance confirm site, deploy code, rule, exclusion, success. Deploy loads its
            // code on entry, while rule and exclusion save their values on exit. Next is hidden on
            // the success step.
            if (CurrentControl.Name == "confirmSites_Control")
            {
                this.Button_Back.Visibility = Visibility.Visible;
                SetControlVisible(confirmSites_Control, Visibility.Collapsed);
                SetControlVisible(deployCode_Control, Visibility.Visible);
                deployCode_Control.currentAccount = CurrentAccount;
                this.CurrentControl = deployCode_Control;
                InitSetRule(deployCode_Control);
            }
            else if (CurrentControl.Name == "deployCode_Control")
            {
                this.Button_Back.Visibility = Visibility.Visible;
                SetControlVisible(deployCode_Control, Visibility.Collapsed);
                SetControlVisible(setRule_Control, Visibility.Visible);
                this.CurrentControl = setRule_Control;
            }
            else if (CurrentControl.Name == "setRule_Control")
            {
                this.Button_Back.Visibility = Visibility.Visible;
                this.Button_Next.Visibility = Visibility.Visible;
                SetControlVisible(excludeIp_Control, Visibility.Visible);
                SetControlVisible(setRule_Control, Visibility.Collapsed);
                this.CurrentControl = excludeIp_Control;
                InitSetRule(setRule_Control);
            }
            else if (CurrentControl.Name == "excludeIp_Control")
            {
                this.Button_Back.Visibility = Visibility.Visible;
                this.Button_Next.Visibility = Visibility.Collapsed;
                SetControlVisible(excludeIp_Control, Visibility.Collapsed);
                SetControlVisible(success_Control, Visibility.Visible);
                this.CurrentControl = success_Control;
                InitSetRule(excludeIp_Control);
            }
            else if (CurrentControl.Name == "success_Control")
            {
                InitSetRule(success_Control);
            }
        }

        private void Button_Back_Click(object sender, RoutedEventArgs e)
        {
            // Steps back through the same chain without any server call, so values already saved
            // on the way forward stay saved. Returning to the first step hides Back.
            if (CurrentControl.Name == "confirmSites_Control")
            {
                this.Button_Back.Visibility = Visibility.Collapsed;
                this.Button_Next.Visibility = Visibility.Visible;
                SetControlVisible(confirmSites_Control, Visibility.Visible);
                this.CurrentControl = confirmSites_Control;
            }
            else if (CurrentControl.Name == "deployCode_Control")
            {
                this.Button_Back.Visibility = Visibility.Collapsed;
                this.Button_Next.Visibility = Visibility.Visible;
                SetControlVisible(confirmSites_Control, Visibility.Visible);
                SetControlVisible(deployCode_Control, Visibility.Collapsed);
                this.CurrentControl = confirmSites_Control;
            }
            else if (CurrentControl.Name == "setRule_Control")
            {
                this.Button_Back.Visibility = Visibility.Visible;
                this.Button_Next.Visibility = Visibility.Visible;
                SetControlVisible(setRule_Control, Visibility.Collapsed);
                SetControlVisible(deployCode_Control, Visibility.Visible);
                deployCode_Control.currentAccount = CurrentAccount;
                this.CurrentControl = deployCode_Control;
            }
            else if (CurrentControl.Name == "excludeIp_Control")
            {
                this.Button_Back.Visibility = Visibility.Visible;
                this.Button_Next.Visibility = Visibility.Visible;
                SetControlVisible(excludeIp_Control, Visibility.Collapsed);
                SetControlVisible(setRule_Control, Visibility.Visible);
                this.CurrentControl = setRule_Control;
            }
            else if (CurrentControl.Name == "success_Control")
            {
                this.Button_Back.Visibility = Visibility.Visible;
                this.Button_Next.Visibility = Visibility.Visible;
                SetControlVisible(success_Control, Visibility.Collapsed);
                SetControlVisible(excludeIp_Control, Visibility.Visible);
                this.CurrentControl = excludeIp_Control;
            }
        }

        private void SetControlVisible(UserControl _control, Visibility visible)
        {
            // Null controls are ignored.
            if (_control != null)
            {
                _control.Visibility = visible;
            }
        }



        private void SetDataGridSource()
        {
            // The grid always shows exactly one row, the current account.
            List<AccountMalicious> lsm = new List<AccountMalicious>();
            _accMalici = new AccountMalicious();
            _accMalici.accountName = CurrentAccount.AccountName;
            lsm.Add(_accMalici);

            // IsOpen is true only for Open, so a paused account shows as not open.
            _accMalici.IsOpen = CheckPreventStatus(CurrentAccount.AccountID) == PreventStatus.Open ? ((_accMalici.IsOpen = true)) : ((_accMalici.IsOpen = false));

            // The row's commands open the dialogs below, and each reads CurrentAccount when it
            // runs.
            _accMalici.command_code = new ExcuteCommand(code_excute);
            _accMalici.command_code = new ExcuteCommand(code_excute);
            _accMalici.command_excludeIp = new ExcuteCommand(excludeIp_excute);
            _accMalici.command_setRule = new ExcuteCommand(setRule_excute);
            _accMalici.command_blackList = new ExcuteCommand(blackList_excute);
            _accMalici.command_changeStatus = new ExcuteCommand(changeStatus_excute);
            _accMalici.command_whiteList = new ExcuteCommand(whitelist_excute);

            this.DataGrid_SetData.ItemsSource = lsm;
        }

        private void code_excute(Object param)
        {
            // A new dialog is built on every call, so handlers attached to an earlier dialog never
            // stack up.
            _commonControl = new CommonControl();
            _commonControl.Owner = Application.Current.MainWindow;
            _commonControl.GridPanel.Children.Clear();

            DeployCode _deploy = new DeployCode();
            _deploy.currentAccount = CurrentAccount;
            string strCode = "";
            // The UI thread joins the fetch, so the dialog opens with the code already in place.
            Thread th = new Thread(() =>
            {
                strCode = GetFxMaliceJsCode(CurrentAccount.AccountID);
            });
            th.IsBackground = true;
            th.Start();
            th.Join();
            _deploy.TextBox_Code.Text = strCode;
            this._commonControl.GridPanel.Children.Add(_deploy);
            this._commonControl.Title = "查看代码";
            this._commonControl.ShowDialog();
        }

        private void excludeIp_excute(Object param)
        {
            _commonControl = new CommonControl();
            _commonControl.Owner = Application.Current.MainWindow;
            // Removes the blacklist list panel so only the exclusion editor shows.
            _commonControl.GridPanel.Children.Remove(_commonControl.ListPanel);

            ExcludeIp _exclude = new ExcludeIp();
            string strIps = "";
            // The fetch also reloads ExistIps, so the save on confirm diffs against what the
            // server holds now.
            Thread th = new Thread(() =>
            {
                strIps = getUserIpBlacklist(CurrentAccount.AccountID);
            });
            th.IsBackground = true;
            th.Start();
            th.Join();
            _exclude.TextBox_Word.Text = strIps;
            this._commonControl.GridPanel.Children.Add(_exclude);
            this._commonControl.Title = "IP排除";
            this._commonControl.SureEvent += (s, e) =>
            {
                if (PauseShowMethod())
                {
                    return;
                }
                // The save is posted to the dispatcher and runs on the UI thread after this
                // handler returns.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    AddIpBlackList(CurrentAccount.AccountID, _exclude.TextBox_Word.Text.Trim());
                }));
            };
            this._commonControl.ShowDialog();
        }

        private void setRule_excute(Object param)
        {
            _commonControl = new CommonControl();
            _commonControl.Owner = Application.Current.MainWindow;
            _commonControl.GridPanel.Children.Remove(_commonControl.ListPanel);
            // Loads the current rule values on a joined thread and pre-fills the editor with them.
            MMaliceParams _params = new MMaliceParams();
            Thread th = new Thread(() =>
            {
                _params = GetFxMaliceParams(CurrentAccount.AccountID);
            });
            th.IsBackground = true;
            th.Start();
            th.Join();
            SetRule _setRule = new SetRule();
            _setRule.TextBox_Seconds.Text = _params.interval;
            _setRule.TextBox_Times.Text = _params.times;
            this._commonControl.GridPanel.Children.Add(_setRule);
            this._commonControl.Title = "设置规则";
            this._commonControl.SureEvent += (s, e) =>
            {
                if (PauseShowMethod())
                {
                    return;
                }
                // Empty fields show a message and set ReturnResult to false. SetFxmaliceParams
                // still runs, but with an empty value it returns false before sending anything.
                if ((string.IsNullOrEmpty(_setRule.TextBox_Times.Text.Trim()) || string.IsNullOrEmpty(_setRule.TextBox_Seconds.Text.Trim())))
                {
                    MessageDialog.Show("规则参数不能为空！", "提示信息", MessageBoxButton.OK);
                    _commonControl.ReturnResult = false;
                }
                else
                {
                    _commonControl.ReturnResult = true;
                }
                SetFxmaliceParams(CurrentAccount.AccountID, _setRule.TextBox_Times.Text.Trim(), _setRule.TextBox_Seconds.Text.Trim());
            };
            this._commonControl.ShowDialog();
        }

        private void blackList_excute(Object param)
        {
            _commonControl = new CommonControl();
            _commonControl.Owner = Application.Current.MainWindow;
            // Clears the dialog grid and later adds back only the list panel.
            _commonControl.GridPanel.Children.Clear();

            Thread th = new Thread(() =>
            {
                _allblist = getAllBlackList(CurrentAccount.AccountID);
            });
            th.IsBackground = true;
            th.Start();
            th.Join();

            this._commonControl.ListView_BlackList.Visibility = Visibility.Visible;
            string reason = "超过您设定的拦截条件";
            this._commonControl.ListView_BlackList.ItemsSource = null;
            // Blacklist rows with no reason get a fixed default text before they are bound.
            for (int i = 0; i < _allblist.Count; i++)
            {
                if (string.IsNullOrEmpty(_allblist[i].reason))
                {
                    _allblist[i].reason = reason;
                }
            }
            this._commonControl.ListView_BlackList.ItemsSource = _allblist;

            _commonControl.GridPanel.Children.Add(this._commonControl.ListPanel);
            _commonControl.Title = "黑名单";

            // Handlers are attached to this dialog's own controls, and those handlers reach it
            // through _commonControl while it is open.
            this._commonControl.Button_Remove.Click += Button_Remove_Click;
            this._commonControl.TextBox_Search.KeyDown += TextBox_Search_KeyDown;
            this._commonControl.TextBox_Search.LostFocus += TextBox_Search_LostFocus;

            this._commonControl.Button_Search.Click += Button_Search_Click;
            this._commonControl.Button_Search_Clear.Click += Button_Search_Clear_Click;
            this._commonControl.ShowDialog();
        }

        void Button_Remove_Click(object sender, RoutedEventArgs e)
        {
            // Passes the live selection, and DeleteIP_Excute copies it before removing rows.
            System.Collections.IList ips = this._commonControl.ListView_BlackList.SelectedItems;
            DeleteIP_Excute(ips);
        }

        void Button_Search_Clear_Click(object sender, RoutedEventArgs e)
        {
            this._commonControl.TextBox_Search.Text = "";
            if (searchView != null)
                searchView.Filter = p => 
                { 
                    return true; 
                };

            _commonControl.Button_Search_Clear.Visibility = Visibility.Collapsed;
            if (searchView != null)
                this._commonControl.TextBlock_Count.Text = searchView.Count.ToString();
        }

        void TextBox_Search_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving a box that still holds text keeps the clear button visible.
            if (!string.IsNullOrEmpty(_commonControl.TextBox_Search.Text))
            {
                _commonControl.Button_Search_Clear.Visibility = Visibility.Visible;
            }
        }

        void TextBox_Search_KeyDown(object sender, KeyEventArgs e)
        {
            // The Enter key runs the same search as the button.
            if (e.Key == Key.Return)
            {
                this.Button_Search_Click(sender, new RoutedEventArgs());
            }
        }

        void Button_Search_Click(object sender, RoutedEventArgs e)
        {
            // The default view is the same view the list view displays, so the filter hides rows
            // on screen. The ObservableCollection source yields a ListCollectionView, so the cast
            // holds.
            searchView = (ListCollectionView)CollectionViewSource.GetDefaultView(_commonControl.ListView_BlackList.ItemsSource);
            if (!string.IsNullOrEmpty(_commonControl.TextBox_Search.Text.Trim()))
            {
                string keyword = _commonControl.TextBox_Search.Text.Trim();
                searchView.Filter = p => ((MBlackList)p).ip.Contains(keyword);
                _commonControl.Button_Search_Clear.Visibility = Visibility.Visible;
            }
            else
            {
                if (searchView.Filter != null)
                    searchView.Filter = null;
            }
            _commonControl.TextBlock_Count.Text = searchView.Count.ToString();
        }

        /// <summary>
        /// The view used by the last search, kept so the clear button can reset its filter.
        /// </summary>
        ListCollectionView searchView;

        private void changeStatus_excute(Object param)
        {
            string status = null;
            // param is the row's status text. When it equals the first literal the prompt offers
            // to turn the service off and sends 0; otherwise it offers to turn it on and sends 1.
            // The second test then branches on which prompt was chosen.
            if (param.ToString() == "开启")
            {
                status = "关闭防恶意服务？";
            }
            else
            {
                status = "开启防恶意服务？";
            }

            if (MessageDialog.Show(status, "提示信息", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                if (status == "关闭防恶意服务？")
                {
                    if (OpenFxMalice(CurrentAccount.AccountID, 0))
                    {
                        // The grid row is updated only after the server confirms the change.
                        // Cancelling the prompt changes nothing.
                        _accMalici.IsOpen = false;
                        return;
                    }
                    else
                    {
                        MessageDialog.Show("暂停服务失败", "提示信息", MessageBoxButton.OK);
                    }
                }
                else
                {
                    if (OpenFxMalice(CurrentAccount.AccountID, 1))
                    {
                        _accMalici.IsOpen = true;
                        return;
                    }
                    else
                    {
                        MessageDialog.Show("开启服务失败", "提示信息", MessageBoxButton.OK);
                    }
                }
            }
        }

        private void whitelist_excute(Object param)
        {
            _commonControl = new CommonControl();
            _commonControl.Owner = Application.Current.MainWindow;
            _commonControl.GridPanel.Children.Remove(_commonControl.ListPanel);

            WhiteList whitelist = new WhiteList();
            string strIps = "";     
            
            // Joined fetch that also refills onlineips, the baseline the save on confirm diffs
            // against.
            Thread th = new Thread(() =>
            {
                strIps = GetIPWhiteList(CurrentAccount.AccountID);             
            });
            th.IsBackground = true;
            th.Start();
            th.Join();
            whitelist.TextBox_Word.Text = strIps;
            this._commonControl.GridPanel.Children.Add(whitelist);
            this._commonControl.Title = "白名单";
            this._commonControl.SureEvent += (s, e) =>
            {
                if (PauseShowMethod())
                {
                    return;
                }
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Two string arguments select the (string, string) overload, which diffs the
                    // text and queues the pool-thread requests.
                    AddIpToWhiteList(CurrentAccount.AccountID, whitelist.TextBox_Word.Text.Trim());
                }));
            };
            this._commonControl.ShowDialog();
        }
    }
}
