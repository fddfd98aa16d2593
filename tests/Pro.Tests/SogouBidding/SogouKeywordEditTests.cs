using System;
using System.Collections.Generic;
using Pro.Bll.Bidding;
using Pro.Model;
using Pro.Model.Bidding;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// What the keyword price and match-type editors write to a keyword's bidding row after the platform took the change:
    /// they name the row by its keyword id and flag the values they set; the rest of the row stays.
    /// </summary>
    [Collection("Sogou")]
    public class SogouKeywordEditTests
    {
        [Fact]
        public void TheEditedValuesReachTheKeywordsBiddingRow()
        {
            DBKey key = new DBKey { Type = DBType.SogouBidding };
            long keywordId = 800000000L + new Random().Next(1, 99999999);
            BBidding.Insert(key, new List<MBidding> { new MBidding { KeywordId = keywordId, Keyword = "鲜花", CurrentPrice = 1.2, MobilePrice = 1.5, MatchType = 0, KeywordStatus = 31, CurrentRank = 3 } });

            // The match-type editor.
            MBidding match = new MBidding();
            match.SetKeywordId(keywordId);
            match.MatchType = 2;
            match.IsMatchType = true;
            BBidding.UpdatePrice(key, new List<MBidding> { match });

            // The price editor.
            MBidding price = new MBidding();
            price.SetKeywordId(keywordId);
            price.CurrentPrice = 2.0;
            price.IsCurrentPrice = true;
            price.MobilePrice = 2.4;
            price.IsMobilePrice = true;
            price.KeywordStatus = 41;
            price.IsKeywordStatus = true;
            BBidding.UpdatePrice(key, new List<MBidding> { price });

            MBidding stored = Assert.Single(BBidding.GetList(key, new[] { keywordId }));
            Assert.Equal(2, stored.MatchType);
            Assert.Equal(2.0, stored.CurrentPrice);
            Assert.Equal(2.4, stored.MobilePrice);
            Assert.Equal(41, stored.KeywordStatus);
            Assert.Equal(3, stored.CurrentRank);
            Assert.Equal("鲜花", stored.Keyword);
        }

        [Fact]
        public void TheRuleEditorsSaveToTheSogouBiddersDatabase()
        {
            long pcId = 800000000L + new Random().Next(1, 99999999), mobileId = pcId + 1;
            // BiddingRule and BiddingRuleMobile save under their own database types.
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { new MBidding { KeywordId = pcId, Ways = EBiddingWays.循环出价 } });
            BBidding.Insert(new DBKey { Type = DBType.移动调价 }, new List<MBidding> { new MBidding { KeywordId = mobileId, Ways = EBiddingWays.单次出价 } });

            // The Sogou bidder reads its biddings under DBType.Sogou.
            Assert.Equal(2, BBidding.GetList(new DBKey { Type = DBType.Sogou }, new[] { pcId, mobileId }).Count);
            Assert.Empty(BBidding.GetList(new DBKey { Type = DBType.Shenma_Bidding }, new[] { pcId, mobileId }));
        }
    }
}
