using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Jwsem.qh360api.Api.Management;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.Model;
using Pro.API.QH360;
using Pro.API.QH360.Model;
using Pro.Log;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformQH360.MyClass;

namespace Pro.PromotePlatformQH360
{
    /// <summary>
    /// 360推广账户登录的结果
    /// </summary>
    public class LogonModel
    {
        /// <summary>
        /// Succee: signed in and the account read; FinishBoth: the login window was cancelled (nothing
        /// to do); NotCache / No: the platform refused the name or password (NotCache is FinishTree, the
        /// root account manager's name, where it stops); Error: the sign-in could not be made (no answer).
        /// </summary>
        public enum EState
        {
            None, FinishBoth, FinishTree, NotCache = FinishTree, Error, No, Succee
        }

        public string AccountName { get; set; }

        public string AccountPassword { get; set; }

        public EState State { get; set; }
    }

    /// <summary>
    /// 360推广账户的登录：登录所得的令牌按账户（平台的用户ID）保存，供各模块调用API。
    /// </summary>
    public static class QH360Logon
    {
        private static readonly object sync = new object();

        /// <summary>
        /// The accounts the program knows, by the platform's user id.
        /// </summary>
        private static readonly Dictionary<string, ISettingItem> accounts = new Dictionary<string, ISettingItem>();

        /// <summary>
        /// The login window: writes the name and password typed into the credential (the name can be
        /// changed only when isChange, the bool, is set); false when it was cancelled.
        /// </summary>
        public static Func<NetworkCredential, bool, bool> AskLogon = (typed, isChange) => LogonWindow.Ask("360推广账户登录", typed, isChange);

        /// <summary>
        /// 登录360推广：平台认可账户名与密码时取得令牌并读取账户信息；isChange 为真时总是重新登录，
        /// 否则同一密码已有的有效令牌沿用。密码为空时用已保存的密码；仍缺账户名或密码时弹出登录窗口。
        /// </summary>
        public static LogonModel Logon(string name, string password, bool isChange)
        {
            LogonModel model = new LogonModel() { AccountName = name, AccountPassword = password, State = LogonModel.EState.None };
            try
            {
                ISettingItem known = string.IsNullOrEmpty(name) ? null : GetSettingByName(name);
                if (string.IsNullOrEmpty(password) && known != null)
                {
                    password = known.AccountPassword;
                }
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
                {
                    NetworkCredential typed = new NetworkCredential(name, password);
                    if (!AskLogon(typed, isChange) || string.IsNullOrEmpty(typed.UserName) || string.IsNullOrEmpty(typed.Password))
                    {
                        model.State = LogonModel.EState.FinishBoth;
                        return model;
                    }
                    name = typed.UserName;
                    password = typed.Password;
                    known = GetSettingByName(name);
                }
                model.AccountName = name;
                model.AccountPassword = password;
                string accountid = string.Empty, accountname = string.Empty;
                long quotaremain = 0;
                MAccountInfo info = null;
                LogonNormal logon = new LogonNormal();
                if (!isChange && known != null && known.AccountPassword == password && !string.IsNullOrEmpty(known.AccessToken)
                    && logon.GetAccountInfo(known.AccessToken, known.SessionToken, ref accountid, ref quotaremain, ref accountname, ref info).Succeed)
                {
                    model.State = LogonModel.EState.Succee;
                    return model;
                }

                APIResult<loginRsp> answer = new LoginService().login(name, password);
                if (answer.status != ResultStatus.SUCCESS || answer.body == null)
                {
                    int code = answer.failures.Count > 0 ? answer.failures[0].code : 0;
                    MyLog.PromotePlatformQH360.Print.Error("360账户[" + name + "]登录失败:" + code);
                    model.State = code == ErrorCodes.WrongPassword ? LogonModel.EState.NotCache : LogonModel.EState.Error;
                    return model;
                }

                string accessToken = answer.body.accessToken;
                string sessionToken = string.Empty;
                HttpResult result = logon.GetAccountInfo(accessToken, sessionToken, ref accountid, ref quotaremain, ref accountname, ref info);
                if (!result.Succeed)
                {
                    MyLog.PromotePlatformQH360.Print.Error("360账户[" + name + "]读取账户信息失败:" + result.ErrorMessage);
                    model.State = LogonModel.EState.Error;
                    return model;
                }

                lock (sync)
                {
                    ISettingItem item;
                    if (!accounts.TryGetValue(accountid, out item))
                    {
                        item = new ISettingItem() { AccountID = accountid, Platform = RoutedProtocol.PlatformType.QH360 };
                        accounts[accountid] = item;
                    }
                    item.AccountName = name;
                    item.LoginName = accountname;
                    item.AccountPassword = password;
                    item.AccessToken = accessToken;
                    item.SessionToken = sessionToken;
                }
                model.State = LogonModel.EState.Succee;
                return model;
            }
            catch (Exception ex)
            {
                MyLog.PromotePlatformQH360.Print.Error("QH360Logon.Logon", ex);
                model.State = LogonModel.EState.Error;
                return model;
            }
        }

        /// <summary>
        /// 用保存的账户名与密码重新登录；item 不为空时先以它更新保存的账户。
        /// </summary>
        public static bool LogonAgain(string userId, ISettingItem item)
        {
            if (item != null)
            {
                SetAccount(item);
            }
            ISettingItem account = GetSetting(userId);
            if (account == null)
            {
                return false;
            }
            return !string.IsNullOrEmpty(account.AccountPassword) && Logon(account.AccountName, account.AccountPassword, true).State == LogonModel.EState.Succee;
        }

        /// <summary>
        /// 登记程序已有的账户（及其保存的令牌）
        /// </summary>
        public static void SetAccount(ISettingItem item)
        {
            if (item == null || string.IsNullOrEmpty(item.AccountID))
            {
                return;
            }
            lock (sync)
            {
                accounts[item.AccountID] = item;
            }
        }

        public static ISettingItem GetSettingByUserID(long userId)
        {
            return GetSetting(userId.ToString());
        }

        public static QH360AuthHeader GetAuthHeaderByUserID(string userId)
        {
            return ToHeader(GetSetting(userId));
        }

        public static QH360AuthHeader GetAuthHeaderByName(string name)
        {
            return ToHeader(GetSettingByName(name));
        }

        /// <summary>
        /// 弹窗让用户重新输入账户的密码并登录；取消或登录失败时为假。
        /// </summary>
        public static bool AccountPopLoginComand(ISettingItem account)
        {
            if (account == null)
            {
                return false;
            }
            NetworkCredential typed = new NetworkCredential(account.AccountName, string.Empty);
            if (!AskLogon(typed, false) || string.IsNullOrEmpty(typed.Password))
            {
                return false;
            }
            return Logon(account.AccountName, typed.Password, true).State == LogonModel.EState.Succee;
        }

        private static ISettingItem GetSetting(string userId)
        {
            if (string.IsNullOrEmpty(userId))
            {
                return null;
            }
            lock (sync)
            {
                ISettingItem item;
                return accounts.TryGetValue(userId, out item) ? item : null;
            }
        }

        private static ISettingItem GetSettingByName(string name)
        {
            lock (sync)
            {
                return accounts.Values.FirstOrDefault(a => string.Equals(a.AccountName, name, StringComparison.Ordinal))
                    ?? accounts.Values.FirstOrDefault(a => string.Equals(a.LoginName, name, StringComparison.Ordinal));
            }
        }

        private static QH360AuthHeader ToHeader(ISettingItem item)
        {
            if (item == null)
            {
                return null;
            }
            return new QH360AuthHeader() { accessToken = item.AccessToken, sessionToken = item.SessionToken };
        }
    }
}
