/*
 * Reads and writes each account's company (group) URL setting as one config record in the
 * MCC-account XML store. The record id is the Configuuid that MCompanyUrl gives for the account
 * id, and it is filed under MCompanyUrl.ConfigParentuuid. The bid type is kept in ItemType and the
 * URL list as JSON in Description. InsertOrUpdateUrl reads first to choose between insert and
 * update. GetBidMCompanyUrl turns the stored list into distinct host names for bidding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Model.ProConfig;
using Pro.Bll.ProConfig;
using Pro.Model;
using Pro.Log;
using Pro.Common;

namespace Pro.ProBiddingAd.Sogou.Common
{
    public class BidCompanyUrlConfig
    {
        /// <summary>
        /// Same store key as the settings panel, so the panel's set/not-set label tracks these
        /// records.
        /// </summary>
        static private DBKey myConfigKey = new DBKey { Type = DBType.XmlConMccAccount, Key = string.Empty };

        #region 账户配置

        /// <summary>
        /// 获取账户集团域名
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        static public MCompanyUrl GetCompanyUrl(long accountId)
        {
            try
            {
                // Built from the account id to obtain its Configuuid; if a record exists, this
                // object is returned with its stored fields filled in.
                MCompanyUrl secondUrl = new MCompanyUrl(accountId);

                MConfig config = BConfig.GetConfig(myConfigKey, secondUrl.Configuuid);

                // A missing record and a caught exception both return null, so callers cannot tell
                // them apart.
                if (config == null)
                {
                    return null;
                }

                // Stored int converted back to the bid-type enum; it must match the cast used when
                // writing.
                secondUrl.BidType = (Pro.Model.Bidding.Enum.ECmpGroupBidType)config.ItemType;

                // With an empty Description, the CompanyUrls set by the MCompanyUrl constructor
                // are kept.
                if (!string.IsNullOrEmpty(config.Description))
                {
                    secondUrl.CompanyUrls = MyJson.Deserialize<List<string>>(config.Description);
                }

                return secondUrl;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("获取集团域名时失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 设置账户集团域名
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        static public bool InsertOrUpdateUrl(MCompanyUrl cmpUrl)
        {
            try
            {
                // An account id of 0 is rejected, as is a null argument.
                if (cmpUrl == null || cmpUrl.AccountId == 0)
                {
                    return false;
                }

                // If the read fails, GetCompanyUrl catches the error and returns null, so the save
                // falls through to an insert.
                MCompanyUrl preExUrl = GetCompanyUrl(cmpUrl.AccountId);

                return preExUrl == null ? InsertSecondUrl(cmpUrl) : UpdateSecondUrl(cmpUrl);
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("设置账户的集团域名，保存失败", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the full field set but leaves CreateTime unset. Any result other than -1 counts
        /// as success.
        /// </summary>
        static private bool UpdateSecondUrl(MCompanyUrl secondUrl)
        {
            MConfig config = new MConfig();
            config.Configuuid = secondUrl.Configuuid;
            config.Parentuuid = MCompanyUrl.ConfigParentuuid;
            config.ItemType = (int)secondUrl.BidType;
            config.ItemValue = secondUrl.AccountId.ToString();
            config.Description = MyJson.SerializeObject(secondUrl.CompanyUrls);
            config.UpdateTime = System.DateTime.Now;

            return BConfig.Update(myConfigKey, config, null) != -1;
        }

        static private bool InsertSecondUrl(MCompanyUrl secondUrl)
        {
            MConfig config = new MConfig();
            config.Configuuid = secondUrl.Configuuid;
            config.Parentuuid = MCompanyUrl.ConfigParentuuid;
            config.ItemType = (int)secondUrl.BidType;
            config.ItemValue = secondUrl.AccountId.ToString();
            config.Description = MyJson.SerializeObject(secondUrl.CompanyUrls);
            config.UpdateTime = System.DateTime.Now;
            // Only the insert path stamps CreateTime.
            config.CreateTime = System.DateTime.Now;

            return BConfig.Insert(myConfigKey, config) != -1;
        }

        /// <summary>
        /// 删除账户集团域名
        /// </summary>
        /// <param name="accountId"></param>
        static public void DeleteSecondUrl(long accountId)
        {
            // Only the account id is needed, because the record is addressed by the Configuuid
            // derived from it.
            MCompanyUrl secondUrl = new MCompanyUrl(accountId);

            BConfig.Delete(myConfigKey, secondUrl.Configuuid);

        }

        #endregion

        #region 账户调价辅助信息

        /// <summary>
        /// Builds the bidding view of the setting. Returns null when nothing is stored, the list is
        /// empty, or every entry is blank.
        /// </summary>
        static public MCompanyUrl GetBidMCompanyUrl(long accountId)
        {
            List<string> urlList = new List<string>();

            try
            {
                MCompanyUrl bidUrl = new MCompanyUrl(accountId);

                MCompanyUrl preUrls = GetCompanyUrl(accountId);

                if (preUrls == null || preUrls.CompanyUrls == null || preUrls.CompanyUrls.Count <= 0)
                {
                    return null;
                }

                string name = string.Empty;
                foreach (string url in preUrls.CompanyUrls)
                {
                    // Each entry is trimmed and blank entries are skipped. For stored ["x", "  ",
                    // "x"], only one "x" survives.
                    name = url.Trim();
                    if (!string.IsNullOrEmpty(name))
                    {
                        name = MyTools.GetHostUrl(name);
                        if (string.IsNullOrEmpty(name))
                        {
                            // If MyTools.GetHostUrl returns empty, the original untrimmed entry is
                            // used instead.
                            name = url;
                        }
                        // Entries that reduce to the same host are merged; the first occurrence
                        // keeps its place in the order.
                        if (!urlList.Contains(name))
                        {
                            urlList.Add(name);
                        }
                    }
                }

                if (urlList.Count <= 0)
                {
                    return null;
                }

                // The normalized hosts are appended to the new object's list; only the bid type is
                // copied from the stored setting.
                bidUrl.CompanyUrls.AddRange(urlList);
                bidUrl.BidType = preUrls.BidType;
                return bidUrl;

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
