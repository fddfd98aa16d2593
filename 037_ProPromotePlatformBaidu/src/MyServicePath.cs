using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Pro.Bll;
using Pro.PlatformBaidu;
using RequestResult = Pro.ProBiddingAd.Common.RequestResult;
using Pro.ProjectInterfaces;
using StandIns.Baidu;

namespace Pro.PromotePlatformBaidu
{
    /// <summary>
    /// 登录结果：账户、密码与登录的完成状态
    /// </summary>
    public class LogonModel
    {
        /// <summary>
        /// NotCache (the platform refused the name or password) is FinishTree, the root account manager's name, where it stops.
        /// </summary>
        public enum EState
        {
            None, FinishBoth, FinishTree, NotCache = FinishTree, No, Error, Succee, NotLogon
        }

        public string AccountName { get; set; }
        public string AccountPassword { get; set; }
        public ELoginType LoginType { get; set; }
        /// <summary>
        /// 登录成功后的百度用户 ID
        /// </summary>
        public long Ucid { get; set; }
        public EState State { get; set; }
    }

    /// <summary>
    /// 凤巢登录方式：自动登录，或弹出登录窗口由用户登录
    /// </summary>
    public enum ELoginType
    {
        NormalLogin,
        HandLogin
    }

    /// <summary>
    /// 登录状态文件的设置：IsNoLoginFile 为真时不使用保存的登录状态
    /// </summary>
    public static class MAccountCookieConfig
    {
        public static bool IsNoLoginFile = false;
    }

    /// <summary>
    /// 百度推广平台上的操作：登录、实况（推广预览）页面、解析推广结果
    /// </summary>
    public static class MyServicePath
    {
        private static readonly HashSet<string> logons = new HashSet<string>();

        /// <summary>
        /// 账户是否已登录凤巢
        /// </summary>
        public static bool IsLogon(string accountName)
        {
            lock (logons) { return logons.Contains(accountName); }
        }

        /// <summary>
        /// 登录凤巢；成功时为 Succee，带回百度用户 ID
        /// </summary>
        public static LogonModel Logon(LogonModel logon)
        {
            if (!BaiduAdPlatform.Logon(logon.AccountName, logon.AccountPassword))
            {
                logon.State = LogonModel.EState.Error;
                return logon;
            }
            lock (logons) { logons.Add(logon.AccountName); }
            Pro.API.Baidu.Model.MAccountInfo account = BaiduAdPlatform.Get<Pro.API.Baidu.Model.MAccountInfo>(logon.AccountName).FirstOrDefault();
            logon.Ucid = account == null ? 0 : account.userId;
            logon.State = LogonModel.EState.Succee;
            return logon;
        }

        /// <summary>
        /// 清除账户的登录
        /// </summary>
        public static void DeleteLogon(string accountName)
        {
            lock (logons) { logons.Remove(accountName); }
        }

        /// <summary>
        /// The login window: writes the name and password typed into the credential (the name can be
        /// changed only when isChange, the bool, is set); false when it was cancelled.
        /// </summary>
        public static Func<System.Net.NetworkCredential, bool, bool> AskLogon = (typed, isChange) => Pro.PromotePlatformQH360.LogonWindow.Ask("百度推广账户登录", typed, isChange);

        /// <summary>
        /// 登录百度推广；密码为空时用已登记的密码，仍缺账户名或密码时弹出登录窗口（取消时为 FinishBoth）；
        /// 平台认可账户与密码时为 Succee，否则为 NotCache
        /// </summary>
        public static LogonModel Logon(string accountName, string password, bool isChange)
        {
            LogonModel model = new LogonModel() { AccountName = accountName, AccountPassword = password };
            if (string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(accountName))
            {
                lock (BaiduGlobal.CurrentUserList) { model.AccountPassword = BaiduGlobal.CurrentUserList.Where(a => a.AccountName == accountName).Select(a => a.AccountPassword).FirstOrDefault(); }
            }
            if (string.IsNullOrEmpty(model.AccountName) || string.IsNullOrEmpty(model.AccountPassword))
            {
                System.Net.NetworkCredential typed = new System.Net.NetworkCredential(model.AccountName, model.AccountPassword);
                if (!AskLogon(typed, isChange) || string.IsNullOrEmpty(typed.UserName) || string.IsNullOrEmpty(typed.Password))
                {
                    model.State = LogonModel.EState.FinishBoth;
                    return model;
                }
                model.AccountName = typed.UserName;
                model.AccountPassword = typed.Password;
            }
            model.State = BaiduAdPlatform.Logon(model.AccountName, model.AccountPassword) ? LogonModel.EState.Succee : LogonModel.EState.NotCache;
            return model;
        }

        public static LogonModel Logon(string accountName, string password, bool isChange, bool loadTree, bool showWindow)
        {
            return Logon(accountName, password, isChange);
        }

        /// <summary>
        /// PC 端实况页面（推广预览）
        /// </summary>
        public static RequestResult OperationGetLivePC(string userName, string password, string keyword, int regionCode, string target, int page)
        {
            return OperationGetLive(userName, password, keyword, regionCode, "pc");
        }

        /// <summary>
        /// 移动端实况页面（推广预览）
        /// </summary>
        public static RequestResult OperationGetLiveMobile(string userName, string password, string keyword, int regionCode, string target)
        {
            return OperationGetLive(userName, password, keyword, regionCode, "mobile");
        }

        private static RequestResult OperationGetLive(string userName, string password, string keyword, int regionCode, string device)
        {
            if (!BaiduAdPlatform.Logon(userName, password))
            {
                return new RequestResult() { State = System.Net.WebExceptionStatus.Success, Html = DicURLSetting.BaiduLogOnUrl };
            }
            return MySearch.Get(DicURLSetting.RequestGetLiveUrl + "&keyword=" + HttpUtility.UrlEncode(keyword) + "&region=" + regionCode + "&device=" + device);
        }

        /// <summary>
        /// 实况页面中的推广结果
        /// </summary>
        public static SearchResultBean GetAdSearchResult(string keyword, string html)
        {
            return HtmlParsing.GetSearchResultBean(keyword, html);
        }
    }

    /// <summary>
    /// 登记已登录的百度账户
    /// </summary>
    public static class BaiduLogon
    {
        public static void SetAccount(string userId, string accountName, string password)
        {
            SetAccount(new ISettingItem() { AccountID = userId, AccountName = accountName, AccountPassword = password });
        }

        public static void SetAccount(ISettingItem item)
        {
            lock (BaiduGlobal.CurrentUserList)
            {
                BaiduGlobal.CurrentUserList.RemoveAll(a => a.AccountID == item.AccountID);
                BaiduGlobal.CurrentUserList.Add(item);
            }
        }
    }

    /// <summary>
    /// 百度页面请求所需的脚本密钥及其使用次数
    /// </summary>
    public static class BaseOperation
    {
        public static string BaiduJSSecret = string.Empty;
        public static int BaiduJSSecretCount = 0;
    }
}
