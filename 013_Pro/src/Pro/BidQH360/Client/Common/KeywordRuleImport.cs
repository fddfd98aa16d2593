using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 导入关键词的出价时段规则（ImportRule 用）。一行一个关键词：关键词 ID，然后是它的各个时段规则，
    /// 以制表符分隔；每个时段规则是 MBidTimeIntervalRules.VIntervalRules 写出的文字（如
    /// “09:00-18:00{设备:【…】,排名条件:【…】,…}”）。导入的关键词原有的时段规则被替换。
    /// </summary>
    public static class KeywordRuleImport
    {
        /// <summary>导入 lines，返回导入了规则的关键词数；读不出的行写入 errors（行号从 1 起）。首列不是数字的行（如表头）略过。</summary>
        public static int Import(DBKey key, IEnumerable<string> lines, out List<string> errors)
        {
            errors = new List<string>();
            int count = 0, lineNo = 0;
            foreach (string line in lines ?? new string[0])
            {
                lineNo++;
                string[] fields = (line ?? string.Empty).Split('\t').Select(f => f.Trim()).Where(f => f.Length > 0).ToArray();
                long keywordId;
                if (fields.Length == 0 || !long.TryParse(fields[0], out keywordId)) continue;
                List<MBidTimeIntervalRules> rules = new List<MBidTimeIntervalRules>();
                foreach (string text in fields.Skip(1))
                {
                    MBidTimeIntervalRules rule = new MBidTimeIntervalRules { KeywordID = keywordId };
                    if (!rule.SetRules(text))
                    {
                        rules = null;
                        break;
                    }
                    rules.Add(rule);
                }
                if (rules == null || rules.Count == 0)
                {
                    errors.Add("第" + lineNo + "行：规则读不出");
                    continue;
                }
                if (BBidTimeIntervalRules.UpdateBidTimeIntervalRules(key, new List<long> { keywordId }, rules)) count++;
                else errors.Add("第" + lineNo + "行：保存失败");
            }
            return count;
        }
    }
}
