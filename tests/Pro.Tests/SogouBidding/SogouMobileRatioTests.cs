using System;
using System.Collections.Generic;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Sogou;
using Xunit;
using SogouEnum = Pro.Model.Enum.SogouEnum;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// A plan's mobile price ratio as the ratio editor (MobilePricePercent) saves it to the account's Sogou bid database,
    /// and as the price and rule editors then read it with the keyword (its mobile price is the price times the ratio).
    /// </summary>
    [Collection("Sogou")]
    public class SogouMobileRatioTests
    {
        [Fact]
        public void TheSavedPlanRatioGivesTheKeywordsMobilePrice()
        {
            long accountId = 700000000L + new Random().Next(1, 99999999);
            DBKey key = new DBKey { Type = DBType.Sogou, Key = accountId.ToString() };
            // The account's Sogou bid database, as the account download leaves it.
            Pro.Bidding.SQLite.DBKey store = new Pro.Bidding.SQLite.DBKey { Type = Pro.Bidding.SQLite.DBType.User, Key = accountId.ToString() };
            Pro.BidSogou.Bll.BidData.BPlanBase.Insert(store, new Pro.BidSogou.Model.BidData.MPlan { AccountID = accountId, PlanId = 11, PlanName = "plan", Regions = "[1000]", PriceRatio = 1 });
            Pro.BidSogou.Bll.BidData.BGroupBase.Insert(store, new Pro.BidSogou.Model.BidData.MGroup { PlanID = 11, GroupID = 21, GroupName = "group", Price = 0.8 });
            Pro.BidSogou.Bll.BidData.BBidKeywordBase.Insert(store, new Pro.BidSogou.Model.BidData.MBidKeyword { AccountID = accountId, PlanID = 11, GroupID = 21, KeywordID = 31, Keyword = "鲜花", PCPrice = 2.5 });

            // What MobilePricePercent writes after the platform took the new ratio.
            MPlan saved = new MPlan { PriceRate = 1.5, PriceRatioBackup = 1.5, PriceRatioTag = SogouEnum.ColumnState.Normal, IsPriceRate = true, IsPriceRatioBackup = true, IsPriceRatioTag = true };
            BPlan.Update(new DBKey { Type = DBType.Plan, Key = accountId.ToString() }, saved,
                new List<SqlWhere> { new SqlWhere { ColumnName = EPlan.PlanId.ToString(), Search = SearchSign.Equal, Value = 11L } });

            VKeyWord keyword = Assert.Single(BKeyword.GetBiddingList(key, new List<string> { "31" }));
            Assert.Equal(1.5, keyword.VPriceRate);
            Assert.Equal(3.75, keyword.VMobilePrice);
            Assert.Equal(0.8, keyword.GroupPrice);
            Assert.Equal("[1000]", keyword.Regions);
            Assert.Equal(1.5, BPlan.GetListByPlanId(key, new[] { "11" })[0].PriceRatioBackup);
        }
    }
}
