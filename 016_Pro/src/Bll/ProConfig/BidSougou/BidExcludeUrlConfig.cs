/*
 * Reads, writes and deletes an account's excluded URL list, stored as a JSON string list in the
 * Description of one config record. InsertOrUpdateUrl loads the record first and inserts when the
 * load returns null, otherwise updates it. Nothing here is cached, so every read goes to the
 * database, and the stored list is written exactly as given, without trimming or removing
 * duplicates.
 */
using Pro.Bidding.SQLite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.Config;
using Pro.Common;
using System;
using System.Collections.Generic;

namespace Pro.Bll.ProConfig.BidSougou
{
    public class BidExcludeUrlConfig
    {
        static BidExcludeUrlConfig()
        {
            _DBKey = new DBKey() { Type = DBType.搜狗, Key = string.Empty };
        }
        public enum UpdateIPState
        {
            Sucess,
            ParaError,
            TooMuchIP,
            Fail
        }

        private static DBKey _DBKey;

        /// <summary>
        /// 获取账户排除推广链接
        /// </summary>
        /// <param name="accountId">子账号</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MExcludeUrl GetExcludeUrl(long accountId)
        {
            try
            {
                MExcludeUrl cmpUrl = new MExcludeUrl(accountId);
                // The record key is the Configuuid of the model built for this account.
                var item = Pro.BidSogou.Bll.Config.BConfig.GetConfig(_DBKey, cmpUrl.Configuuid);
                if (item == null) return null;
                // An empty Description leaves ExcludeUrls at whatever the model's constructor set.
                if (!string.IsNullOrEmpty(item.Description))
                    cmpUrl.ExcludeUrls = MyJson.Deserialize<List<string>>(item.Description);
                return cmpUrl;
            }
            catch (Exception e)
            {
                // Errors are logged and give null, the same result as a missing record.
                BidSogouLog.Bll.Print.Error("获取客户设置的排除url错误：", e);
                return null;
            }
        }

        /// <summary>
        /// 更新账户排除链接
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool InsertOrUpdateUrl(MExcludeUrl cmpUrl)
        {
            try
            {
                // A null model or account id 0 is refused before any database access.
                if (cmpUrl == null || cmpUrl.AccountId == 0)
                    return false;
                // A read error also gives null here, which sends the call down the insert path.
                MExcludeUrl cmpUrlDb = GetExcludeUrl(cmpUrl.AccountId);
                if (cmpUrlDb == null)
                    return InsertUrl(cmpUrl);
                else
                    return UdtateUrl(cmpUrl);
            }
            catch (Exception e)
            {
                BidSogouLog.Bll.Print.Error("更新客户设置的排除url错误：", e);
                return false;
            }
        }

        /// <summary>
        /// 更新原有配置
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool UdtateUrl(MExcludeUrl cmpUrl)
        {
            MConfig item = new MConfig();
            item.Configuuid = cmpUrl.Configuuid;
            item.Parentuuid = MExcludeUrl.ConfigParentuuid;
            item.ItemValue = cmpUrl.AccountId.ToString();
            // Unlike the promotion URL setting, no ItemType is written, since this record carries
            // only the list.
            item.Description = MyJson.SerializeObject(cmpUrl.ExcludeUrls);
            item.UpdateTime = DateTime.Now;
            // The result is returned directly; there is no cache to clear.
            return Pro.BidSogou.Bll.Config.BConfig.Update(_DBKey, item);
        }


        /// <summary>
        /// 新增原有配置
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool InsertUrl(MExcludeUrl cmpUrl)
        {
            MConfig item = new MConfig();
            item.Configuuid = cmpUrl.Configuuid;
            item.Parentuuid = MExcludeUrl.ConfigParentuuid;
            item.ItemValue = cmpUrl.AccountId.ToString();
            item.Description = MyJson.SerializeObject(cmpUrl.ExcludeUrls);
            item.UpdateTime = DateTime.Now;
            item.CreateTime = DateTime.Now;
            // Inserts go through BConfigBase, while reads, updates and deletes use BConfig.
            return Pro.BidSogou.Bll.Config.BConfigBase.Insert(_DBKey, item);
        }

        /// <summary>
        /// 删除排除url
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DeleteUrl(long accountId)
        {
            MExcludeUrl cmpUrl = new MExcludeUrl(accountId);
            // The delete result is not returned to the caller.
            bool l = Pro.BidSogou.Bll.Config.BConfig.Delete(_DBKey, cmpUrl.Configuuid);
        }

    }
}
