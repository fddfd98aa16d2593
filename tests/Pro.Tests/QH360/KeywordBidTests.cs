using System.Collections.Generic;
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
        private class RankFromTheApiTask : BidPCInstance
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
    }
}
