using System.Collections.Generic;
using System.IO;
using System.Text;
using Jwsem.qh360api.Common;
using Jwsem.qh360api.InMemory;
using Pro.Bidding;
using Pro.Bidding.BidHandler;
using Pro.Bidding.SQLite;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Parameter;
using Pro.BidQH360.BidInstance;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Bll.BidTask;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class KeywordBidTests
    {
        /// <summary>
        /// The PC instance reading the rank straight from the 360 rank task: the queue in front of
        /// that task only hands jobs to the channels the user's licence opens.
        /// </summary>
        internal class RankFromTheApiTask : BidPCInstance
        {
            public override ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion para)
            {
                MQueue job = new MQueue(EDeviceType.PC, para.RegionCode, para.KeywordId, para.Keyword, para.AccountId)
                {
                    RegionItem = RegionBiddingManager.GetRegionItemByCode(para.RegionCode.ToString()),
                    MCancle = para.MCancle
                };
                new TaskPreviewQH360API(new MTaskControl { TaskBody = new PreviewReqParms(job) { Account = { ChannelType = AccountChannelType.ApiAccount } } }).DoWork();
                if (!job.HavePostion()) return ECompleteStatus.QH360_Complete_Exception;
                para.ResultPostion = job.ResultPostion.Copy();
                return ECompleteStatus.QH360_Complete_Ok;
            }
        }

        [Fact]
        public void AStartedKeywordIsBidTowardTheTargetRankAndStopsAtTheCeiling()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花" });
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "玫瑰" });
            string word = "玫瑰" + id;
            var keyword = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = word, Price = 1.00 });
            // At 1.00 the ad ranks fourth; second place needs more than 2.00.
            QH360Platform.SetRivalBids(word, 3.00, 2.00, 1.50);
            DBKey key = BidDBFactory.GetBidDBKey(id);
            Assert.True(BidDBFactory.InitDataBase(key));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = keyword.Id, AccountID = id, PlanID = plan.Id, GroupID = group.Id, Keyword = word, PCPrice = 1.00, InitPCPrice = 1.00 }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
            {
                KeyWordID = keyword.Id, Device = EDeviceType.PC, Ways = EBiddingWays.Once, Region = 1, MinBid = 0.30, MaxBid = 1.80,
                AdRankBegin = 1, AdRankEnd = 2, Strategy = EBiddingRulesStrategy.OptimalRanking
            }));

            Assert.True(BTask.StartBidding(key, new List<long> { keyword.Id }, out _, out _));
            // Without a licence (as here) the manager hands out no task.
            Assert.Null(BidQH360Manager.RunNextTask(new[] { id }));
            // Behind that gate: the task the manager would run.
            BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { id })), new RankFromTheApiTask(), new MBidSleep(), 0.3M);
            bid.UpdateDB_Event += OperatorDB.UpdateDB;
            ECompleteStatus status = BidQH360Manager.RunBidTimer(bid);

            Assert.Equal(ECompleteStatus.MaxBidBestRank, status);
            Assert.Equal(1.80, QH360Platform.Keyword(keyword.Id).Price);
            Assert.Equal(3, QH360Platform.RankOf(id, word));
            Assert.Equal(1.80, BBidKeyword.GetMKeyword(key, keyword.Id).PCPrice);
            // A keyword bid once has no task left.
            Assert.Empty(BTask.GetTasks(key));
        }

        /// <summary>
        /// The round first runs the instance's checks: a keyword paused on the platform keeps its price and its rule gets
        /// the check's status.
        /// </summary>
        [Fact]
        public void AKeywordPausedOnThePlatformKeepsItsPriceAndTheChecksStatus()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "节日" });
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "卡片" });
            string word = "贺卡" + id;
            var keyword = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = word, Price = 0.60, Status = "pause" });
            QH360Platform.SetRivalBids(word, 1.00);
            DBKey key = BidDBFactory.GetBidDBKey(id);
            Assert.True(BidDBFactory.InitDataBase(key));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = keyword.Id, AccountID = id, PlanID = plan.Id, GroupID = group.Id, Keyword = word, PCPrice = 0.60, InitPCPrice = 0.60 }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = keyword.Id, Device = EDeviceType.PC, Ways = EBiddingWays.Once, Region = 1, MinBid = 0.30, MaxBid = 2.00, AdRankBegin = 1, AdRankEnd = 1 }));
            Assert.True(BTask.StartBidding(key, new List<long> { keyword.Id }, out _, out _));

            BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { id })), new RankFromTheApiTask(), new MBidSleep(), 0.3M);
            BidQH360Manager.JoinEvents(bid);
            ECompleteStatus status = BidQH360Manager.RunBidTimer(bid);

            Assert.Equal(ECompleteStatus.QH360_Complete_KeywordStatus_Pause, status);
            Assert.Equal(0.60, QH360Platform.Keyword(keyword.Id).Price);
            Assert.Equal(status, Assert.Single(BBidKeywordRulesBase.GetList(key)).CompleteStatus);
        }

        /// <summary>
        /// Two accounts download with their mobile prices (PC price × the plan's ratio); a round by the runner leaves the
        /// grid row with the new price, the rank the platform then shows and the completion status, its screen and log
        /// events reach the sources the page subscribes to, and the export names the rule's region.
        /// </summary>
        [Fact]
        public void DownloadedKeywordsCarryTheirMobilePriceAndARoundShowsInTheRowAndTheExport()
        {
            long first = AccountDownloadTests.ManagedAccount();
            var firstPlan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = first, Name = "鲜花", MobilePriceRate = 1.5 });
            var firstKeyword = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = QH360Platform.AddGroup(new PlatformGroup { CampaignId = firstPlan.Id, Name = "玫瑰" }).Id, Word = "玫瑰" + first, Price = 1.20 });
            Assert.True(AccountDownloader.Download(first));
            long id = AccountDownloadTests.ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "礼品", MobilePriceRate = 0.8 });
            string word = "礼盒" + id;
            var keyword = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "盒子" }).Id, Word = word, Price = 1.00 });
            Assert.True(AccountDownloader.Download(id));
            // The ad ranks fourth at 1.00; third place needs 1.50.
            QH360Platform.SetRivalBids(word, 3.00, 2.00, 1.50);
            DBKey key = BidDBFactory.GetBidDBKey(id);
            Assert.Equal(1.80, BBidKeyword.GetMKeyword(BidDBFactory.GetBidDBKey(first), firstKeyword.Id).MobilePrice);
            Assert.Equal(0.80, BBidKeyword.GetMKeyword(key, keyword.Id).MobilePrice);
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
            {
                KeyWordID = keyword.Id, Device = EDeviceType.PC, Ways = EBiddingWays.Once, RegionType = ERegionType.Fixed, Region = 110000,
                MinBid = 0.30, MaxBid = 5.00, AdRankBegin = 1, AdRankEnd = 3, Strategy = EBiddingRulesStrategy.OptimalRanking
            }));
            Assert.True(BTask.StartBidding(key, new List<long> { keyword.Id }, out _, out _));
            List<EBidUpdateUIType> screen = new List<EBidUpdateUIType>();
            List<EBidLogType> log = new List<EBidLogType>();
            BidUpdateUIHandler onScreen = (s, e) => { if (e.KeywordId == keyword.Id) screen.Add(e.UIOperType); };
            BidPrintLogHandler onLog = (s, e) => { if (e.KeywordId == keyword.Id) log.Add(e.BidOperType); };
            OperatorUI.UpdateUI_Event += onScreen;
            OperatorLog.BidPrintLog_Event += onLog;
            ECompleteStatus status;
            try
            {
                BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { id })), new RankFromTheApiTask(), new MBidSleep(), 0.3M);
                BidQH360Manager.JoinEvents(bid);
                status = BidQH360Manager.RunBidTimer(bid);
            }
            finally
            {
                OperatorUI.UpdateUI_Event -= onScreen;
                OperatorLog.BidPrintLog_Event -= onLog;
            }

            MBidKeywordView row = Assert.Single(BBidKeyword.GetKeywordViewList(key, new List<long> { keyword.Id }));
            Assert.Equal((decimal)QH360Platform.Keyword(keyword.Id).Price, row.PCPrice);
            Assert.True(row.PCPrice > 1.00m);
            Assert.Equal(QH360Platform.RankOf(id, word).ToString(), row.ShowPCRankCur);
            Assert.Equal(status, row.Status);
            Assert.Contains(EBidUpdateUIType.UpdatePrice, screen);
            Assert.Contains(EBidUpdateUIType.UpdateKeywordStatus, screen);
            Assert.Contains(EBidLogType.KeywordCurrentPrice, log);
            string file = Path.Combine(Path.GetTempPath(), "qh360round_" + Path.GetRandomFileName() + ".csv");
            Assert.True(BidExportProcess.Export(key, new List<long> { keyword.Id }, file));
            string[] lines = File.ReadAllLines(file, Encoding.Unicode);
            File.Delete(file);
            Assert.Equal("110000", lines[1].Split(new[] { ", " }, System.StringSplitOptions.None)[8]);
        }
    }
}
