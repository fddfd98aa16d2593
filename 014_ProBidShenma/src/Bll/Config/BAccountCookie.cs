/*
 * Stores and restores per-account cookies as rows of a local config-details table.
 * GetAccountCookieConfig rebuilds an account's cookie set from those rows and discards the whole
 * set once any row is seven days old. SetAccountCookie upserts one allowed cookie through
 * InsertCookie or UpdateCookie. Both handle only cookie names listed in
 * MAccountCookieConfig.ConfigCookies, matched in lower case. Before reading, LoadConfig keeps a
 * shared header index in step between the stored all-accounts config and RequestHead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Model.Config;
using Pro.BidSqlite;
using Pro.Common;
using Pro.Common.HttpRequest;
using BidDBKey = Pro.Bidding.SQLite.DBKey;

namespace Pro.BidShenma.Bll.Config
{
    internal class BAccountCookie
    {
        /// <summary>
        /// Database key shared by every read and write in this class.
        /// </summary>
        private static BidDBKey dbKey = new BidDBKey()
        {
            Type = DBType.OBS,
            Key = String.Empty,
        };
        /// <summary>
        /// Cached all-accounts config; once it is non-null, LoadConfig no longer touches the
        /// database.
        /// </summary>
        private static Pro.BidShenma.Model.Config.MConfig accountConfig = null;

        /// <summary>
        /// Returns null when the config file is missing or any step throws. Otherwise it returns a
        /// config whose Cookies hold the stored, unexpired, allowed cookies keyed by lower-case
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MAccountCookieConfig GetAccountCookieConfig(string uuid)
        {
            try
            {
                if (!MAccountCookieConfig.IsExistsFile)
                    return null;
                LoadConfig();
                MAccountCookieConfig accountCookieConfig = new MAccountCookieConfig(uuid);
                //加载配置Cookid
                List<MConfigDetails> cookies = BConfigDetails.GetListByConfiguuid(dbKey, accountCookieConfig.Configuuid);
                // With no stored rows, the config is returned as its constructor built it, without
                // clearing Cookies.
                if (cookies == null || cookies.Count <= 0)
                    return accountCookieConfig;
                accountCookieConfig.Cookies.Clear();
                foreach (var item in cookies)
                {
                    // Age in whole seconds: ticks divided by 10,000 give milliseconds, then by
                    // 1,000 give seconds. Math.Abs makes a CreateTime in the future count by its
                    // distance too.
                    var seconds = Math.Abs((DateTime.Now - item.CreateTime).Ticks / 10000) / 1000;
                    int secondsInt = 0;
                    // If the age does not fit in an int, the parse fails and the expiry check is
                    // skipped for that row.
                    if (int.TryParse(seconds.ToString(), out secondsInt))
                    {
                        TimeSpan timeSpan = new TimeSpan(0, 0, secondsInt);
                        // Example: a row written 8 days ago gives 691,200 seconds, so Days is 8.
                        // Every row of this config is then deleted and an empty set is returned,
                        // dropping cookies already collected from earlier rows.
                        if (Math.Abs(timeSpan.Days) >= 7)
                        {
                            DeleteCookies(accountCookieConfig.Configuuid);
                            accountCookieConfig.Cookies.Clear();
                            return accountCookieConfig;
                        }
                    }
                    // Rows whose name is not in the allow-list stay in storage but are ignored.
                    if (!MAccountCookieConfig.ConfigCookies.Contains(item.ItemValue.ToLower()))
                        continue;
                    MAccountCookie cookie = MyJson.Deserialize<MAccountCookie>(item.Description);
                    // If two rows share a name, the later one wins.
                    accountCookieConfig.Cookies[item.ItemValue.ToLower()] = cookie;
                }
                return accountCookieConfig;
            }
            catch (Exception ex)
            {

                Pro.BidShenma.Common.BidShenmaLog.Bll.Print.Error($"Get Account Cookie", ex);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetAccountCookie(string uuid, Cookie cookie)
        {
            try
            {
                // The name is trimmed and lower-cased for both the allow-list check and the
                // lookup, so stored names match regardless of case.
                if (String.IsNullOrEmpty(uuid) || cookie == null)
                    return false;
                if (!MAccountCookieConfig.ConfigCookies.Contains(cookie.Name.Trim().ToLower()))
                    return false;
                MAccountCookieConfig accountCookieConfig = new MAccountCookieConfig(uuid);
                var configUuid = accountCookieConfig.Configuuid;
                List<SqlWhere> sqlWheres = new List<SqlWhere>();
                SqlWhere sqlWhere = new SqlWhere();
                sqlWhere.ColumnName = ColumnName.EConfig.Configuuid.ToString();
                sqlWhere.Value = configUuid;
                sqlWhere.Connection = ConnectionSign.And;
                sqlWhere.Search = SearchSign.Equal;
                sqlWheres.Add(sqlWhere);
                sqlWhere = new SqlWhere();
                sqlWhere.ColumnName = ColumnName.EConfig.ItemValue.ToString();
                sqlWhere.Value = cookie.Name.Trim().ToLower();
                sqlWhere.Search = SearchSign.Equal;
                sqlWhere.Connection = ConnectionSign.And;
                sqlWheres.Add(sqlWhere);
                // Looks up the existing row for this account and cookie name. A null list means
                // the query itself failed, so nothing is written.
                var cookieList = BConfigDetails.GetList(dbKey, sqlWheres);
                if (cookieList == null)
                    return false;

                MConfigDetails details = null;
                // Only the first matching row is updated; any further rows with the same name stay
                // untouched.
                if (cookieList.Count > 0)
                    details = cookieList[0];
                //保存cookie
                MAccountCookie accountCookie = new MAccountCookie();
                accountCookie.SetCookie(cookie);
                if (details == null)
                    return InsertCookie(configUuid, accountCookie);

                return UpdateCookie(details, accountCookie);
            }
            catch (Exception ex)
            {

                Pro.BidShenma.Common.BidShenmaLog.Bll.Print.Error($"Set Account Cookie", ex);
                return false;
            }
        }

        /// <summary>
        /// Also resets CreateTime, so each update restarts the seven-day expiry that
        /// GetAccountCookieConfig checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool UpdateCookie(MConfigDetails details, MAccountCookie accountCookie)
        {
            details.Description = MyJson.SerializeObject(accountCookie);
            details.UpdateTime = DateTime.Now;
            details.CreateTime = DateTime.Now;
            return BConfigDetails.Update(dbKey, details);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool InsertCookie(string configUuid, MAccountCookie accountCookie)
        {
            MConfigDetails details = new MConfigDetails();
            details.Itemuuid = MyTools.NewGuid();
            details.Configuuid = configUuid;
            details.ItemValue = accountCookie.Name.ToLower();
            details.Description = MyJson.SerializeObject(accountCookie);
            details.UpdateTime = DateTime.Now;
            details.CreateTime = DateTime.Now;
            return BConfigDetails.Insert(dbKey, details);
        }

        /// <summary>
        /// If no config is stored, a new one holding the current RequestHead index is inserted. A
        /// stored index at or beyond RequestHead.PCHeaderCount is overwritten with the current
        /// index. Otherwise the stored index is pushed into RequestHead. Errors are only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadConfig()
        {
            try
            {
                if (accountConfig != null)
                    return;
                accountConfig = BConfig.GetConfig(dbKey, MAccountCookieConfig.ConfigAllAccountuuid);
                if (accountConfig == null)
                {
                    accountConfig = new MConfig();
                    accountConfig.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
                    accountConfig.Index = RequestHead.PCHeaderIndex;
                    BConfig.Insert(dbKey, accountConfig);
                }
                else if (accountConfig.Index >= RequestHead.PCHeaderCount)
                {
                    accountConfig = new MConfig();
                    accountConfig.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
                    accountConfig.Index = RequestHead.PCHeaderIndex;
                    BConfig.Update(dbKey, accountConfig);
                }
                else
                {
                    RequestHead.PCHeaderIndex = accountConfig.Index;
                }
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Common.BidShenmaLog.Bll.Print.Error($"Load Account Configs", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DeleteCookies(string configUuid)
        {
            BConfigDetails.DeleteByConfiguuid(dbKey, configUuid);
        }
    }
}
