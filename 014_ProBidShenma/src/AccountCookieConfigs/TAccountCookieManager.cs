/*
 * Keeps per-account login cookies as rows in a config-details table and reads them back as one
 * MAccountCookieConfig per account. LoadAccountCookieConfig first syncs a shared header-index row
 * through SetPCIndex. It then rebuilds each stored row whose name is in ConfigCookies into an
 * MAccountCookie from its JSON Description, and wipes the account's rows once any row is seven or
 * more days old. SaveCookie finds a row by the account's Configuuid and the lowercased cookie
 * name, then updates it or inserts a new one. Every database call uses the static dbKey, and the
 * public entry points log failures and return null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.Common;

using Pro.BidShenma.Common;
using Pro.BidShenma.Bll.Config;
using Pro.BidShenma.Model.Config;

namespace AccountCookieConfigs
{
  /// <summary>
  /// 账户 cookie 配置
  /// </summary>
  internal class TAccountCookieManager
	{
        /// <summary>
        /// Every query, insert, update and delete in this class uses this key, so account cookies
        /// and the shared index row live in the same BidFlowTemp store.
        /// </summary>
        private static DBKey dbKey = new DBKey { Type = DBType.BidFlowTemp, Key = string.Empty };
        /// <summary>
        /// Cache of the shared index row; null until SetPCIndex loads or creates it, after which
        /// SetPCIndex returns at once without touching the database.
        /// </summary>
        private static MConfig pcIndexConfig = null;

        /// <summary>
        /// 根据用户名取得用户的cookie配置
        /// </summary>
        /// <param name="username">用户名</param>
        /// <returns>用户的cookie配置</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static MAccountCookieConfig LoadAccountCookieConfig(string username)
        {
            // Any exception from the lookup or from JSON parsing is logged and yields null, the
            // same result as a missing config file.
            try
            {
                // With no config file, neither the index sync nor the cookie load runs.
                if (!MAccountCookieConfig.IsExistsFile)
                {
                    return null;
                }

                // Runs before the cookie query so the request header index is synced even when the
                // account has no stored rows.
                SetPCIndex();
                MAccountCookieConfig c = new MAccountCookieConfig(username);
                // A null or empty result returns the config as its constructor built it, without
                // clearing Cookies.
                List<MConfigDetails> list = BConfigDetails.ViOEwQesIT(dbKey, c.Configuuid);
                if (list == null || list.Count <= 0)
                    return c;

                // Cleared so the dictionary holds only entries rebuilt from the stored rows.
                c.Cookies.Clear();
                foreach (var item in list)
                {
                    //去掉设置时间大于7天的
                    long lnNow = Math.Abs((DateTime.Now - item.CreateTime).Ticks / 10000) / 1000;
                    // The age in seconds is (Ticks / 10000) / 1000, taken as an absolute value so
                    // a CreateTime in the future also ages; if it does not fit in Int32 the
                    // TryParse fails and the age check is skipped for that row.
                    Int32 iInt32;
                    if (Int32.TryParse(lnNow.ToString(), out iInt32))
                    {
                        TimeSpan timeSpa = new TimeSpan(0, 0, iInt32);
                        // Days counts whole days: a row 8 days old gives 691200 seconds and Days
                        // 8, so the set is wiped, while one 6 days 23 hours old gives Days 6 and
                        // is kept.
                        if (Math.Abs(timeSpa.Days) >= 7)
                        {
                            //* 清空重新登录
                            DeleteByConfiguuid(c.Configuuid);
                            // Returns at once after the delete, so later rows are not read and
                            // Cookies keeps only entries added before this row.
                            return c;
                        }
                    }
                    // The age check comes before this filter, so even a row whose name is not
                    // listed can trigger the wipe.
                    if (!MAccountCookieConfig.ConfigCookies.Contains(item.ItemValue.ToLower()))
                        continue;

                    // Description holds the JSON written by InsertAccountCookie or
                    // UpdateAccountCookie.
                    MAccountCookie ac = MyJson.Deserialize<MAccountCookie>(item.Description);
                    // Keys are lowercased names; if two rows share a name, the later one wins.
                    c.Cookies[item.ItemValue.ToLower()] = ac;
                }
                return c;
            }
            catch (Exception ex)
            {
                // Logged with a message from the string table; the caller sees only null.
                BidShenmaLog.Bll.Print.Error(StringResources.StringTable.vCqy3xTJ4d(128), ex);
                return null;
            }
        }

        /// <summary>
        /// 根据cookie值更新用户的cookie配置
        /// </summary>
        /// <param name="usercodeid">用户的usercodeid</param>
        /// <param name="e">cookie</param>
        /// <returns>返回用户的cookie配置是否成功</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SaveCookie(string usercodeid, Cookie e)
        {
            // Exceptions from the query, insert or update are logged and reported as false.
            try
            {
                //* 验证参数合法性
                if (string.IsNullOrEmpty(usercodeid) || e == null)
                    return false;

                //* 验证 cookie 是否需要记录，如果不记录则不进行操作
                if (!MAccountCookieConfig.ConfigCookies.Contains(e.Name.Trim().ToLower()))
                    return false;

                // The config object is built here only to get the Configuuid that ties the rows to
                // this usercodeid.
                MAccountCookieConfig config = new MAccountCookieConfig(usercodeid);
                //* 需要记录的 cookie ，记录至配置表中
                string configuuid = config.Configuuid;

                // The two equality conditions, joined by And, select this account's row for this
                // cookie name, trimmed and lowercased to match the stored ItemValue and the load
                // filter.
                List<SqlWhere> select = new List<SqlWhere>();
                select.Add(new SqlWhere
                {
                    ColumnName = ColumnName.EConfig.Configuuid.ToString(),
                    Value = configuuid,
                    Connection = Pro.BidSqlite.ConnectionSign.And,
                    Search = Pro.BidSqlite.SearchSign.Equal
                });
                select.Add(new SqlWhere
                {
                    ColumnName = ColumnName.EConfig.ItemValue.ToString(),
                    Value = e.Name.Trim().ToLower(),
                    Search = Pro.BidSqlite.SearchSign.Equal,
                    Connection = Pro.BidSqlite.ConnectionSign.And
                });
                // A null list is treated as a failed query and returns false before anything is
                // written; an empty list leads to an insert.
                List<MConfigDetails> list = BConfigDetailsBase.GetList(dbKey, @select, null, null, null, new ColumnName.EConfigDetails[0]);
                if (list == null)
                    return false;

                MConfigDetails info = null;
                // If several rows match, only the first is updated.
                if (list.Count > 0)
                    info = list[0];

                // The stored value is built from the incoming cookie whether the row is then
                // inserted or updated.
                MAccountCookie item = new MAccountCookie();
                item.SetCookie(e);
                if (info == null)
                    return InsertAccountCookie(configuuid, item);
                else
                    return UpdateAccountCookie(info, item);
            }
            catch (Exception Ex)
            {
                BidShenmaLog.Bll.Print.Error(StringResources.StringTable.vCqy3xTJ4d(154), Ex);
                return false;
            }
        }

        /// <summary>
        /// Overwrites the row's JSON and resets both timestamps; because CreateTime is reset, each
        /// save restarts the seven-day age that LoadAccountCookieConfig checks. Returns the result
        /// of the update.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool UpdateAccountCookie(MConfigDetails e, MAccountCookie c)
        {
            //* 保存该账户cookie值至cookie 配置表
            e.Description = MyJson.SerializeObject(c);
            e.UpdateTime = DateTime.Now;
            e.CreateTime = DateTime.Now;
            return BConfigDetails.Update(dbKey, e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool InsertAccountCookie(String configuuid, MAccountCookie c)
        {
            // A fresh row with a new Itemuuid under the account's Configuuid.
            MConfigDetails item = new MConfigDetails();
            item.Itemuuid = MyTools.NewGuid();
            item.Configuuid = configuuid;
            // The lowercased name is what both SaveCookie's lookup and LoadAccountCookieConfig's
            // filter compare against.
            item.ItemValue = c.Name.ToLower();
            item.Description = MyJson.SerializeObject(c);
            item.UpdateTime = DateTime.Now;
            // CreateTime starts the age that LoadAccountCookieConfig measures.
            item.CreateTime = DateTime.Now;
            return BConfigDetailsBase.Insert(dbKey, item);
        }

        /// <summary>
        /// Syncs RequestHead.PCHeaderIndex with one shared config row keyed by
        /// ConfigAllAccountuuid. If the row is missing, it is created from the current in-memory
        /// index. If its Index is not below PCHeaderCount, the row is replaced by the in-memory
        /// index. Otherwise the stored Index is copied into memory. With PCHeaderCount 5, a stored
        /// 3 sets PCHeaderIndex to 3, while a stored 7 is overwritten by the in-memory value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetPCIndex()
        {
            try
            {
                if (pcIndexConfig != null)
                    return;

                pcIndexConfig = Pro.BidShenma.Bll.Config.BConfig.GetConfig(dbKey, MAccountCookieConfig.ConfigAllAccountuuid);
                if (pcIndexConfig == null)
                {
                    pcIndexConfig = new MConfig();
                    pcIndexConfig.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
                    pcIndexConfig.Index = Pro.Common.HttpRequest.RequestHead.PCHeaderIndex;
                    // The insert result is not checked; the cache keeps the new object either way.
                    BConfigBase.Insert(dbKey, pcIndexConfig);
                    return;
                }
                if (pcIndexConfig.Index >= Pro.Common.HttpRequest.RequestHead.PCHeaderCount)
                {
                    pcIndexConfig = new MConfig();
                    pcIndexConfig.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
                    pcIndexConfig.Index = Pro.Common.HttpRequest.RequestHead.PCHeaderIndex;
                    BConfig.Update(dbKey, pcIndexConfig);
                }
                else
                {
                    Pro.Common.HttpRequest.RequestHead.PCHeaderIndex = pcIndexConfig.Index;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so the cookie load that follows still runs.
                BidShenmaLog.Bll.Print.Error(StringResources.StringTable.vCqy3xTJ4d(66624), ex);
            }
        }

        /// <summary>
        /// Removes every detail row under the Configuuid, so the account's next load finds no
        /// stored cookies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void DeleteByConfiguuid(string configuuid)
        {
            BConfigDetails.DeleteByConfiguuid(dbKey, configuuid);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TAccountCookieManager()
        {
            
        }
	}
}
