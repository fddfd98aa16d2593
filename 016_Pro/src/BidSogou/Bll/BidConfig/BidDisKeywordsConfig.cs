/*
 * Stores each account's excluded bidding keywords as one MConfig row keyed by the account's
 * Configuuid, plus one MConfigDetails row per keyword. A per-account copy is kept in a static
 * ConcurrentDictionary. GetDisKeywords fills that cache from the database on the first request for
 * an account. InsertOrUpdateDisKeywords uses that result to choose between inserting a new config
 * and rewriting an existing one. Every successful write or delete replaces the cached entry
 * through SetCache, so reads after a write come from memory.
 */
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.Config;
using Pro.BidSogou.Common;
using Pro.BidSogou.DBFactory.Model.BidConfig;
using Pro.BidSogou.Model.Config;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Pro.BidSogou.Bll.BidConfig
{
    public class BidDisKeywordsConfig
    {
        static DBKey dbKey = new DBKey()
        {
            Type = Pro.Bidding.SQLite.DBType.小鹿城市主域,
            Key = string.Empty
        };


        /// <summary>
        /// Maps an account id to its keyword set. A null value means the config row was found
        /// missing, and that answer is kept until a write for the account replaces it.
        /// </summary>
        static ConcurrentDictionary<long, MDisBidKeywords> DisBidKeywordsAccounts = new ConcurrentDictionary<long, MDisBidKeywords>();

        public static MDisBidKeywords GetDisKeywords(long accountId)
        {
            try
            {
                // A cached entry, including a cached null, is returned without touching the
                // database.
                if (DisBidKeywordsAccounts.ContainsKey(accountId)) return DisBidKeywordsAccounts[accountId];

                MDisBidKeywords mBid = new MDisBidKeywords(accountId);

                MConfig config = BConfig.GetConfig(dbKey, mBid.Configuuid);
                if (config == null)
                {
                    // Caching null records that the account has no config, so the next call
                    // returns null straight from the cache.
                    DisBidKeywordsAccounts[accountId] = null;
                }
                else
                {
                    List<MConfigDetails> listBids = BConfigDetails.GetConfigs(dbKey, mBid.Configuuid);
                    // A config with no detail rows is cached as an empty, non-null set, which
                    // later sends InsertOrUpdateDisKeywords down the update path.
                    if (listBids == null || listBids.Count <= 0)
                    {
                        DisBidKeywordsAccounts[accountId] = mBid;
                        return mBid;
                    }
                    foreach (MConfigDetails item in listBids)
                        mBid.DisBidKeywords.Add(item.ItemValue);
                    DisBidKeywordsAccounts[accountId] = mBid;

                }
                return DisBidKeywordsAccounts[accountId];
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("获取排除失败", ex);
                // An exception returns null, which InsertOrUpdateDisKeywords treats like a missing
                // config, so it then tries an insert.
                return null;

            }

        }

        public static bool InsertOrUpdateDisKeywords(MDisBidKeywords mkeywords)
        {
            try
            {
                if (mkeywords == null || mkeywords.AccountId == 0) return false;

                // Null from the lookup (no config, or a failed read) means insert. Any non-null
                // set, even an empty one, means update.
                MDisBidKeywords OldMDis = GetDisKeywords(mkeywords.AccountId);
                if (OldMDis == null) return InsertDisKeywords(mkeywords);
                return UpdateDisKeywords(mkeywords);

            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("存储排除词失败", ex);
                return false;
            }

        }

        /// <summary>
        /// Rewrites an account's keywords in three steps: update the config row, delete all of its
        /// detail rows, then insert one new row per keyword with a fresh Itemuuid. Old keyword rows
        /// are never matched up with new ones; they are always rebuilt.
        /// </summary>
        static bool UpdateDisKeywords(MDisBidKeywords mkeywords)
        {
           MConfig config = new Model.Config.MConfig();
            config.Configuuid = mkeywords.Configuuid;
            config.Parentuuid = MDisBidKeywords.ConfigParentuuid;
            config.ItemValue = mkeywords.AccountId.ToString();
            config.UpdateTime = DateTime.Now;

            bool flgBoolSus = BConfig.Update(dbKey, config);

            // Old rows go before new ones are added, so the stored set ends up exactly the passed
            // list. If the insert below fails, the account is left with no keyword rows while the
            // cache keeps its previous set.
            BConfigDetails.DeleteByConfiguuid(dbKey, config.Configuuid);

            // An empty list clears the stored keywords, caches an empty set and returns true.
            if (mkeywords.DisBidKeywords == null || mkeywords.DisBidKeywords.Count <= 0)
            {
                SetCache(mkeywords.AccountId, new MDisBidKeywords(mkeywords.AccountId));
                return true;
            }
            List<MConfigDetails> AdgroupList = new List<MConfigDetails>();
            foreach (string item in mkeywords.DisBidKeywords)
            {
                MConfigDetails MAdgroup = new MConfigDetails();
                MAdgroup.Itemuuid = MyTools.NewGuid();
                MAdgroup.ItemValue = item;
                MAdgroup.Configuuid = config.Configuuid;
                MAdgroup.UpdateTime = DateTime.Now;
                AdgroupList.Add(MAdgroup);
            }
            flgBoolSus = BConfigDetails.Insert(dbKey, AdgroupList);

            // The cache holds the caller's object itself, so later changes to it show up in
            // GetDisKeywords results.
            if (flgBoolSus) SetCache(mkeywords.AccountId, mkeywords);

            return flgBoolSus;


        }

        /// <summary>
        /// Writes the config row first and stops with false if that fails, so no detail rows are
        /// stored without their config.
        /// </summary>
        static bool InsertDisKeywords(MDisBidKeywords mkeywords)
        {
            MConfig config = new Model.Config.MConfig();
            config.Configuuid = mkeywords.Configuuid;
            config.Parentuuid = MDisBidKeywords.ConfigParentuuid;
            config.ItemValue = mkeywords.AccountId.ToString();
            config.UpdateTime = DateTime.Now;
            config.CreateTime = DateTime.Now;

            bool flgBoolSus = BConfig.Insert(dbKey, config);

            if (!flgBoolSus) return false;
            List<MConfigDetails> AdgroupList = new List<MConfigDetails>();
            foreach (string item in mkeywords.DisBidKeywords)
            {
                MConfigDetails MAdgroup = new MConfigDetails();
                MAdgroup.Itemuuid = MyTools.NewGuid();
                MAdgroup.ItemValue = item;
                MAdgroup.Configuuid = config.Configuuid;
                MAdgroup.UpdateTime = DateTime.Now;
                AdgroupList.Add(MAdgroup);
            }
            flgBoolSus = BConfigDetails.Insert(dbKey, AdgroupList);

            if (flgBoolSus) SetCache(mkeywords.AccountId, mkeywords);

            return flgBoolSus;


        }

        /// <summary>
        /// Detail rows are deleted only after the config row delete succeeds. The cache entry
        /// becomes null only when both succeed, so a later GetDisKeywords returns null and the next
        /// save inserts anew.
        /// </summary>
        public static bool Delete(long accountId)
        {
            MDisBidKeywords mkeywords = new MDisBidKeywords(accountId);
            bool boolSus = BConfig.Delete(dbKey, mkeywords.Configuuid);
            if (boolSus) boolSus = BConfigDetails.DeleteByConfiguuid(dbKey, mkeywords.Configuuid);

            if (boolSus) SetCache(accountId, null);
            return boolSus;

        }

        /// <summary>
        /// Leaves the account mapped to exactly the given value, null included.
        /// </summary>
        static void SetCache(long accountId, MDisBidKeywords mkeywords)
        {
            if (DisBidKeywordsAccounts.ContainsKey(accountId))
            {
                MDisBidKeywords bidOld;
                DisBidKeywordsAccounts.TryRemove(accountId, out bidOld);

            }
            DisBidKeywordsAccounts[accountId] = mkeywords;
        }

    }
}
