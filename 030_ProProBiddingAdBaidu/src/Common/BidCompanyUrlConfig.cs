/*
 * Reads, writes and deletes one account's group-domain setting in a config store, keyed by the
 * Configuuid that MCompanyUrl derives from the account id. GetCompanyUrl loads that record, turns
 * its ItemType back into the bid type and parses its Description as a JSON list of URLs.
 * InsertOrUpdateUrl uses the same lookup to choose between inserting and updating, and both write
 * the same fields from the model. GetBidMCompanyUrl builds on GetCompanyUrl and returns a new
 * model whose URL list holds only distinct host URLs. Most failures are logged and returned as
 * null or false, but DeleteSecondUrl lets exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Bll.ProConfig;
using Pro.Model.ProConfig;
using Pro.Model.Bidding.Enum;

namespace Pro.ProBiddingAd.Baidu.Common
{
    public class BidCompanyUrlConfig
    {
        /// <summary>
        /// An empty Key is passed as is; the store 调价设置 reads (BiddingConfig) is chosen by Type alone.
        /// </summary>
        private static DBKey myConfigKey = new DBKey()
        {
            Type = DBType.BiddingConfig,
            Key = string.Empty
        };

        /// <summary>
        /// 获取集团域名
        /// </summary>
        /// <param name="accountId">账户ID</param>
        /// <returns></returns>
        public static MCompanyUrl GetCompanyUrl(long accountId)
        {
            try
            {
                // The record id comes from the model built for the account, so every method here
                // addresses the same record for a given accountId.
                MCompanyUrl url = new MCompanyUrl(accountId);
                MConfig myConifg = BConfig.GetConfig(myConfigKey, url.Configuuid);
                // A missing record gives null, and InsertOrUpdateUrl reads that null as "insert
                // needed".
                if (myConifg == null)
                {
                    return null;
                }
                // The cast does not check the value, so an ItemType outside ECmpGroupBidType's
                // defined members is kept as it is.
                url.BidType = (ECmpGroupBidType)myConifg.ItemType;
                // With an empty Description, CompanyUrls keeps whatever the MCompanyUrl
                // constructor set.
                if (!string.IsNullOrEmpty(myConifg.Description))
                {
                    // Description holds the JSON array of strings that UpdateSecondUrl and
                    // InsertSecondUrl write with MyJson.SerializeObject.
                    url.CompanyUrls = MyJson.Deserialize<List<string>>(myConifg.Description);
                }
                return url;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取集团域名时失败", ex);
                return null;
            }
        }

        public static bool InsertOrUpdateUrl(MCompanyUrl cmpUrl)
        {
            try
            {
                // A null model or an account id of 0 returns false without touching the store.
                if (cmpUrl == null || cmpUrl.AccountId == 0)
                {
                    return false;
                }
                // Existence is checked through GetCompanyUrl, so a read that fails there and
                // returns null also leads to an insert attempt.
                MCompanyUrl url = GetCompanyUrl(cmpUrl.AccountId);
                if (url == null)//insert
                {
                    return InsertSecondUrl(cmpUrl);
                }
                else
                {
                    return UpdateSecondUrl(cmpUrl);
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置账户的集团域名，保存失败", ex);
                return false;
            }
        }

        private static bool UpdateSecondUrl(MCompanyUrl secondUrl)
        {
            MConfig myConifg = new MConfig();
            myConifg.Configuuid = secondUrl.Configuuid;
            myConifg.Parentuuid = MCompanyUrl.ConfigParentuuid;
            myConifg.ItemType = (int)secondUrl.BidType;
            myConifg.ItemValue = secondUrl.AccountId.ToString();
            // These fields mirror what GetCompanyUrl reads back: ItemType holds the bid type,
            // ItemValue the account id as text, and Description the URL list as JSON.
            myConifg.Description = MyJson.SerializeObject(secondUrl.CompanyUrls);
            myConifg.UpdateTime = DateTime.Now;
            // Only a result of -1 counts as failure, and any other return value counts as success.
            return !(BConfig.Update(myConfigKey, myConifg) == -1);
        }

        private static bool InsertSecondUrl(MCompanyUrl secondUrl)
        {
            MConfig myConifg = new MConfig();
            myConifg.Configuuid = secondUrl.Configuuid;
            myConifg.Parentuuid = MCompanyUrl.ConfigParentuuid;
            myConifg.ItemType = (int)secondUrl.BidType;
            myConifg.ItemValue = secondUrl.AccountId.ToString();
            myConifg.Description = MyJson.SerializeObject(secondUrl.CompanyUrls);
            myConifg.UpdateTime = DateTime.Now;
            myConifg.CreateTime = DateTime.Now;
            // Differs from UpdateSecondUrl only in also setting CreateTime, and it uses the same
            // -1 failure rule.
            return !(BConfig.Insert(myConfigKey, myConifg) == -1);
        }

        /// <summary>
        /// 重置域名
        /// </summary>
        public static void DeleteSecondUrl(long accountId)
        {
            MCompanyUrl cmpUrl = new MCompanyUrl(accountId);
            // The result of Delete is ignored, and no exception is caught here.
            BConfig.Delete(myConfigKey, cmpUrl.Configuuid);
        }

        /// <summary>
        /// 根据URL，返回主机URL
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static MCompanyUrl GetBidMCompanyUrl(long accountId)
        {
            List<string> lst = new List<string>();
            try
            {
                // A fresh model is returned instead of the stored one, so only the host list and
                // the bid type carry over.
                MCompanyUrl _companyUrl = new MCompanyUrl(accountId);
                MCompanyUrl url = GetCompanyUrl(accountId);
                // No record, a null list or an empty list all give null.
                if (url == null || url.CompanyUrls == null || url.CompanyUrls.Count <= 0)
                {
                    return null;
                }
                string sUrl = string.Empty;
                foreach (var u in url.CompanyUrls)
                {
                    sUrl = u.Trim();
                    if (string.IsNullOrEmpty(sUrl))
                    {
                        continue;
                    }
                    // Each trimmed entry is reduced to its host URL, and if that gives nothing the
                    // original untrimmed entry is kept.
                    sUrl = MyTools.GetHostUrl(sUrl);
                    if (string.IsNullOrEmpty(sUrl))
                    {
                        sUrl = u;
                    }
                    // Duplicates are dropped after host reduction, so two pages on one host give a
                    // single entry, and the check is case-sensitive.
                    if (!lst.Contains(sUrl))
                    {
                        lst.Add(sUrl);
                    }
                }
                // A list that held only blank entries gives null.
                if (lst.Count <= 0)
                {
                    return null;
                }

                // AddRange needs the constructor to have created CompanyUrls; otherwise the
                // exception is caught below and null is returned.
                _companyUrl.CompanyUrls.AddRange(lst);
                _companyUrl.BidType = url.BidType;

                return _companyUrl;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取集团调价网址异常", ex);
                return null;
            }
        }
    }
}
