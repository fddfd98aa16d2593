/*
 * Keeps per-account cookies in the local SQLite config-details table, one row per cookie name,
 * keyed by the account's config uuid and the lowercased name, with the cookie stored as JSON in
 * Description. GetCookieConfig first runs InitConfig, which loads or creates one shared config row
 * and syncs RequestHead.PCHeaderIndex with its stored index. It then rebuilds the cookie map from
 * the rows, and if any row is 7 days old or more it deletes every row for that uuid. SetCookie
 * accepts only names listed in ConfigCookies and either updates the matching row or inserts a new
 * one. Errors are logged and turned into null or false.
 */
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.Bll.Config;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.Config;
using Pro.BidSogou.Model.Config.ColumnName;
using Pro.Common;
using Pro.Common.HttpRequest;
using System;
using System.Collections.Generic;
using System.Net;

namespace Pro.BidSogou.Bll.Config
{
    /// <summary>
    /// 账户配置cookie
    /// </summary>
    class BAccountCookieConfig
    {
        /// <summary>
        /// Database key passed to every BConfig and BConfigDetails call in this class, so all reads
        /// and writes go to the same store.
        /// </summary>
        private static DBKey key = new DBKey() { Type = DBType.SQLite, Key = string.Empty };
        /// <summary>
        /// Cached shared config row; once it is non-null, InitConfig returns at once, so the load
        /// runs at most once per process unless it fails first.
        /// </summary>
        private static MConfig _Config = null;
        #region cookie配置
        /// <summary>
        ///  获取配置cookie数据
        /// </summary>
        /// <param name="configuuid">配置uuid</param>
        /// <returns></returns>
        internal static MAccountCookieConfig GetCookieConfig(string configuuid)
        {
            try
            {
                // A missing backing file gives null without touching the database, the same result
                // the catch block gives.
                if (!MAccountCookieConfig.IsExistsFile) return null;

                InitConfig();

                // Queries use config.Configuuid as the constructor sets it, the same value
                // SetCookie writes rows under.
                MAccountCookieConfig config = new MAccountCookieConfig(configuuid);
                //获取账户cookie配置
                List<MConfigDetails> lst = BConfigDetails.GetListByConfiguuid(key, config.Configuuid);
                if (lst != null && lst.Count > 0)
                {
                    // Cleared so the returned map holds only cookies read from stored rows.
                    config.Cookies.Clear();
                    foreach (MConfigDetails mod in lst)
                    {
                        //1:超时性检查
                        long ts = Math.Abs((DateTime.Now - mod.CreateTime).Ticks / 10000) / 1000;
                        // ts is the row's age in seconds: ticks / 10000 gives milliseconds, / 1000
                        // gives seconds, and Math.Abs counts a future CreateTime the same way.
                        // Example: a row 8 days old gives 691200, so TimeSpan.Days is 8 and the
                        // rows are deleted. TryParse fails only beyond the int range, and then the
                        // age check is skipped.
                        int i = 0;
                        if (int.TryParse(ts.ToString(), out i))
                        {
                            TimeSpan timespan = new TimeSpan(0, 0, i);
                            if (Math.Abs(timespan.Days) >= 7)
                            {
                                //删除
                                DeleteCookies(config.Configuuid);
                                // Returns on the first stale row; cookies added from earlier rows
                                // stay in the returned map even though their rows are now deleted.
                                return config;
                            }
                        }

                        // Rows whose name is not in ConfigCookies are skipped, not loaded.
                        if (!MAccountCookieConfig.ConfigCookies.Contains(mod.ItemValue.ToLower()))
                            continue;

                        MAccountCookie cookie = MyJson.Deserialize<MAccountCookie>(mod.Description);
                        // Keyed by the lowercased name, so a later row with the same name replaces
                        // the earlier one.
                        config.Cookies[mod.ItemValue.ToLower()] = cookie;
                    }
                }

                return config;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("获取cookie配置发生异常:", ex);
                return null;
            }
        }

        /// <summary>
        /// 插入cookie 配置
        /// </summary>
        /// <param name="configuuid">分组name</param>
        /// <returns></returns>
        internal static bool SetCookie(string configuuid, Cookie cookie)
        {
            try
            {
                // An empty uuid or null cookie is rejected before any database work.
                if (string.IsNullOrEmpty(configuuid) || cookie == null)
                    return false;

                // The name is trimmed and lowercased before the check, so " SID " and "sid" count
                // as the same cookie.
                if (!MAccountCookieConfig.ConfigCookies.Contains(cookie.Name.Trim().ToLower()))
                    return false;

                MAccountCookieConfig config = new MAccountCookieConfig(configuuid);
                string itemUid = config.Configuuid;

                // Two AND-ed equality conditions find the existing row for this account and cookie
                // name.
                List<SqlWhere> lstWhere = new List<SqlWhere>();
                SqlWhere where = new SqlWhere();
                where.ColumnName = EConfig.Configuuid.ToString();
                where.Value = itemUid;
                where.Search = SearchSign.Equal;
                where.Connection = ConnectionSign.And;
                lstWhere.Add(where);

                where = new SqlWhere();
                where.ColumnName = EConfig.ItemValue.ToString();
                where.Value = cookie.Name.Trim().ToLower();
                where.Search = SearchSign.Equal;
                where.Connection = ConnectionSign.And;
                lstWhere.Add(where);

                List<MConfigDetails> lst = BConfigDetails.GetList(key, lstWhere);

                // A null list is treated as a failed query; an empty list means no row yet and
                // leads to an insert.
                if (lst == null)
                    return false;

                MConfigDetails mod = null;
                // Only the first matching row is updated.
                if (lst.Count > 0)
                    mod = lst[0];

                MAccountCookie ca = new MAccountCookie();
                ca.SetCookie(cookie);
                
                //1:配置
                if (mod == null)
                {
                    return InsertCookie(itemUid, ca);
                }
                else
                {
                    return UpdateCookie(mod, ca);
                }
 
            }
            catch (Exception ex)
            {

                BidSogouLog.Bll.Print.Error("配置cookie 数据发生异常:", ex);
                return false;
            }
        }

        /// <summary>
        /// 更新cookie 配置
        /// </summary>
        /// <param name="mod"></param>
        /// <param name="cookie"></param>
        /// <returns></returns>
        private static bool UpdateCookie(MConfigDetails mod,
            MAccountCookie cookie)
        {

            // Resetting CreateTime as well as UpdateTime restarts the 7-day expiry that
            // GetCookieConfig checks.
            mod.Description = MyJson.SerializeObject(cookie);
            mod.UpdateTime = DateTime.Now;
            mod.CreateTime = DateTime.Now;
            return BConfigDetails.Update(key, mod);

        }

        /// <summary>
        /// 插入cookie 配置
        /// </summary>
        /// <param name="configUuid"></param>
        /// <param name="cookie"></param>
        /// <returns></returns>
        private static bool InsertCookie(string configUuid,
            MAccountCookie cookie)
        {

            // Each inserted row gets a fresh GUID as Itemuuid; ItemValue is the lowercased name
            // used for lookups.
            MConfigDetails mode = new MConfigDetails();
            mode.Itemuuid = MyTools.NewGuid();
            mode.Configuuid = configUuid;
            mode.ItemValue = cookie.Name.ToLower();
            mode.Description = MyJson.SerializeObject(cookie);
            mode.UpdateTime = DateTime.Now;
            mode.CreateTime = DateTime.Now;
            return BConfigDetails.Insert(key, mode);

        }

        /// <summary>
        /// 初始化请求头配置
        /// </summary>
        private static void InitConfig()
        {
            try
            {
                if (_Config != null)
                    return;
                //1:获取已有指纹

                _Config = BConfig.GetConfig(key, MAccountCookieConfig.ConfigAllAccountuuid);

                if (_Config == null)
                {
                    // No stored row yet: one is created with the current RequestHead.PCHeaderIndex
                    // and inserted.
                    _Config = new MConfig();
                    _Config.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
                    _Config.Index = RequestHead.PCHeaderIndex;
                    BConfig.Insert(key, _Config);
                }
                else
                {
                    //2:检查第几个头,当前登录需要配置标识;

                    if (_Config.Index >= RequestHead.PCHeaderCount)
                    {
                        // A stored index at or past PCHeaderCount is out of range, so the row is
                        // rebuilt from the current PCHeaderIndex and saved; other fields of the
                        // loaded row are not carried over.
                        _Config = new MConfig();
                        _Config.Configuuid = MAccountCookieConfig.ConfigAllAccountuuid;
                        _Config.Index = RequestHead.PCHeaderIndex;
                        BConfig.Update(key, _Config);
                    }
                    else
                    {
                        // An in-range stored index is pushed into RequestHead, so the process uses
                        // the persisted header.
                        RequestHead.PCHeaderIndex = _Config.Index;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, and GetCookieConfig goes on to read cookies
                // anyway.
                BidSogouLog.Bll.Print.Error("获取系统配置发生异常:", ex);
                 
            }
        }

        /// <summary>
        /// 检查cookies 配置数据
        /// </summary>
        /// <param name="configuuid">分组标识</param>
        private static void DeleteCookies(string configuuid)
        {
            // Removes every cookie row for the uuid, not only the stale one.
            BConfigDetails.DeleteByConfiguuid(key, configuuid);
        }

        #endregion
    }
}
