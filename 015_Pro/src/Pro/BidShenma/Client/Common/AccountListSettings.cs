using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Bll.Config;
using Pro.BidShenma.Model.Config;
using Pro.Common;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 账户的屏蔽与例外名单（二级网址、企业网址、例外关键词、不展现的关键词）：每个名单是账户竞价库里
    /// 同一个 Configuuid 下的一组配置明细，一行一个值。
    /// </summary>
    public static class AccountListSettings
    {
        public const string SecondUrls = "BidShenmaSecondUrls";
        public const string CompanyUrls = "BidShenmaCompanyUrls";
        public const string ExceptionKeywords = "BidShenmaExceptionKeywords";
        public const string HiddenKeywords = "BidShenmaHiddenKeywords";

        /// <summary>账户名单中的值，按保存的顺序；没有时为空列表。</summary>
        public static List<string> Get(long accountId, string configuuid)
        {
            List<MConfigDetails> rows = BConfigDetails.GetConfigs(BTask.AccountKey(accountId), configuuid) ?? new List<MConfigDetails>();
            return rows.OrderBy(r => r.CreateTime).Select(r => r.ItemValue).Where(v => !string.IsNullOrEmpty(v)).ToList();
        }

        /// <summary>用 values 替换账户的名单：去掉首尾空白、空行与重复的值。</summary>
        public static bool Save(long accountId, string configuuid, IEnumerable<string> values)
        {
            DBKey key = BTask.AccountKey(accountId);
            List<string> list = (values ?? new string[0]).Select(v => (v ?? string.Empty).Trim()).Where(v => v.Length > 0).Distinct().ToList();
            BConfigDetails.DeleteByConfiguuid(key, configuuid);
            DateTime now = DateTime.Now;
            List<MConfigDetails> rows = list.Select((v, i) => new MConfigDetails
            {
                Itemuuid = MyTools.NewGuid(),
                Configuuid = configuuid,
                ItemType = 0,
                ItemValue = v,
                CreateTime = now.AddMilliseconds(i),
                UpdateTime = now
            }).ToList();
            return rows.Count == 0 || BConfigDetailsBase.Insert(key, rows);
        }
    }
}
