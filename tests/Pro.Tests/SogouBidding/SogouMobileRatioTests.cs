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
    /// A plan's mobile price ratio as the ratio editor (MobilePricePercent) saves it to the account's local Sogou database,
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
            BPlan.Table(key).Insert(new[] { new VPlan { Planuuid = Guid.NewGuid().ToString(), AccountID = accountId, PlanId = 11, PlanName = "plan", Regions = "[1000]", PriceRate = 1 } });
            BGroup.Table(key).Insert(new[] { new MGroup { Groupuuid = Guid.NewGuid().ToString(), AccountID = accountId, PlanId = 11, GroupId = 21, GroupName = "group", MaxPrice = 0.8 } });
            BKeyword.Table(key).Insert(new[] { new VKeyWord { KeyWorduuid = Guid.NewGuid().ToString(), AccountId = accountId, PlanID = 11, GroupID = 21, KeyWordID = 31, KeyWord = "鲜花", Price = 2.5 } });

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
