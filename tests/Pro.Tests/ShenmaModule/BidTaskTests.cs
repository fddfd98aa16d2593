using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Model;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Common;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// A bid round of a keyword (BidTemplate) moves its price step by step toward the rule's
    /// rank range and never leaves the rule's lowest and highest price. The search page is a
    /// small auction: the keyword ranks behind every rival that bids more.
    /// </summary>
    public class BidTaskTests
    {
        private sealed class Auction : InterfaceBidding
        {
            private readonly double[] rivals;

            public Auction(double price, params double[] rivals)
            {
                Price = price;
                this.rivals = rivals;
            }

            public double Price { get; private set; }
            public List<double> Prices = new List<double>();

            private int Rank { get { return 1 + rivals.Count(r => r > Price); } }

            public ECompleteStatus GetVerifyAccount(long accountid) { return ECompleteStatus.NormalEnd; }
            public List<string> GetIdeaUrls(long accountid, long groupid, bool ismobile, MSecondUrl mSecondUrl) { return new List<string> { "www.example.com" }; }
            public ECompleteStatus GetVerifyCampaign(long accountid, long campaignid, ref double ratioprice, ref int plantform) { return ECompleteStatus.NormalEnd; }
            public ECompleteStatus GetVerifyAdGroup(long accountid, long adgroupid, out double price, ref double groupratio, ref int plantform) { price = 1; return ECompleteStatus.NormalEnd; }

            public ECompleteStatus GetVerifyKeyword(long accountid, long keywordid, EBiddingWays way, out double price, out int status, out int qualityscope, out string visitPcUrl, out string visitMobileUrl)
            {
                price = Price;
                status = 0;
                qualityscope = 5;
                visitPcUrl = "http://www.example.com/rose";
                visitMobileUrl = visitPcUrl;
                return ECompleteStatus.NormalEnd;
            }

            public MADPostion GetADPostionSearchEngine(string keyword, List<string> ideaurls, List<string> rivalsurls) { return Position(); }
            public MADPostion GetADPostionSearchEngineMobile(string keyword, List<string> ideaurls, List<string> rivalsurls) { return Position(); }
            public MADPostion GetADPostionWebManager(long accountid, long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region) { return Position(); }
            public MADPostion GetADPostionWebManagerMobile(long accountid, long groupid, long keywordid, string keyword, List<string> ideaurls, List<string> rivalsurls, string region, int platform) { return Position(); }
            public MADPostion GetADPostionMiredorService(string keyword, List<string> ideaurls, List<string> rivalsurls, string region) { return Position(); }

            public ECompleteStatus UpdateKeywodPrice(long accountid, long keywordid, ref double price, ref int status, ref int qualityscope, bool isMobileBid)
            {
                Price = price;
                Prices.Add(price);
                return ECompleteStatus.NormalEnd;
            }

            public MResultOpt GetResultOpt(MADPostion adpostion, long accountid, string serviceid, double historyprice, int keywordstatus, int qualityscope, EMemoryType memorytype) { return null; }

            private MADPostion Position()
            {
                return new MADPostion { Postion = EPostionType.Front, Ranking = Rank };
            }
        }

        private static MRunTask Task(double min, double max, int begin, int end)
        {
            MBidding bidding = new MBidding { AccountId = 1, CampaignId = 2, AdGroupId = 3, KeywordId = 4, Keyword = "玫瑰花", Ways = EBiddingWays.Once };
            return new MRunTask { Bidding = bidding, Rule = new MBiddingRules { MinBid = min, MaxBid = max, AdRankBegin = begin, AdRankEnd = end } };
        }

        private static BidTemplate Template(Auction auction)
        {
            return new BidTemplate(DBType.Shenma_Bidding, auction, new MBidSleep { LocalSleep = 0, ServiceSleep = 0 });
        }

        [Fact]
        public void ThePriceRisesUntilTheKeywordReachesTheTargetRank()
        {
            Auction auction = new Auction(1.0, 3.0, 2.0, 1.5);
            ECompleteStatus status = Template(auction).RunBidTask(Task(0.5, 5, 1, 2));

            Assert.Equal(ECompleteStatus.BidSucced, status);
            Assert.InRange(auction.Price, 2.01, 5);
            Assert.True(auction.Prices.Zip(auction.Prices.Skip(1), (a, b) => b > a).All(up => up), "the price only rises");
            Assert.True(auction.Prices.All(p => p <= 5 && p >= 0.5));
        }

        [Fact]
        public void ThePriceNeverPassesTheRulesHighestPrice()
        {
            Auction auction = new Auction(1.0, 3.0, 2.0, 1.5);
            ECompleteStatus status = Template(auction).RunBidTask(Task(0.5, 1.8, 1, 1));

            Assert.NotEqual(ECompleteStatus.BidSucced, status);
            Assert.Equal(1.8, auction.Price);
            Assert.All(auction.Prices, p => Assert.True(p <= 1.8));
        }

        [Fact]
        public void ThePriceFallsWhenTheKeywordRanksAboveTheRangeButNotBelowTheLowestPrice()
        {
            Auction auction = new Auction(4.0, 3.0, 2.0, 1.5);
            ECompleteStatus status = Template(auction).RunBidTask(Task(2.2, 5, 2, 3));

            Assert.Equal(ECompleteStatus.BidSucced, status);
            Assert.InRange(auction.Price, 2.2, 3.0);
            Assert.True(auction.Prices.Zip(auction.Prices.Skip(1), (a, b) => b < a).All(down => down), "the price only falls");
        }
    }
}
