using System;
using System.Collections.Generic;
using System.Linq;
using Pro.API.Baidu.Model;
using Pro.Bidding.Model;
using Pro.Bll;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Baidu;
using Pro.ProBiddingAd.Common;
using Pro.ProjectInterfaces;
using StandIns.Baidu;
using Xunit;

namespace Pro.Tests.Baidu
{
    /// <summary>
    /// A Baidu bid task (030's Baidu instance under the bid engine of 029): the keyword's rank is read from the
    /// platform's preview, where the held keyword competes by price with the rivals given here, and the engine
    /// moves the price until the rank is within the rule's range or the rule's price limit stops it.
    /// </summary>
    public class BidTaskTests : IDisposable
    {
        private readonly long accountId = 8100000 + new Random().Next(1, 99999);
        private readonly string user;
        // Each test bids on a keyword of its own, so accounts of other tests do not take part in its auction.
        private readonly string Keyword;
        private ISettingItem signedIn;

        public BidTaskTests()
        {
            user = "bidshop" + accountId;
            Keyword = "鲜花速递" + accountId;
        }

        public void Dispose()
        {
            if (signedIn != null)
            {
                lock (BaiduGlobal.CurrentUserList) BaiduGlobal.CurrentUserList.Remove(signedIn);
            }
        }

        private void OpenAccount(double keywordPrice, bool signIn = true)
        {
            BaiduAdPlatform.AddAccount(user, "pw",
                new MAccountInfo { userId = accountId, balance = 100 },
                new MCampaignInfo { campaignId = 11, campaignName = "鲜花", priceRatio = 1.0, pause = false },
                new MAdgroupInfo { adgroupId = 21, campaignId = 11, adgroupName = "速递", maxPrice = 1.0, pause = false },
                new MKeywordInfo { keywordId = 31, adgroupId = 21, keyword = Keyword, price = keywordPrice, pause = false, status = 41, pcQuality = 3 },
                new MCreativeInfo { creativeId = 41, adgroupId = 21, title = "鲜花速递", pcDisplayUrl = "www.myshop.example", pause = false });
            // The ads the same keyword search shows besides ours: their advertisers' prices.
            BaiduAdPlatform.SetRival(Keyword, 0, "www.a.example", 3.0);
            BaiduAdPlatform.SetRival(Keyword, 0, "www.b.example", 2.0);
            BaiduAdPlatform.SetRival(Keyword, 0, "www.c.example", 1.5);
            if (signIn)
            {
                signedIn = new ISettingItem { AccountID = accountId.ToString(), AccountName = user, AccountPassword = "pw", AccessToken = "token" };
                lock (BaiduGlobal.CurrentUserList) BaiduGlobal.CurrentUserList.Add(signedIn);
            }
        }

        private MRunTask Task(int rankBegin, int rankEnd, double maxBid)
        {
            var rule = new MBiddingRules { AdRankBegin = rankBegin, AdRankEnd = rankEnd, MinBid = 0.3, MaxBid = maxBid };
            return new MRunTask
            {
                Bidding = new MBidding { AccountId = accountId, CampaignId = 11, AdGroupId = 21, KeywordId = 31, Keyword = Keyword, Ways = EBiddingWays.PC, Rule = rule },
                Rule = rule
            };
        }

        private double PlatformPrice()
        {
            return BaiduAdPlatform.Get<MKeywordInfo>(user).Single(k => k.keywordId == 31).price.Value;
        }

        private static BidTemplate Engine()
        {
            return new BidTemplate(DBType.BiddingBaidu, new BiddingBaiduInstance(), new MBidSleep { LocalSleep = 0 });
        }

        [Fact]
        public void AKeywordBelowTheRangeIsRaisedUntilItOutbidsTheSecondRival()
        {
            OpenAccount(1.0);
            var engine = Engine();

            var status = engine.RunBidTask(Task(1, 2, 5.0));

            Assert.Equal(ECompleteStatus.BidSucced, status);
            Assert.Equal(4, engine.TheFirstADPostion.Ranking);
            Assert.Equal(2, engine.CurrentADPostion.Ranking);
            Assert.Equal(EPostionType.Left, engine.CurrentADPostion.Postion);
            Assert.Equal(1.0, engine.OriginalPrice);
            double price = PlatformPrice();
            Assert.InRange(price, 2.01, 2.99);
            Assert.Equal(price, engine.CurrentADPostion.Price);
        }

        [Fact]
        public void AKeywordAboveTheRangeIsLoweredIntoIt()
        {
            OpenAccount(5.0);
            var engine = Engine();

            var status = engine.RunBidTask(Task(3, 4, 6.0));

            Assert.Equal(ECompleteStatus.BidSucced, status);
            Assert.Equal(1, engine.TheFirstADPostion.Ranking);
            Assert.Equal(3, engine.CurrentADPostion.Ranking);
            Assert.InRange(PlatformPrice(), 1.51, 1.99);
        }

        [Fact]
        public void TheRulesHighestPriceStopsTheRaise()
        {
            OpenAccount(1.0);
            var engine = Engine();

            var status = engine.RunBidTask(Task(1, 1, 2.5));

            Assert.Equal(ECompleteStatus.NormalEnd, status);
            Assert.Equal(2.5, PlatformPrice());
            Assert.Equal(2, engine.CurrentADPostion.Ranking);
        }

        [Fact]
        public void AnAccountNotSignedInIsNotBidOn()
        {
            OpenAccount(1.0, signIn: false);

            var status = Engine().RunBidTask(Task(1, 2, 5.0));

            Assert.Equal(ECompleteStatus.ServiceApiUnavailable, status);
            Assert.Equal(1.0, PlatformPrice());
        }
    }
}
