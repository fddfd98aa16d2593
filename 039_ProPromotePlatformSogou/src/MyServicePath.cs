/*
 * Logs in to the Sogou platform through UserLogin, runs its FourStep search and sorts the returned
 * HTML into a normal results page, an expired session or a failure. On an expired session it
 * removes cached cookies from the shared UserLogin.dicCookies, under a lock. GetLogonModel runs
 * the interactive web login through the replaceable WebLogon delegate and maps LogonState to
 * EState. IsLogon only checks whether any cookies are cached. Thin wrappers hand HTML to
 * HtmlParsing and PostionAdOperator, with separate mobile variants, and private regex helpers pull
 * values out of page scripts.
 */
using log4net;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace Pro.PromotePlatformSogou
{
    /// <summary>
    /// 处理登录搜狗的一系列操作
    /// </summary>
    public static class MyServicePath
    {
        #region ----------------------常量-----------------------

        /// <summary>
        /// 登录搜狗平台login_b层是否存在锁对象
        /// </summary>
        public static readonly object Lock_Cookies_logon = "SogouClearCookie";

        #endregion

        #region ----------------------方法-----------------------

        /// <summary>
        /// 四部登录并搜索 返回源代码
        /// </summary>
        /// <returns></returns>
        public static HtmlResult LoginService(string username, string password, string keyword, string webcode, string citycode, bool isMobile)
        {
            // Disposed when the method returns. A new LoginContext is set before Login because
            // Login reports its outcome through the State field of that context.
            using (UserLogin loginHelper = new UserLogin())
            {
                loginHelper.loginContext = new LoginContext();
                string geturl = string.Empty;

                //进行登录 成功后保存Cookies
                loginHelper.Login(username, password, true, false, false);
                // If the login fails, no search is made and an empty Html is returned.
                if (loginHelper.loginContext.State == LogonState.Success)
                {
                    // Runs only after a successful login and before each FourStep request.
                    RequestThrottling.RateLimiter.Throttle();//平台操作预检

                    //进行四部 搜索页面
                    LoginContext logonContext = loginHelper.FourStep(loginHelper.loginContext, keyword, webcode, citycode, isMobile);
                    // FourStep returns its own context, whose HtmlContent holds the fetched page.
                    if (logonContext.State == LogonState.Success)
                    {
                        geturl = logonContext.HtmlContent;
                        // The order of checks matters. A page that has the header and
                        // wrapper/mainBody blocks counts as success even if it also holds a
                        // login_b div. Only pages that fail that test are checked for an expired
                        // session.
                        if (MyServicePath.ValidateGetHtml(geturl, isMobile))//验证是否正常的网页
                        {
                            loginHelper.loginContext.State = LogonState.Success;
                            return new HtmlResult() { Html = geturl, State = loginHelper.loginContext.State };
                        }
                        else if (MyServicePath.ValidateLogonSession(geturl))
                        {
                            //session过期  清除Cookie
                            ClearCookiesCollection(loginHelper.loginContext.UserName);//清除相关的内存缓存
                            // The cookies are cleared so that the next login starts a new session
                            // instead of reusing the expired one.
                            loginHelper.loginContext.State = LogonState.Failure;
                        }
                        else
                        {
                            loginHelper.loginContext.State = LogonState.Failure;
                        }
                        // The HTML is returned even on failure, so the caller can inspect what was
                        // fetched.
                        return new HtmlResult() { Html = geturl, State = loginHelper.loginContext.State };
                    }
                    else
                    {
                        // geturl is still empty at this point, since it is only set after a
                        // successful FourStep.
                        return new HtmlResult() { Html = geturl, State = LogonState.Failure };
                    }
                }
                else
                {
                    return new HtmlResult() { Html = geturl, State = LogonState.Failure };
                }
            }

        }

        /// <summary>
        /// With zero or one cached entry, the whole dictionary is cleared, even if that entry
        /// belongs to another user. For example, {"a"} with username "b" ends empty. With two or
        /// more entries, only this user's entry is removed, if present.
        /// </summary>
        private static void ClearCookiesCollection(string username)
        {
            // This only excludes other code that locks the same object. IsLogon reads the
            // dictionary without taking it.
            lock (Lock_Cookies_logon)
            {
                if (UserLogin.dicCookies.Count <= 1)
                {
                    UserLogin.dicCookies.Clear();
                }
                else
                {
                    if (UserLogin.dicCookies.ContainsKey(username))
                        UserLogin.dicCookies.Remove(username);
                }
            }
        }
        /// <summary>
        /// 获取文本之中的值
        /// </summary>
        /// <param name="script"></param>
        /// <returns></returns>
        private static string GetSUVExpire(string script)
        {
            // A failed match still yields a group whose Value is an empty string, so an absent
            // pattern returns "" rather than null. The same holds for the other group extractors
            // below.
            Regex regex = new Regex("document.cookie=\"SUV=\".*?expires=(?<expires>[^;]*?);", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(script);
            return match.Groups["expires"].Value.ToString();
        }
        /// <summary>
        /// 验证是否有下一步链接
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static bool isNextLocation(string html)
        {
            // Matches an anchor whose id is written with single quotes only; id="go" does not
            // match.
            Regex regex = new Regex("<a[^>]*id='go'[^>]*?>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return regex.IsMatch(html);
        }
        /// <summary>
        /// 获取第二条脚本的值
        /// </summary>
        /// <param name="script"></param>
        /// <returns></returns>
        private static string GetSecondScript(string script)
        {
            Regex regex = new Regex("var.*?t='pid=(?<pid>[^']*?)'", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(script);
            return match.Groups["pid"].Value.ToString();
        }
        /// <summary>
        /// 获取要设置的cookie值
        /// </summary>
        /// <param name="script"></param>
        /// <returns></returns>
        private static string GetCookieValue(string script)
        {
            Regex regex = new Regex("date.setTime.*?document.cookie = \"SNUID=(?<cookie>[^;]*?);", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(script);
            return match.Groups["cookie"].Value.ToString();
        }
        /// <summary>
        /// 页面抓取是否成功的验证
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static bool ValidateGetHtml(string html, bool ismobile)
        {
            Regex regex = null;
            // Mobile pages must have a header div followed later by a mainBody div, and desktop
            // pages a header div followed by a wrapper div. Singleline lets .*? span line breaks.
            // A null html throws from Match.
            if (ismobile)
            {
                regex = new Regex("<div[^>]*class=\"header\"[^>]*>.*?</div>.*?<div[^>]*class=\"mainBody\"[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            else
            {
                regex = new Regex("<div[^>]*class=\"header\"[^>]*>.*?</div>.*?<div[^>]*class=\"wrapper\"[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            Match match = regex.Match(html);
            if (match.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 验证SESSION是否过期
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static bool ValidateLogonSession(string html)
        {
            // A login_b div in the page marks the session as expired for LoginService.
            Regex regex = new Regex("<div[^>]*id=\"login_b\"[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(html);
            if (match.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool ValidateLogonSession2(string html)
        {
            Regex regex = new Regex("<head[^>]*>.*?</head>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(html);
            // A failed Match has Length 0, so this returns true when the page has no head element.
            if (match.Length == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获得Script下面的连接网址
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static string GetScriptPath(string html, string keyword)
        {
            string path = string.Empty;
            // Takes the first document.location.href assigned inside a script block.
            Regex regex = new Regex("<script>.*?document.location.href = \"(?<path>[^\"]*?)\"", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regex.Match(html);
            path = match.Groups["path"].Value.ToString();

            if (!string.IsNullOrEmpty(path))
            {
                Regex regex1 = new Regex("query=[^&]*?&", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                // Rewrites every "query=...&" with the URL-encoded keyword. For example,
                // "?query=old&ie=utf8" with keyword "a b" becomes "?query=a+b&ie=utf8". A query
                // parameter at the end of the URL, with no trailing &, is left unchanged.
                path = regex1.Replace(path, ("query=" + HttpUtility.UrlEncode(keyword) + "&"));
            }

            return path;
        }
        /// <summary>
        /// 搜索结果转换成完整可访问性连接地址
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        private static string EncodeHttpUrl(string url, string keyword)
        {
            string path = string.Empty;
            // A null or empty url gives an empty string instead of being passed through.
            if (!string.IsNullOrEmpty(url))
            {
                Regex regex1 = new Regex("query=[^&]*?&", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                path = regex1.Replace(url, ("query=" + HttpUtility.UrlEncode(keyword) + "&"));
            }
            return path;
        }

        /// <summary>
        /// 获得搜索结果
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static SearchResultHtmlBean GetAdSearchBean(string html)
        {
            SearchResultHtmlBean tempSearchResultBean = null;
            // Parsing is left entirely to HtmlParsing; GetAdSearchBeanMobile below uses its mobile
            // parser for mobile pages.
            tempSearchResultBean = HtmlParsing.GetSearchHtmlBean(html);
            return tempSearchResultBean;
        }

        public static SearchResultHtmlBean GetAdSearchBeanMobile(string html)
        {
            SearchResultHtmlBean tempSearchResultBean = null;
            tempSearchResultBean = HtmlParsing.GetSearchHtmlBeanMobile(html);
            return tempSearchResultBean;
        }

        /// <summary>
        /// 获得广告位置
        /// </summary>
        /// <param name="tempSearchResultBean"></param>
        /// <param name="idearurl"></param>
        /// <returns></returns>
        public static MADPostion GetAdPostion(SearchResultHtmlBean tempSearchResultBean, List<string> idearurl)
        {
            MADPostion madPostion = null;
            // Matches the parsed results against the given idearurl list in PostionAdOperator. The
            // mobile variant below calls its mobile counterpart.
            madPostion = PostionAdOperator.GetSogouAdPostion(tempSearchResultBean, idearurl);
            return madPostion;
        }
        public static MADPostion GetAdPostionMobile(SearchResultHtmlBean tempSearchResultBean, List<string> idearurl)
        {
            MADPostion madPostion = null;
            madPostion = PostionAdOperator.GetSogouAdPostionMobile(tempSearchResultBean, idearurl);
            return madPostion;
        }

        #endregion

        /// <summary>
        /// GetLogonModel's web login (UserLogin.Login: the login page, the WindowLogon the user fills in,
        /// the SMS check): its outcome is left in the helper's loginContext. Where no window can open (a
        /// test on Linux) it is answered in the user's place.
        /// </summary>
        internal static Action<UserLogin, string, string, bool, bool> WebLogon = (loginHelper, username, password, isChange, isCancel) => loginHelper.Login(username, password, isChange, true, isCancel);

        /// <summary>
        /// 获得登陆模型
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="isChange">清除上面的状态信息</param>
        /// <param name="isCancel">是否可以取消,会提前关闭窗口</param>
        public static LogonModel GetLogonModel(string username, string password, bool isChange = true, bool isCancel = true)
        {
            // Any exception ends in a Fail model with the error logged, so callers get a model
            // back instead of an exception.
            try
            {
                LogonModel logonModel = new LogonModel();
                using (UserLogin loginHelper = new UserLogin())
                {
                    loginHelper.loginContext = new LoginContext();
                    //不管是否登录成功都继续后续的操作 
                    WebLogon(loginHelper, username, password, isChange, isCancel);
                    if (loginHelper.loginContext.State == LogonState.Success)
                    {
                        // When the caller gave no username or password, the credentials reported
                        // come from loginContext. That is the account that was actually logged in
                        // through the window.
                        if (String.IsNullOrEmpty(username) || String.IsNullOrEmpty(password))
                        {
                            logonModel.AccountName = loginHelper.loginContext.UserName;
                            logonModel.AccountPassword = loginHelper.loginContext.Password;
                            logonModel.State = EState.Succeed;
                        }
                        else
                        {
                            logonModel.AccountName = username;
                            logonModel.AccountPassword = password;
                            logonModel.State = EState.Succeed;
                        }
                    }
                    else if (loginHelper.loginContext.State == LogonState.Cancel)
                    {
                        // A cancelled login is reported apart from a failure, so callers can tell
                        // the two apart.
                        logonModel.State = EState.Cancel;
                    }
                    else
                    {
                        logonModel.State = EState.Fail;
                    }
                    return logonModel;
                }
            }
            catch (Exception ex)
            {
                LogonModel logonModel = new LogonModel();
                logonModel.State = EState.Fail;
                MyLog.PromotePlatformSogou.Print.Error("单独登录搜狗平台发出错误:" + ex.ToString());
                return logonModel;
            }

        }

        /// <summary>
        /// 判断是否平台是否登录  用于签到或平台操作之前使用
        /// </summary>
        /// <returns></returns>
        public static bool IsLogon()
        {
            UserLogin loginHelper = new UserLogin();
            loginHelper.loginContext = new LoginContext();

            // The result depends only on whether dicCookies has any entry. It does not say which
            // account the entry belongs to or whether that session is still valid.
            if (UserLogin.dicCookies.Count <= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


    }
}
