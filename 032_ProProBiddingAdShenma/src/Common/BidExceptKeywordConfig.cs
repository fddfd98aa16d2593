/*
 * Stores and reads an account's exception-keyword bidding setting as one config row in the
 * biding_shenma config store. GetExceptionKeyword gets the row id from the MExceptionKeyword
 * constructor and copies the row's ItemType and Index back into HighPercent and LowPercent. The
 * save helpers write the same mapping the other way. InsertOrUpdateItem reads the row first to
 * choose between insert and update, and GetBidMExceptionKeyword adds a filter on top of the read
 * for the bid adjuster.
 */
using System;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.Model.Enum;
using Pro.Log;
using Pro.Common;
using Pro.Bll.ProConfig;
using Pro.API.Shenma.MyEnum;
using Pro.Analytics;
using Pro.API.Shenma;

namespace Pro.ProBiddingAd.Shenma.Common
{
    using Model = Pro.Model;
    public class BidExceptKeywordConfig
    {
        /// <summary>
        /// Every method here uses this one key, so reads, writes and deletes all go to the same
        /// store, which Type selects.
        /// </summary>
        private static DBKey myConfigKey = new DBKey { Type = DBType.biding_shenma, Key = String.Empty };

        public static Pro.Model.ProConfig.MExceptionKeyword GetExceptionKeyword(long accountId)
        {
            try
            {
                // Only Configuuid from the constructor is used for the lookup; the percents keep
                // their constructor values until a row is found.
                Pro.Model.ProConfig.MExceptionKeyword item = new Model.ProConfig.MExceptionKeyword(accountId);
                //-1系统全局，0所有，大于0账户单独配置
                Model.ProConfig.MConfig Config = BConfig.GetConfig(myConfigKey, item.Configuuid);
                if (Config == null)
                {
                    return null;
                }
                // The row has no percent columns of its own: ItemType carries HighPercent and
                // Index carries LowPercent, which is the same mapping InsertSet and UpdateSet
                // write.
                item.HighPercent = Config.ItemType;
                item.LowPercent = Config.Index;
                return item;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("获取异常词时失败", ex);
                // Null here means either that no row exists or that the read failed, and callers
                // cannot tell which; InsertOrUpdateItem therefore attempts an insert after a
                // failed read.
                return null;
            }
        }

        public static bool InsertOrUpdateItem(Model.ProConfig.MExceptionKeyword item)
        {
            try
            {
                // An account id of 0 is refused before any read; negative ids are let through.
                if (item == null || item.AccountId == 0)
                {
                    return false;
                }

                Model.ProConfig.MExceptionKeyword cmpUrlInfo = GetExceptionKeyword(item.AccountId);
                if (cmpUrlInfo == null)
                {
                    return InsertSet(item);
                }
                else
                {
                    return UpdateSet(item);
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("设置账户的异常词，保存失败", ex);
                return false;
            }
        }

        /// <summary>
        /// Builds the whole row from the item instead of patching the stored one; unlike InsertSet
        /// it leaves CreateTime unset.
        /// </summary>
        private static bool UpdateSet(Model.ProConfig.MExceptionKeyword Item)
        {
            Model.ProConfig.MConfig addItem = new Model.ProConfig.MConfig();
            addItem.Configuuid = Item.Configuuid;
            addItem.Parentuuid = Model.ProConfig.MExceptionKeyword.ConfigParentuuid;
            addItem.ItemType = Item.HighPercent;
            addItem.Index = Item.LowPercent;
            addItem.ItemValue = Item.AccountId.ToString();
            addItem.UpdateTime = DateTime.Now;
            // Every result from BConfig.Update other than -1 counts as success.
            return BConfig.Update(myConfigKey,addItem) != -1;
        }

        private static bool InsertSet(Model.ProConfig.MExceptionKeyword Item)
        {
            Model.ProConfig.MConfig addItem = new Model.ProConfig.MConfig();
            addItem.Configuuid = Item.Configuuid;
            addItem.Parentuuid = Model.ProConfig.MExceptionKeyword.ConfigParentuuid;
            addItem.ItemType = Item.HighPercent;
            addItem.Index = Item.LowPercent;
            addItem.ItemValue = Item.AccountId.ToString();
            addItem.UpdateTime = DateTime.Now;
            addItem.CreateTime = DateTime.Now;
            return BConfig.Insert(myConfigKey, addItem) != -1;
        }

        /// <summary>
        /// Unlike the other public methods, this one has no catch, so exceptions from the delete
        /// reach the caller.
        /// </summary>
        public static void DeleteItem(long accountId)
        {
            Model.ProConfig.MExceptionKeyword delItem = new Model.ProConfig.MExceptionKeyword(accountId);
            BConfig.Delete(myConfigKey, delItem.Configuuid);
        }

        /// <summary>
        /// 提供出价程序调价使用,获取当前账户的异常词配置
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static Model.ProConfig.MExceptionKeyword GetBidMExceptionKeyword(long accountId)
        {
            try
            {
                Model.ProConfig.MExceptionKeyword item = BidExceptKeywordConfig.GetExceptionKeyword(accountId);
                // For example, HighPercent 0 with LowPercent 15 is returned, while both at 0 or
                // below gives null, so the bid adjuster treats the setting as absent.
                if (item == null || (item.HighPercent <= 0 && item.LowPercent <= 0))
                {
                    return null;
                }
                return item;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("获取集团调价网址异常", ex);
                return null;
            }
        }
    }
}
