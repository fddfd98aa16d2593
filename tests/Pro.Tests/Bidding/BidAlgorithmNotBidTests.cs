using System.Collections.Generic;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Interface;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Algorithm;
using Pro.Bidding.Model.Parameter;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.Bidding
{
    public class BidAlgorithmNotBidTests
    {
        /// <summary>
        /// The ad platform of the test: it records the prices it is asked to set.
        /// </summary>
        private class Platform : IBidInterface
        {
            public ECompleteStatus Answer = ECompleteStatus.Succeed;
            public readonly List<decimal> Prices = new List<decimal>();

            public ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice para)
            {
                Prices.Add(para.KeywordPrice);
                return Answer;
            }

            public ECompleteStatus GetVerifyAccount(ParaAccount paraAccount) => ECompleteStatus.Succeed;
            public ECompleteStatus GetVerifyCampaign(ParaPlan paraPlan) => ECompleteStatus.Succeed;
            public ECompleteStatus GetVerifyAdGroup(ParaGroup paraGroup) => ECompleteStatus.Succeed;
            public ECompleteStatus GetIdeaUrls(ParaIdea paraIdea) => ECompleteStatus.Succeed;
            public ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod) => ECompleteStatus.Succeed;
            public bool VerifyKeywordExist(long accountid, long keywordid) => true;
            public ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion paraWebAdPostion) => ECompleteStatus.Succeed;
            public ECompleteStatus GetAdPostionSearchEngine(ParaSearchAdPostion paraSearchAdPostion) => ECompleteStatus.Succeed;
        }

        private static BidAlgorithmNotBid Algorithm(Platform platform)
        {
            // The keyword shows (first place) above 1.50 less one probe step of 0.10, i.e. above 1.40.
            MBidRunTask task = new MBidRunTask(null, new MBidRunRule
            {
                KeywordId = 7, Keyword = "flowers", Device = EDeviceType.PC, MinBid = 0.30m, MaxBid = 5.00m,
                AdRankBegin = 1, AdRankEnd = 3, InitPcPrice = 2.00m, PcPrice = 2.00m
            })
            { NotBidAtomPrice = 1.50m };
            BidAlgorithmNotBid algorithm = new BidAlgorithmNotBid(task, platform, new MBidSleep());
            algorithm.UpdateDB_Event += (sender, e) => { };
            algorithm.UpdateUI_Event += (sender, e) => { };
            algorithm.DisplayLog_Event += (sender, e) => { };
            return algorithm;
        }

        private static ECompleteStatus Run(BidAlgorithmNotBid algorithm, bool shown = true)
        {
            MAdPostion postion = shown ? new MAdPostion { Postion = EPostionType.Top, Ranking = 1 } : new MAdPostion { Postion = EPostionType.None };
            return algorithm.ExecBidTask(2.00m, EPriceRatioType.ePCPriceRatio, 1m, postion);
        }

        [Fact]
        public void ProbesLocallyAndSetsTheLowestPriceThatStillShows()
        {
            Platform platform = new Platform();
            BidAlgorithmNotBid algorithm = Algorithm(platform);

            Assert.Equal(ECompleteStatus.Succeed, Run(algorithm));
            Assert.Equal(new[] { 1.41m }, platform.Prices);
            Assert.Equal(1.41m, algorithm.MRunTask.KeywordCurrentBidPrice);
        }

        [Fact]
        public void NoRankFoundUpToTheCeilingRestoresTheStartPrice()
        {
            Platform platform = new Platform();
            BidAlgorithmNotBid algorithm = Algorithm(platform);

            Assert.Equal(ECompleteStatus.MaxBidRestore, Run(algorithm, shown: false));
            Assert.Equal(new[] { 2.00m }, platform.Prices);
            Assert.Equal(2.00m, algorithm.MRunTask.KeywordCurrentBidPrice);
        }

        [Fact]
        public void APriceThePlatformRefusesEndsTheRunWithItsStatus()
        {
            Platform platform = new Platform { Answer = ECompleteStatus.KeywordNotExist };

            Assert.Equal(ECompleteStatus.KeywordNotExist, Run(Algorithm(platform)));
        }

        [Fact]
        public void IgnoredOrCancelledKeywordsAreNotPriced()
        {
            Platform platform = new Platform();
            BidAlgorithmNotBid ignored = Algorithm(platform);
            ignored.MRunTask.AutoIgnore = true;
            Assert.Equal(ECompleteStatus.AutoIgnoreKeyword, Run(ignored));

            BidAlgorithmNotBid cancelled = Algorithm(platform);
            cancelled.MRunTask.MCancle.IsCancle = true;
            Assert.Equal(ECompleteStatus.PauseTaskRestore, Run(cancelled));

            Assert.Empty(platform.Prices);
        }
    }

    public class BidAdNotBidTests
    {
        [Fact]
        public void StepPricesSpanUpTo30PercentInsideTheLimits()
        {
            BidAdNotBid notBid = new BidAdNotBid();

            Assert.Equal(new[] { 1.20m, 1.10m, 0.70m, 0.85m, 1.00m }, notBid.getBidStepPrice(1.00m, 0.50m, 1.20m));
            Assert.Equal(new[] { 1.20m, 1.10m, 0.70m, 0.85m, 1.00m }, notBid.getBidStepPrice(1.00m, 1.20m, 0.50m));
            Assert.Empty(notBid.getBidStepPrice(2.00m, 0.50m, 1.20m));
        }

        [Fact]
        public void LogOfAPriceDropEndsOneStepBelowTheStopPrice()
        {
            MBidRunTask task = new MBidRunTask(null, new MBidRunRule { KeywordId = 7, MinBid = 0.30m, MaxBid = 5.00m, AdRankBegin = 1, AdRankEnd = 3 });
            MAdPostion first = new MAdPostion { Postion = EPostionType.Top, Ranking = 2, Price = 2.00m };

            ECompleteStatus status = new BidAdNotBid().getLogDetails(1.50m, first, task, out List<MRecordLog> logs);

            Assert.Equal(ECompleteStatus.Succeed, status);
            Assert.Equal(new[] { 2.00m, 1.75m, 1.50m, 1.30m }, logs.ConvertAll(l => l.CurrentPrice));
            Assert.Equal(1.50m, logs[3].HistoryPrice);
        }
    }
}
