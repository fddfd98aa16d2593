/*
 * Stores and reads each Baidu bidding account's second-level-domain check setting as one config
 * row under a shared BiddingConfig owner key. MSecondUrl derives the row's Configuuid from the
 * account ID, and every read, write and delete finds the row by that key. ItemType holds the
 * only-check flag as 1 or 0, and Description holds the domain list as JSON.
 * InsertOrUpdateSecondUrl first reads the row through GetSecondUrl, then picks the insert path or
 * the update path.
 */
using System;
using System.Collections.Generic;
using Pro.Model;
using Pro.Model.ProConfig;
using Pro.Bll.ProConfig;
using Pro.Model.Baidu;
using Pro.Log;
using MyCommon = Pro.Common;

namespace Pro.ProBiddingAd.Baidu.Common
{
    /// <summary>
    /// 账户检查二级域名配置
    /// ItemType:1 表示仅检查二级域名
    /// Description:存储二级域名的数组
    /// </summary>
    public class BidSecondUrlConfig
    {
        /// <summary>
        /// 检查域名配置的所有者
        /// </summary>
        private static DBKey myConfigKey = new DBKey() { Type = DBType.BiddingConfig, Key = string.Empty };

        /// <summary>
        /// 获取账户对应的检查域名配置，没有则返回null，
        /// </summary>
        /// <param name="accountId">百度竞价账户ID</param>
        /// <returns>MSecondUrl，没有则返回null</returns>
        public static MSecondUrl GetSecondUrl(long accountId)
        {
            try
            {
                // The object is built first to get this account's Configuuid, which the lookup and
                // the returned setting both use.
                MSecondUrl retSecondUrl = new MSecondUrl(accountId);
                // The config row is keyed by the account's Configuuid under the shared
                // BiddingConfig owner, so each account has at most one row.
                MConfig myConfig = BConfig.GetConfig(myConfigKey, retSecondUrl.Configuuid);
                // With no stored row the account has no setting, and callers read the null as "not
                // configured".
                if (myConfig == null) return null;
                // Only ItemType 1 turns the flag on; 0 or any other stored value reads as false.
                retSecondUrl.IsOnlySecondUrl = myConfig.ItemType == 1 ? true : false;
                if (!string.IsNullOrEmpty(myConfig.Description))
                {
                    // When Description is empty, SecondUrls keeps whatever the MSecondUrl
                    // constructor gave it.
                    retSecondUrl.SecondUrls = MyCommon.MyJson.Deserialize<List<string>>(myConfig.Description);
                }
                return retSecondUrl;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取账户的二级域名时失败", ex);
                // A read or JSON error also returns null, so InsertOrUpdateSecondUrl handles it
                // like a missing row and takes the insert path.
                return null;
            }
        }

        /// <summary>
        /// 插入或更新二级域名的设置
        /// </summary>
        /// <param name="secondUrl">域名设置的信息</param>
        /// <returns></returns>
        public static bool InsertOrUpdateSecondUrl(MSecondUrl secondUrl)
        {
            try
            {
                // A null setting or an AccountId of 0 returns false before any storage is touched.
                if (secondUrl == null || secondUrl.AccountId == 0) return false;
                // Existence is checked by a full read: a null result goes to InsertSecondUrl, and
                // anything else makes UpdateSecondUrl overwrite the row.
                MSecondUrl olderSecondUrl = GetSecondUrl(secondUrl.AccountId);
                if (olderSecondUrl == null)
                {
                    return InsertSecondUrl(secondUrl);
                }
                else
                {
                    //更新
                    return UpdateSecondUrl(secondUrl);
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置账户的二级域名时，保存失败", ex);
                return false;
            }
        }

        /// <summary>
        /// 存在，更新
        /// </summary>
        /// <param name="secondUrl">域名设置</param>
        /// <returns></returns>
        private static bool UpdateSecondUrl(MSecondUrl secondUrl)
        {
            MConfig newConfig = new MConfig();
            newConfig.Configuuid = secondUrl.Configuuid;
            newConfig.Parentuuid = MSecondUrl.ConfigParentuuid;
            // This mirrors the read in GetSecondUrl: true is stored as 1 and false as 0.
            newConfig.ItemType = secondUrl.IsOnlySecondUrl ? 1 : 0;//检验还是不检验
            newConfig.ItemValue = secondUrl.AccountId.ToString();
            newConfig.Description = MyCommon.MyJson.SerializeObject(secondUrl.SecondUrls);
            newConfig.UpdateTime = DateTime.Now;
            // Only a result of -1 counts as failure, so an update that touches 0 rows still
            // returns true.
            int rows = BConfig.Update(myConfigKey, newConfig, null);
            return rows == -1 ? false : true;
        }

        /// <summary>
        /// 插入域名设置
        /// </summary>
        /// <param name="secondUrl">域名设置</param>
        /// <returns></returns>
        private static bool InsertSecondUrl(MSecondUrl secondUrl)
        {
            MConfig newConfig = new MConfig();
            newConfig.Configuuid = secondUrl.Configuuid;
            newConfig.Parentuuid = MSecondUrl.ConfigParentuuid;
            newConfig.ItemType = secondUrl.IsOnlySecondUrl ? 1 : 0;//检验还是不检验
            newConfig.ItemValue = secondUrl.AccountId.ToString();
            newConfig.Description = MyCommon.MyJson.SerializeObject(secondUrl.SecondUrls);
            newConfig.UpdateTime = DateTime.Now;
            // Unlike the update path, the insert also stamps CreateTime.
            newConfig.CreateTime = DateTime.Now;
            int rows = BConfig.Insert(myConfigKey, newConfig);
            return rows == -1 ? false : true;
        }

        /// <summary>
        /// 删除账户的二级域名设置
        /// </summary>
        /// <param name="accountId">百度竞价账户ID</param>
        public static void DeleteSecondUrl(long accountId)
        {
            // The key is derived the same way as in GetSecondUrl. Nothing is caught here, so
            // storage errors reach the caller.
            MSecondUrl retSecondUrl = new MSecondUrl(accountId);
            BConfig.Delete(myConfigKey, retSecondUrl.Configuuid);
        }

    }
}
