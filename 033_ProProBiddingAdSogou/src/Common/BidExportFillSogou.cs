using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;

namespace Pro.Bll.ImportExport.Bidding
{
    /// <summary>
    /// Writes the bidding rules of Sogou keywords to a CSV file in the columns the rule import reads
    /// (账户, 关键词ID, 推广计划名称, 推广单元名称, 关键词, 最低出价, 最高出价, 目标排名(起), 目标排名(止), 文件夹).
    /// </summary>
    public static class BidExportFillSogou
    {
        public static EImoprtExportState Export(List<string> keywordIds, string path)
        {
            DBKey bidKey = new DBKey { Type = DBType.Bid };
            List<MBidding> biddings = BBidding.GetList(bidKey, keywordIds ?? new List<string>());
            if (biddings.Count == 0) return EImoprtExportState.Fail;
            StringBuilder text = new StringBuilder();
            text.AppendLine("账户,关键词ID,推广计划名称,推广单元名称,关键词,最低出价,最高出价,目标排名(起),目标排名(止),文件夹");
            foreach (IGrouping<long, MBidding> account in biddings.GroupBy(b => b.AccountId))
            {
                DBKey accountKey = new DBKey { Type = DBType.Account, Key = account.Key.ToString() };
                MAccount info = BAccount.GetMAccount(accountKey);
                Dictionary<long, VKeyWord> words = BKeyword.GetBiddingList(accountKey, account.Select(b => b.KeywordId.ToString()).ToList())
                    .GroupBy(k => k.KeyWordID).ToDictionary(g => g.Key, g => g.First());
                foreach (MBidding b in account)
                {
                    VKeyWord k;
                    words.TryGetValue(b.KeywordId, out k);
                    MBiddingRules r = b.Rule ?? new MBiddingRules();
                    string[] cells =
                    {
                        info == null ? account.Key.ToString() : info.AccountName, b.KeywordId.ToString(),
                        k == null ? "" : k.VPlanName, k == null ? "" : k.VGroupName, k == null ? b.Keyword : k.KeyWord,
                        r.MinBid.ToString("0.00"), r.MaxBid.ToString("0.00"), r.AdRankBegin.ToString(), r.AdRankEnd.ToString(),
                        BFolderRelation.FolderName(bidKey, b.KeywordId) ?? ""
                    };
                    text.AppendLine(string.Join(",", cells.Select(Quote)));
                }
            }
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(true));
            return EImoprtExportState.Save;
        }

        private static string Quote(string value)
        {
            value = value ?? "";
            return value.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
