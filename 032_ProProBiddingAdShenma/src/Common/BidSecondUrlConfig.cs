/*
 * Stores each account's second-level URL settings as a config record under the biding_shenma
 * config key, found by the Configuuid that MSecondUrl derives from the account id. The record's
 * ItemType holds the only-second-URL flag as 1 or 0, ItemValue the account id and Description the
 * URL list as JSON. InsertOrUpdateSecondUrl reads the record through GetSecondUrl to choose
 * between insert and update.
 */
namespace Pro.ProBiddingAd.Shenma.Common
{
    using Pro.Common;
    using Pro.Log;
    using Pro.Model;
    using Pro.Model.ProConfig;
    using System;
    using System.Collections.Generic;

    public class BidSecondUrlConfig
    {
        /// <summary>
        /// Shared by every read and write here; records are told apart by Configuuid, not by this
        /// key.
        /// </summary>
        private static DBKey myConfigKey = new DBKey { Type = DBType.biding_shenma, Key = string.Empty };

        /// <summary>
        /// 根据账户Id获取该账户的二级域名设置
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static MSecondUrl GetSecondUrl(long accountId)
        {
            try
            {
                MSecondUrl m = new MSecondUrl(accountId);
                Pro.Model.ProConfig.MConfig config = Pro.Bll.ProConfig.BConfig.GetConfig(myConfigKey, m.Configuuid);
                // Null means no record, and the catch below also returns null, so callers cannot
                // tell a missing record from a failed read.
                if (config == null)
                {
                    return null;
                }
                m.IsOnlySecondUrl = config.ItemType == 1;
                // An empty Description leaves SecondUrls as the MSecondUrl constructor set it.
                if (!string.IsNullOrEmpty(config.Description))
                {
                    m.SecondUrls = MyJson.Deserialize<List<string>>(config.Description);
                }
                return m;
            }
            catch (Exception exception)
            {
                MyLog.BiddingShenma.Print.Error("获取账户的二级域名时失败", exception);
                return null;
            }
        }

        /// <summary>
        /// 设置账户的二级域名，如果不存在则插入，存在则更新
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        public static bool InsertOrUpdateSecondUrl(MSecondUrl secondUrl)
        {
            try
            {
                // A null setting or an account id of 0 is rejected without touching storage.
                if ((secondUrl == null) || (secondUrl.AccountId == 0L))
                {
                    return false;
                }
                MSecondUrl url = GetSecondUrl(secondUrl.AccountId);
                // A null here also follows a failed read, so that case tries an insert.
                if (url == null)
                {
                    return InsertSecondUrl(secondUrl);
                }
                return UpdateSecondUrl(secondUrl);
            }
            catch (Exception exception)
            {
                MyLog.BiddingShenma.Print.Error("设置账户的二级域名时，保存失败", exception);
                return false;
            }
        }

        /// <summary>
        /// 更新账户的二级域名
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        private static bool UpdateSecondUrl(MSecondUrl secondUrl)
        {
            MConfig config = new MConfig();
            config.Configuuid = secondUrl.Configuuid;
            config.Parentuuid = MSecondUrl.ConfigParentuuid;
            config.ItemType = secondUrl.IsOnlySecondUrl ? 1 : 0;
            config.ItemValue = secondUrl.AccountId.ToString();
            config.Description = MyJson.SerializeObject(secondUrl.SecondUrls);
            config.UpdateTime = DateTime.Now;
            // Any result other than -1 counts as success.
            return (Pro.Bll.ProConfig.BConfig.Update(myConfigKey, config, null) != -1);
        }

        /// <summary>
        /// 插入账户的二级域名
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        private static bool InsertSecondUrl(MSecondUrl secondUrl)
        {
            MConfig config = new MConfig();
            config.Configuuid = secondUrl.Configuuid;
            config.Parentuuid = MSecondUrl.ConfigParentuuid;
            config.ItemType = secondUrl.IsOnlySecondUrl ? 1 : 0;
            config.ItemValue = secondUrl.AccountId.ToString();
            config.Description = MyJson.SerializeObject(secondUrl.SecondUrls);
            config.UpdateTime = DateTime.Now;
            config.CreateTime = DateTime.Now;
            return (Pro.Bll.ProConfig.BConfig.Insert(myConfigKey, config) != -1);
        }

        /// <summary>
        /// 删除二级域名设置
        /// </summary>
        /// <param name="accountId"></param>
        public static void DeleteSecondUrl(long accountId)
        {
            MSecondUrl m = new MSecondUrl(accountId);
            // No catch here, so a failure in Delete reaches the caller.
            Pro.Bll.ProConfig.BConfig.Delete(myConfigKey, m.Configuuid);
        }
    }
}
