using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using Pro.ProBiddingAd.Sogou;
using Pro.Tests.Sogou;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// The bid log of the Sogou 调价分析 page (033): the lines its manager's rounds write and its readers read (the task chart,
    /// 状态, 调价详情).
    /// </summary>
    [Collection("Sogou")]
    public class SogouBidLogTests
    {
        static SogouBidLogTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            WpfTypesOnLinux.Install();
        }

        [Fact]
        public void EachRoundLogsItsLineWhichTheChartTheStateAndTheDetailsRead()
        {
            long id = SogouRoundsTests.Downloaded(), other = SogouRoundsTests.Downloaded(), red = id * 10 + 3, lily = other * 10 + 3;
            // The PC rule editor's save (BiddingRule under 倍赢): a once rule with the keyword's plan, group and match type.
            Func<long, long, MBidding> rule = (account, keywordId) =>
            {
                VKeyWord k = BKeyword.GetBiddingList(new DBKey { Type = DBType.Account, Key = account.ToString() }, new List<string> { keywordId.ToString() }).Single();
                return new MBidding { AccountId = account, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = keywordId, Keyword = k.KeyWord, CurrentPrice = k.PriceBackup,
                    Campaign = k.VPlanName, AdGroupName = k.VGroupName, MatchType = (int)k.MatchTypeBackup, Ways = EBiddingWays.调整一次, BiddingPause = EBiddingPause.启用, IsRunAtOnce = true,
                    Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 5, Region = "1000" } };
            };
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { rule(id, red), rule(other, lily) });

            // The page's bidding manager runs their rounds.
            string running;
            ProjectMain.BiddingManager.ShowContinueControl(out running);
            ProjectMain.BiddingManager.InitPause();
            DBKey bid = new DBKey { Type = DBType.Bid };
            Func<List<MBidding>> rows = () => BBidding.GetListSimple(bid, new[] { red, lily }).OrderBy(b => b.KeywordId).ToList();
            Stopwatch wait = Stopwatch.StartNew();
            while (rows().Any(b => b.FinishDate == default(DateTime)) && wait.Elapsed < TimeSpan.FromSeconds(90)) Thread.Sleep(500);
            MBidding row = rows()[0];

            // The task chart's points (the lines of the round's task): the keyword with its plan, group, region and match type,
            // and the position, rank, price and time the row the round stored shows.
            MTaskLog line = BTaskLog.GetTaskLogListByTaskuuid(bid, BTask.GetTaskuuidByBiddinguuid(bid, row.Biddinguuid).Single().Taskuuid).Single();
            Assert.Equal(row.Keyword + "/鲜花/玫瑰/1000/" + row.MatchType + "/" + row.CurrentPostion + "/" + row.CurrentRank + "/" + row.CurrentPrice + "/" + row.FinishDate,
                line.Keyword + "/" + line.Campaign + "/" + line.AdGroupName + "/" + line.BRRegion + "/" + line.MatchType + "/" + line.CurrentPostion + "/" + line.CurrentRank + "/"
                + line.CurrentPrice + "/" + line.CreateTime);
            Assert.True(line.CurrentRank > 0 && line.CurrentPrice > 0);

            // 状态 (OptimizationTaskInfo: by the keyword id): that keyword's line; 调价详情 on an account node (its key): that
            // account's lines.
            Assert.Equal(new[] { row.Keyword }, BTaskLog.GetExportData(new DBKey { Type = DBType.SogouBidding }, new[] { red.ToString() }).Select(l => l.Keyword).ToArray());
            Assert.Equal(new[] { row.Keyword }, BTaskLog.GetList(new DBKey { Type = DBType.SogouSubaccount, Key = id.ToString() }).Select(l => l.Keyword).ToArray());
            Assert.Equal(new[] { rows()[1].Keyword }, BTaskLog.GetList(new DBKey { Type = DBType.SogouSubaccount, Key = other.ToString() }).Select(l => l.Keyword).ToArray());
        }
    }
}
