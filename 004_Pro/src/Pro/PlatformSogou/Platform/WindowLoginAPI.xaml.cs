/*
 * Runs a login dialog that checks an account through LoginHandler and, when the account is not yet
 * authorized, shows an embedded web page for authorization and polls a state service until it
 * reports success. The login button validates the form on the UI thread, then hands a snapshot of
 * the credentials to a thread-pool worker. The worker runs the check, fetches the account state
 * again, and passes a successful result through up to two callbacks from the injected LoginModel.
 * Results go back to the UI through the Dispatcher. ResultModel.State and ReturnResult are what
 * the caller reads after the window closes.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Pro.PlatformSogou.Common;
using Pro.PlatformSogou.Windows;
using Pro.PlatformSogou.Login;
using Jwsem.sogouapi;


namespace Pro.PlatformSogou.Platform
{
    /// <summary>
    /// WindowLogon.xaml 的交互逻辑
    /// </summary>
    public partial class WindowLoginAPI : PopupWindow
    {
        private const string _UrlCookie = "";

        //注入登录的用户名和密码
        private LoginModel loginModel;
        /// <summary>
        /// Static, so every window shares it: it holds the unique id of the last authorization
        /// attempt, which the next QueueStatus call sends as removeid.
        /// </summary>
        private static string StrRemoveID = "";

        /// <summary>
        /// These credentials prefill the web page's form. They are set here, again in the
        /// constructor, and again by Login_Check just before the authorization page is shown.
        /// </summary>
        private string NowUserName = "";
        private string NowPassword = "";
        /// <summary>
        /// 登录返回的结果模型
        /// </summary>
        public LoginModel ResultModel;

        /// <summary>
        /// 用户手动关闭返回是否登陆成功
        /// </summary>
        public bool ReturnResult;
        /// <summary>
        /// 返回登录的用户对象
        /// </summary>
        public object ResultLoginUser;


        /// <summary>
        /// 构造窗口初
        /// </summary>
        /// <param name="_loginModel">登录的账号、密码和回调函数</param>
        public WindowLoginAPI(LoginModel _loginModel)
        {
            NowUserName = "";
            NowPassword = "";

            //返回的状态
            ResultModel = new LoginModel();

            // The named controls such as MyULogon exist only after InitializeComponent, so it must
            // run before any of them is touched below.
            InitializeComponent();

            //接收启动登录传递的用户名称
            loginModel = _loginModel;

            //设置登录返回的状态
            ResultModel.State = LogonState.None;

            try
            {
                // With a null model the window opens with an empty form and none of the handlers
                // below are wired, not even Closing.
                if (_loginModel == null)
                    return;

                //设置接收传入的参数
                this.MyULogon.AccountName = _loginModel.AccountName;

                // The caller decides whether the account name may be edited; the password box is
                // always editable.
                this.MyULogon.TextBox_Name.IsEnabled = _loginModel.IsCanChangeName;

                this.MyULogon.Password = _loginModel.AccountPassword;
                NowUserName = _loginModel.AccountName;
                NowPassword = _loginModel.AccountPassword;

                //注册事件
                this.MyULogon.Button_LoginUser_Click += new RoutedEventHandler(Button_UserLogin_Click);
                // The cancel handler sets UserCancle and closes the window through
                // SetLoginResult(false).
                this.MyULogon.Button_CancelUser_Click += new RoutedEventHandler(Button_UserCancle_Click);

                //添加链接注册
                MyULogon.Button_AddLink.Click += new RoutedEventHandler(Button_AddLink_Click);

                //注册OAuth
                LoginBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);

                //带有返回错误的关闭
                this.Closing += new System.ComponentModel.CancelEventHandler(WindowLogon_Closing);

            }
            catch (Exception ex)
            {
                // A failure while wiring up is only logged, so any handlers registered after the
                // failing line stay unwired.
                PlatformSogouLog.PlatformSogou.Print.Error("The program produces exceptions.", ex);
            }
        }


        /// <summary>
        /// 完成显示手机扫描
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Runs after every page load in the browser, so each of the fills below may run
                // several times.
                System.Windows.Forms.HtmlDocument _Html = LoginBrowser.Document;
                if (_Html != null)
                {
                    // Gives keyboard focus to the page's username field if the page has one.
                    System.Windows.Forms.HtmlElement divElement = _Html.GetElementById("username");
                    if (divElement != null)
                    {
                        divElement.InvokeMember("Focus");
                    }
                    System.Windows.Forms.HtmlElement divElement2 = _Html.GetElementById("uin");
                    // The name is filled only when the field is still empty and a name is known,
                    // so text the page or user already entered is not overwritten on later loads.
                    if (divElement2 != null && string.IsNullOrEmpty(divElement2.GetAttribute("value")) && !string.IsNullOrEmpty(NowUserName))
                    {
                        //主动添加账号
                        divElement2.SetAttribute("value", NowUserName);
                        // The field has already received the untrimmed name; trimming here only
                        // affects later reads of NowUserName.
                        NowUserName = NowUserName.Trim();
                        divElement2.SetAttribute("defaultValue", "defaultValue");
                    }
                    
                    System.Windows.Forms.HtmlElement divElement3 = _Html.GetElementById("password");
                    // Same rule as the account field: the password is filled only into an empty
                    // field and only when one is known.
                    if (divElement3 != null && string.IsNullOrEmpty(divElement3.GetAttribute("value")) && !string.IsNullOrEmpty(NowPassword))
                    {
                        //主动添加密码
                        divElement3.SetAttribute("value", NowPassword);
                        NowPassword = NowPassword.Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                // Autofill errors are only logged; the user can still type into the page by hand.
                PlatformSogouLog.PlatformSogou.Print.Error(@"帐号处理发送错误,用户手动输入", ex);
            }
        }
        /// <summary>
        /// 关闭事件处理
        /// </summary>
        private void WindowLogon_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing the window without a result, for example with the title-bar button, counts
            // as a cancel. Success or Failure states set earlier are kept.
            if (ResultModel.State == LogonState.None)
                ResultModel.State = LogonState.UserCancle;
        }

        private void Button_UserCancle_Click(object sender, RoutedEventArgs e)
        {
            // Set before closing so the Closing handler finds a non-None state and leaves it
            // unchanged.
            ResultModel.State = LogonState.UserCancle;

            //返回总结果
            SetLoginResult(false);
        }

        private void Button_UserLogin_Click(object sender, RoutedEventArgs e)
        {
            // A name made only of spaces is rejected, because it is trimmed before the empty
            // check.
            if (string.IsNullOrEmpty(MyULogon.AccountName.Trim()))
            {
                this.MyULogon.ErrorMeeeage = @"请输入登录使用的账号名称";
                MyULogon.TextBox_Name.Focus();
                return;
            }

            // The password is checked as typed, but the value sent to the worker below is trimmed.
            if (string.IsNullOrEmpty(MyULogon.TextBox_Password.Password))
            {
                MyULogon.ErrorMeeeage = @"请输入登录的密码";
                MyULogon.TextBox_Password.Focus();
                return;
            }


            // The network calls and Auth_Login's one-second sleeps run on a pool thread so the
            // window stays responsive. The state object is a fresh LoginModel holding the trimmed
            // credentials and both callbacks from the injected model.
            System.Threading.ThreadPool.QueueUserWorkItem((d) =>
            {
                try
                {
                    //禁用界面
                    this.MyULogon.LogoningWait(true);

                    // The worker reads only this snapshot, so edits to the form during the login
                    // do not affect it.
                    LoginModel _Model = d as LoginModel;

                    //登录条件基本判断
                    bool bol = Login_Check(_Model);

                    //回到主线程界面
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        //登陆校验界面
                        this.NormalGrid.Visibility = Visibility.Visible;
                        // Login_Check may have switched to the web page; the form view is restored
                        // whatever the check returned.
                        this.OAuthGrid.Visibility = Visibility.Collapsed;
                    }));

                    if (!bol)
                    {
                        SetErrorMeesge(@"账号或者密码错误");
                    }
                    else
                    {
                        // The state is fetched again because Login_Check returns true both for
                        // accounts that were already authorized and after a finished web
                        // authorization. This second fetch decides the outcome, and it replaces
                        // ResultModel.
                        ResultModel = LoginHandler.FetchAccountInfo(_Model.AccountName, _Model.AccountPassword);

                        //登录成功，看是否需要登录成功后处理
                        if (ResultModel.State == LogonState.Success)
                        {
                            if (_Model.LoginCallBack != null)
                            {
                                // Callback return codes: 0 lets the login continue, 2 marks
                                // Failure and shows the add-account link, and any other value
                                // marks Failure with a generic message. In both failure cases the
                                // window stays open.
                                int tick = _Model.LoginCallBack(ResultModel, out ResultLoginUser);
                                if (tick != 0)
                                {
                                    ResultModel.State = LogonState.Failure;

                                    if (tick == 2)
                                    {
                                        this.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            this.MyULogon.Label_Error.Content = @"追号";
                                            this.MyULogon.Button_AddLink.Visibility = Visibility.Visible;
                                        }));
                                        
                                    }
                                    else
                                    {
                                        SetErrorMeesge("程序登录处理出错");
                                    }
                                    return;
                                }
                            }
                            // Reached only when LoginCallBack is null or returned 0; it uses the
                            // same return-code rules.
                            if (_Model.CallBackHandler != null)
                            {
                                int tick = _Model.CallBackHandler(ResultModel);
                                if (tick != 0)
                                {
                                    ResultModel.State = LogonState.Failure;

                                    if (tick == 2)
                                    {
                                        this.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            this.MyULogon.Label_Error.Content = @"追号";
                                            this.MyULogon.Button_AddLink.Visibility = Visibility.Visible;
                                        }));
                                    }
                                    else
                                    {
                                        SetErrorMeesge("程序登录处理出错");
                                    }
                                    return;
                                }
                            }
                            // Both callbacks passed, so the window closes with ReturnResult true
                            // and State Success.
                            SetLoginResult(true);
                            return;
                        }
                        //账号错误
                        else if (ResultModel.State == LogonState.AccountError)
                        {
                            SetErrorMeesge(@"该账号暂时不存在请添加账号");
                        }
                        //token错误
                        else if (ResultModel.State == LogonState.TokenError || ResultModel.State == LogonState.UserNotAuth)
                        {
                            // A TokenError and a UserNotAuth state after the check both show the
                            // no-permission message.
                            SetErrorMeesge(@"该账号无权限使用，请检查账号");
                        }
                        else
                        {
                            // Any other state is logged with its value, and the user sees a
                            // generic message.
                            PlatformSogouLog.PlatformSogou.Print.Error(@"登录验证错误请检查:" + ResultModel.State);
                            SetErrorMeesge("登录验证错误请检查:");
                        }
                    }
                }
                catch (Exception ex)
                {
                    PlatformSogouLog.PlatformSogou.Print.Error("The program produces exceptions.", ex);
                    SetErrorMeesge(@"登录程序出现错误");
                }
                finally
                {
                    // Runs on every path, including after SetLoginResult has already closed the
                    // window.
                    this.MyULogon.LogoningWait(false);
                }
            }, new LoginModel()
            {
                AccountName = this.MyULogon.AccountName.Trim(),
                AccountPassword = this.MyULogon.Password.Trim(),
                CallBackHandler = loginModel.CallBackHandler,
                                LoginCallBack=loginModel.LoginCallBack,
            });
        }
        /// <summary>
        /// 处理登陆
        /// </summary>
        private bool Login_Check(LoginModel _LoginModel)
        {
            try
            {
                //账户或者密码为空
                if (_LoginModel == null)
                {
                    // A null model counts as a failed check.
                    return false;
                }

                //执行走平台账户验证,看账号是否已经存在了，否则就是表示账号还没存在，要进入Auth验证
                var tick = LoginHandler.FetchAccountInfo(_LoginModel.AccountName, _LoginModel.AccountPassword);
                // Only UserNotAuth starts web authorization. Every other state returns true, and
                // the caller's second fetch sorts out the result.
                if (tick.State == LogonState.UserNotAuth)
                {
                    //进入帐号授权登录过程，
                    string UserCookieUrl = _UrlCookie + Pro.Common.MyTools.NewGuid().ToLower();

                    //设置访问URL
                    NowUserName = _LoginModel.AccountName;
                    // Stored before the page is shown so the DocumentCompleted handler can prefill
                    // the form.
                    NowPassword = _LoginModel.AccountPassword;

                    //显示WEB授权帐号窗口
                    ShowOAuthWeb(UserCookieUrl);

                    //启动Auth授权登录账号
                    return Auth_Login(UserCookieUrl);
                }
                //账号已经存在，已经过Auth验证了，直接是用户密码错误，或者没有权限
                else
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                PlatformSogouLog.PlatformSogou.Print.Error(@"账号过程二次验证出错", ex);
                return false;
            }
        }
        /// <summary>
        /// 显示OAUTH协议的WEB
        /// </summary>
        private void ShowOAuthWeb(string UserCookieUrl)
        {
            try
            {
                //产生secret值
                string action = "login";
                // Milliseconds since 1970-01-01 08:00 measured against local time. For example, a
                // local time of 1970-01-01 08:00:01 gives "1000".
                string ct = ((long)new TimeSpan(DateTime.Now.Ticks - new System.DateTime(1970, 1, 1, 8, 0, 0).Ticks).TotalMilliseconds).ToString();
                string uniqueid = UserCookieUrl;
                string returnurl = "WeCanPass";
                string token = "YOUR_TOKEN";
                string secretKey = "YOUR_SECRET_KEY";

                // The signature input joins the fields in this fixed order; CalcSHA1 lowercases it
                // before hashing.
                string seckey = action + ct + uniqueid + returnurl + token + secretKey;
                string md5secret = CalcSHA1(seckey);

                //组合访问URL
                string Url = string.Format(@"https://stillfile.sogou.com/join/oauth1.9/index.php?action={0}&ct={1}&uniqueid={2}&return_url={3}&userip=127.0.0.1&token={4}&secret={5}", action, ct, uniqueid, System.Web.HttpUtility.UrlEncode(returnurl), token, md5secret);

                //异步执行操作
                this.Dispatcher.Invoke(new Action(() =>
                {
                    //显示WEB访问
                    LoginBrowser.ScriptErrorsSuppressed = false;
                    LoginBrowser.IsWebBrowserContextMenuEnabled = false;
                    // Setting Url starts navigation, and DocumentCompleted fires when the page has
                    // loaded.
                    LoginBrowser.Url = new Uri(Url);

                    //回到主线程界面
                    NormalGrid.Visibility = Visibility.Collapsed;
                    // Hides the form and shows the browser panel; the login worker switches them
                    // back after Login_Check returns.
                    OAuthGrid.Visibility = Visibility.Visible;
                }));
            }
            catch (Exception ex)
            {
                PlatformSogouLog.PlatformSogou.Print.Error(@"显示OAUTH有问题", ex);
            }
        }
        /// <summary>
        /// 验证授权协议是否过去
        /// </summary>
        /// <param name="UserCookieUrl">用户唯一ID值</param>
        private bool Auth_Login(string UserCookieUrl)
        {
            try
            {
                Jwsem.MainSDK.V2.Api.StateService _Api = new Jwsem.MainSDK.V2.Api.StateService();
                Jwsem.MainSDK.V2.MyModels.State.QueueStatus _Parm = new Jwsem.MainSDK.V2.MyModels.State.QueueStatus();
                _Parm.uniqueid = UserCookieUrl;
                // The previous attempt's id is sent for removal, and then the current id is
                // remembered for the next attempt.
                _Parm.removeid = StrRemoveID;
                StrRemoveID = UserCookieUrl;

                Jwsem.MainSDK.V2.Result<Jwsem.MainSDK.V2.MyModels.State.ResQueueStatus> _Res = null;
                // At most five calls, with a one-second sleep after each unsuccessful one,
                // including the last, so a failing poll takes about five seconds.
                for (int clickindex = 0; clickindex < 5; clickindex++)
                {
                    _Res = _Api.QueueStatus(_Parm);
                    if (_Res.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.Success)
                        break;
                    else
                        System.Threading.Thread.Sleep(1000);
                }

                //执行成功
                if (_Res.status == Jwsem.MainSDK.V2.MyEnums.ResutStatus.Success && _Res.body.state == 2)
                {
                    // Authorization counts only if the last call succeeded and its body state
                    // equals 2. A successful call with any other state stops the polling and
                    // returns false.
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                PlatformSogouLog.PlatformSogou.Print.Error("The program produces exceptions.", ex);
                // Any exception while polling counts as not authorized.
                return false;
            }
        }
        /// <summary>
        /// 将数据返回给对方
        /// </summary>
        /// <param name="bol">基本校验成功</param>
        private void SetLoginResult(bool bol)
        {
            //通知主线程
            ReturnResult = bol;
            // Invoke is synchronous, so the window has closed, and its Closing handler has run,
            // before this method returns to the worker.
            this.Dispatcher.Invoke(new Action(() => {

                this.Close();

            }));
        }
        /// <summary>
        /// 设置验证错误
        /// </summary>
        /// <param name="strdisplay"></param>
        private void SetErrorMeesge(string strdisplay)
        {
            // BeginInvoke only queues the update, so the label may change after the worker
            // continues. Hiding the link clears one that an earlier return code of 2 showed.
            this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.MyULogon.Button_AddLink.Visibility = Visibility.Collapsed;
                    this.MyULogon.Label_Error.Content = strdisplay;
                }));
        }
        /// <summary>
        /// 添加账号
        /// </summary>
        private void Button_AddLink_Click(object sender, RoutedEventArgs e)
        {
            //打开链接
            try
            {
                // Opens the page in the system's default browser through the shell.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(@"http://addsellernick.helper.sellgood.taobao.com/") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // Failure to start the browser is only logged.
                PlatformSogouLog.PlatformSogou.Print.Error("The program produces exceptions.", ex);
            }
        }

        /// <summary>
        /// SHA1加密计算,40个字符
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string CalcSHA1(string content)
        {
            byte[] tmpByte;
            // Encoding.Default depends on the system, so hashes of non-ASCII text can differ
            // between machines.
            System.Text.Encoding _Encoding = System.Text.Encoding.Default;
            // The whole input is lowercased, token and key included, so letter case in any part
            // never changes the hash.
            tmpByte = _Encoding.GetBytes(content.ToLower());
            System.Security.Cryptography.SHA1CryptoServiceProvider mMD5 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            byte[] md5Byte = mMD5.ComputeHash(tmpByte);
            StringBuilder strSB = new StringBuilder();
            for (int i = 0; i < md5Byte.Length; i++)
            {
                // Each of the 20 SHA-1 bytes becomes two lowercase hex digits, which gives 40
                // characters.
                strSB.Append(md5Byte[i].ToString("x2"));
            }
            return strSB.ToString().ToLower();
        }
    }
}
