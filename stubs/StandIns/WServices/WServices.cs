// Stand-in for the maker's account web service client (Pro.DeskTopVip.WServices, a generated SOAP proxy): users register and
// sign in against the same in-process service state as the other SDK stand-ins; the user's ad accounts are kept in memory.
// Secrets travel encrypted with the request/answer timestamp (Pro.Common.MyEncryptor), as the program expects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Jwsem.MainSDK;
using Pro.Common;

namespace Pro.DeskTopVip.WServices
{
    public class AuthHeader
    {
        public string token { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
        public string accessToken { get; set; }
        public long timestamp { get; set; }
    }

    public class Failure
    {
        public int code { get; set; }
        public string message { get; set; }
    }

    public class ResultHeader
    {
        public int status { get; set; }
        public Failure[] failures { get; set; }
        public long timestamp { get; set; }
        public string resData { get; set; }
    }

    public class UserInfo
    {
        public string userId { get; set; }
        public string mail { get; set; }
        public string mobile { get; set; }
        public string linkMan { get; set; }
        public string company { get; set; }
        public string address { get; set; }
        public string call { get; set; }
        public string domain { get; set; }
    }

    public class Account
    {
        public string accountId { get; set; }
        public string accountName { get; set; }
        public string accountUuid { get; set; }
        public string token { get; set; }
        public string password { get; set; }
        public int platform { get; set; }
        public int state { get; set; }
    }

    public class MessageItem { }

    public class PermissionItem
    {
        public int type { get; set; }
        public string className { get; set; }
        public string value { get; set; }
    }

    public class WServices
    {
        // Failure codes as the program's MyResultHeader.ErrorCode numbers them.
        private const int SysFail = 1000, SysAccessTokenError = 1010, SysUserLogonError = 1011, SysIllegaldata = 1014, UserAccountIsExist = 2005, UserPasswordError = 2006;

        private static readonly Dictionary<long, UserInfo> Infos = new Dictionary<long, UserInfo>();
        private static readonly Dictionary<long, List<Account>> Accounts = new Dictionary<long, List<Account>>();

        public AuthHeader AuthHeaderValue { get; set; }
        public ResultHeader ResultHeaderValue { get; set; } = new ResultHeader();
        public CookieContainer CookieContainer { get; set; }
        public IWebProxy Proxy { get; set; }

        private void Ok(string resData = null) =>
            ResultHeaderValue = new ResultHeader { status = 0, timestamp = DateTime.Now.Ticks, resData = resData };

        private void Fail(int code, string message) =>
            ResultHeaderValue = new ResultHeader { status = 1, timestamp = DateTime.Now.Ticks, failures = new[] { new Failure { code = code, message = message } } };

        private bool SignedIn()
        {
            if (LocalService.Current != null) return true;
            Fail(SysAccessTokenError, "not signed in");
            return false;
        }

        private string Decrypt(string text) => string.IsNullOrEmpty(text) ? text : MyEncryptor.AdvKeyDecryption(text, AuthHeaderValue?.timestamp ?? 0);

        /// <summary>The picture of a verification code; this service asks for none.</summary>
        public byte[] getImage()
        {
            Ok();
            return null;
        }

        public void register(string mail, string mobile, string password, string linkman, string imagecode)
        {
            var user = LocalService.Register(string.IsNullOrEmpty(mail) ? mobile : mail, password, mobile);
            if (user == null)
            {
                Fail(UserAccountIsExist, "the account is already registered");
                return;
            }
            lock (Infos) Infos[user.Id] = new UserInfo { userId = user.Id.ToString(), mail = mail, mobile = mobile, linkMan = linkman };
            Ok();
        }

        /// <summary>Signs in the user and password of AuthHeaderValue; the answer's resData is the access token.</summary>
        public void logOn(string imagecode)
        {
            var user = LocalService.SignIn(AuthHeaderValue?.userName, AuthHeaderValue?.password);
            if (user == null)
            {
                Fail(SysUserLogonError, "wrong user name or password");
                return;
            }
            Ok(user.Token);
        }

        public UserInfo getUserInfo()
        {
            if (!SignedIn()) return null;
            var u = LocalService.Current;
            UserInfo info;
            lock (Infos)
                if (!Infos.TryGetValue(u.Id, out info)) Infos[u.Id] = info = new UserInfo { userId = u.Id.ToString(), mobile = u.Mobile };
            Ok();
            return info;
        }

        public void updateUserInfo(UserInfo info)
        {
            if (!SignedIn()) return;
            if (info == null)
            {
                Fail(SysIllegaldata, "no user information");
                return;
            }
            var u = LocalService.Current;
            info.userId = u.Id.ToString();
            lock (Infos) Infos[u.Id] = info;
            Ok();
        }

        /// <summary>Whether mail and mobile are still free for a new registration.</summary>
        public void checkingAccount(string mail, string mobile, string imagecode)
        {
            if (Taken(mail) || Taken(mobile))
                Fail(UserAccountIsExist, "the account is already registered");
            else
                Ok();
        }

        private static bool Taken(string name) => !string.IsNullOrEmpty(name) && LocalService.Exists(name);

        /// <summary>Codes sent by mail need the maker's mail service, which is not here: every code is wrong.</summary>
        public void checkingMailCode(string code) => Fail(SysIllegaldata, "wrong mail code");

        public void updateUserPasswordMail(string password) => Fail(SysIllegaldata, "no mail code was confirmed");

        public void updateUserPassword(string oldPassword, string password)
        {
            if (!SignedIn()) return;
            if (!LocalService.ChangePassword(LocalService.Current.Id, oldPassword, password))
                Fail(UserPasswordError, "wrong password");
            else
                Ok();
        }

        private List<Account> MyAccounts()
        {
            lock (Accounts)
            {
                if (!Accounts.TryGetValue(LocalService.Current.Id, out var list)) Accounts[LocalService.Current.Id] = list = new List<Account>();
                return list;
            }
        }

        public Account accountAdd(Account account)
        {
            if (!SignedIn()) return null;
            var stored = account == null ? null : new Account
            {
                accountId = account.accountId, accountName = account.accountName, platform = account.platform, state = account.state,
                accountUuid = Guid.NewGuid().ToString(), token = Decrypt(account.token), password = Decrypt(account.password),
            };
            if (stored == null || string.IsNullOrEmpty(stored.accountId) || string.IsNullOrEmpty(stored.accountName) || string.IsNullOrEmpty(stored.password))
            {
                Fail(SysIllegaldata, "no account");
                return null;
            }
            lock (Accounts) MyAccounts().Add(stored);
            Ok();
            account.accountUuid = stored.accountUuid;
            return account;
        }

        public void accountUpdate(Account account)
        {
            if (!SignedIn()) return;
            Account stored;
            lock (Accounts) stored = MyAccounts().FirstOrDefault(a => a.accountUuid == account?.accountUuid);
            if (stored == null)
            {
                Fail(SysIllegaldata, "no such account");
                return;
            }
            stored.accountId = account.accountId;
            stored.accountName = account.accountName;
            stored.platform = account.platform;
            stored.state = account.state;
            stored.token = Decrypt(account.token);
            stored.password = Decrypt(account.password);
            Ok();
        }

        public void accountDelete(string accountUuid)
        {
            if (!SignedIn()) return;
            int removed;
            lock (Accounts) removed = MyAccounts().RemoveAll(a => a.accountUuid == accountUuid);
            if (removed == 0)
                Fail(SysIllegaldata, "no such account");
            else
                Ok();
        }

        /// <summary>The user's accounts; token and password come encrypted with the answer's timestamp.</summary>
        public Account[] accountList()
        {
            if (!SignedIn()) return null;
            Ok();
            var ts = ResultHeaderValue.timestamp;
            lock (Accounts)
                return MyAccounts().Select(a => new Account
                {
                    accountId = a.accountId, accountName = a.accountName, accountUuid = a.accountUuid, platform = a.platform, state = a.state,
                    token = string.IsNullOrEmpty(a.token) ? a.token : MyEncryptor.AdvKeyEncrypt(a.token, ts),
                    password = string.IsNullOrEmpty(a.password) ? a.password : MyEncryptor.AdvKeyEncrypt(a.password, ts),
                }).ToArray();
        }

        /// <summary>Notices from the maker; none are published here.</summary>
        public MessageItem[] getMessages()
        {
            if (!SignedIn()) return null;
            Ok();
            return new MessageItem[0];
        }

        public MessageItem[] getMessageRecommend()
        {
            if (!SignedIn()) return null;
            Ok();
            return new MessageItem[0];
        }

        /// <summary>The user's product permissions: no licence is ever granted here.</summary>
        public PermissionItem[] getPermission()
        {
            if (!SignedIn()) return null;
            Ok();
            return new PermissionItem[0];
        }
    }
}
