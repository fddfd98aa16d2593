/*
 * Reads, saves and deletes an account's replacement-keyword list. The list is stored as JSON in
 * the Description of one biding_shenma config row, whose id comes from the MReplaceKeyword
 * constructor. InsertOrUpdateKeyword looks the row up first and then inserts or updates; both
 * helpers build the full row from the item.
 */
using System;
using System.Collections.Generic;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.Model.Enum;
using Pro.Log;
using Pro.Common;
using Pro.Bll.ProConfig;
using Pro.API.Shenma.MyEnum;
using Pro.API.Shenma;
using Pro.Analytics;

namespace Pro.ProBiddingAd.Shenma.Common
{
    using Model = Pro.Model;
    public class BidReplaceKeywodConfig
    {
        /// <summary>
        /// All calls here share this store key.
        /// </summary>
        private static DBKey myConfigKey = new DBKey { Type = DBType.biding_shenma, Key = String.Empty };

        public static Model.ProConfig.MReplaceKeyword GetKeyowrds(long accountId)
        {
            try
            {
                Model.ProConfig.MReplaceKeyword mReplaceKeyword = new Model.ProConfig.MReplaceKeyword(accountId);
                //-1系统全局，0所有，大于0账户单独配置
                Model.ProConfig.MConfig Config = BConfig.GetConfig(myConfigKey, mReplaceKeyword.Configuuid);
                if (Config == null)
                {
                    return null;
                }

                // When Description is empty, Keywords keeps the value the constructor set.
                if (!string.IsNullOrEmpty(Config.Description))
                {
                    mReplaceKeyword.Keywords = MyJson.Deserialize<List<string>>(Config.Description);
                }
                return mReplaceKeyword;
            }
            catch (Exception ex)
            {
                // Null means either that the row is missing or that the read failed.
                MyLog.BiddingShenma.Print.Error("获取排除网址设置时失败", ex);
                return null;
            }
        }

        public static  bool InsertOrUpdateKeyword(Model.ProConfig.MReplaceKeyword cmpUrl)
        {
            try
            {
                // An account id of 0 is refused before any read.
                if (cmpUrl == null || cmpUrl.AccountId == 0)
                {
                    return false;
                }

                Model.ProConfig.MReplaceKeyword keyword = GetKeyowrds(cmpUrl.AccountId);
                // A failed read also yields null, so an error in GetKeyowrds leads to an insert
                // attempt.
                if (keyword == null)
                {
                    return InsertWord(cmpUrl);
                }
                else
                {
                    return UpdateKeyword(cmpUrl);
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("设置账户的排除网址，保存失败", ex);
                return false;
            }
        }

        private static bool UpdateKeyword(Model.ProConfig.MReplaceKeyword secondUrl)
        {
            Model.ProConfig.MConfig updateItem = new Model.ProConfig.MConfig();
            updateItem.Configuuid = secondUrl.Configuuid;
            updateItem.Parentuuid = Model.ProConfig.MReplaceKeyword.ConfigParentuuid;
            updateItem.ItemValue = secondUrl.AccountId.ToString();
            updateItem.Description = MyJson.SerializeObject(secondUrl.Keywords);
            updateItem.UpdateTime = DateTime.Now;
            // Any result other than -1 is success; CreateTime is not set on update.
            return BConfig.Update(myConfigKey, updateItem) != -1;
        }

        private static bool InsertWord(Pro.Model.ProConfig.MReplaceKeyword secondUrl)
        {
            Model.ProConfig.MConfig updateItem = new Model.ProConfig.MConfig();
            updateItem.Configuuid = secondUrl.Configuuid;
            updateItem.Parentuuid = Model.ProConfig.MReplaceKeyword.ConfigParentuuid;
            updateItem.ItemValue = secondUrl.AccountId.ToString();
            updateItem.Description = MyJson.SerializeObject(secondUrl.Keywords);
            updateItem.UpdateTime = DateTime.Now;
            updateItem.CreateTime = DateTime.Now;
            return BConfig.Insert(myConfigKey, updateItem) != -1;
        }

        /// <summary>
        /// Exceptions from BConfig.Delete are not caught here.
        /// </summary>
        public static void DeleteKword(long accountId)
        {
            Model.ProConfig.MReplaceKeyword item = new Model.ProConfig.MReplaceKeyword(accountId);
            BConfig.Delete(myConfigKey, item.Configuuid);
        }
    }
}
