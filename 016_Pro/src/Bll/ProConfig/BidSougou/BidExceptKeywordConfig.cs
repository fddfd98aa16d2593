/*
 * Stores an account's high and low percentage pair as one config record and keeps a concurrent
 * per-account cache of it for bidding. The record's ItemType column holds HighPercent and its
 * Index column holds LowPercent. InsertOrUpdateItem picks insert or update by whether
 * GetExceptionKeyword finds a record, and successful writes clear the account's cache entry.
 * DeleteItem clears the entry whatever the delete returns. GetBidMExceptionKeyword caches the
 * loaded item, or null when there is no record or neither percentage is positive.
 */
using Pro.Bidding.SQLite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.Config;
using Pro.Common;
using System;
using System.Collections.Concurrent;

namespace Pro.Bll.ProConfig.BidSougou
{
    public class BidExceptKeywordConfig
    {
        static BidExceptKeywordConfig()
        {
            _DBKey = new DBKey() { Type = DBType.搜狗, Key = string.Empty };
            // A null value for an account means it has no active setting; such a value is still
            // served from the cache.
            _ExcludeUrls=new ConcurrentDictionary<long, MExceptionKeyword>();  
        }
        private static DBKey _DBKey;

        private static ConcurrentDictionary<long, MExceptionKeyword> _ExcludeUrls;
        /// <summary>
        /// 获取账户-通配词设置
        /// </summary>
        /// <param name="accountId">sogouid</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MExceptionKeyword GetExceptionKeyword(long accountId)
        {
            try
            {
                MExceptionKeyword item = new MExceptionKeyword(accountId);
                // The record key is the Configuuid of the model built for this account.
                var config = Pro.BidSogou.Bll.Config.BConfig.GetConfig(_DBKey, item.Configuuid);
                if (config == null) return null;
                // HighPercent is read from ItemType and LowPercent from Index, matching how both
                // writers store them.
                item.HighPercent = config.ItemType;
                item.LowPercent = config.Index;
                return item;
            }
            catch (Exception e)
            {
                // Errors are logged and give null, the same result as a missing record.
                BidSogouLog.Bll.Print.Error("获取客户设置的通配词占比错误：", e);
                return null;
            }
        }

        /// <summary>
        /// 更新账户通配词设置
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool InsertOrUpdateItem(MExceptionKeyword item)
        {
            try
            {
                if (item == null || item.AccountId == 0)
                    return false;
                // A read error also gives null here, which sends the call down the insert path.
                MExceptionKeyword cmpUrlDb = GetExceptionKeyword(item.AccountId);
                if (cmpUrlDb == null)
                    return InsertItem(item);
                else
                    return UdtateItem(item);
            }
            catch (Exception e)
            {
                BidSogouLog.Bll.Print.Error("更新客户设置的通配词占比错误：", e);
                return false;
            }
        }

        /// <summary>
        /// 更新原有配置
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool UdtateItem(MExceptionKeyword keyword)
        {
            MConfig item = new MConfig();
            item.Configuuid = keyword.Configuuid;
            item.Parentuuid = MExceptionKeyword.ConfigParentuuid;
            item.ItemType = keyword.HighPercent;
            item.Index = keyword.LowPercent;
            item.ItemValue = keyword.AccountId.ToString();
            item.UpdateTime = DateTime.Now;

            bool l = Pro.BidSogou.Bll.Config.BConfig.Update(_DBKey, item);
            // The cache is cleared only on success, so a failed write keeps the previously cached
            // value.
            if (l)
                _ClearCache(keyword.AccountId);
            return l;
        }


        /// <summary>
        /// 新增原有配置
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool InsertItem(MExceptionKeyword keyword)
        {
            MConfig item = new MConfig();
            item.Configuuid = keyword.Configuuid;
            item.Parentuuid = MExceptionKeyword.ConfigParentuuid;
            item.ItemType = keyword.HighPercent;
            item.Index = keyword.LowPercent;
            item.ItemValue = keyword.AccountId.ToString();
            item.UpdateTime = DateTime.Now;
            item.CreateTime = DateTime.Now;
            bool l = Pro.BidSogou.Bll.Config.BConfigBase.Insert(_DBKey, item);
            if (l)
                _ClearCache(keyword.AccountId);
            return l;
        }

        /// <summary>
        /// 删除通配词占比
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DeleteItem(long accountId)
        {
            MExceptionKeyword item = new MExceptionKeyword(accountId);
            // The delete result is not used, and the cache entry is dropped either way.
            bool l = Pro.BidSogou.Bll.Config.BConfig.Delete(_DBKey, item.Configuuid);
            _ClearCache(accountId);
        }

        /// <summary>
        /// 获取通配词占比，供竞价提交使用，每次更改后清空缓存
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MExceptionKeyword GetBidMExceptionKeyword(long accountId)
        {
            try
            {
                // A cached null is returned too, skipping the database.
                if (_ExcludeUrls.ContainsKey(accountId))
                    return _ExcludeUrls[accountId];          
                var item = GetExceptionKeyword(accountId);
                // An item counts only if at least one percentage is positive: High 0 and Low 5 is
                // cached as the item, while High 0 and Low 0 is cached as null.
                if (item == null || (item.HighPercent <= 0 && !(item.LowPercent > 0)))
                {
                    _ExcludeUrls[accountId] = null;
                }
                else
                {
                    _ExcludeUrls[accountId] = item;
                }
                return _ExcludeUrls[accountId];
            }
            catch (Exception e)
            {
                // On error null is returned and nothing is cached, so the next call reads the
                // database again.
                BidSogouLog.Bll.Print.Error("获取客户设置的推广url错误：", e);
                return null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void _ClearCache(long accountId)
        {
            // Removes the cached entry so the next bidding read reloads it; an absent key is a
            // no-op.
            if (_ExcludeUrls.ContainsKey(accountId))
                _ExcludeUrls.TryRemove(accountId, out _);
        }


    }
}
