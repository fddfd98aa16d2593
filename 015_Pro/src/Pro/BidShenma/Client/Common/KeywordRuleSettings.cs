using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 关键词与计划的两项竞价设置：查排名时替换成的词（KeywordReplace），账户各计划的默认出价地域（DefaultRegionSet）。
    /// </summary>
    public static class KeywordRuleSettings
    {
        /// <summary>把选中关键词的竞价规则的替换词设为 replaceKeyword（空串为不替换）。</summary>
        public static bool SetReplaceKeyword(DBKey key, List<long> keywordIds, string replaceKeyword)
        {
            if (key == null || keywordIds == null || keywordIds.Count == 0) return false;
            return BBidKeywordRulesBase.Update(key, new MBidKeywordRules { ReplaceKeyword = replaceKeyword ?? string.Empty },
                new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() } });
        }

        /// <summary>把账户所有计划的默认出价地域设为 regionCode。</summary>
        public static bool SetDefaultRegion(long accountId, int regionCode)
        {
            if (accountId <= 0) return false;
            return BPlanBase.Update(BTask.AccountKey(accountId), new MPlan { DefaultRegion = regionCode.ToString() },
                new List<SqlWhere> { new SqlWhere { ColumnName = EPlan.AccountID.ToString(), Search = SearchSign.Equal, Value = accountId } });
        }
    }
}
