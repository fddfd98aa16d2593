/*
 * Keeps two kinds of exclusion data for a Baidu account. Excluded URLs are stored as a JSON string
 * list in the Description of one BiddingConfig row per account, read and written with a
 * get-then-insert-or-update pattern keyed by Configuuid. UpdateAccountIP works on the live account
 * instead: it reads the account's excluded IPs from the Baidu V4 account service, adds or removes
 * the given addresses, and pushes the merged list back. Only after that call succeeds does it
 * record the sorted list in the local baidu_account table. Outcomes come back as UpdateIPState
 * values rather than exceptions.
 */
using System;
using System.Collections.Generic;
using static Pro.Model.Enum.BaiduEnum;
using Pro.API.Baidu.Model;
using Pro.API.Baidu.V4API;
using Pro.Common;
using Pro.API.Baidu;
using Pro.API.Baidu.MyEnum;
using Pro.Bll.ProConfig;
using Pro.Log;
using Pro.Model.ProConfig;
using Pro.Model;
using Pro.Bll.Baidu;
using Pro.Model.Enum;
using Pro.Model.Baidu;

namespace Pro.ProBiddingAd.Baidu.Common
{
    /// <summary>
    /// 调价不匹配网址配置中心管理
    /// </summary>
    public class BidExcludeUrlConfig
    {
        private static DBKey myConfigKey = new DBKey { Type = DBType.BiddingConfig, Key = string.Empty };
        /// <summary>
        /// 获取模型
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static MExcludeUrl GetExcludeUrl(long accountId)
        {
            try
            {
                MExcludeUrl url = new MExcludeUrl(accountId);
                MConfig config = BConfig.GetConfig(myConfigKey, url.Configuuid);
                if (config == null)
                    return null;
                // An empty or missing Description leaves ExcludeUrls as the MExcludeUrl
                // constructor set it, so a row without a list still yields a non-null object.
                if (!string.IsNullOrEmpty(config.Description))
                {
                    url.ExcludeUrls = MyJson.Deserialize<List<string>>(config.Description);
                }
                return url;
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("获取排除网址设置时失败", ex);
                return null;
            }
        }
        /// <summary>
        /// 保存账户的排除网址
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        public static bool InsertOrUpdateUrl(MExcludeUrl cmpUrl)
        {
            try
            {
                if (cmpUrl == null || cmpUrl.AccountId == 0)
                {
                    return false;
                }
                // An existing row leads to update, even if its list is empty; a null from a
                // missing row or a logged read failure leads to insert.
                MExcludeUrl mUrl = BidExcludeUrlConfig.GetExcludeUrl(cmpUrl.AccountId);
                return mUrl == null ? BidExcludeUrlConfig.InsertUrl(cmpUrl) : BidExcludeUrlConfig.UpdateSecondUrl(cmpUrl);
            }
            catch (Exception ex)
            {
                MyLog.BiddingBaidu.Print.Error("设置账户的排除网址，保存失败", ex);
                return false;
            }
        }
        /// <summary>
        /// 修改第二网址
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        private static bool UpdateSecondUrl(MExcludeUrl secondUrl)
        {
            MConfig config = new MConfig();
            config.Configuuid = secondUrl.Configuuid;
            config.Parentuuid = MExcludeUrl.ConfigParentuuid;
            config.ItemValue = secondUrl.AccountId.ToString();
            // The whole list is serialized and written, so the stored list is replaced, not
            // merged.
            config.Description = MyJson.SerializeObject(secondUrl.ExcludeUrls);
            config.UpdateTime = DateTime.Now;
            int result = BConfig.Update(myConfigKey, config);
            return result != -1;
        }
        /// <summary>
        /// 插入第二网址
        /// </summary>
        /// <param name="secondUrl"></param>
        /// <returns></returns>
        private static bool InsertUrl(MExcludeUrl secondUrl)
        {
            // Differs from UpdateSecondUrl only in also stamping CreateTime; -1 from the store
            // counts as failure.
            MConfig config = new MConfig();
            config.Configuuid = secondUrl.Configuuid;
            config.Parentuuid = MExcludeUrl.ConfigParentuuid;
            config.ItemValue = secondUrl.AccountId.ToString();
            config.Description = MyJson.SerializeObject(secondUrl.ExcludeUrls);
            config.UpdateTime = DateTime.Now;
            config.CreateTime = DateTime.Now;
            int result = BConfig.Insert(myConfigKey, config);
            return result != -1;
        }
        /// <summary>
        /// 删除账户的规则
        /// </summary>
        public static void DeleteUrl(long accountId)
        {
            MExcludeUrl secondUrl = new MExcludeUrl(accountId);
            BConfig.Delete(myConfigKey, secondUrl.Configuuid);
        }

        /// <summary>
        /// 更新账户IP
        /// </summary>
        /// <returns></returns>
        public static UpdateIPState UpdateAccountIP(List<string> ipList, BaiduAuthHeader authHeader,long AccountID, bool isDelete = false)
        {
            UpdateIPState result = UpdateIPState.Fail;
            // Null credentials or a null list give ParaError before any remote call; an empty list
            // is allowed and, when adding, re-sends the filtered current IPs.
            if (authHeader == null || ipList == null)
            {
                return UpdateIPState.ParaError;
            }

            try
            {
                List<string> tempIP = new List<string>();

                List<MAccountInfo> AccountInfo = null;
                V4_AccountService service = new V4_AccountService(authHeader);
                // The service fills AccountInfo through the ref argument, while the Result carries
                // the status and any failure details.
                Result baiduResult = service.getAccountInfo(ref AccountInfo);
                if (baiduResult == null || baiduResult.Res == null || baiduResult.Status != ResultStatus.SUCCEED)
                {
                    // The first failure's code and message go into the exception, which the catch
                    // below logs before returning Fail.
                    if (baiduResult.Res.failures != null && baiduResult.Res.failures.Length > 0)
                    {
                        throw new Exception("获取账户[" + authHeader.Username + "]设置排除网址，失败：" + baiduResult.Res.failures[0].code + " " + baiduResult.Res.failures[0].message);
                    }
                    else
                    {
                        throw new Exception("获取账户设置排除网址失败!");
                    }
                }
                if (AccountInfo == null || AccountInfo.Count <= 0)
                {
                    throw new Exception("获取账户列表为空!");
                }

                // Only the first returned account is read, and its excludeIp array is the starting
                // list.
                MAccountInfo Account = AccountInfo[0];
                if (Account.excludeIp != null && Account.excludeIp.Length > 0)
                {
                    foreach (string tempAccountIP in Account.excludeIp)
                    {
                        // Duplicates are dropped, as is any entry with '*' after its first
                        // character; IndexOf gives -1 when there is no '*' and 0 for a leading
                        // '*', and both of those entries are kept.
                        if (!tempIP.Contains(tempAccountIP) && tempAccountIP.IndexOf("*") <= 0)
                        {
                            tempIP.Add(tempAccountIP);
                        }
                    }
                }

                // For example, with current [a, b] and ipList [b, c], adding gives [a, b, c] and
                // deleting gives [a]. Removing an address that is not present does nothing.
                foreach (string ip in ipList)
                {
                    if (isDelete)
                    {
                        if (tempIP.Contains(ip))
                        {
                            tempIP.Remove(ip);
                        }
                    }
                    else if (!tempIP.Contains(ip))
                    {
                        tempIP.Add(ip);
                    }
                }

                // The 200-entry cap is checked on the merged list before sending, so an oversize
                // request changes nothing remotely or locally.
                if (tempIP.Count > 200)
                {
                    return UpdateIPState.TooMuchIP;
                }

                // A fresh MAccountInfo is built with only excludeIp set and sent as the update.
                MAccountInfo l_Account = new MAccountInfo();
                l_Account.excludeIp = tempIP.ToArray();

                baiduResult = service.updateAccountInfo(l_Account);
                if (baiduResult == null || baiduResult.Res == null || baiduResult.Status != ResultStatus.SUCCEED)
                {
                    if (baiduResult.Res.failures != null && baiduResult.Res.failures.Length > 0)
                    {
                        throw new Exception("更新账户[" + authHeader.Username + "]设置排除网址，失败：" + baiduResult.Res.failures[0].code + " " + baiduResult.Res.failures[0].message);
                    }
                    else
                    {
                        throw new Exception("更新账户设置排除网址失败!");
                    }
                }

                // An empty list is stored as "[]" rather than as an empty string.
                string str_AccountIP = "[]";
                if (tempIP.Count > 0)
                {
                    tempIP.Sort((x, y) => x.CompareTo(y));

                    str_AccountIP = MyJson.SerializeObject(tempIP);
                }


                // The local row is selected by ID equal to AccountID, in the baidu_account table
                // keyed by the same ID.
                DBKey dbkey = new DBKey();
                dbkey.Key = AccountID.ToString();
                dbkey.Type = DBType.baidu_account;

                MAccount model = new MAccount();
                model.ExcludeIps = str_AccountIP;
                // The current and backup columns receive the same list and the tag is reset to
                // None, so after this call the two columns match.
                model.ExcludeIpsBackup = str_AccountIP;
                model.ExcludeIpsTag = ColumnState.None;

                List<SqlWhere> where = new List<SqlWhere>();
                where.Add(new SqlWhere() { ColumnName = EAccount.ID.ToString(), Search = SearchSign.equal, Value = AccountID });

                BAccount.Update(dbkey, model, where);
                return UpdateIPState.Sucess;
            }
            catch (Exception ex)
            {
                MyLog.Bidding.Print.Error("更新IP失败", ex);
                return UpdateIPState.Fail;
            }
        }
        /// <summary>
        /// 修改IP的状态值
        /// </summary>
        public enum UpdateIPState
        {
            /// <summary>
            /// Sucess is returned only after both the remote update and the local write call;
            /// TooMuchIP means nothing was sent.
            /// </summary>
            Sucess,
            ParaError,
            TooMuchIP,
            Fail
        }
    }
}
