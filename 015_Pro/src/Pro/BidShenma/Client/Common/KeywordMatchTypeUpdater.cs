using System.Collections.Generic;
using System.Linq;
using Jw.SDK;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.BidShenma.Client.Common
{
    /// <summary>
    /// 关键词匹配方式的修改（KeywordMathTypeEdit 用）：先改平台上的关键词，成功后改本地关键词库并刷新列表。
    /// </summary>
    public static class KeywordMatchTypeUpdater
    {
        /// <summary>在平台上把关键词改为 type 匹配，成功后写入本地库。</summary>
        public static bool EditMatchType(DBKey key, List<long> keywordIds, ShenmaEnum.MatchType type, out string message)
        {
            message = string.Empty;
            long accountId = MyConvert.ToLong(key.Key);
            if (accountId <= 0 || keywordIds == null || keywordIds.Count == 0)
            {
                message = "请先选择关键词";
                return false;
            }
            KeywordEdit[] edits = keywordIds.Select(id => new KeywordEdit { KeywordId = id, MatchType = (int)type }).ToArray();
            ReturnArray<KeywordInfo> result = Keyword.Edit(accountId, edits);
            if (result == null || result.Status != EStatus.Success)
            {
                message = "修改匹配方式失败，请稍后重试";
                return false;
            }
            BBidKeywordBase.Update(key, new MBidKeyword { MatchType = type },
                new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() } });
            BBidKeyword.BindingDataUpdate(key);
            return true;
        }
    }
}
