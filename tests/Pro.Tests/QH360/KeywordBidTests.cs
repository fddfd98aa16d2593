using Jwsem.qh360api.Common;
using Jwsem.qh360api.InMemory;
using Pro.Bidding;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Parameter;
using Pro.BidQH360.BidInstance;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.BidManager.Model;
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
        public void ThePriceRisesTowardTheTargetRankAndStopsAtTheCeiling()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花" });
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "玫瑰" });
            string word = "玫瑰" + id;
            var keyword = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = word, Price = 1.00 });
            // At 1.00 the ad ranks fourth; second place needs more than 2.00.
            QH360Platform.SetRivalBids(word, 3.00, 2.00, 1.50);
            MBidRunTask task = new MBidRunTask(null, new MBidRunRule
            {
                AccountId = id, PlanId = plan.Id, GroupId = group.Id, KeywordId = keyword.Id, Keyword = word, Region = 1,
                Device = EDeviceType.PC, MinBid = 0.30m, MaxBid = 1.80m, AdRankBegin = 1, AdRankEnd = 2,
                Strategy = EBiddingRulesStrategy.OptimalRanking, PcPrice = 1.00m, InitPcPrice = 1.00m
            });

            ECompleteStatus status = new BidAlgorithm(task, new RankFromTheApiTask(), new MBidSleep(), 0.3M).ExecBidTask();

            Assert.Equal(ECompleteStatus.MaxBidBestRank, status);
            Assert.Equal(1.80, QH360Platform.Keyword(keyword.Id).Price);
            Assert.Equal(3, QH360Platform.RankOf(id, word));
        }
    }
}
