using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.Bidding
{
    public class BidAdPriceHalfTests
    {
        private static BidAdPriceHalf Half(EBiddingRulesStrategy strategy = EBiddingRulesStrategy.Restore)
        {
            return new BidAdPriceHalf(new MBidRunRule { MinBid = 0.30m, MaxBid = 5.00m, AdRankBegin = 1, AdRankEnd = 3, Strategy = strategy, RestorePrice = 0.80m });
        }

        private static MAdPostion Shown(decimal price, int rank) => new MAdPostion { Postion = EPostionType.Top, Ranking = rank, Price = price };

        private static MAdPostion NotShown(decimal price) => new MAdPostion { Postion = EPostionType.None, Price = price };

        [Fact]
        public void TargetRankOneStepAboveAMissSucceedsAtThatPrice()
        {
            BidAdPriceHalf half = Half();
            half.GetBidResult(Shown(2.00m, 2));
            half.GetBidResult(Shown(1.00m, 5));

            MBidResult result = half.GetBidResult(Shown(1.01m, 3));

            Assert.Equal(ECompleteStatus.Succeed, result.Status);
            Assert.Equal(1.01m, result.Price);
        }

        [Fact]
        public void TargetRankReachedHalvesTheGapDownToMinBid()
        {
            MBidResult result = Half().GetBidResult(Shown(2.00m, 1));

            Assert.Equal(ECompleteStatus.Active, result.Status);
            Assert.Equal(1.15m, result.Price);
            Assert.Equal(2.00m, result.PrePrice);
        }

        [Fact]
        public void NoRankFoundRaisesTowardsMaxBidOrTheLowestPriceThatMetIt()
        {
            Assert.Equal(3.00m, Half().GetBidResult(NotShown(1.00m)).Price);

            BidAdPriceHalf half = Half();
            half.GetBidResult(Shown(2.00m, 1));
            MBidResult result = half.GetBidResult(NotShown(1.15m));
            Assert.Equal(ECompleteStatus.Active, result.Status);
            Assert.Equal(1.58m, result.Price);
        }

        [Fact]
        public void AtTheCeilingPriceTheStrategyDecides()
        {
            MBidResult best = Half(EBiddingRulesStrategy.OptimalRanking).GetBidResult(Shown(5.00m, 6));
            Assert.Equal(ECompleteStatus.MaxBidBestRank, best.Status);
            Assert.Equal(5.00m, best.Price);

            MBidResult set = Half(EBiddingRulesStrategy.SetPrice).GetBidResult(NotShown(5.00m));
            Assert.Equal(ECompleteStatus.MaxBidSetRestore, set.Status);
            Assert.Equal(0.80m, set.Price);

            Assert.Equal(ECompleteStatus.MaxBidRestore, Half().GetBidResult(NotShown(5.00m)).Status);

            BidAdPriceHalf retain = Half();
            retain.GetBidResult(NotShown(4.99m));
            Assert.Equal(ECompleteStatus.MaxBidRetain, retain.GetBidResult(Shown(5.00m, 3)).Status);
        }

        [Fact]
        public void APriceSeenBeforeGivesItsPosition()
        {
            BidAdPriceHalf half = Half();
            half.GetBidResult(Shown(2.00m, 2));

            MAdPostion probe = NotShown(2.00m);
            Assert.True(half.TryDownAdPrice(ref probe));
            Assert.Equal(2, probe.Ranking);

            MAdPostion unseen = NotShown(1.00m);
            Assert.False(half.TryDownAdPrice(ref unseen));
        }
    }
}
