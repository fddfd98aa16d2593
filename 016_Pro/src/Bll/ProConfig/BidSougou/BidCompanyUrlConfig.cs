/*
 * Reads, writes and deletes an account's promotion URL setting as one config record, and builds
 * from it a per-account cache of URLs grouped by bid type for bidding. GetCompanyUrl loads the
 * record and parses its Description JSON either as a list of URL items or as a plain list of
 * strings. InsertOrUpdateUrl chooses insert or update by whether that load returned a record. Each
 * successful insert, update or delete removes the account from the concurrent cache, so the next
 * GetBidMCompanyUrl call rebuilds the entry from the database.
 */
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.Config;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Pro.Bll.ProConfig.BidSougou
{
    public class BidCompanyUrlConfig
    {

        static BidCompanyUrlConfig()
        {
            // One key object shared by every read, write and delete in this class.
            _DBKey = new DBKey() { Type = DBType.搜狗, Key = string.Empty };
          _MCompanyUrls = new ConcurrentDictionary<long, Dictionary<BidEnum.ECmpGroupBidType, List<string>>>();
        }

        private static DBKey _DBKey;

        /// <summary>
        /// Keyed by account id; each value maps a bid type to its cleaned URL list, and a stored
        /// null marks an account whose setting gave no usable URLs.
        /// </summary>
        private static ConcurrentDictionary<long, Dictionary<BidEnum.ECmpGroupBidType, List<string>>> _MCompanyUrls;

        /// <summary>
        /// 获取账户客户推广链接
        /// </summary>
        /// <param name="accountId">子账号</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MCompanyUrl GetCompanyUrl(long accountId)
        {
            try
            {
                MCompanyUrl cmpUrl = new MCompanyUrl(accountId);
                // The record key is the Configuuid of the model built for this account, so reads,
                // writes and deletes for one account all hit the same record.
                var item = Pro.BidSogou.Bll.Config.BConfig.GetConfig(_DBKey, cmpUrl.Configuuid);
                if (item == null) return null;
                // The bid type is kept in the record's integer ItemType column and cast back here.
                cmpUrl.BidType = (BidEnum.ECmpGroupBidType)item.ItemType;
                if (!string.IsNullOrEmpty(item.Description))
                {
                    // The item list is tried first; only when that parse gives null is the text
                    // read as a plain string list, so both stored shapes load. A parse that throws
                    // goes to the catch.
                    cmpUrl.CompanyItems = MyJson.Deserialize<List<MCompanyUrlItem>>(item.Description);
                    if (cmpUrl.CompanyItems == null)
                        cmpUrl.CompanyUrls = MyJson.Deserialize<List<string>>(item.Description);
                }
                return cmpUrl;
            }
            catch (Exception e)
            {
                // Errors are logged and reported as null, which callers cannot tell apart from a
                // missing record.
                BidSogouLog.Bll.Print.Error("获取客户设置的推广url错误：", e);
                return null;
            }
        }

        /// <summary>
        /// 更新账户客户推广链接
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool InsertOrUpdateUrl(MCompanyUrl cmpUrl)
        {
            try
            {
                // A null model or account id 0 is refused before any database access.
                if (cmpUrl == null || cmpUrl.AccountId == 0)
                    return false;
                // Because a failed read also gives null, a read error here leads to an insert
                // attempt even if a record exists.
                MCompanyUrl cmpUrlDb = GetCompanyUrl(cmpUrl.AccountId);
                if (cmpUrlDb == null)
                    return InsertUrl(cmpUrl);
                else
                    return UdtateUrl(cmpUrl);
            }
            catch (Exception e)
            {
                BidSogouLog.Bll.Print.Error("更新客户设置的推广url错误：", e);
                return false;
            }
        }

        /// <summary>
        /// 更新原有配置
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool UdtateUrl(MCompanyUrl cmpUrl)
        {
            MConfig item = new MConfig();
            item.Configuuid = cmpUrl.Configuuid;
            item.Parentuuid = MCompanyUrl.ConfigParentuuid;
            item.ItemType = (int)cmpUrl.BidType;
            item.ItemValue = cmpUrl.AccountId.ToString();
            // Non-empty items are stored; otherwise the plain string list is stored, so an empty
            // item list falls back to CompanyUrls.
            if (cmpUrl.CompanyItems != null && cmpUrl.CompanyItems.Count > 0)
                item.Description = MyJson.SerializeObject(cmpUrl.CompanyItems);
            else
                item.Description = MyJson.SerializeObject(cmpUrl.CompanyUrls);

            item.UpdateTime = DateTime.Now;
            bool l = Pro.BidSogou.Bll.Config.BConfig.Update(_DBKey, item);
            // The cache is cleared only on success, so a failed update leaves the old cached view
            // in place.
            if (l)
                _ClearCache(cmpUrl.AccountId);
            return l;
        }


        /// <summary>
        /// 新增原有配置
        /// </summary>
        /// <param name="cmpUrl"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool InsertUrl(MCompanyUrl cmpUrl)
        {
            MConfig item = new MConfig();
            item.Configuuid = cmpUrl.Configuuid;
            item.Parentuuid = MCompanyUrl.ConfigParentuuid;
            item.ItemType = (int)cmpUrl.BidType;
            item.ItemValue = cmpUrl.AccountId.ToString();
            if (cmpUrl.CompanyItems != null && cmpUrl.CompanyItems.Count > 0)
                item.Description = MyJson.SerializeObject(cmpUrl.CompanyItems);
            else
                item.Description = MyJson.SerializeObject(cmpUrl.CompanyUrls);
            item.UpdateTime = DateTime.Now;
            item.CreateTime = DateTime.Now;
            // Inserts go through BConfigBase, while update, read and delete go through BConfig.
            bool l = Pro.BidSogou.Bll.Config.BConfigBase.Insert(_DBKey, item);
            if (l)
                _ClearCache(cmpUrl.AccountId);
            return l;
        }

        /// <summary>
        /// 删除推广链接
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DeleteCompanyUrl(long accountId)
        {
            MCompanyUrl cmpUrl = new MCompanyUrl(accountId);
            bool l = Pro.BidSogou.Bll.Config.BConfig.Delete(_DBKey, cmpUrl.Configuuid);
            // The cache entry is dropped only when the delete reports success.
            if (l)
                _ClearCache(accountId);
        }

        /// <summary>
        /// 获取处理后推广链接，供竞价计算，每次更改后清空缓存
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Dictionary<BidEnum.ECmpGroupBidType, List<string>> GetBidMCompanyUrl(long accountId)
        {
            try
            {
                // A cached null is returned as well, so accounts without usable URLs do not hit
                // the database again until the cache is cleared.
                if (_MCompanyUrls.ContainsKey(accountId))
                    return _MCompanyUrls[accountId];
                List<MCompanyUrlItem> cmpUrls = new List<MCompanyUrlItem>();
                MCompanyUrl cmpUrl = GetCompanyUrl(accountId);
                List<string> tmpUrls = new List<string>();
                string tmpValue = string.Empty;
                // This early null is not cached, so the record is read again on the next call.
                if (cmpUrl == null || (cmpUrl.CompanyItems == null && cmpUrl.CompanyUrls == null))
                {
                    return null;
                }

                // A non-empty item list takes precedence; otherwise the plain list becomes a
                // single group under the record's own bid type.
                if (cmpUrl.CompanyItems != null && cmpUrl.CompanyItems.Count > 0)
                {
                    foreach (var c in cmpUrl.CompanyItems)
                    {
                        // One buffer serves every group; each group receives a copy of it, so
                        // clearing it here leaves groups already added unchanged.
                        tmpUrls.Clear();
                        foreach (string s in c.CompanyUrls)
                        {
                            // Each URL is trimmed and blank ones are skipped. The value is then
                            // reduced with GetHostUrl, and if that gives empty the untrimmed
                            // original is kept. Values that reduce to the same string are stored
                            // once, in first-seen order.
                            tmpValue = s.Trim();
                            if (string.IsNullOrEmpty(tmpValue))
                                continue;
                            tmpValue = MyTools.GetHostUrl(tmpValue);
                            if (string.IsNullOrEmpty(tmpValue))
                                tmpValue = s;
                            if (!tmpUrls.Contains(tmpValue))
                                tmpUrls.Add(tmpValue);
                        }
                        // Groups left with no usable URL are dropped.
                        if (tmpUrls.Count > 0)
                        {
                            cmpUrls.Add(new MCompanyUrlItem() { IsChecked = c.IsChecked, CompanyUrls = new List<string>(tmpUrls), BidType = c.BidType });
                        }
                    }
                }
                else
                {
                    if (cmpUrl.CompanyUrls != null)
                    {
                        tmpUrls.Clear();
                        foreach (string s in cmpUrl.CompanyUrls)
                        {
                            tmpValue = s.Trim();
                            if (string.IsNullOrEmpty(tmpValue))
                                continue;
                            tmpValue = MyTools.GetHostUrl(tmpValue);
                            if (string.IsNullOrEmpty(tmpValue))
                                tmpValue = s;
                            if (!tmpUrls.Contains(tmpValue))
                                tmpUrls.Add(tmpValue);
                        }
                        if (tmpUrls.Count > 0)
                        {
                            cmpUrls.Add(new MCompanyUrlItem() { IsChecked = true, CompanyUrls = new List<string>(tmpUrls), BidType = cmpUrl.BidType });
                        }
                    }
                }

                // When no group survives, null is cached so later calls return null without
                // reading the database.
                if (!(cmpUrls.Count > 0))
                {
                    _MCompanyUrls[accountId] = null;
                    return _MCompanyUrls[accountId];
                }
                Dictionary<BidEnum.ECmpGroupBidType, List<string>> d = new Dictionary<BidEnum.ECmpGroupBidType, List<string>>();
                foreach (var c in cmpUrls)
                {
                    // Unchecked groups are dropped; the plain-list branch marks its single entry
                    // as checked, so it is always kept.
                    if (c.IsChecked != true)
                        continue;
                    // If two checked groups share a bid type, the later group's list replaces the
                    // earlier one.
                    d[c.BidType] = c.CompanyUrls;
                }
                // If every group is unchecked, an empty dictionary rather than null is cached and
                // returned.
                _MCompanyUrls[accountId] = d;
                return _MCompanyUrls[accountId];
            }
            catch (Exception e)
            {
                // On error null is returned and nothing is cached, so the next call retries.
                BidSogouLog.Bll.Print.Error("获取客户设置的推广url错误：", e);
                return null;
            }
        }
        /// <summary>
        /// Drops the account's cached entry so the next bidding read rebuilds it; an absent key is
        /// a no-op.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void _ClearCache(long accountId)
        {
            if (_MCompanyUrls.ContainsKey(accountId))
                _MCompanyUrls.TryRemove(accountId, out _);
        }

    }
}
