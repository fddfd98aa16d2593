using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.ImportExport;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Model.BidData;
using Pro.Model.Enum;
using Xunit;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The jobs beneath the Shenma bid client's keyword page (BidKeywordSet): export, rule import,
    /// match type.
    /// </summary>
    // The display task is static: the classes whose tests drive it run one at a time.
    [Collection("ShenmaDisplayTask")]
    public class BidKeywordPageTests
    {
        private static DBKey NewAccount(out long accountId)
        {
            accountId = AccountDownloadTests.NewAccountId();
            return new DBKey { Type = DBType.日志账号, Key = accountId.ToString() };
        }

        private static void PutKeyword(DBKey key, long accountId, long keywordId, string keyword)
        {
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword
            {
                KeywordID = keywordId, AccountID = accountId, PlanID = 11, GroupID = 21, Keyword = keyword,
                AccountName = "shop", PlanName = "鲜花", GroupName = "玫瑰", PCPrice = 1.5, MobilePrice = 2.25
            }));
        }

        [Fact]
        public void ExportWritesAHeaderAndOneRowPerKeyword()
        {
            DBKey key = NewAccount(out long accountId);
            PutKeyword(key, accountId, 31, "红玫瑰");
            string file = Path.GetTempFileName();

            Assert.True(BidExportProcess.Export(key, new List<long> { 31 }, file));

            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("账户, 推广计划, 推广单元, 关键词", lines[0]);
            Assert.StartsWith("shop, 鲜花, 玫瑰, 红玫瑰", lines[1]);
            Assert.Contains(", 1.5, 2.25, ", lines[1]);
            Assert.Throws<ImportException>(() => BidExportProcess.Export(key, new List<long> { 999 }, file));
        }

        [Fact]
        public void ImportedRulesReplaceTheKeywordsTimeIntervalsAndBadLinesAreReported()
        {
            DBKey key = NewAccount(out long accountId);
            PutKeyword(key, accountId, 41, "白玫瑰");
            string rule = new MBidTimeIntervalRules { KeywordID = 41, IntervalStart = 9 * 60, IntervalEnd = 18 * 60, MinBid = 0.5, MaxBid = 3 }.VIntervalRules;

            int count = KeywordRuleImport.Import(key, new[] { "关键词ID\t规则", "41\t" + rule, "42\tnot a rule" }, out List<string> errors);

            Assert.Equal(1, count);
            Assert.Equal(new[] { "第3行：规则读不出" }, errors);
            MBidTimeIntervalRules stored = Assert.Single(BBidTimeIntervalRules.GetTimeIntervalRulesByKwId(key, 41));
            Assert.Equal(540, stored.IntervalStart);
            Assert.Equal(1080, stored.IntervalEnd);
            Assert.Equal(3, stored.MaxBid);
        }

        [Fact]
        public void MatchTypeIsChangedOnThePlatformAndInTheLocalDatabase()
        {
            DBKey key = NewAccount(out long accountId);
            PutKeyword(key, accountId, 51, "黄玫瑰");
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new GroupInfo[0], new PlanInfo[0], new IdeaInfo[0],
                new[] { new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = 51, Keyword = "黄玫瑰", MatchType = 0 } });

            Assert.True(KeywordMatchTypeUpdater.EditMatchType(key, new List<long> { 51 }, ShenmaEnum.MatchType.Shenma_MathType_GroupCore, out string message));

            Assert.Equal(string.Empty, message);
            Assert.Equal((int)ShenmaEnum.MatchType.Shenma_MathType_GroupCore, Keyword.List(accountId, new long[] { 51 }, EIdType.keywordId).Datas.Single().MatchType);
            Assert.Equal(ShenmaEnum.MatchType.Shenma_MathType_GroupCore, BBidKeyword.GetMKeyword(key, 51).MatchType);
        }

        /// <summary>
        /// The loop panel's 完成率 (its event's RealFinishTask over the loop's keyword count): a looping keyword
        /// counts once however many rounds it runs, and the single-round keywords finished are not counted.
        /// </summary>
        [Fact]
        public void TheLoopPanelCountsItsOwnKeywordsOnce()
        {
            BidDisplayTasks.IniSingleTasks(new List<long> { 61, 62 });
            BidDisplayTasks.IniLoopTasks(new List<long> { 63 });
            List<Pro.Bidding.BidHandler.BidProgressEvent> loop = new List<Pro.Bidding.BidHandler.BidProgressEvent>();
            Pro.Bidding.BidHandler.BidProgressHandler onLoop = (s, e) => loop.Add(e);
            BidDisplayTasks.BidProgressFinished += onLoop;
            try
            {
                // Each round's end as the page hands it on (a price 1.00 → 1.20).
                foreach (long id in new long[] { 61, 62, 63, 63 })
                    BidDisplayTasks.SetTasksFinish(new BidStaticItem(AdTaskState.竞价格局变化, id, Pro.Bidding.Enum.BidEnum.EBiddingWays.无) { IniPrice = 1.00m, FinilPrice = 1.20m });
            }
            finally
            {
                BidDisplayTasks.BidProgressFinished -= onLoop;
            }

            Assert.Equal(2, loop.Count);
            Assert.All(loop, e => Assert.Equal(1, e.RealFinishTask));
            Assert.Equal(1, BidDisplayTasks.LoopDisplay.KeywordCount);
        }
    }
}
