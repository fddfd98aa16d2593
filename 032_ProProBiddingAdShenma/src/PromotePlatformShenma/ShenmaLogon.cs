using System;
using System.Collections.Generic;
using System.Linq;
using Pro.API.Shenma;
using Pro.ProjectInterfaces;

namespace Pro.PromotePlatformShenma
{
    /// <summary>
    /// How an account signs in: as itself, through its agent, in a batch or alone.
    /// </summary>
    public enum AccountLogonType
    {
        Normal,
        Account,
        Agent,
        NoBatch
    }

    /// <summary>
    /// The signed-in Shenma accounts of this program: their settings, tokens and sign-in state,
    /// and the API header built from them.
    /// </summary>
    public static class ShenmaLogon
    {
        private static readonly Dictionary<string, ISettingItem> Settings = new Dictionary<string, ISettingItem>();

        /// <summary>
        /// Accounts (by name) whose sign-in failed; they get the sign-in dialog, no token refresh.
        /// </summary>
        public static Dictionary<string, object> DicErrorClient = new Dictionary<string, object>();

        /// <summary>
        /// Keeps (or replaces) an account's settings, by AccountID.
        /// </summary>
        public static void SetSetting(ISettingItem item)
        {
            if (item == null || string.IsNullOrEmpty(item.AccountID)) return;
            lock (Settings) Settings[item.AccountID] = item;
        }

        public static ISettingItem GetSettingByUserID(string accountId)
        {
            ISettingItem item;
            lock (Settings) return accountId != null && Settings.TryGetValue(accountId, out item) ? item : null;
        }

        public static ISettingItem GetSettingByUserName(string accountName)
        {
            lock (Settings) return Settings.Values.FirstOrDefault(s => s.AccountName == accountName);
        }

        /// <summary>
        /// Stores the account's tokens: the refresh (session) token and the access token.
        /// </summary>
        public static void SetToken(string accountId, string sessionToken, string accessToken)
        {
            ISettingItem item = GetSettingByUserID(accountId);
            if (item == null) return;
            item.SessionToken = sessionToken;
            item.AccessToken = accessToken;
            if (!string.IsNullOrEmpty(accessToken))
            {
                lock (DicErrorClient) DicErrorClient.Remove(item.AccountName ?? string.Empty);
            }
        }

        public static void SetLogonstatus(string accountId, UserLogonStatus status)
        {
            ISettingItem item = GetSettingByUserID(accountId);
            if (item != null) item.Logonstatus = status;
        }

        public static void SetOperateTime(string accountId, DateTime time)
        {
            ISettingItem item = GetSettingByUserID(accountId);
            if (item != null) item.OperateTime = time;
        }

        public static string GetAuthHeaderTokenByName(string accountName)
        {
            ISettingItem item = GetSettingByUserName(accountName);
            return item == null ? string.Empty : item.AccessToken ?? string.Empty;
        }

        /// <summary>
        /// The API header of a signed-in account; null when the account is unknown or has no token.
        /// </summary>
        public static ShenmaAuthHeader GetAuthHeaderByUserID(string accountId)
        {
            ISettingItem item = GetSettingByUserID(accountId);
            long id;
            if (item == null || string.IsNullOrEmpty(item.AccessToken) || !long.TryParse(accountId, out id)) return null;
            return new ShenmaAuthHeader(id, item.AccountName, item.AccountPassword, item.AccessToken) { Target = item.AccountName };
        }
    }
}
