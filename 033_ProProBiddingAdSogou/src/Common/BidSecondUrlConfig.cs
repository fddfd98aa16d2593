/*
 * Stores and reads an account's list of second-level domains as a single config record, addressed
 * by the Configuuid that MSecondUrl derives from the account id. The list is kept as a JSON string
 * in the record's Description, and the "only second URL" flag as ItemType 1 or 0.
 * InsertOrUpdateSecondUrl reads the record first and then chooses insert or update. The public
 * read and write methods log exceptions and return null or false instead of throwing, while
 * deletion has no such handling.
 */
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.ProConfig;
using System;
using System.Collections.Generic;

namespace Pro.ProBiddingAd.Sogou.Common
{
    public class BidSecondUrlConfig
    {
        /// <summary>
        /// Every config call in this class uses this key, whose Key is empty.
        /// </summary>
        static DBKey myConfigKey = new DBKey() { Type = DBType.XmlConMccAccount, Key = string.Empty };

        /// <summary>
        /// 查询账户的二级域名
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static MSecondUrl GetSecondUrl(long accountId)
        {
            try
            {
                // The object built from the account id supplies the Configuuid used to find the
                // record.
                MSecondUrl mSecondUrl = new MSecondUrl(accountId);
                MConfig mConfig = Bll.ProConfig.BConfig.GetConfig(myConfigKey, mSecondUrl.Configuuid);

                // A null return means no record exists; InsertOrUpdateSecondUrl relies on this to
                // choose an insert.
                if (mConfig == null)
                {
                    return null;
                }

                // ItemType 1 maps to true, and any other value to false.
                mSecondUrl.IsOnlySecondUrl = mConfig.ItemType == 1;

                // An empty Description leaves SecondUrls as the constructor set it.
                if (string.IsNullOrEmpty(mConfig.Description) == false)
                {
                    mSecondUrl.SecondUrls = MyJson.Deserialize<List<string>>(mConfig.Description);
                }

                return mSecondUrl;
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("获取账户的二级域名时失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 更新或者添加账户的二级域名
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        public static bool InsertOrUpdateSecondUrl(MSecondUrl secondUrl)
        {
            try
            {
                // A null argument or an AccountId of 0 is rejected before any database access.
                if (secondUrl == null || secondUrl.AccountId == 0)
                {
                    return false;
                }

                // GetSecondUrl also returns null when reading throws, so a failed read leads to an
                // insert attempt.
                MSecondUrl mSecondUrl = GetSecondUrl(secondUrl.AccountId);

                if (mSecondUrl == null)
                {
                    return InsertSecondUrl(secondUrl);
                }

                return UpdateSecondUrl(secondUrl);
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("设置账户的二级域名时，保存失败", ex);
                return false;
            }
        }

        /// <summary>
        /// 数据库中更新二级域名
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        static bool UpdateSecondUrl(MSecondUrl secondUrl)
        {
            MConfig mConfig = new MConfig();
            mConfig.Configuuid = secondUrl.Configuuid;
            mConfig.Parentuuid = MSecondUrl.ConfigParentuuid;
            // Mirrors the ItemType mapping that GetSecondUrl reads back.
            mConfig.ItemType = secondUrl.IsOnlySecondUrl ? 1 : 0;

            mConfig.ItemValue = secondUrl.AccountId.ToString();
            
            // The whole list is written as JSON, replacing any stored list, in the form
            // GetSecondUrl deserializes.
            mConfig.Description = MyJson.SerializeObject(secondUrl.SecondUrls);

            mConfig.UpdateTime = DateTime.Now;

            // Only a result of -1 counts as failure; any other value is success.
            return Bll.ProConfig.BConfig.Update(myConfigKey, mConfig, null) != -1;

        }

        /// <summary>
        /// 数据库中添加二级域名
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        static bool InsertSecondUrl(MSecondUrl secondUrl)
        {
            MConfig mConfig = new MConfig();
            mConfig.Configuuid = secondUrl.Configuuid;
            mConfig.Parentuuid = MSecondUrl.ConfigParentuuid;
            mConfig.ItemType = secondUrl.IsOnlySecondUrl ? 1 : 0;

            mConfig.ItemValue = secondUrl.AccountId.ToString();

            mConfig.Description = MyJson.SerializeObject(secondUrl.SecondUrls);
            mConfig.UpdateTime = DateTime.Now;
            // CreateTime is set only when inserting.
            mConfig.CreateTime = DateTime.Now;


            return Bll.ProConfig.BConfig.Insert(myConfigKey, mConfig) != -1;

        }

        /// <summary>
        /// 删除二级域名
        /// </summary>
        /// <param name="accountId"></param>
        public static void DeleteSecondUrl(long accountId)
        {
            MSecondUrl mSecondUrl = new MSecondUrl(accountId);

            // With no try/catch here, any exception from Delete reaches the caller.
            Bll.ProConfig.BConfig.Delete(myConfigKey, mSecondUrl.Configuuid);
        }
    }}
