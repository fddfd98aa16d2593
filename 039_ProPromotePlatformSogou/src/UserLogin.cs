/*
 * Signs in to the Sogou promotion platform and fetches ad preview pages with the resulting
 * session. Login first reuses cookies cached by user name in the static dicCookies. Otherwise
 * FirstStep loads the home page, RegexUrl pulls out the login form action, the captcha URL and the
 * hidden fields, and GetLogonResult shows a modal WindowLogon on the UI thread to finish. A
 * PhoneLogin outcome opens a modal USmsValidate dialog instead. Results land in loginContext,
 * which must be set before Login runs, and FourStep uses its cookies to request the desktop or
 * mobile preview HTML.
 */
using System;
using System.Net;
using System.Text;
using System.Windows;
using Pro.Log;
using System.Web;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Pro.PromotePlatformSogou
{
    internal class UserLogin : IDisposable
    {
        #region 网站链接
        /// <summary>
        /// Process-wide cache of session cookies keyed by user name, shared by every instance. It
        /// is written only while a Login call holds lock_LogonCookie, so a later Login for a cached
        /// name skips both the network and the dialog.
        /// </summary>
        public static Dictionary<string, CookieCollection> dicCookies = new Dictionary<string, CookieCollection>();

        /// <summary>
        /// Home page fetched by FirstStep to obtain the login form.
        /// </summary>
        private const string SOGOU_HOST = "http://xuri.p4p.sogou.com";

        /// <summary>
        /// Format slots are filled by FourStep: {0} is the URL-encoded keyword, {1} the province
        /// code and {2} the city code. The page number is fixed at 1.
        /// </summary>
        private const string SOGOU_PREVIEW = "http://xuri.p4p.sogou.com/tool/adlive/previewPage.action?adKey={0}&page=1&province={1}&city={2}";

        /// <summary>
        /// Mobile variant of the preview address, chosen when FourStep's ismobile is true. The slot
        /// order is the same.
        /// </summary>
        private const string SOGOU_PREVIEWMOBILE = "http://xuri.p4p.sogou.com/tool/adlive/previewMobilePage.action?adKey={0}&page=1&province={1}&city={2}";
        #endregion

        #region 登录参数
        /// <summary>
        /// A static object serves as the monitor, so Login calls from all instances run one at a
        /// time, including the modal dialogs they open.
        /// </summary>
        private static readonly object lock_LogonCookie = "Pro.PromotePlatformSogou.WindowLogon.Cookie";
        /// <summary>
        /// Must be non-null before Login runs, because Login reads and writes its fields without
        /// checking. Dispose clears it.
        /// </summary>
        public LoginContext loginContext { get; set; }
        /// <summary>
        /// Cookies that seed the first request; FirstStep sets this to the caller's cookies or to a
        /// fresh collection.
        /// </summary>
        public CookieCollection FirstCookies { get; set; }

        /// <summary>
        /// Companion to dicCookies that keeps the whole context, so a cache hit can restore the
        /// user name and password as well as the cookies.
        /// </summary>
        public static Dictionary<string, LoginContext> temploginContext = new Dictionary<string, LoginContext>();
        #endregion

        /// <summary>
        /// Fills loginContext with a session for username. Unless isGetModel is true, a cached
        /// entry for that name is reused; failing that, the first cached session of any name is
        /// taken. isChange and isCancel travel on the LogonResult to the login window. State ends
        /// as Success, Cancel or Failure.
        /// </summary>
        public void Login(string username, string password, bool isChange = true, bool isGetModel = false, bool isCancel = true)
        {
            lock (lock_LogonCookie)
            {
                if (!isGetModel)
                {
                    // This branch reads temploginContext under the same key, which is filled at
                    // the same time as dicCookies when a login succeeds with a non-empty name.
                    if (!string.IsNullOrEmpty(username) && UserLogin.dicCookies.ContainsKey(username))
                    {
                        this.loginContext.State = LogonState.Success;
                        this.loginContext.Cookies = UserLogin.dicCookies[username];
                        this.loginContext.Password = temploginContext[username].Password;
                        this.loginContext.UserName = temploginContext[username].UserName;
                        return;
                    }
                    // The loop body returns on the first key. When username is empty or not
                    // cached, one cached session is picked whatever its name, and its password is
                    // not restored.
                    foreach (string userName in UserLogin.dicCookies.Keys)
                    {
                        this.loginContext.State = LogonState.Success;
                        this.loginContext.Cookies = UserLogin.dicCookies[userName];
                        this.loginContext.UserName = userName;
                        return;
                    }
                }
                // A fresh login reuses any cookies already on loginContext as the seed for the
                // first request.
                LogonResult context = new LogonResult();
                context.cookieLogon = this.loginContext.Cookies;
                context.UserName = username;
                context.Password = password;
                LogonResult page = this.FirstStep(context);
                // FirstStep reports OK only when the home page loaded and both the form action and
                // the captcha URL were found.
                if (page.state == HttpStatusCode.OK)
                {
                    // Holds the SMS-dialog callback that is marshalled to the UI thread in the
                    // PhoneLogin case.
                    Action action = null;
                    page.IsChange = isChange;
                    page.IsCancel = isCancel;
                    // Blocks until the user closes the WindowLogon dialog; that window's result
                    // decides which branch runs.
                    LogonResult cookieResult = this.GetLogonResult(page);
                    switch (cookieResult.logon_State)
                    {
                        case LogonState.Success:
                            // Copies the window's session into the context and caches it under the
                            // requested name, not under cookieResult.UserName, so a later call
                            // finds it by the same key.
                            this.loginContext.Cookies = cookieResult.cookieLogon;
                            this.loginContext.UserName = cookieResult.UserName;
                            this.loginContext.Password = cookieResult.Password;
                            if (!string.IsNullOrEmpty(username))
                            {
                                UserLogin.dicCookies[username] = this.loginContext.Cookies;
                            }
                            this.loginContext.State = LogonState.Success;
                            if (username != null)
                            {
                                temploginContext[username] = this.loginContext;
                            }

                            break;
                        case LogonState.Cancel:
                            this.loginContext.State = LogonState.Cancel;
                            break;
                        // The server asked for phone verification, so the SMS dialog runs on the
                        // UI thread while this thread still holds the lock.
                        case LogonState.PhoneLogin:
                            System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
                            if (action == null)
                            {
                                action = () =>
                                {
                                    try
                                    {
                                        // The dialog receives the LogonResult returned by the
                                        // login window, which carries the session to verify.
                                        USmsValidate uSmsValidate = new USmsValidate(cookieResult);
                                        // An owner is set only when a main window exists and is
                                        // not itself an SMS dialog, which ties this modal dialog
                                        // to the main window.
                                        if (Application.Current.MainWindow != null && Application.Current.MainWindow.GetType() != typeof(USmsValidate))
                                        {
                                            uSmsValidate.Owner = Application.Current.MainWindow;
                                        }
                                        uSmsValidate.ShowDialog();
                                        // Only SMSSuccess counts as success; any other state marks
                                        // the login failed and logs a retry message.
                                        if (uSmsValidate.SmsResult.SmsResultState == SMSState.SMSSuccess)
                                        {
                                            this.loginContext.Cookies = uSmsValidate.SmsResult.cookieLogon;
                                            this.loginContext.UserName = uSmsValidate.SmsResult.UserName;
                                            this.loginContext.Password = uSmsValidate.SmsResult.Password;
                                            if (!string.IsNullOrEmpty(username))
                                            {
                                                UserLogin.dicCookies[username] = this.loginContext.Cookies;
                                            }
                                            this.loginContext.State = LogonState.Success;
                                            temploginContext[username] = this.loginContext;

                                        }
                                        else
                                        {
                                            this.loginContext.State = LogonState.Failure;
                                            Pro.Log.MyLog.PromotePlatformSogou.Print.Error("网站手机登录有误,待重新登录...");
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        // Exceptions are logged and swallowed, leaving State
                                        // unchanged for the caller.
                                        Pro.Log.MyLog.PromotePlatformSogou.Print.Error("网站手机登录有误异常", exception);
                                    }
                                };
                            }
                            //把UI操作切换到主线程,这个方法会等到UI线程执行完毕才返回
                            dispatcher.Invoke(action);
                            break;
                        // Failure and any unlisted state both mark the login failed and log a
                        // message.
                        case LogonState.Failure:
                        default:
                            this.loginContext.State = LogonState.Failure;
                            Pro.Log.MyLog.PromotePlatformSogou.Print.Error("网站登录有误,待重新登录...");
                            break;
                    }
                }
                else
                {
                    // The home page or its form links could not be read.
                    this.loginContext.State = LogonState.Failure;
                    Pro.Log.MyLog.PromotePlatformSogou.Print.Error("sogou获取验证码地址错误!");
                }
            }
        }

        #region 重定向、获取登录ValidateCode、获取登录page_html、获取登录href页面
        /// <summary>
        /// Loads the home page with the seed cookies. On success it returns the same context
        /// object, filled with merged cookies, the form action, the captcha URL, the hidden fields
        /// and state OK. Every failure path, including exceptions and an empty page, returns a new
        /// LogonResult that carries only the NotFound state.
        /// </summary>
        private LogonResult FirstStep(LogonResult context)
        {
            LogonResult result = new LogonResult();
            // A null seed is replaced with an empty collection, so the request always gets a
            // cookie collection.
            if (context.cookieLogon == null)
            {
                FirstCookies = new System.Net.CookieCollection();
            }
            else
            {
                FirstCookies = context.cookieLogon;
            }
            string url = SOGOU_HOST;
            // NotFound is the default, so a null response leaves html empty and the method ends
            // with NotFound.
            HttpStatusCode statusCode = HttpStatusCode.NotFound;
            string html = string.Empty;
            try
            {
                using (HttpWebResponse response = MyHttpWebRequest.GetHttpWebResponse(FirstCookies, url, "GET", null, true))
                {
                    if (response != null)
                    {
                        statusCode = response.StatusCode;
                        if (statusCode != HttpStatusCode.OK)
                        {
                            return new LogonResult()
                            {
                                state = HttpStatusCode.NotFound
                            };
                        }
                        //把会话维持在上下文的cookieLogon中
                        context.cookieLogon = response.Cookies;
                        // Merges the seed cookies into the response cookies, so both the earlier
                        // and the new session values carry into the next step.
                        context.cookieLogon.Add(FirstCookies);
                        // Gzip bodies are decompressed by MyCompression; all other bodies are read
                        // as UTF-8 text.
                        if (string.Equals(response.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                        {
                            if (!"HEAD".Equals("GET", StringComparison.CurrentCultureIgnoreCase))
                            {
                                html = MyCompression.UNMakeGZipToString(response.GetResponseStream(), Encoding.UTF8);
                            }
                        }
                        else
                        {
                            using (StreamReader stream = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                            {
                                html = stream.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.PromotePlatformSogou.Print.Error("获取搜狗登录页面失败,请重新操作！" + ex.ToString());
                return new LogonResult()
                {
                    state = HttpStatusCode.NotFound
                };
            }
            #region 匹配链接地址(正则表达式匹配HTML元素)
            if (!string.IsNullOrEmpty(html))
            {
                string loginForm = string.Empty;
                string loginCodeUrl = string.Empty;
                Dictionary<string, string> hiddenDictionary = new Dictionary<string, string>();
                RegexUrl(html, ref loginForm, ref loginCodeUrl, ref hiddenDictionary);
                // Both the form action and the captcha URL are required. Missing hidden fields do
                // not cause a failure here.
                if (loginForm == string.Empty || loginCodeUrl == string.Empty)
                {
                    return new LogonResult()
                    {
                        state = HttpStatusCode.NotFound
                    };
                }
                context.HiddenDictionary = hiddenDictionary;
                context.NextUrl = loginForm;
                context.ValidateCodeUrl = loginCodeUrl;
                context.state = HttpStatusCode.OK;
                result = context;
                return result;
            }
            return new LogonResult()
            {
                state = HttpStatusCode.NotFound
            };
            #endregion
        }

        /// <summary>
        /// Extracts three things from the login page: the captcha image from the img whose tag
        /// contains validateCodeImg, the form action from the form tag containing accountFBean, and
        /// the hidden inputs named lt, execution and _eventId. Results come back through ref
        /// parameters. Whenever an img or form list is missing, both URLs are reset to empty, which
        /// FirstStep treats as failure.
        /// </summary>
        private void RegexUrl(string aHtml, ref string href, ref string validCodeUrl, ref Dictionary<string, string> dicHiddenInfo)
        {
            #region 匹配链接地址
            if (string.IsNullOrEmpty(aHtml))
            {
                href = string.Empty;
                validCodeUrl = string.Empty;
                return;
            }
            List<string> imgContainers = Tools.HtmlElementMatch(aHtml, "img", "src");
            if (imgContainers == null || imgContainers.Count < 1)
            {
                href = string.Empty;
                validCodeUrl = string.Empty;
                return;
            }
            // Captures the attribute value, quoted or bare, in the group src, and \1 makes the
            // closing quote match the opening one. For example, <img id="validateCodeImg"
            // src="/code.jpg"> gives /code.jpg.
            string pattern = string.Format("<{0}[^>]*?{1}=(['\"\"]?)(?<src>[^'\"\"\\s>]+)\\1[^>]*>", "img", "src");
            Match imgMatch = Regex.Match(imgContainers.Find((string s) =>
            {
                return s.Contains("validateCodeImg");
            }) ?? string.Empty, pattern, RegexOptions.IgnoreCase);
            // The relative src is appended to the auth host, so /code.jpg becomes the host
            // followed by /code.jpg. No match gives an empty string.
            validCodeUrl = imgMatch.Success ? "https://auth.p4p.sogou.com" + imgMatch.Groups["src"].Value : string.Empty;

            List<string> formContainers = Tools.HtmlElementMatch(aHtml, "form", "action");
            if (formContainers == null || formContainers.Count < 1)
            {
                href = string.Empty;
                // The captcha URL is reset here as well, so a page without forms fails even when
                // the image was found.
                validCodeUrl = string.Empty;
                return;
            }
            pattern = string.Format("<{0}[^>]*?{1}=(['\"\"]?)(?<action>[^'\"\"\\s>]+)\\1[^>]*>", "form", "action");
            Match formMatch = Regex.Match(formContainers.Find((string s) =>
            {
                return s.Contains("accountFBean");
            }) ?? string.Empty, pattern, RegexOptions.IgnoreCase);
            // The action text is joined directly after the auth host's /login path, with no
            // separator added.
            href = formMatch.Success ? "https://auth.p4p.sogou.com/login" + formMatch.Groups["action"].Value : string.Empty;

            // Hidden inputs are picked by the literal text type="hidden" with double quotes, so
            // single-quoted or unquoted attributes are skipped.
            List<string> inputContainers = Tools.HtmlElementMatch(aHtml, "input", "value");
            foreach (string input in inputContainers.FindAll((string s) =>
            {
                return s.Contains("type=\"hidden\"");
            }))
            {
                pattern = string.Format("<{0}[^>]*?{1}=(['\"\"]?)(?<value>[^'\"\"\\s>]+)\\1[^>]*>", "input", "value");
                // This match has no IgnoreCase, so an upper-case VALUE attribute fails to match
                // and an empty string is stored.
                Match inputMatch = Regex.Match(input, pattern);
                if (input.Contains("name=\"lt\""))
                {
                    // Dictionary.Add throws if the page holds two hidden inputs with the same one
                    // of these names.
                    dicHiddenInfo.Add("lt", inputMatch.Groups["value"].Value);
                }
                if (input.Contains("name=\"execution\""))
                {
                    dicHiddenInfo.Add("execution", inputMatch.Groups["value"].Value);
                }
                if (input.Contains("name=\"_eventId\""))
                {
                    dicHiddenInfo.Add("_eventId", inputMatch.Groups["value"].Value);
                }
            }

            #endregion
        }
        #endregion

        #region 刷新预览页面
        /// <summary>
        /// Fetches the ad preview page for a keyword and region using the cookies in context, and
        /// returns a new LoginContext holding HtmlContent and Location on success. State is Failure
        /// for a null response, a non-OK status or an empty body. The passed context is only read,
        /// and request exceptions reach the caller.
        /// </summary>
        public LoginContext FourStep(LoginContext context, string keyword, string addresscode, string citycode, bool ismobile)
        {
            LoginContext result = new LoginContext();
            result.State = LogonState.Success;
            // The keyword is URL-encoded before formatting, while the province and city codes are
            // inserted as given.
            keyword = HttpUtility.UrlEncode(keyword);
            string url = string.Empty;
            if (!ismobile)
            {
                url = string.Format(UserLogin.SOGOU_PREVIEW, keyword, addresscode, citycode);
            }
            else
            {
                url = string.Format(UserLogin.SOGOU_PREVIEWMOBILE, keyword, addresscode, citycode);
            }
            string html = string.Empty;
            using (HttpWebResponse httpWebResponse = MyHttpWebRequest.GetHttpWebResponse(context.Cookies, url, "GET", null, false))
            {
                if (httpWebResponse != null)
                {
                    HttpStatusCode statusCode = httpWebResponse.StatusCode;
                    if (statusCode != HttpStatusCode.OK)
                    {
                        result.State = LogonState.Failure;
                        return result;
                    }
                    if (string.Equals(httpWebResponse.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                    {
                        html = MyCompression.UNMakeGZipToString(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                    }
                    else
                    {
                        using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
                        {
                            html = streamReader.ReadToEnd();
                        }
                    }
                    if (string.IsNullOrEmpty(html))
                    {
                        result.State = LogonState.Failure;
                        return result;
                    }
                    result.HtmlContent = html;
                    // Location records ResponseUri, the address that actually answered the
                    // request.
                    if (httpWebResponse.ResponseUri != null)
                    {
                        result.Location = httpWebResponse.ResponseUri.ToString();
                    }
                }
                else
                {
                    result.State = LogonState.Failure;
                    return result;
                }
            }
            return result;
        }
        #endregion

        #region 验证码部分

        /// <summary>
        /// Returns false when the HTML contains an input with id verificationCode, and true
        /// otherwise, so true means no such field was found.
        /// </summary>
        private bool isVerification(string html)
        {
            Regex regex = new Regex("<input[^>]*id=\"verificationCode\"[^>]*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Match match = regex.Match(html);
            if (match.Success)
            {
                return false;
            }
            return true;
        }


        #endregion

        #region 2017-7-17  新方法
        /// <summary>
        /// 获取登录结果
        /// </summary>
        /// <param name="context">context</param>
        /// <returns></returns>
        private LogonResult GetLogonResult(LogonResult context)
        {
            // Failure is preset so that, if the window cannot be created or shown, the returned
            // context still reports failure.
            context.logon_State = LogonState.Failure;


            // Falls back to the input context when the window throws before it produces a result.
            LogonResult tempLogonResult = context;
            //把UI操作切换到主线程
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // The window receives the context holding the form URL, the captcha URL and
                    // the hidden fields from FirstStep.
                    WindowLogon winLogon = new WindowLogon(context);
                    winLogon.Owner = Application.Current.MainWindow;//设置winLogon的父窗体为winMain
                    winLogon.ShowDialog(); //模态窗体
                    // The window's result replaces the input context, and its logon_State drives
                    // the switch in Login.
                    tempLogonResult = winLogon.WindowLogonResult;
                }
                catch (Exception ex)
                {
                    Pro.Log.MyLog.PromotePlatformSogou.Print.Error("搜狗用户登录异常(GetLogonResult):", ex);
                }
            }));
            return tempLogonResult;
        }
        #endregion

        #region IDisposable
        private bool isDisposed = false;
        /// <summary>
        /// The finalizer passes false, so it touches no managed state.
        /// </summary>
        ~UserLogin()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Finalization is suppressed first; disposing only drops the loginContext reference.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        private void Dispose(bool isDisposing)
        {
            if (!this.isDisposed)
            {
                if (isDisposing)
                {
                    if (this.loginContext != null)
                    {
                        this.loginContext = null;
                    }
                }
            }
            // The flag is set outside the check, so repeated calls leave it true and do nothing
            // else.
            this.isDisposed = true;
        }
        #endregion
    }
}
