/*
 * Stores selected cookies per account as detail rows under one config record and loads them back.
 * SaveAccountCookie keeps only names listed in MAccountCookieConfig.ConfigCookies. It serializes
 * each cookie to JSON in a row's Description and matches the row by the account's Configuuid plus
 * the lowercased name, then inserts or updates it. LoadAccountCookies rebuilds the cookie map from
 * those rows and deletes the whole set once a row it reaches is 7 or more days old. Before
 * loading, EnsureAccountConfig syncs RequestHead.PCHeaderIndex with a stored record cached in a
 * static field.
 */
using System;
using Pro.BidQH360.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model;
using Pro.Common;
using Pro.Bidding;
using Pro.BidQH360.Bll.Config;
using Pro.BidSqlite;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace AccountCookies {
    internal class AccountCookieStore {
        /// <summary>
        /// Every query, insert, update and delete in this class goes through this one
        /// config-database key.
        /// </summary>
        private static DBKey ConfigKey = new DBKey() { Type = DBType.ConfigDatabase, Key = string.Empty };
        /// <summary>
        /// Once this is non-null, EnsureAccountConfig returns at once, so the header-index sync
        /// runs at most once per process.
        /// </summary>
        private static Pro.BidQH360.Model.Config.MConfig accountConfig = null;

        /// <summary>
        /// Returns null when the cookie config file does not exist or any step throws; otherwise it
        /// returns the account's config object.
        /// </summary>
        internal static Pro.BidQH360.Model.Config.MAccountCookieConfig LoadAccountCookies(string account) {
            try {
                if (!Pro.BidQH360.Model.Config.MAccountCookieConfig.IsExistsFile) return null;
                EnsureAccountConfig();

                var config = new Pro.BidQH360.Model.Config.MAccountCookieConfig(account);
                var details = BConfigDetails.GetListByConfiguuid(ConfigKey, config.Configuuid);
                if (details == null || details.Count <= 0) return config;

                // Cleared before the loop so the result holds only what the rows supply.
                config.Cookies.Clear();
                foreach (var detail in details) {
                    // Ticks / 10000 gives milliseconds and / 1000 whole seconds, made absolute so
                    // a future CreateTime also counts as age; for example, a row created 8 days
                    // ago gives 691200.
                    var seconds = Math.Abs((DateTime.Now - detail.CreateTime).Ticks / 10000L) / 1000L;
                    int time = 0;
                    // If the seconds do not fit in an Int32, the parse fails and this row skips
                    // the age check.
                    if (Int32.TryParse(seconds.ToString(), out time)) {
                        var age = new TimeSpan(0, 0, time);
                        // Continuing the example, 691200 seconds is 8 days, so all rows for this
                        // Configuuid are deleted and the config is returned holding only cookies
                        // read from earlier rows.
                        if (Math.Abs(age.Days) >= 7) {
                            DeleteCookies(config.Configuuid);
                            return config;
                        }
                    }

                    // Rows whose lowercased ItemValue is not an allowed name are skipped, but they
                    // were still age-checked above.
                    if (!Pro.BidQH360.Model.Config.MAccountCookieConfig.ConfigCookies.Contains(detail.ItemValue.ToLower())) continue;
                    var cookie = Pro.Common.MyJson.Deserialize<Pro.BidQH360.Model.Config.MAccountCookie>(detail.Description);
                    // Keyed by lowercased name, so a later row with the same name overwrites an
                    // earlier one.
                    config.Cookies[detail.ItemValue.ToLower()] = cookie;
                }
                return config;
            }
            catch (Exception ex) {
                Pro.BidQH360.Common.BidQH360Log.Bll.Print.Error(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(48534), ex);
                return null;
            }
        }

        /// <summary>
        /// Returns false for an empty account, a null cookie, a name outside ConfigCookies
        /// (compared trimmed and lowercased), a null lookup result or any exception.
        /// </summary>
        internal static bool SaveAccountCookie(string account, Cookie cookie) {
            try {
                if (String.IsNullOrEmpty(account) || cookie == null) return false;
                if (!Pro.BidQH360.Model.Config.MAccountCookieConfig.ConfigCookies.Contains(cookie.Name.Trim().ToLower()))
                    return false;

                var config = new Pro.BidQH360.Model.Config.MAccountCookieConfig(account);
                var configuuid = config.Configuuid;
                var wheres = new List<SqlWhere>();
                var where = new SqlWhere();
                where.ColumnName = Pro.BidQH360.Model.Config.ColumnName.EConfig.Configuuid.ToString();
                where.Value = configuuid;
                where.Connection = ConnectionSign.And;
                where.Search = SearchSign.Equals;
                wheres.Add(where);
                where = new SqlWhere();
                where.ColumnName = Pro.BidQH360.Model.Config.ColumnName.EConfig.ItemValue.ToString();
                where.Value = cookie.Name.Trim().ToLower();
                where.Search = SearchSign.Equals;
                where.Connection = ConnectionSign.And;
                wheres.Add(where);
                // Selects this account's rows whose ItemValue equals the trimmed lowercased name,
                // with both conditions joined by And.
                var details = BConfigDetailsBase.GetList(ConfigKey, wheres, null, null, null, new Pro.BidQH360.Model.Config.ColumnName.EConfigDetails[] { }) as List<Pro.BidQH360.Model.Config.MConfigDetails>;
                if (details == null) return false;

                Pro.BidQH360.Model.Config.MConfigDetails existing = null;
                if (details.Count > 0) existing = details[0];

                Pro.BidQH360.Model.Config.MAccountCookie accountCookie = new Pro.BidQH360.Model.Config.MAccountCookie();
                accountCookie.SetCookie(cookie);
                // Only the first matching row is reused; when none exists, a new row is written.
                if (existing == null) return InsertCookie(configuuid, accountCookie);
                return UpdateCookie(existing, accountCookie);
            }
            catch (Exception ex) {
                Pro.BidQH360.Common.BidQH360Log.Bll.Print.Error(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(48560), ex);
                return false;
            }
        }

        private static bool UpdateCookie(Pro.BidQH360.Model.Config.MConfigDetails detail, Pro.BidQH360.Model.Config.MAccountCookie cookie) {
            detail.Description = Pro.Common.MyJson.SerializeObject(cookie);
            detail.UpdateTime = DateTime.Now;
            // Resetting CreateTime restarts the 7-day age that LoadAccountCookies measures.
            detail.CreateTime = DateTime.Now;
            return Pro.BidQH360.Bll.Config.BConfigDetails.Update(ConfigKey, detail);
        }

        private static bool InsertCookie(string configuuid, Pro.BidQH360.Model.Config.MAccountCookie cookie) {
            var detail = new Pro.BidQH360.Model.Config.MConfigDetails();
            detail.Itemuuid = Pro.Common.MyTools.NewGuid();
            detail.Configuuid = configuuid;
            detail.ItemValue = cookie.Name.ToLower();
            detail.Description = Pro.Common.MyJson.SerializeObject(cookie);
            detail.UpdateTime = DateTime.Now;
            detail.CreateTime = DateTime.Now;
            return BConfigDetailsBase.Insert(ConfigKey, detail);
        }

        /// <summary>
        /// Loads or creates the ConfigAllAccountuuid record and reconciles its Index with
        /// RequestHead.PCHeaderIndex; errors are logged and swallowed.
        /// </summary>
        private static void EnsureAccountConfig() {
            try {
                if (accountConfig != null) return;

                accountConfig = BConfig.GetConfig(ConfigKey,
                    Pro.BidQH360.Model.Config.MAccountCookieConfig.ConfigAllAccountuuid);
                if (accountConfig == null) {
                    accountConfig = new Pro.BidQH360.Model.Config.MConfig();
                    accountConfig.Configuuid = Pro.BidQH360.Model.Config.MAccountCookieConfig.ConfigAllAccountuuid;
                    accountConfig.Index = Pro.Common.HttpRequest.RequestHead.PCHeaderIndex;
                    Pro.BidQH360.Bll.Config.BConfigBase.Insert(ConfigKey, accountConfig);
                } else if (accountConfig.Index >= Pro.Common.HttpRequest.RequestHead.PCHeaderCount) {
                    // A stored Index at or past PCHeaderCount is out of range, so the record is
                    // rebuilt with the current PCHeaderIndex.
                    accountConfig = new Pro.BidQH360.Model.Config.MConfig();
                    accountConfig.Configuuid = Pro.BidQH360.Model.Config.MAccountCookieConfig.ConfigAllAccountuuid;
                    accountConfig.Index = Pro.Common.HttpRequest.RequestHead.PCHeaderIndex;
                    BConfig.Update(ConfigKey, accountConfig);
                } else {
                    // A valid stored Index becomes the current one; for example, stored 2 with
                    // PCHeaderCount 5 sets PCHeaderIndex to 2.
                    Pro.Common.HttpRequest.RequestHead.PCHeaderIndex = accountConfig.Index;
                }
            }
            catch (Exception ex) {
                Pro.BidQH360.Common.BidQH360Log.Bll.Print.Error(qRZhsY4FxLRkEe5KaX.TextLookup.Lun66qF14M(48592), ex);
            }
        }

        /// <summary>
        /// Removes every row under the Configuuid, so one expired row drops all of the account's
        /// saved cookies.
        /// </summary>
        private static void DeleteCookies(string configuuid) {
            Pro.BidQH360.Bll.Config.BConfigDetails.DeleteByConfiguuid(ConfigKey, configuuid);
        }
    }
}
