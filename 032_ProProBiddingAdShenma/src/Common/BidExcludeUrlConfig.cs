/*
 * Keeps an account's excluded URLs in two places: as IP addresses on the Shenma account through
 * its API, and as a JSON list of URLs in a biding_shenma config row. SaveExcludeUrl resolves each
 * URL to an IPv4 address and hands the IPs to UpdateAccountIP. That method reads the account's
 * current exclude-IP list, adds or removes the IPs, enforces a 200-entry limit, pushes the list to
 * the API and copies it into the local account table. Only after this succeeds is the URL row
 * saved or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.Bll.Shenma;
using Pro.Model.Enum;
using Pro.Log;
using Pro.Common;
using Pro.Bll.ProConfig;
using Pro.API.Shenma.MyEnum;
using Pro.API.Shenma;
using Pro.Analytics;
using ColumnState = Pro.Model.Enum.ShenmaEnum.ColumnState;

namespace Pro.ProBiddingAd.Shenma.Common
{
    using Model = Pro.Model;
    public class BidExcludeUrlConfig
    {
        /// <summary>
        /// Every call in this class uses this one key; Type picks the store.
        /// </summary>
        private static DBKey myConfigKey = new DBKey { Type = DBType.biding_shenma, Key = String.Empty };
        
        public static Model.ProConfig.MExcludeUrl GetExcludeUrl(long accountId)
        {
            try
            {
                Model.ProConfig.MExcludeUrl item = new Model.ProConfig.MExcludeUrl(accountId);
                //-1系统全局，0所有，大于0账户单独配置
                Model.ProConfig.MConfig Config = BConfig.GetConfig(myConfigKey, item.Configuuid);
                if (Config == null)
                {
                    return null;
                }
                // Description holds the URL list as JSON; when Description is empty, ExcludeUrls
                // keeps whatever the constructor set.
                if (!string.IsNullOrEmpty(Config.Description))
                {
                    item.ExcludeUrls = MyJson.Deserialize<List<string>>(Config.Description);
                }
                return item;
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("获取排除网址设置时失败", ex);
                return null;
            }
        }

        public static bool InsertOrUpdateUrl(Model.ProConfig.MExcludeUrl cmpUrl)
        {
            try
            {
                // An account id of 0 is refused before any read.
                if (cmpUrl == null || cmpUrl.AccountId == 0)
                {
                    return false;
                }

                // A failed read also returns null, so it leads to InsertUrl.
                Model.ProConfig.MExcludeUrl secondUrl = GetExcludeUrl(cmpUrl.AccountId);
                if (secondUrl == null)
                {
                    return InsertUrl(cmpUrl);
                }
                else
                {
                    return UpdateSecondUrl(cmpUrl);
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("设置账户的排除网址，保存失败", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the URL list as JSON into Description and leaves CreateTime unset, unlike
        /// InsertUrl.
        /// </summary>
        private static bool UpdateSecondUrl(Pro.Model.ProConfig.MExcludeUrl secondUrl)
        {
            Model.ProConfig.MConfig updateItem = new Model.ProConfig.MConfig();
            updateItem.Configuuid = secondUrl.Configuuid;
            updateItem.Parentuuid = Model.ProConfig.MExcludeUrl.ConfigParentuuid;
            updateItem.ItemValue = secondUrl.AccountId.ToString();
            updateItem.Description = MyJson.SerializeObject(secondUrl.ExcludeUrls);
            updateItem.UpdateTime = DateTime.Now;
            return  BConfig.Update(myConfigKey, updateItem) != -1;
        }

        private static bool InsertUrl(Pro.Model.ProConfig.MExcludeUrl secondUrl)
        {
            Model.ProConfig.MConfig updateItem = new Model.ProConfig.MConfig();
            updateItem.Configuuid = secondUrl.Configuuid;
            updateItem.Parentuuid = Model.ProConfig.MExcludeUrl.ConfigParentuuid;
            updateItem.ItemValue = secondUrl.AccountId.ToString();
            updateItem.Description = MyJson.SerializeObject(secondUrl.ExcludeUrls);
            updateItem.UpdateTime = DateTime.Now;
            updateItem.CreateTime = DateTime.Now;
            // -1 is the only result treated as failure.
            return BConfig.Insert(myConfigKey, updateItem) != -1;
        }

        public static void DeleteUrl(long accountId)
        {
            Model.ProConfig.MExcludeUrl delItem = new Model.ProConfig.MExcludeUrl(accountId);
            BConfig.Delete(myConfigKey, delItem.Configuuid);
        }

        /// <summary>
        /// 保存账户的排除网址：网址的IP先排除到平台账户上（清空时移除已存网址的IP），成功后再存网址；返回失败的提示，成功为 null
        /// </summary>
        public static string SaveExcludeUrl(Model.ProConfig.MExcludeUrl url)
        {
            // An empty list means "clear": the IPs to remove come from the stored URLs, not from
            // the incoming list.
            bool isDelete = url.ExcludeUrls.Count == 0;
            Model.ProConfig.MExcludeUrl held = GetExcludeUrl(url.AccountId);
            List<string> ipList = new List<string>();
            // In clear mode with nothing stored, the loop runs zero times and UpdateAccountIP is
            // still called with an empty list.
            foreach (string host in isDelete ? (held == null ? new List<string>() : held.ExcludeUrls) : url.ExcludeUrls)
            {
                IPAddress ip = null;
                // Only the first IPv4 address of each host is kept; a DNS error is logged and
                // leaves ip null.
                try { ip = Dns.GetHostAddresses(host).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork); }
                catch (Exception ex) { MyLog.BiddingShenma.Print.Error("网址[" + host + "]获取IP失败", ex); }
                // In save mode, one unresolvable host stops the whole save before the account is
                // touched. In clear mode such hosts are skipped.
                if (ip == null && !isDelete) return "【" + host + "】无法访问或为无效的网址，请移除!";
                // Two URLs that resolve to the same address add only one IP.
                if (ip != null && !ipList.Contains(ip.ToString())) ipList.Add(ip.ToString());
            }
            UpdateIPState state = UpdateAccountIP(ipList, url.AccountId, isDelete);
            if (state == UpdateIPState.TooMuchIP) return "保存排除网址失败,账户中添加的排除IP超过最大条数(200条)!";
            if (state != UpdateIPState.Sucess) return "保存排除网址失败,神马服务端返回错误!";
            // The URL row is changed only after the platform update succeeded, so a platform
            // failure leaves the stored URLs as they were.
            if (isDelete) { DeleteUrl(url.AccountId); return null; }
            return InsertOrUpdateUrl(url) ? null : "保存失败";
        }

        /// <summary>
        /// The result of UpdateAccountIP. ParaError comes only from a null list, TooMuchIP from the
        /// 200 limit, and Fail from any exception, API errors included.
        /// </summary>
        public enum UpdateIPState
        {
            Sucess = 0,
            ParaError = 1,  //ipList==null
            TooMuchIP = 2,
            Fail=3
        }

        //更新IP
        public static UpdateIPState UpdateAccountIP(List<string> ipList, long accountId, bool isDelete = false)
        {
            try
            {
                if (ipList == null)
                {
                    return UpdateIPState.ParaError;
                }

                List<string> findIpList = new List<string>();
                ShenmaAuthHeader authHeader = BiddingShenmaInstance.getAuthHeader(accountId);
                AccountService accountService = new AccountService(authHeader);
             
                // Asks for the full account record so that excludeIp is filled in.
                string[] fields = new string[] { "account_all" };
                API.Shenma.Model.MAccountInfo accountApi = null;

                Pro.API.Shenma.Model.Result result = accountService.getAccountInfo(fields,out accountApi);
                if (result != null)
                {
                    // A failed status with a null Res does not throw here; execution goes on to
                    // the accountApi null check.
                    if (result.Status != ResultStatus.SUCCESS && result.Res != null)
                    {
                        if (result.Res.failures != null)
                        {
                            throw new Exception("获取账户[" + authHeader.Username + "]设置排除网址，失败：" + result.Res.failures[0].code + " " + result.Res.failures[0].message);
                        }
                        else
                        {
                            throw new Exception("获取账户设置排除网址失败!");
                        }
                    }
                }

                if (accountApi == null)
                {
                    throw new Exception("获取账户列表为空!");
                }

                if (accountApi.excludeIp != null && accountApi.excludeIp.Length > 0)
                {
                    foreach (var tempitem in accountApi.excludeIp)
                    {
                        // Drops duplicates, empty entries and entries with '*' after the first
                        // character. IndexOf gives -1 when there is no '*' and 0 when '*' comes
                        // first, and both of those are kept. Dropped entries are not part of the
                        // list sent back below.
                        if (!findIpList.Contains(tempitem) && tempitem.IndexOf("*") <= 0 && !string.IsNullOrEmpty(tempitem))
                        {
                            findIpList.Add(tempitem);
                        }
                    }
                }

                // In add mode new IPs are appended; the total is checked against the limit below.
                foreach (var item in ipList)
                {
                    // Removing an IP the account does not have changes nothing.
                    if (isDelete)
                    {
                        if (findIpList.Contains(item))
                            findIpList.Remove(item);
                    }
                    else if (!findIpList.Contains(item))
                    {
                        findIpList.Add(item);
                    }
                }

              

                // The count is taken after merging, so existing and new IPs both count: 195
                // existing plus 6 new distinct IPs gives 201, which returns TooMuchIP with nothing
                // sent to the API.
                if (findIpList.Count > 200)
                {
                    return UpdateIPState.TooMuchIP;
                }

                API.Shenma.Model.MAccountInfo accountinfo = new API.Shenma.Model.MAccountInfo();
                // Only excludeIp is filled, and it holds the whole merged list, not just the
                // change.
                accountinfo.excludeIp = findIpList.ToArray();
                result = accountService.updateAccountInfo(accountinfo);

                // A null result or a null Res is treated as success.
                if (result != null&&result.Res!=null)
                {
                    if (result.Status != ResultStatus.SUCCESS)
                    {
                        if (result.Res.failures != null && result.Res.failures.Length > 0)
                        {
                            // These throws land in the catch below and return Fail, which
                            // SaveExcludeUrl reports as a server error.
                            throw new Exception("更新账户[" + authHeader.Username + "]设置排除网址，失败：" + result.Res.failures[0].code + " " + result.Res.failures[0].message);
                        }
                        else
                        {
                            throw new Exception("更新账户设置排除网址失败!");
                        }
                    }
                }
              
               
                string str_json="[]";
                if (findIpList.Count > 0)
                {
                    // Sorting gives the stored JSON the same order whatever order the API
                    // returned.
                    findIpList.Sort((x, y) => { return x.CompareTo(y); });
                    str_json = MyJson.SerializeObject(findIpList);
                }

               //这里面不使用同步接口，因为数据库刷新成功就可以了
                DBKey dbKey = new DBKey() { Key = accountId.ToString(), Type = DBType.ProShenma };
                // Only the exclude-IP columns are set: ExcludeIps and its backup get the same
                // JSON, and the tag is ColumnState.Tm. The AccId where-clause picks the row, and
                // the account id key picks the database.
                MAccount model = new MAccount();

                model.ExcludeIps = str_json;
                model.ExcludeIpsBackup = str_json;
                model.ExcludeIpsTag = ColumnState.Tm;

                BAccount.Update(dbKey, model, new List<SqlWhere> { 
                                                new SqlWhere{ ColumnName = EAccount.AccId.ToString(), Search = SearchSign.Equal, Value = accountId } });

                return UpdateIPState.Sucess;
            }
            catch (Exception ex)
            {
                // Errors are written to the general Bidding log, not the BiddingShenma one.
                MyLog.Bidding.Print.Error("更新IP失败", ex);
                return UpdateIPState.Fail;
            }
        }
    }
}
