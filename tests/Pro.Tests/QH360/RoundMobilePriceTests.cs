using System.Collections.Generic;
using Jwsem.qh360api.InMemory;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Bll.BidTask;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class RoundMobilePriceTests
    {
        /// <summary>
        /// A PC round leaves the keyword's mobile price at the new PC price × the plan's ratio, as the download keeps it,
        /// in the database and in the row the page and the export read; the plan's region, as 推广地域 writes it (a JSON
        /// list), passes the plan check.
        /// </summary>
        [Fact]
        public void APcRoundKeepsTheMobilePriceAtThePcPriceTimesTheRatio()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花", MobilePriceRate = 1.5, Region = "[110000]" });
            string word = "红玫瑰" + id;
            var keyword = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "玫瑰" }).Id, Word = word, Price = 1.00 });
            Assert.True(AccountDownloader.Download(id));
            // Second place needs more than 2.00: the round stops at its ceiling, 1.80.
            QH360Platform.SetRivalBids(word, 3.00, 2.00, 1.50);
            DBKey key = BidDBFactory.GetBidDBKey(id);
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
            {
                KeyWordID = keyword.Id, Device = EDeviceType.PC, Ways = EBiddingWays.Once, Region = 1, MinBid = 0.30, MaxBid = 1.80,
                AdRankBegin = 1, AdRankEnd = 2, Strategy = EBiddingRulesStrategy.OptimalRanking
            }));
            Assert.True(BTask.StartBidding(key, new List<long> { keyword.Id }, out _, out _));

            BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { id })), new KeywordBidTests.RankFromTheApiTask(), new MBidSleep(), 0.3M);
            BidQH360Manager.JoinEvents(bid);
            Assert.Equal(ECompleteStatus.MaxBidBestRank, BidQH360Manager.RunBidTimer(bid));

            Assert.Equal(2.70, BBidKeyword.GetMKeyword(key, keyword.Id).MobilePrice);
            MBidKeywordView row = Assert.Single(BBidKeyword.GetKeywordViewList(key, new List<long> { keyword.Id }));
            Assert.Equal(1.80m, row.PCPrice);
            Assert.Equal(2.70m, row.MBPrice);
        }
    }
}
