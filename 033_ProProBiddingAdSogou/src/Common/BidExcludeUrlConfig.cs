/*
 * Does two jobs. It stores each account's excluded-URL list as JSON in a config record under
 * MExcludeUrl.ConfigParentuuid, without ItemType. UpdateAccountIP edits the Sogou account's
 * excluded-IP list through the account API. It reads the account, merges or removes the given IPs,
 * refuses a list over 200, pushes the result, then writes a sorted JSON copy to the local
 * ManageAccount table. Any exception along the way becomes Fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Model.ProConfig;
using Pro.Bll.ProConfig;
using Pro.Model;
using Pro.Log;
using Pro.Common;
using Pro.API.Sogou;
using Pro.API.Sogou.Common;
using Pro.API.Sogou.AccountService;
using Pro.API.Sogou.Services;
using Pro.API;

namespace Pro.ProBiddingAd.Sogou.Common
{
    public class BidExcludeUrlConfig
    {
        /// <summary>
        /// Same store key as the panel and the other Bid*Config classes.
        /// </summary>
        static private DBKey myConfigKey = new DBKey { Type = DBType.XmlConMccAccount, Key = string.Empty };

        #region 账户配置

        /// <summary>
        /// 获取账户排除网址
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        static public MExcludeUrl GetExcludeUrl(long accountId)
        {
            try
            {
                MExcludeUrl excUrl = new MExcludeUrl(accountId);

                MConfig config = BConfig.GetConfig(myConfigKey, excUrl.Configuuid);

                if (config == null)
                {
                    return null;
                }

                // An empty Description keeps the ExcludeUrls set by the MExcludeUrl constructor.
                if (!string.IsNullOrEmpty(config.Description))
                {
                    excUrl.ExcludeUrls = MyJson.Deserialize<List<string>>(config.Description);
                }

                return excUrl;
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("获取排除网址设置时失败", ex);
                return null;
            }
        }

        /// <summary>
        /// 设置账户排除网址
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        static public bool InsertOrUpdateUrl(MExcludeUrl cmpUrl)
        {
            try
            {
                // Null or account id 0 returns false before any store access.
                if (cmpUrl == null || cmpUrl.AccountId == 0)
                {
                    return false;
                }

                // A record's presence picks the path; a read error returns null here and leads to
                // an insert.
                MExcludeUrl preExUrl = GetExcludeUrl(cmpUrl.AccountId);

                return preExUrl == null ? InsertUrl(cmpUrl) : UpdateSecondUrl(cmpUrl);
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("设置账户的排除网址，保存失败", ex);
                return false;
            }
        }

        /// <summary>
        /// Updates the URL JSON and ItemValue; CreateTime is left unset and -1 means failure.
        /// </summary>
        static private bool UpdateSecondUrl(MExcludeUrl secondUrl)
        {
            MConfig config = new MConfig();
            config.Configuuid = secondUrl.Configuuid;
            config.Parentuuid = MExcludeUrl.ConfigParentuuid;
            config.ItemValue = secondUrl.AccountId.ToString();
            config.Description = MyJson.SerializeObject(secondUrl.ExcludeUrls);
            config.UpdateTime = System.DateTime.Now;

            return BConfig.Update(myConfigKey, config, null) != -1;
        }

        static private bool InsertUrl(MExcludeUrl secondUrl)
        {
            MConfig config = new MConfig();
            config.Configuuid = secondUrl.Configuuid;
            config.Parentuuid = MExcludeUrl.ConfigParentuuid;
            config.ItemValue = secondUrl.AccountId.ToString();
            config.Description = MyJson.SerializeObject(secondUrl.ExcludeUrls);
            config.UpdateTime = System.DateTime.Now;
            // Only the insert path stamps CreateTime.
            config.CreateTime = System.DateTime.Now;

            return BConfig.Insert(myConfigKey, config) != -1;
        }

        /// <summary>
        /// 删除账户排除网址
        /// </summary>
        /// <param name="accountId"></param>
        static public void DeleteUrl(long accountId)
        {
            // Deletion is by the Configuuid derived from the account id.
            MExcludeUrl secondUrl = new MExcludeUrl(accountId);

            BConfig.Delete(myConfigKey, secondUrl.Configuuid);

        }


        #endregion

        #region 账户调价辅助信息
        /// <summary>
        /// Result of UpdateAccountIP. ParaError is returned only for a null list. TooMuchIP is
        /// returned before anything is sent. Fail covers every exception, including API failures
        /// turned into exceptions below.
        /// </summary>
        public enum UpdateIPState
        {
            Sucess,
            ParaError,
            TooMuchIP,
            Fail
        }
        /// <summary>
        /// 更新账户的IP库
        /// </summary>
        /// <param name="ipList"></param>
        /// <param name="accountId"></param>
        /// <param name="isDelete">是否删除IP</param>
        /// <returns></returns>
        static public UpdateIPState UpdateAccountIP(List<string> ipList, long accountId, bool isDelete = false)
        {
            try
            {
                // An empty list is valid: when adding, it re-sends the filtered remote list
                // unchanged.
                if (ipList == null)
                {
                    return UpdateIPState.ParaError;
                }

                List<string> list = new List<string>();
                // The auth header comes from the account id, and every API call below uses it.
                SogouAuthHeader header = BiddingSogouInstance.getAuthHeader(accountId);
                ServiceAccount service = new ServiceAccount(header);

                AccountInfoType accountInfo = null;
                //获取账户信息
                MyResHeader res = service.GetAccountInfo(ref accountInfo);
                // A null response is treated as success. A failed one throws, and the catch block
                // turns that into Fail.
                if (res != null && res.IsFail)
                {
                    if (res.failures != null)
                    {
                        throw new Exception("获取账户[" + header.Username + "]设置排除网址，失败：" + res.failures[0].code + " " + res.failures[0].message);
                    }
                    else
                    {
                        throw new Exception("获取账户设置排除网址失败!");
                    }
                    
                }
                if (accountInfo == null)
                {
                    throw new Exception("获取账户列表为空!");
                }

                // The remote IPs seed the list. An entry is kept only if it is non-empty, not yet
                // listed and has no '*' after its first character.
                if (accountInfo.excludeIps != null && accountInfo.excludeIps.Length > 0)
                {
                    foreach (string ip in accountInfo.excludeIps)
                    {
                        if (!list.Contains(ip) && ip.IndexOf("*") <= 0 && !string.IsNullOrEmpty(ip))
                        {
                            list.Add(ip);
                        }
                    }
                }
                // Example: remote [a, b] with ipList [b, c] gives [a, b, c] when adding and [a]
                // when deleting. Removing an IP that is absent does nothing.
                foreach (string ip in ipList)
                {
                    if (isDelete)
                    {
                        if (list.Contains(ip))
                        {
                            list.Remove(ip);
                        }
                    }
                    else
                    {
                        // Duplicates are not added. The total is checked against the limit below.
                        if (!list.Contains(ip))
                        {
                            list.Add(ip);
                        }
                    }
                }



                // A merged list of more than 200 entries is refused.
                if (list.Count > 200)
                {
                    //超过最大IP数
                    return UpdateIPState.TooMuchIP;
                }

                //设置账户的排除IP
                AccountInfoType newAccountInfo = new AccountInfoType();
                // The new AccountInfoType carries only excludeIps; its other fields stay at their
                // defaults.
                newAccountInfo.excludeIps = list.ToArray();

                res = service.UpdateAccount(ref newAccountInfo);
                // A failed update throws before the local table is touched, so the local columns
                // change only after a remote success.
                if (res != null && res.IsFail)
                {
                    if (res.failures != null && res.failures.Count > 0)
                    {
                        throw new Exception("更新账户[" + header.Username + "]设置排除网址，失败：" + res.failures[0].code + " " + res.failures[0].message);
                    }
                    else
                    {
                        throw new Exception("更新账户设置排除网址失败!");
                    }
                }

                // The local copy is "[]" when the list is empty. Otherwise it is sorted with
                // string.CompareTo, so [c, a] is stored as ["a","c"]. The remote list was sent in
                // merge order, before this sort.
                string ipListString = "[]";
                if (list.Count > 0)
                {
                    list.Sort((string x, string y) =>
                    {
                        return x.CompareTo(y);
                    });
                    ipListString = MyJson.SerializeObject(list);
                }

                //更新ManageAccount库的excludeIpsBackup
                DBKey key = new DBKey { Key = accountId.ToString(), Type = DBType.ManageAccount };
                // ExcludeIps and ExcludeIpsBackup get the same string and the tag is Unchange, so
                // the local row shows no pending change.
                Pro.Model.Sogou.MAccount dataM = new Pro.Model.Sogou.MAccount()
                {
                    ExcludeIps = ipListString,
                    ExcludeIpsBackup = ipListString,
                    ExcludeIpsTag = Pro.Model.Enum.SogouEnum.ColumnState.Unchange
                };
                // The row is chosen by AccountID equal to accountId. The Update result is not
                // checked, so Sucess is returned whatever it reports.
                Pro.Bll.Sogou.BAccount.Update(key, dataM, new List<SqlWhere> { 
                    new SqlWhere{ColumnName = Pro.Model.Sogou.EAccount.AccountID.ToString(), 
                                  Search = SearchSign.Equal, 
                                Value = accountId}
                });


                return UpdateIPState.Sucess;
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.Bidding.Print.Error("更新IP失败", ex);
                return UpdateIPState.Fail;
            }

        }
        #endregion

    }
}
