using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// 关键词竞价页所用的关键词数据：列表中显示的行（按关键词 id），是否显示报表列，按 id 读关键词与它们的文字。
    /// </summary>
    public partial class BBidKeyword
    {
        /// <summary>列表中显示的行。</summary>
        private static readonly ConcurrentDictionary<long, MBidKeywordView> DisplayData = new ConcurrentDictionary<long, MBidKeywordView>();

        /// <summary>最近选过的推广账户（按平台令牌，最新的在前）。</summary>
        private static readonly List<string> SelectAccountHistory = new List<string>();

        /// <summary>列表显示报表列（选了报表时间段且同步成功时）。</summary>
        public static bool IsShowReport { get; set; }

        /// <summary>列表中关键词的行（不在列表中为 null）。</summary>
        public static MBidKeywordView GetDisplayData(long keywordId)
        {
            MBidKeywordView view;
            return DisplayData.TryGetValue(keywordId, out view) ? view : null;
        }

        /// <summary>列表中显示的全部行。</summary>
        public static ConcurrentDictionary<long, MBidKeywordView> GetCurrDisplayDataDic()
        {
            return DisplayData;
        }

        /// <summary>
        /// 读出关键词与它们的竞价规则，生成列表的行（按给定的 id 的顺序），并作为列表当前显示的行记下。
        /// </summary>
        public static List<MBidKeywordView> GetKeywordViewList(DBKey key, List<long> keywordIds)
        {
            List<MBidKeywordView> views = new List<MBidKeywordView>();
            if (key == null || keywordIds == null || keywordIds.Count == 0) return views;
            Dictionary<long, MBidKeyword> keywords = GetList(key, keywordIds).GroupBy(k => k.KeywordID).ToDictionary(g => g.Key, g => g.First());
            Dictionary<long, MBidKeywordRules> rules = (BBidKeywordRulesBase.GetList(key, new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.In, Value = keywordIds.ToArray() }
            }) ?? new List<MBidKeywordRules>()).GroupBy(r => r.KeyWordID).ToDictionary(g => g.Key, g => g.First());
            foreach (long id in keywordIds)
            {
                MBidKeyword keyword;
                if (!keywords.TryGetValue(id, out keyword)) continue;
                MBidKeywordRules rule;
                rules.TryGetValue(id, out rule);
                MBidKeywordView view = MBidKeywordView.FromModels(keyword, rule);
                DisplayData[id] = view;
                views.Add(view);
            }
            return views;
        }

        /// <summary>换上列表的行（只留下这些关键词）。</summary>
        public static void SetDisplayData(List<MBidKeywordView> views)
        {
            DisplayData.Clear();
            foreach (MBidKeywordView view in views) DisplayData[view.KeywordID] = view;
        }

        /// <summary>选中的关键词都在同一个计划中时为 true。</summary>
        public static bool GetPlanCount(DBKey key, List<long> keywordIds)
        {
            List<MBidKeyword> keywords = GetList(key, keywordIds, EBidKeyword.KeywordID, EBidKeyword.PlanID);
            return keywords.Count > 0 && keywords.Select(k => k.PlanID).Distinct().Count() == 1;
        }

        /// <summary>一个关键词（没有为 null）。</summary>
        public static MBidKeyword GetMKeyword(DBKey key, long keywordId)
        {
            return GetList(key, new List<long> { keywordId }).FirstOrDefault();
        }

        /// <summary>关键词的文字（按读出的顺序）。</summary>
        public static List<string> GetKeyword(DBKey key, List<long> keywordIds)
        {
            return GetList(key, keywordIds, EBidKeyword.KeywordID, EBidKeyword.Keyword).Select(k => k.Keyword).ToList();
        }

        /// <summary>记下刚选的推广账户（同一令牌只留最新的一次）。</summary>
        public static void UpdateSelectAccountHistory(string accessToken)
        {
            if (string.IsNullOrEmpty(accessToken)) return;
            lock (SelectAccountHistory)
            {
                SelectAccountHistory.Remove(accessToken);
                SelectAccountHistory.Insert(0, accessToken);
            }
        }
    }
}
