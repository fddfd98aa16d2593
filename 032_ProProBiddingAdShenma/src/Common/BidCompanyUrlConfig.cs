/*
 * Stores one company URL setting per account as a config row. The row id is the Configuuid of an
 * MCompanyUrl built for that account; ItemType holds the bid type, ItemValue holds the account id
 * and Description holds the URL list as JSON. All reads and writes go through the biding_shenma
 * key, and InsertOrUpdateUrl first reads the row to choose between insert and update.
 * GetBidMCompanyUrl turns the stored list into trimmed, de-duplicated host values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Model.ProConfig;
using Pro.Common;
using Pro.Model.Bidding.Enum;
using Pro.Model;

namespace Pro.ProBiddingAd.Shenma.Common
{
    public class BidCompanyUrlConfig
    {
        static DBKey myConfigKey = new DBKey { Type = DBType.biding_shenma, Key = string.Empty };
        public static MCompanyUrl GetCompanyUrl(long accountId)
        {
            try
            {
                MCompanyUrl mCompanyUrl = new MCompanyUrl(accountId);
                // The row is addressed directly by the Configuuid of an MCompanyUrl built for this
                // account, so no search by account is needed.
                MConfig section = Pro.Bll.ProConfig.BConfig.GetConfig(myConfigKey, mCompanyUrl.Configuuid);
                if (section == null)
                {
                    return null;
                }
                mCompanyUrl.BidType = (ECmpGroupBidType)section.ItemType;
                // An empty Description leaves CompanyUrls as the MCompanyUrl constructor set it.
                if (!string.IsNullOrEmpty(section.Description))
                {
                    mCompanyUrl.CompanyUrls = Pro.Common.MyJson.Deserialize<List<string>>(section.Description);
                }
                return mCompanyUrl;
            }
            catch (Exception ex)
            {
                Log.MyLog.BiddingShenma.Print.Error("获取集团域名时失败", ex);
                return null;
            }

        }

        /// <summary>
        /// 插入或更新 集团域名设置
        /// </summary>
        public static bool InsertOrUpdateUrl(MCompanyUrl cmpUrl)
        {
            try
            {
                // A null setting or an account id of 0 is rejected.
                if (cmpUrl == null || cmpUrl.AccountId == 0) return false;

                // A failed read also returns null, so a read error leads to an insert attempt
                // rather than an update.
                MCompanyUrl secondUrl = GetCompanyUrl(cmpUrl.AccountId);
                if (secondUrl == null)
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
                Log.MyLog.BiddingShenma.Print.Error("设置账户的集团域名，保存失败", ex);
                return false;
            }
        }

        static bool UpdateSecondUrl(MCompanyUrl secondUrl)
        {
            MConfig mConfig = new MConfig();
            mConfig.Configuuid = secondUrl.Configuuid;
            mConfig.Parentuuid = MCompanyUrl.ConfigParentuuid;
            mConfig.ItemType = (int)secondUrl.BidType;
            mConfig.ItemValue = secondUrl.AccountId.ToString();
            mConfig.Description = MyJson.SerializeObject(secondUrl.CompanyUrls);
            mConfig.UpdateTime = DateTime.Now;
            // Any result other than -1 from the store counts as success.
            return Bll.ProConfig.BConfig.Update(myConfigKey, mConfig) != -1;
        }

        static bool InsertSecondUrl(MCompanyUrl secondUrl)
        {
            MConfig mConfig = new MConfig();
            mConfig.Configuuid = secondUrl.Configuuid;
            mConfig.Parentuuid = MCompanyUrl.ConfigParentuuid;
            mConfig.ItemType = (int)secondUrl.BidType;
            mConfig.ItemValue = secondUrl.AccountId.ToString();
            mConfig.Description = MyJson.SerializeObject(secondUrl.CompanyUrls);
            mConfig.UpdateTime = DateTime.Now;
            // Unlike the update, the insert also stamps CreateTime.
            mConfig.CreateTime = DateTime.Now;
            return Bll.ProConfig.BConfig.Insert(myConfigKey, mConfig) != -1;
        }

        /// <summary>
        /// This method has no exception handling, so store errors reach the caller.
        /// </summary>
        public static void DeleteSecondUrl(long accountId)
        {
            MCompanyUrl secondUrl = new MCompanyUrl(accountId);
            Bll.ProConfig.BConfig.Delete(myConfigKey, secondUrl.Configuuid);
        }

        public static MCompanyUrl GetBidMCompanyUrl(long accountId)
        {
            List<String> urlList = new List<string>();
            try
            {
                MCompanyUrl tmpMCmpUrl = new MCompanyUrl(accountId);
                MCompanyUrl mCmpUrl = GetCompanyUrl(accountId);
                // Returns null when there is no row, no list, or an empty list.
                if (mCmpUrl == null || mCmpUrl.CompanyUrls == null || mCmpUrl.CompanyUrls.Count <= 0) return null;

                string strValue = string.Empty;
                foreach (string item in mCmpUrl.CompanyUrls)
                {
                    strValue = item.Trim();
                    // Blank and whitespace-only entries are skipped, and if every entry is skipped
                    // the method returns null further down.
                    if (String.IsNullOrEmpty(strValue)) continue;
                    strValue = MyTools.GetHostUrl(strValue);
                    // When GetHostUrl yields nothing, the original untrimmed entry is used
                    // instead.
                    if (String.IsNullOrEmpty(strValue))
                        strValue = item;
                    
                    // Duplicates are dropped in first-seen order, so when two entries reduce to
                    // the same value only the first is kept.
                    if (!urlList.Contains(strValue)) urlList.Add(strValue);
                }

                if (urlList.Count <= 0) return null;
                // The results go into a new MCompanyUrl for the account, which carries over only
                // the bid type and the cleaned list.
                tmpMCmpUrl.CompanyUrls.AddRange(urlList);
                tmpMCmpUrl.BidType = mCmpUrl.BidType;

                return tmpMCmpUrl;

            }
            catch (Exception ex)
            {
                Log.MyLog.BiddingShenma.Print.Error("获取集团调价网址异常", ex);
                return null;
            }
        }
    }
}
