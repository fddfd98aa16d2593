/*
 * Stores per-account abnormal-keyword thresholds as one config record under
 * MExceptionKeyword.ConfigParentuuid. HighPercent goes in ItemType, LowPercent in Index and the
 * account id as text in ItemValue. InsertOrUpdateItem reads first to choose between insert and
 * update. GetBidMExceptionKeyword returns the setting only when at least one threshold is
 * positive.
 */
using System;
using Pro.Model.ProConfig;
using Pro.Model;
using Pro.Log;
using Pro.Bll.ProConfig;
using Pro.Bll;

namespace Pro.ProBiddingAd.Sogou.Common
{
    /// <summary>
    /// 调价控制，异常词设置
    /// </summary>
    public class BidExceptKeywordConfig
    {
        static private DBKey myConfigKey = new DBKey { Type = DBType.XmlConMccAccount, Key = string.Empty };

        #region 账户配置

        /// <summary>
        /// 获取账户异常
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        static public MExceptionKeyword GetExceptionKeyword(long accountId)
        {
            try
            {
                // Built from the account id to get its Configuuid; it is filled and returned only
                // if a record exists.
                MExceptionKeyword exUrl = new MExceptionKeyword(accountId);

                MConfig config = BConfig.GetConfig(myConfigKey, exUrl.Configuuid);

                if (config == null)
                {
                    return null;
                }

                // ItemType and Index carry the two thresholds; this mapping must match UpdateSet
                // and InsertSet.
                exUrl.HighPercent = config.ItemType;
                exUrl.LowPercent = config.Index;

                return exUrl;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("获取异常词时失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 设置账户异常
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        static public bool InsertOrUpdateItem(MExceptionKeyword item)
        {
            try
            {
                // Account id 0 and null are rejected without touching the store.
                if (item == null || item.AccountId == 0)
                {
                    return false;
                }

                // A read error returns null here, so the save then tries an insert.
                MExceptionKeyword preExUrl = GetExceptionKeyword(item.AccountId);

                return (preExUrl == null) ? InsertSet(item) : UpdateSet(item);
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("设置账户的异常词，保存失败", ex);
                return false;
            }
        }

        /// <summary>
        /// The update writes thresholds and ItemValue but no Description or CreateTime. Any result
        /// other than -1 counts as success.
        /// </summary>
        static private bool UpdateSet(MExceptionKeyword Item)
        {
            MConfig config = new MConfig();
            config.Configuuid = Item.Configuuid;
            config.Parentuuid = MExceptionKeyword.ConfigParentuuid;
            config.ItemType = Item.HighPercent;
            config.Index = Item.LowPercent;
            config.ItemValue = Item.AccountId.ToString();
            config.UpdateTime = System.DateTime.Now;

            return BConfig.Update(myConfigKey, config, null) != -1;
        }

        static private bool InsertSet(MExceptionKeyword Item)
        {
            MConfig config = new MConfig();
            config.Configuuid = Item.Configuuid;
            config.Parentuuid = MExceptionKeyword.ConfigParentuuid;
            config.ItemType = Item.HighPercent;
            config.Index = Item.LowPercent;
            config.ItemValue = Item.AccountId.ToString();
            config.UpdateTime = System.DateTime.Now;
            // Only the insert path stamps CreateTime.
            config.CreateTime = System.DateTime.Now;

            return BConfig.Insert(myConfigKey, config) != -1;
        }

        /// <summary>
        /// 删除账户异常
        /// </summary>
        /// <param name="accountId"></param>
        static public void DeleteItem(long accountId)
        {
            // The record is addressed only through the Configuuid derived from the account id.
            MExceptionKeyword exKeyWord = new MExceptionKeyword(accountId);

            BConfig.Delete(myConfigKey, exKeyWord.Configuuid);

        }

        #endregion

        #region 账户调价辅助信息

        static public MExceptionKeyword GetBidMExceptionKeyword(long accountId)
        {
            try
            {
                MExceptionKeyword exKeyword = GetExceptionKeyword(accountId);
                // Example: High 0 and Low 0 gives null, and so does a negative pair; High 0 and
                // Low 5 returns the setting, because one positive threshold is enough.
                if (exKeyword == null || (exKeyword.HighPercent <= 0 && exKeyword.LowPercent <= 0))
                {
                    return null;
                } 

                return exKeyword;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("获取集团调价网址异常", ex);
                return null;
            }
        }
        #endregion
    }
}
