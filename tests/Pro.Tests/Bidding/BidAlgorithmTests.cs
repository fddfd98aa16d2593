using System.Collections.Generic;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Interface;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Parameter;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.Bidding
{
    public class BidAlgorithmTests
    {
        /// <summary>
        /// The ad platform of the test: the keyword ranks first from 2.00, third from 1.50, sixth
        /// from 1.00 and is not shown below; Ceiling caps the rank at sixth.
        /// </summary>
        private class Platform : IBidInterface
        {
            public decimal Price = 1.00m;
            public bool Ceiling;
            public ECompleteStatus PostionAnswer = ECompleteStatus.Succeed;
            public readonly List<decimal> Prices = new List<decimal>();

            public ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion para)
            {
                int rank = Ceiling ? 6 : Price >= 2.00m ? 1 : Price >= 1.50m ? 3 : Price >= 1.00m ? 6 : 0;
                para.ResultPostion = rank == 0 ? new MAdPostion { Postion = EPostionType.None } : new MAdPostion { Postion = EPostionType.Top, Ranking = rank };
                return PostionAnswer;
            }

            public ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice para)
            {
                Price = para.KeywordPrice;
                Prices.Add(para.KeywordPrice);
                return ECompleteStatus.Succeed;
            }

            public ECompleteStatus GetVerifyAccount(ParaAccount paraAccount) => ECompleteStatus.Succeed;
            public ECompleteStatus GetVerifyCampaign(ParaPlan paraPlan) => ECompleteStatus.Succeed;
            public ECompleteStatus GetVerifyAdGroup(ParaGroup paraGroup) => ECompleteStatus.Succeed;
            public ECompleteStatus GetIdeaUrls(ParaIdea paraIdea) => ECompleteStatus.Succeed;
            public ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod) => ECompleteStatus.Succeed;
            public bool VerifyKeywordExist(long accountid, long keywordid) => true;
            public ECompleteStatus GetAdPostionSearchEngine(ParaSearchAdPostion paraSearchAdPostion) => ECompleteStatus.Succeed;
        }

        private static BidAlgorithm Algorithm(Platform platform, decimal start = 1.00m)
        {
            platform.Price = start;
            MBidRunTask task = new MBidRunTask(null, new MBidRunRule
            {
                KeywordId = 7, Keyword = "flowers", Device = EDeviceType.PC, MinBid = 0.30m, MaxBid = 5.00m,
                AdRankBegin = 1, AdRankEnd = 3, PcPrice = start, InitPcPrice = start
            });
            return new BidAlgorithm(task, platform, new MBidSleep(), 0.3M);
        }

        [Fact]
        public void RaisesInStepsAndSettlesOnTheLowestPriceInTheRankRange()
        {
            Platform platform = new Platform();
            BidAlgorithm algorithm = Algorithm(platform);

            Assert.Equal(ECompleteStatus.Succeed, algorithm.ExecBidTask());
            Assert.Equal(new[] { 1.30m, 1.69m, 1.50m, 1.40m, 1.45m, 1.48m, 1.49m, 1.50m }, platform.Prices);
            Assert.Equal(1.50m, algorithm.MRunTask.KeywordCurrentBidPrice);
        }

        [Fact]
        public void NoRankFoundRaisesThePriceUntilTheAdShowsInRange()
        {
            Platform platform = new Platform();

            Assert.Equal(ECompleteStatus.Succeed, Algorithm(platform, 0.50m).ExecBidTask());
            Assert.True(platform.Prices[0] > 0.50m);
            Assert.Equal(1.50m, platform.Price);
        }

        [Fact]
        public void AtTheTargetRankThePriceComesDownToTheLowestThatKeepsIt()
        {
            Platform platform = new Platform();

            Assert.Equal(ECompleteStatus.Succeed, Algorithm(platform, 2.00m).ExecBidTask());
            Assert.True(platform.Prices[0] < 2.00m);
            Assert.Equal(1.50m, platform.Price);
        }

        [Fact]
        public void ARankOutOfReachAtMaxBidRestoresTheStartPrice()
        {
            Platform platform = new Platform { Ceiling = true };

            Assert.Equal(ECompleteStatus.MaxBidRestore, Algorithm(platform).ExecBidTask());
            Assert.Equal(5.00m, platform.Prices[platform.Prices.Count - 2]);
            Assert.Equal(1.00m, platform.Price);
        }

        [Fact]
        public void APauseOrAnUnreadablePageEndsTheRunWithoutAPrice()
        {
            Platform platform = new Platform();
            BidAlgorithm paused = Algorithm(platform);
            paused.MCancle.IsCancle = true;
            Assert.Equal(ECompleteStatus.PauseOK, paused.ExecBidTask());

            platform.PostionAnswer = ECompleteStatus.NetException;
            Assert.Equal(ECompleteStatus.NetException, Algorithm(platform).ExecBidTask());

            Assert.Empty(platform.Prices);
        }
    }
}
