/*
 * Stores each account's exception-keyword thresholds as one config row in the BiddingConfig store,
 * keyed by the Configuuid that MExceptionKeyword derives from the account ID. Reads map the row's
 * ItemType and Index onto HighPercent and LowPercent, and writes map them back, keeping the
 * account ID as text in ItemValue. InsertOrUpdateItem reads first to choose between insert and
 * update. GetBidMExceptionKeyword narrows reads to settings with at least one positive threshold.
 */
using System;
using Pro.Bll.ProConfig;
using Pro.Common;
using Pro.Log;
using Pro.Model.ProConfig;
using Pro.Model;

namespace Pro.ProBiddingAd.Baidu.Common
{
    /// <summary>
    /// 调价异常词配置中心管理
    /// </summary>
    public class BidExceptKeywordConfig
    {
        /// <summary>
        /// Shared by every method here; only the store type is set, and each call picks the row by
        /// Configuuid.
        /// </summary>
        private static DBKey myConfigKey = new DBKey { Type = DBType.BiddingConfig, Key = string.Empty };
        /// <summary>
        /// 获取异常词模型
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static MExceptionKeyword GetExceptionKeyword(long accountId)
        {
            try
            {
                MExceptionKeyword item = new MExceptionKeyword(accountId);
                // A null config means nothing is saved for the account, and the caller gets null
                // too.
                MConfig config = BConfig.GetConfig(myConfigKey, item.Configuuid);
                if (config == null)
                    return null;
                // ItemType carries the high threshold and Index the low one; UpdateSet and
                // InsertSet write them back the same way.
                item.HighPercent = config.ItemType;
                item.LowPercent = config.Index;
                return item;
            }
            catch (Exception ex)
            {
                // A read failure is logged and reported as null, the same as a missing row.
                MyLog.BiddingBaidu.Print.Error("获取异常词时失败", ex);
                return null;
            }
        }
        /// <summary>
        /// 保存账户的异常词
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool InsertOrUpdateItem(MExceptionKeyword item)
        {
            try
            {
                // Account 0 is rejected before any store access.
                if (item == null || item.AccountId == 0)
                {
                    return false;
                }
                // A null here, whether from a missing row or from a logged read failure, sends the
                // item down the insert path.
                MExceptionKeyword settemp = BidExceptKeywordConfig.GetExceptionKeyword(item.AccountId);
                return settemp == null ? BidExceptKeywordConfig.InsertSet(item) : BidExceptKeywordConfig.UpdateSet(item);
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置账户的异常词，保存失败", ex);
                return false;
            }
        }
        /// <summary>
        /// 修改异常词
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        private static bool UpdateSet(MExceptionKeyword Item)
        {
            // Builds the same fields as InsertSet and differs only in leaving CreateTime unset.
            MConfig config = new MConfig();
            config.Configuuid = Item.Configuuid;
            config.Parentuuid = MExceptionKeyword.ConfigParentuuid;
            config.ItemType = Item.HighPercent;
            config.Index = Item.LowPercent;
            config.ItemValue = Item.AccountId.ToString();
            config.UpdateTime = DateTime.Now;
            int result = BConfig.Update(myConfigKey, config);
            // The store returning -1 is the only result treated as failure.
            return result != -1;
        }
        /// <summary>
        /// 插入异常词
        /// </summary>
        /// <param name="Item"></param>
        /// <returns></returns>
        private static bool InsertSet(MExceptionKeyword Item)
        {
            MConfig config = new MConfig();
            config.Configuuid = Item.Configuuid;
            config.Parentuuid = MExceptionKeyword.ConfigParentuuid;
            config.ItemType = Item.HighPercent;
            config.Index = Item.LowPercent;
            config.ItemValue = Item.AccountId.ToString();
            config.UpdateTime = DateTime.Now;
            config.CreateTime = DateTime.Now;
            int result = BConfig.Insert(myConfigKey, config);
            return result != -1;
        }
        /// <summary>
        /// 删除账户的规则
        /// </summary>
        public static void DeleteItem(long accountId)
        {
            MExceptionKeyword set = new MExceptionKeyword(accountId);
            BConfig.Delete(myConfigKey, set.Configuuid);
        }

        /// <summary>
        /// 获取导入调价模块异常词
        /// </summary>
        /// <returns></returns>
        public static MExceptionKeyword GetBidMExceptionKeyword(long accountId)
        {
            try
            {
                MExceptionKeyword item = GetExceptionKeyword(accountId);
                // && binds tighter than ||, so null is returned when the row is missing or both
                // thresholds are zero or below; for example High 0 and Low 5 passes, while High 0
                // and Low -1 does not.
                if (item == null || item.HighPercent <= 0  && item.LowPercent <= 0)
                {
                    return null;
                }

                return item;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取集团调价网址异常", ex);
                return null;
            }
        }

    }
}
