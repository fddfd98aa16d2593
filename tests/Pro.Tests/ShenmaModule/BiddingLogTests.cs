using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The bid log of the Shenma 调价分析 page (032): the lines its manager's rounds write and its readers read (导出日志, 调价明细,
    /// 日志 查看).
    /// </summary>
    public class BiddingLogTests
    {
        [Fact]
        public void EachRoundLogsItsLineWhichTheExportTheDetailsAndTheKeywordsLogRead()
        {
            long id = BiddingShenmaTests.NewAccountId(), other = BiddingShenmaTests.NewAccountId();
            Dictionary<string, long> words = BiddingPageTests.Alone(id, "红玫瑰", "白玫瑰");
            long red = words["红玫瑰"], white = words["白玫瑰"], lily = BiddingPageTests.Alone(other, "百合")["百合"];
            // The PC rule editor's save (AddRuleOption): a once rule with the keyword's plan, group and match type.
            Func<long, long, MBidding> rule = (account, keywordId) =>
            {
                VKeyWord k = BKeyWord.GetBiddingList(new DBKey { Type = DBType.Bidding, Key = account.ToString() }, new List<string> { keywordId.ToString() }).Single();
                MBidding b = BiddingPageTests.Rule(account, keywordId, EBiddingWays.Once, EBiddingPause.Resume, 30);
                b.Campaign = k.VPlanName;
                b.AdGroupName = k.VGroupName;
                b.MatchType = (int)k.MatchTypeBackup;
                return b;
            };
            BiddingPageTests.Rounds(() => BBidding.Insert(new DBKey { Type = DBType.Bidding_Shenma }, new List<MBidding> { rule(id, red), rule(id, white), rule(other, lily) }), red, white, lily);

            // Each round's line (the lines of its task): the keyword with its plan, group, region and match type, and the
            // position, rank, price and time the row the round stored shows.
            DBKey bidding = new DBKey { Type = DBType.Shenma_Bidding };
            MBidding row = BBidding.GetListSimple(bidding, new[] { red }).Single();
            MTaskLog line = BTaskLog.GetTaskLogListByTaskuuid(bidding, BTask.GetTaskuuidByBiddinguuid(bidding, row.Biddinguuid).Single().Taskuuid).Single();
            Assert.Equal(row.Keyword + "/鲜花/玫瑰/1000/" + row.MatchType + "/" + row.CurrentPostion + "/" + row.CurrentRank + "/" + row.CurrentPrice + "/" + row.FinishDate,
                line.Keyword + "/" + line.Campaign + "/" + line.AdGroupName + "/" + line.BRRegion + "/" + line.MatchType + "/" + line.CurrentPostion + "/" + line.CurrentRank + "/"
                + line.CurrentPrice + "/" + line.CreateTime);
            Assert.True(line.CurrentRank > 0 && line.CurrentPrice > 0);

            // 导出日志 and 日志 查看 (by the keyword id): that keyword's line.
            Assert.Equal(new[] { row.Keyword }, BTaskLog.GetExportData(bidding, new[] { red.ToString() }).Select(l => l.Keyword).ToArray());
            // 调价明细 on an account node (its key): that account's lines; on 全部账户 (no account) every one.
            Func<DBKey, string[]> details = key => BTaskLog.GetList(key).Select(l => l.Keyword).Where(w => w.EndsWith(id.ToString()) || w.EndsWith(other.ToString())).OrderBy(w => w, StringComparer.Ordinal).ToArray();
            Assert.Equal(new[] { "白玫瑰" + id, "红玫瑰" + id }.OrderBy(w => w, StringComparer.Ordinal), details(new DBKey { Type = DBType.Shenma, Key = id.ToString() }));
            Assert.Equal(new[] { "百合" + other }, details(new DBKey { Type = DBType.Shenma, Key = other.ToString() }));
            Assert.Equal(3, details(new DBKey { Type = DBType.Shenma_Bidding }).Length);
        }
    }
}
