using System;
using System.Net;
using Pro.Bidding;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Common;

namespace Pro.BidSogou.BidManager
{
    /// <summary>
    /// 登录队列的一次网页登录：用账户的登录名和密码走搜狗推广后台的登录（Pro.Login.Sogou：打开登录页、取验证码、
    /// 提交登录信息），成功时把这次会话的 Cookie 作为一个令牌放进账户的可用会话里。
    /// </summary>
    public class TaskLoginWeb : IDataTask
    {
        private readonly MTaskControl _taskControl;

        public TaskLoginWeb(MTaskControl taskControl)
        {
            _taskControl = taskControl ?? new MTaskControl();
        }

        public MTaskControl TaskControl
        {
            get { return _taskControl; }
        }

        public void DoWork()
        {
            MLoginAccount account = _taskControl.TaskBody as MLoginAccount;
            if (account == null)
            {
                BidSogouLog.BidSogouTask.Print.Error("登录任务的数据不是 MLoginAccount！");
                return;
            }
            if (string.IsNullOrEmpty(account.LoginName) || string.IsNullOrEmpty(account.LoginPassword))
            {
                account.Status = AccountState.PasswordError;
                return;
            }
            try
            {
                Pro.Login.LoginContext context = new Pro.Login.LoginContext
                {
                    UserName = account.LoginName,
                    Password = account.LoginPassword,
                    Cookies = new CookieCollection(),
                    State = new Pro.Login.Sogou.StartPageOpenner()
                };
                context.Request();

                // 登录成功时最后一步拿到了登录后的跳转地址，会话的 Cookie 留在上下文里。
                if (string.IsNullOrEmpty(context.NextUrl) || context.Cookies == null || context.Cookies.Count == 0)
                {
                    account.Status = AccountState.LoginError;
                    BidSogouLog.BidSogouTask.Print.Error("账户网页登录失败：" + account.AccountName);
                    return;
                }
                MLoginAccountTokenItem token = new MLoginAccountTokenItem
                {
                    AccountId = account.AccountId,
                    AccountName = account.AccountName,
                    AccessCookies = context.Cookies
                };
                account.DicLoginedAccount[token.TokenId] = token;
                account.Status = AccountState.Normal;
            }
            catch (Exception ex)
            {
                account.Status = AccountState.LoginError;
                BidSogouLog.BidSogouTask.Print.Error("账户网页登录异常：" + account.AccountName, ex);
            }
        }
    }

    /// <summary>
    /// 登录队列的一次会话检查：账户手里的每个会话用它的 Cookie 打开推广后台首页（设置 ProSystemConfig.SogouHomeUrl：会话有效时直接打开，
    /// 失效时转去登录页），被转去登录页（或请求出错）的会话
    /// 已失效，从账户的可用会话里去掉，下一轮登录循环会重新登录。
    /// </summary>
    public class TaskLoginWebValid : IDataTask
    {
        private readonly MTaskControl _taskControl;

        public TaskLoginWebValid(MTaskControl taskControl)
        {
            _taskControl = taskControl ?? new MTaskControl();
        }

        public MTaskControl TaskControl
        {
            get { return _taskControl; }
        }

        public void DoWork()
        {
            MLoginAccount account = _taskControl.TaskBody as MLoginAccount;
            if (account == null) return;
            foreach (MLoginAccountTokenItem token in account.DicLoginedAccount.Values)
            {
                if (IsValid(token)) continue;
                MLoginAccountTokenItem removed;
                account.DicLoginedAccount.TryRemove(token.TokenId, out removed);
            }
        }

        private static bool IsValid(MLoginAccountTokenItem token)
        {
            if (token.AccessCookies == null || token.AccessCookies.Count == 0) return false;
            try
            {
                using (HttpWebResponse resp = Pro.PromotePlatformSogou.MyHttpWebRequest.GetHttpWebResponse(token.AccessCookies, Pro.Common.ProSystemConfig.SogouHomeUrl, "GET", null))
                {
                    if (resp == null || resp.StatusCode != HttpStatusCode.OK && resp.StatusCode != HttpStatusCode.Found) return false;
                    string location = resp.Headers["Location"] ?? resp.ResponseUri?.ToString() ?? string.Empty;
                    return location.IndexOf("login", StringComparison.OrdinalIgnoreCase) < 0;
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogouTask.Print.Error("检查网页会话失败：" + token.AccountName, ex);
                return false;
            }
        }
    }
}
