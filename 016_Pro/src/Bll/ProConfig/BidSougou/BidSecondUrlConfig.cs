/*
 * Reads and writes per-account second-level domain settings in the proConfig table, with a static
 * in-process cache in front. Each row is keyed by the Configuuid of an MSecondUrl built from the
 * account id. A cache miss loads the row and unpacks Description, a JSON list of four JSON
 * strings, into the model. The result is cached, and a missing row is cached as null. Inserts,
 * updates and deletes write the same four-part layout and evict the account's cache entry on
 * success, so the next read reloads from the store.
 */
namespace Pro.Bll.ProConfig.BidSougou
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Concurrent;
    using Pro.BidSogou.Bll.Config;
    using Pro.BidSogou.Model.Config;
    using Pro.Bidding.SQLite;
    using Pro.Common;

    /// <summary>
    /// 搜狗二级域名配置网关
    /// </summary>
    public class BidSecondUrlConfig
    {
        /// <summary>
        /// Shared by every read and write here, so all of them target the same proConfig database.
        /// </summary>
        private static Pro.Bidding.SQLite.DBKey Dbk = new DBKey() { Type = Pro.Bidding.SQLite.DBType.proConfig, Key = string.Empty };

        /// <summary>
        /// 存储配置信息
        /// </summary>
        private static ConcurrentDictionary<long, MSecondUrl> SecondUrl = new ConcurrentDictionary<long, Pro.BidSogou.Model.Config.MSecondUrl>();

        /// <summary>
        /// 得到二级域名的配置
        /// </summary>
        /// <param name="accountId">账户ID</param>
        /// <returns>MSecondUrl</returns>
        public static MSecondUrl GetSecondUrl(long accountId)
        {
            try
            {
                //目前配置表的数据不会手工更改，所以不会出现缓存同步问题，暂时采用缓存机制
                if (SecondUrl.ContainsKey(accountId))
                {
                    // A hit can return a cached null for an account with no row, so the store is
                    // not queried again until the entry is evicted.
                    return SecondUrl[accountId];
                }

                // Only used here to derive the row key and carry the decoded values; fields not
                // found in Description keep whatever the constructor sets.
                var result = new MSecondUrl(accountId);
                var m = Pro.BidSogou.Bll.Config.BConfig.GetConfig(Dbk, result.Configuuid);

                if (m == null)
                {
                    // Caching the miss saves repeated lookups; InsertSecondUrl evicts it on
                    // success so the new row becomes visible.
                    SecondUrl[accountId] = null;
                    return null;
                }
                // Only ItemType 1 turns the flag on; any other stored value reads as false.
                result.IsOnlySecondUrl = m.ItemType == 1;
                if (!String.IsNullOrEmpty(m.Description))
                {
                    // Each element is itself JSON, in fixed positions: 0 holds the SecondUrls
                    // list, 1 the ContentRegex list, 2 the IsContentRegex bool and 3 the RegexType
                    // int. A two-element list fills only the first two fields.
                    List<string> ltmp = MyJson.Deserialize<List<string>>(m.Description);
                    if (ltmp != null && ltmp.Count > 0) result.SecondUrls = MyJson.Deserialize<List<string>>(ltmp[0]);
                    if (ltmp != null && ltmp.Count > 1) result.ContentRegex = MyJson.Deserialize<List<string>>(ltmp[1]);
                    if (ltmp != null && ltmp.Count > 2) result.IsContentRegex = MyJson.Deserialize<bool>(ltmp[2]);
                    if (ltmp != null && ltmp.Count > 3) result.RegexType = MyJson.Deserialize<int>(ltmp[3]);
                }

                // Only fully decoded results are cached; a decode failure jumps to the catch and
                // caches nothing.
                SecondUrl[accountId] = result;
                return SecondUrl[accountId];
            }
            catch (Exception ex)
            {
                // Returning null without caching lets the next call retry the load.
                Pro.BidSogou.Common.BidSogouLog.Bll.Print.Error("", ex);
                return null;
            }
        }

        /// <summary>
        /// 插入或者更新二级域名
        /// </summary>
        /// <param name="secondUrl">二级域名的配置</param>
        /// <returns>bool</returns>
        public static bool InsertOrUpdateSecondUrl(MSecondUrl secondUrl)
        {
            try
            {
                //账户信息无效，直接退出
                if (secondUrl == null || secondUrl.AccountId == 0)
                {
                    // An account id of 0 is rejected like a null model.
                    return false;
                }

                //目前使用的配置信息为系统配置
                var m = GetSecondUrl(secondUrl.AccountId);
                // A cached or stored row means an update; otherwise a new row is inserted.
                if (m != null)
                {
                    return UpdateSecondUrl(secondUrl);
                }

                return InsertSecondUrl(secondUrl);
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Common.BidSogouLog.Bll.Print.Error("", ex);
            }

            return false;
        }

        /// <summary>
        /// 修改二级域名
        /// </summary>
        /// <param name="secondUrl">二级域名配置</param>
        /// <returns>bool</returns>
        private static bool UpdateSecondUrl(MSecondUrl secondUrl)
        {
            var model = new MConfig();
            model.Configuuid = secondUrl.Configuuid;
            model.Parentuuid = MSecondUrl.ConfigParentuuid;

            // Packs values the same way GetSecondUrl unpacks them, so the two must change
            // together.
            model.ItemType = secondUrl.IsOnlySecondUrl ? 1 : 0;
            model.ItemValue = secondUrl.AccountId.ToString();
            var ltmp_SecondUrls = MyJson.SerializeObject(secondUrl.SecondUrls);
            var ltmp_ContentRegex = MyJson.SerializeObject(secondUrl.ContentRegex);
            var ltmp_IsContentRegex = MyJson.SerializeObject(secondUrl.IsContentRegex);
            var ltmp_RegexType = MyJson.SerializeObject(secondUrl.RegexType);

            // The order must match the indices read in GetSecondUrl; reordering would load values
            // into the wrong fields.
            var lValue = new List<string>() { ltmp_SecondUrls, ltmp_ContentRegex, ltmp_IsContentRegex, ltmp_RegexType };
            model.Description = MyJson.SerializeObject(lValue);
            model.UpdateTime = DateTime.Now;

            // The cache is only evicted when the write succeeds; on failure the old cached value
            // stays.
            var result = BConfig.Update(Dbk, model);

            //处理缓存信息
            if (result) DelCacheConfig(secondUrl.AccountId);

            return result;
        }

        /// <summary>
        /// 插入二级域名
        /// </summary>
        /// <param name="secondUrl">二级域名配置</param>
        /// <returns>bool</returns>
        private static bool InsertSecondUrl(MSecondUrl secondUrl)
        {
            var model = new MConfig();
            model.Configuuid = secondUrl.Configuuid;
            model.Parentuuid = MSecondUrl.ConfigParentuuid;

            model.ItemType = secondUrl.IsOnlySecondUrl ? 1 : 0;
            model.ItemValue = secondUrl.AccountId.ToString();
            var ltmp_SecondUrls = MyJson.SerializeObject(secondUrl.SecondUrls);
            var ltmp_ContentRegex = MyJson.SerializeObject(secondUrl.ContentRegex);
            var ltmp_IsContentRegex = MyJson.SerializeObject(secondUrl.IsContentRegex);
            var ltmp_RegexType = MyJson.SerializeObject(secondUrl.RegexType);

            var lValue = new List<string>() { ltmp_SecondUrls, ltmp_ContentRegex, ltmp_IsContentRegex, ltmp_RegexType };
            model.Description = MyJson.SerializeObject(lValue);
            model.UpdateTime = DateTime.Now;
            // CreateTime is set only here; updates leave it untouched.
            model.CreateTime = DateTime.Now;

            var result = BConfigBase.Insert(Dbk, model);

            //处理缓存信息
            if (result) DelCacheConfig(secondUrl.AccountId);

            return result;
        }

        /// <summary>
        /// 删除二级域名的配置
        /// </summary>
        /// <param name="accountId">账户ID</param>
        public static void DeleteSecondUrl(long accountId)
        {
            var secondUrl = new MSecondUrl(accountId);
            // The outcome is not returned, so a failed delete leaves the cache as it was without
            // telling the caller.
            var result = BConfig.Delete(Dbk, secondUrl.Configuuid);
            if (result) DelCacheConfig(accountId);
        }

        /// <summary>
        /// 删除缓存
        /// </summary>
        /// <param name="accountId">账户</param>
        private static void DelCacheConfig(long accountId)
        {
            //处理缓存信息
            if (SecondUrl.ContainsKey(accountId))
            {
                MSecondUrl m;
                // Removing the entry forces the next GetSecondUrl to reload, which also clears a
                // cached null.
                SecondUrl.TryRemove(accountId, out m);
            }
        }
    }
}
