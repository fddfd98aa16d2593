using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jwsem.qh360api.InMemory;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.BidKeyword.Search;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;
using Xunit;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 page's + 筛选模板: the saved templates are listed in the quick-search tree (SearchTemplateManager.LoadingSetting),
    /// and the one chosen (its name, as the page keeps it for the list load) narrows the keyword list by its conditions.
    /// </summary>
    [Collection("QH360")]
    public class SearchTemplateFilterTests
    {
        /// <summary>A condition as MySearchControlItem.ConvertWheres saves it: one bracketed group of the entered values.</summary>
        private static MSearchTemplateCondition Condition(ESearchType type, SearchSign sign, string column, object value)
        {
            SqlWhere entry = new SqlWhere { ColumnName = column, Connection = ConnectionSign.Or, Search = sign, Value = value };
            SqlWhere group = new SqlWhere { Search = SearchSign.Default, Connection = ConnectionSign.And, ColumnName = "EnumFilter", Wheres = new List<SqlWhere> { entry } };
            return new MSearchTemplateCondition { SearchType = type, SearchSign = sign, Condition = MyJson.SerializeObject(new List<SqlWhere> { group }) };
        }

        [Fact]
        public void AChosenTemplateIsListedAndNarrowsTheKeywordsByItsConditions()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花", Budget = 50 });
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "玫瑰" });
            var red = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "红玫瑰" + id, Price = 1.5 });
            QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "绿萝" + id, Price = 0.7 });
            var white = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "白玫瑰" + id, Price = 2.5 });
            Assert.True(AccountDownloader.Download(id));
            DBKey key = BidDBFactory.GetBidDBKey(id);
            // 最高限价 is a rule column: 红玫瑰 2, 白玫瑰 5 (绿萝, 0.7, has no rule).
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = red.Id, MaxBidPCPrice = 2 }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = white.Id, MaxBidPCPrice = 5 }));
            var dear = new MSearchTemplate { UUID = MyTools.NewGuid(), TemplateName = "高价词", Conditions = new List<MSearchTemplateCondition>
            {
                Condition(ESearchType.PlanBidWebPrice, SearchSign.Greater, "PCPrice", 1.0),
                Condition(ESearchType.PlanWebLimitPrice, SearchSign.LesserEqual, "MaxBidPCPrice", 3.0)
            } };
            var cheap = new MSearchTemplate { UUID = MyTools.NewGuid(), TemplateName = "低价词", Conditions = new List<MSearchTemplateCondition>
            {
                Condition(ESearchType.PlanBidWebPrice, SearchSign.Lesser, "PCPrice", 1.0)
            } };
            Assert.True(BidKeywordHelper.CheckTemplateEffective(new MSearchTemplates { dear, cheap }));

            // 筛选 on 高价词 in the template window: the page reloads its quick search with that template's UUID.
            TreeViewItemEx root = new SearchTemplateManager().LoadingSetting(dear.UUID, out TreeViewItemEx chosen);
            Assert.Equal(new[] { "高价词", "低价词" }, root.Items.Select(i => i.Header));
            Assert.Same(root.Items[0], chosen);

            typeof(BidKeywordHelper).GetMethod("LoadDisplayData", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { key, null, null, chosen.ToString() });

            Assert.Equal(new[] { red.Id }, BBidKeyword.BindingDataIndex.GetAll());
        }
    }
}
