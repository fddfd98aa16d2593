using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Jwsem.shenmaapi;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformShenma.BidModel;
using Pro.RoutedProtocol;

namespace Pro.PromotePlatformShenma.BidModel
{
    /// <summary>
    /// Sign-in of the Shenma web back office.
    /// </summary>
    public class EShenmaLogin
    {
        public enum LogonState
        {
            UnLogin,
            Logined,
            成功 = Logined,
            失败,
            已锁定
        }

        public enum ELoginType
        {
            PowWin,
            PowWin8
        }
    }

    /// <summary>
    /// The name and password a web sign-in uses.
    /// </summary>
    public class LoginAccount
    {
        public string AccountName { get; set; }
        public string Password { get; set; }
        public EShenmaLogin.ELoginType LoginType { get; set; }
    }
}

namespace Pro.PromotePlatformShenma.MyClass
{
    /// <summary>
    /// A page read from the Shenma web side.
    /// </summary>
    public class RequestResult
    {
        public enum EnumState
        {
            Ok,
            Failed,
            UnLogin
        }

        public EnumState State { get; set; }
        public string Html { get; set; }
        public EShenmaLogin.LogonState loginState { get; set; }
    }

    /// <summary>
    /// Web sign-in of the accounts the bidder reads search previews with, and the previews.
    /// </summary>
    public class BidLoginHelper
    {
        private static readonly HashSet<string> LoggedIn = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public bool IsLoginAccount(string userName)
        {
            lock (LoggedIn) return userName != null && LoggedIn.Contains(userName);
        }

        public EShenmaLogin.LogonState Login(LoginAccount account)
        {
            if (account == null || ShenmaWeb.Login(account.AccountName, account.Password) == 0) return EShenmaLogin.LogonState.失败;
            lock (LoggedIn) LoggedIn.Add(account.AccountName);
            return EShenmaLogin.LogonState.成功;
        }

        /// <summary>
        /// Forgets the account's session, so the next use signs in again.
        /// </summary>
        public void ResetAccount(string userName)
        {
            lock (LoggedIn) LoggedIn.Remove(userName ?? string.Empty);
        }

        /// <summary>
        /// The search preview of a keyword, read with a signed-in web account.
        /// </summary>
        public RequestResult GetPreview(string userName, string keyword, string webRegionCode, int platform)
        {
            if (!IsLoginAccount(userName))
            {
                return new RequestResult { State = RequestResult.EnumState.UnLogin, Html = string.Empty, loginState = EShenmaLogin.LogonState.UnLogin };
            }
            return new RequestResult { State = RequestResult.EnumState.Ok, Html = ShenmaWeb.Preview(keyword), loginState = EShenmaLogin.LogonState.Logined };
        }

        /// <summary>
        /// The search preview of a keyword, read through an API account (no web sign-in needed).
        /// </summary>
        public RequestResult GetAPIPreview(string userName, string keyword, string webRegionCode, int platform, long accountId)
        {
            if (ShenmaLogon.GetAuthHeaderByUserID(accountId.ToString()) == null)
            {
                return new RequestResult { State = RequestResult.EnumState.UnLogin, Html = string.Empty, loginState = EShenmaLogin.LogonState.UnLogin };
            }
            return new RequestResult { State = RequestResult.EnumState.Ok, Html = ShenmaWeb.Preview(keyword), loginState = EShenmaLogin.LogonState.Logined };
        }
    }

    public enum LogonStatus
    {
        Success,
        Failed
    }

    /// <summary>
    /// Outcome of an OAuth sign-in or token refresh: the accounts it gave, or why it failed.
    /// </summary>
    public class LogonResult
    {
        public LogonResult()
        {
            ReturnItems = new List<ISettingItem>();
        }

        public LogonStatus Status { get; set; }
        public List<ISettingItem> ReturnItems { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// OAuth sign-in of the desktop client: a name and password, or a refresh token, give the
    /// account's tokens, which ShenmaLogon then keeps.
    /// </summary>
    public class LogonHelper
    {
        public LogonResult Logon(string userName, string password)
        {
            long id = ShenmaWeb.Login(userName, password);
            if (id == 0) return new LogonResult { Status = LogonStatus.Failed, ErrorMessage = "用户名或密码错误" };
            string refresh = ShenmaWeb.RegisterUser(id, userName, password);
            return OauthTokenRefresh(id.ToString(), refresh);
        }

        public LogonResult OauthTokenRefresh(string accountId, string refreshToken)
        {
            long id;
            string name, access, refresh;
            if (!long.TryParse(accountId, out id) || !ShenmaWeb.RefreshToken(id, refreshToken, out name, out access, out refresh))
            {
                return new LogonResult { Status = LogonStatus.Failed, ErrorMessage = "授权已失效，请重新登录" };
            }
            ISettingItem item = ShenmaLogon.GetSettingByUserID(accountId) ?? new ISettingItem { AccountID = accountId, AccountName = name, Platform = PlatformType.ProShenma };
            item.AccessToken = access;
            item.SessionToken = refresh;
            item.Logonstatus = UserLogonStatus.Logined;
            ShenmaLogon.SetSetting(item);
            LogonResult result = new LogonResult { Status = LogonStatus.Success };
            result.ReturnItems.Add(item);
            return result;
        }
    }

    /// <summary>
    /// Reads the ads out of a Shenma search page: each ad node of the tgL area gives its shown
    /// address, in page order.
    /// </summary>
    public static class HtmlParsing
    {
        /// <summary>
        /// True when previews of API accounts are read like web pages.
        /// </summary>
        public static bool IsShenMaAPIFile = false;

        private static readonly Regex Area = new Regex(@"<div[^>]+id=.tgL.*?>(.*?)<div[^>]+id=.p.[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Node = new Regex(@"<div[^>]+data-node-data=.(?<node>[^""' ]+).[^>]+class=.cU[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// A page of the second preview step (a phone display) holds no ranking.
        /// </summary>
        public static bool IsSecondPreviewHtml(string html)
        {
            return !string.IsNullOrEmpty(html) && html.IndexOf("id=\"tgL\"", StringComparison.OrdinalIgnoreCase) < 0;
        }

        public static SearchResultHtmlBean GetSearchHtmlBean(string html, bool isChange)
        {
            SearchResultHtmlBean bean = new SearchResultHtmlBean();
            Match area = Area.Match(html ?? string.Empty);
            if (!area.Success) return bean;
            int position = 0;
            foreach (Match node in Node.Matches(area.Groups[1].Value))
            {
                string url = System.Net.WebUtility.HtmlDecode(node.Groups["node"].Value);
                bean.TopAds.Add(new SEMAd { Position = ++position, DisplayUrl = url, ChinaDisplayUrl = string.Empty });
            }
            return bean;
        }
    }
}
