using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using Pro.ProBiddingAd.BaseSetManager;
using Pro.ProBiddingAd.Sogou;
using Pro.Tests.Sogou;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// The Sogou bidding page's readers of the bid log (状态 by keyword id, 调价明细 after the start-up tip's 取消) and its
    /// rank checks (查看全部排名, and the snapshots 快照 opens after a reload).
    /// </summary>
    [Collection("Sogou")]
    public class BidLogAndRankCheckTests
    {
        private static readonly DBKey Bid = new DBKey { Type = DBType.Bid };

        static BidLogAndRankCheckTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            WpfTypesOnLinux.Install();
        }

        /// <summary>
        /// The PC rule editor's once rules (BiddingRule under 倍赢) on the keywords, whose rounds the page's manager runs to
        /// their end; their bidding rows.
        /// </summary>
        private static List<MBidding> Rounds(params long[] keywordIds)
        {
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, keywordIds.Select(keywordId =>
            {
                long account = keywordId / 10;
                VKeyWord k = BKeyword.GetBiddingList(new DBKey { Type = DBType.Account, Key = account.ToString() }, new List<string> { keywordId.ToString() }).Single();
                return new MBidding { AccountId = account, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = keywordId, Keyword = k.KeyWord, CurrentPrice = k.PriceBackup,
                    Ways = EBiddingWays.调整一次, BiddingPause = EBiddingPause.启用, IsRunAtOnce = true,
                    Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 5, Region = "1000" } };
            }).ToList());
            string running;
            ProjectMain.BiddingManager.ShowContinueControl(out running);
            ProjectMain.BiddingManager.InitPause();
            Func<List<MBidding>> rows = () => BBidding.GetListSimple(Bid, keywordIds);
            Stopwatch wait = Stopwatch.StartNew();
            while (rows().Any(b => b.FinishDate == default(DateTime)) && wait.Elapsed < TimeSpan.FromSeconds(90)) Thread.Sleep(500);
            Assert.All(rows(), b => Assert.NotEqual(default(DateTime), b.FinishDate));
            return rows();
        }

        /// <summary>
        /// What CheckRanking's 查看排名 queues for one account (北京; device false PC, true mobile, null both): the ended
        /// lookups' reports, by keyword id and device, once the expected ones are in (or 60 s have passed).
        /// </summary>
        private static Dictionary<Tuple<long, bool>, SetKeywordModule> Ranks(long account, bool? device, int expected, params long[] keywordIds)
        {
            ConcurrentDictionary<Tuple<long, bool>, SetKeywordModule> ended = new ConcurrentDictionary<Tuple<long, bool>, SetKeywordModule>();
            CountdownEvent done = new CountdownEvent(expected);
            FindRankHandler handler = m =>
            {
                if (m.AccountId == account && m.State != RankSate.GetRanking && ended.TryAdd(Tuple.Create(m.KeywordId, m.IsMobile), m) && !done.IsSet) done.Signal();
            };
            SetKeywordDictionary.RankHandlerEvent += handler;
            try
            {
                BiddingShowRankManager.SetKeywordTask(new DBKey { Type = DBType.Sogou, Key = account.ToString() }, "1000", new GetSogouRank(), device,
                    keywordIds.Select(k => k.ToString()).ToList());
                done.Wait(TimeSpan.FromSeconds(60));
            }
            finally
            {
                SetKeywordDictionary.RankHandlerEvent -= handler;
            }
            return ended.ToDictionary(p => p.Key, p => p.Value);
        }

        [Fact]
        public void AKeywordsStateListsItsOwnRoundsNotThoseOfAnotherKeywordOfTheSameText()
        {
            // 志甲 in two accounts.
            string word = "志甲" + Guid.NewGuid().ToString("N").Substring(0, 6);
            long mine = SogouRoundsTests.Downloaded(a => a.Keywords[0].cpc = word) * 10 + 3, theirs = SogouRoundsTests.Downloaded(a => a.Keywords[0].cpc = word) * 10 + 3;
            List<MBidding> rows = Rounds(mine, theirs);

            // 状态 (OptimizationTaskInfo) on the first account's 志甲: the line of its own round alone.
            string task = BTask.GetTaskuuidByBiddinguuid(Bid, rows.Single(b => b.KeywordId == mine).Biddinguuid).Single().Taskuuid;
            MTaskLogALL line = Assert.Single(BTaskLog.GetExportData(new DBKey { Type = DBType.SogouBidding }, new[] { mine.ToString() }));
            Assert.Equal(BTaskLog.GetTaskLogListByTaskuuid(Bid, task).Single().TaskLoguuid, line.TaskLoguuid);
        }

        [Fact]
        public void ADeclinedResumeDropsTheRoundLeftRunningAndKeepsTheFinishedRoundsLine()
        {
            long id = SogouRoundsTests.Downloaded(), red = id * 10 + 3;
            MBidding row = Rounds(red).Single();
            MTask finished = BTask.GetTaskuuidByBiddinguuid(Bid, row.Biddinguuid).Single();
            DBKey account = new DBKey { Type = DBType.SogouSubaccount, Key = id.ToString() };
            Assert.Single(BTaskLog.GetList(account));
            // A round a stopped program left running (the start-up tip's count: BTask.GetRunningTasks).
            MTask left = BTask.AddTask(Bid, row, DateTime.Now.AddHours(1));
            BManager.ICommand_TaskUpdate(DBType.SogouBidding, new MTask { Taskuuid = left.Taskuuid, Status = (ECompleteStatus)BTask.Running });
            Assert.Contains(row.Biddinguuid, BTask.GetRunningTasks(Bid));

            // 取消 (the manager's InitPause): the rule paused, the round left running dropped, the finished one kept, and
            // 调价明细 on the account still lists its line.
            BBidding.BiddingIniPause(Bid, new[] { row.Biddinguuid });
            Assert.Equal(EBiddingPause.Pause, BBidding.GetIsPause(Bid, row.Biddinguuid));
            Assert.Equal(finished.Taskuuid, Assert.Single(BTask.GetTaskuuidByBiddinguuid(Bid, row.Biddinguuid)).Taskuuid);
            Assert.Single(BTaskLog.GetList(account));
        }

        [Fact]
        public void AllRanksLooksEachKeywordUpOnThePcAndTheMobilePage()
        {
            long id = SogouRoundsTests.Downloaded(), red = id * 10 + 3, white = id * 10 + 4;

            // 查看全部排名 hands null: a PC and a mobile rank per keyword, each with its page.
            Dictionary<Tuple<long, bool>, SetKeywordModule> ranks = Ranks(id, null, 4, red, white);

            Assert.Equal(new[] { Tuple.Create(red, false), Tuple.Create(red, true), Tuple.Create(white, false), Tuple.Create(white, true) }, ranks.Keys.OrderBy(k => k.Item1).ThenBy(k => k.Item2));
            Assert.All(ranks.Values, m => Assert.Equal(RankSate.Completed + "/" + EPostionType.Left + "/1", m.State + "/" + m.PostionType + "/" + m.Rank));
            Assert.All(ranks.Values, m => Assert.False(string.IsNullOrEmpty(m.IsMobile ? m.MobileSnapShotPath : m.SnapShotPath)));
        }

        [Fact]
        public void TheRankChecksSnapshotsAreKeptForTheReloadedRow()
        {
            long id = SogouRoundsTests.Downloaded(), red = id * 10 + 3;
            // 查看PC排名 and 查看移动排名, each report stored as the page's RankFresh stores it.
            SetKeywordModule pc = Ranks(id, false, 1, red).Values.Single(), mobile = Ranks(id, true, 1, red).Values.Single();
            BKeyword.Update(pc.DBkey, new MKeyWord { KeyWorduuid = pc.Keyworduuid, SnapShotPath = pc.SnapShotPath }, null);
            BKeyword.Update(mobile.DBkey, new MKeyWord { KeyWorduuid = mobile.Keyworduuid, MobileSnapShotPath = mobile.MobileSnapShotPath }, null);

            // The reloaded row (the grid's rows from the account's keyword store): 快照 and the mobile one open the pages saved.
            VKeyWord row = BKeyword.GetBiddingList(new DBKey { Type = DBType.Account, Key = id.ToString() }, new List<string> { red.ToString() }).Single();
            Assert.Equal(pc.SnapShotPath + "|" + mobile.MobileSnapShotPath, row.SnapShotPath + "|" + row.MobileSnapShotPath);
            foreach (string[] path in new[] { row.SnapShotPath.Split('_'), row.MobileSnapShotPath.Split('_') })
                Assert.True(File.Exists(Path.Combine(Pro.ProBiddingAd.Shenma.MyHtmlManager.PathBase, Path.Combine(path[0], path[1] + ".html"))));
        }
    }
}
