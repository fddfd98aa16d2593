using System;
using System.Collections.Generic;
using Pro.Bll.Baidu;
using Pro.Model;
using Pro.Model.Baidu;
using Pro.Model.Enum;
using Xunit;

namespace Pro.Tests.Baidu
{
    /// <summary>
    /// The Baidu account rows of the desktop program's local database (Pro.Bll.Baidu.BAccount): the
    /// account, the sizes of what is stored under it, and the excluded-IP update the malicious-click
    /// and bidding modules make.
    /// </summary>
    public class BaiduAccountTests : IDisposable
    {
        private readonly DBKey key = new DBKey { Type = DBType.BAIDU, Key = "test" + Guid.NewGuid().ToString("N").Substring(0, 10) };

        public void Dispose()
        {
            Pro.DalSqlite.Common.ManagerConnection.DeleteDataBase(key);
        }

        private void Execute(string sql)
        {
            var connection = Pro.DalSqlite.Common.ManagerConnection.GetSQLiteConnection(key, AcquireType.Write);
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                Pro.DalSqlite.Common.ManagerConnection.ReleaseSQLiteConnection(connection);
            }
        }

        private void StoreAccount(long id, string name)
        {
            var table = BaiduTables.AccountTable(key);
            table.Insert(new[] { new MAccount { Accountuuid = "u" + id, AccountName = name, Balance = 12.5, domains = "[\"shop.example\"]", ExcludeIps = "[]" } });
            table.UpdateColumn(EAccount.AccountID.ToString(), id, new List<SqlWhere> { new SqlWhere { ColumnName = "Accountuuid", Search = SearchSign.Equal, Value = "u" + id } });
            table.UpdateColumn(EAccount.ID.ToString(), id, new List<SqlWhere> { new SqlWhere { ColumnName = "Accountuuid", Search = SearchSign.Equal, Value = "u" + id } });
        }

        [Fact]
        public void AnEmptyDatabaseHasNoAccountAndNothingUnderIt()
        {
            Assert.Null(BAccount.GetMAccount(key));
            var data = BAccount.GetAccountData(key);
            Assert.NotNull(data);
            Assert.Equal(0, data.PlanCount);
            Assert.Equal(0, data.GroupCount);
            Assert.Equal(0, data.IdeaCount);
            Assert.Equal(0, data.KeywordCount);
        }

        [Fact]
        public void TheStoredAccountAndTheCountsUnderItAreRead()
        {
            StoreAccount(7001, "shop");
            Execute("CREATE TABLE Baidu_Plan (Planuuid TEXT PRIMARY KEY)");
            Execute("INSERT INTO Baidu_Plan VALUES ('p1'), ('p2')");
            Execute("CREATE TABLE Baidu_KeyWord (Keyworduuid TEXT PRIMARY KEY)");
            Execute("INSERT INTO Baidu_KeyWord VALUES ('k1'), ('k2'), ('k3')");

            var account = BAccount.GetMAccount(key);
            Assert.Equal("shop", account.AccountName);
            Assert.Equal(12.5, account.Balance);
            Assert.Equal("[\"shop.example\"]", account.domains);
            var data = BAccount.GetAccountData(key);
            Assert.Equal(2, data.PlanCount);
            Assert.Equal(0, data.GroupCount);
            Assert.Equal(0, data.IdeaCount);
            Assert.Equal(3, data.KeywordCount);
        }

        [Fact]
        public void UpdateWritesTheExcludedIpsOfTheSelectedAccountOnly()
        {
            StoreAccount(7001, "shop");
            StoreAccount(7002, "other");

            int changed = BAccount.Update(key, new MAccount { ExcludeIps = "[\"1.2.3.4\"]", ExcludeIpsBackup = "[\"1.2.3.4\"]", ExcludeIpsTag = BaiduEnum.ColumnState.SUCCESS },
                new List<SqlWhere> { new SqlWhere { ColumnName = EAccount.AccountID.ToString(), Search = SearchSign.Equal, Value = 7001L } });

            Assert.Equal(1, changed);
            var rows = BaiduTables.AccountTable(key).GetList(null, new List<SqlSort> { new SqlSort { ColumnName = "Accountuuid" } });
            Assert.Equal("[\"1.2.3.4\"]", rows[0].ExcludeIps);
            Assert.Equal("[\"1.2.3.4\"]", rows[0].ExcludeIpsBackup);
            Assert.Equal(BaiduEnum.ColumnState.SUCCESS, rows[0].ExcludeIpsTag);
            Assert.Equal("shop", rows[0].AccountName);
            Assert.Equal(12.5, rows[0].Balance);
            Assert.Equal("[]", rows[1].ExcludeIps);
            Assert.Equal(BaiduEnum.ColumnState.NoSet, rows[1].ExcludeIpsTag);
        }
    

        [Fact]
        public void APlanRatioUpdateWritesOnlyTheFlaggedFieldsOfTheSelectedPlan()
        {
            BaiduTables.PlanTable(key).Insert(new[]
            {
                new MPlan { Planuuid = "p1", CampaignId = 11, PlanName = "鲜花", BidPreferBackup = 2, PriceRatio = 1.5, PCPriceRatio = 1.2, PriceRatioTag = BaiduEnum.ColumnState.SUCCESS },
                new MPlan { Planuuid = "p2", CampaignId = 12, PlanName = "绿植", PriceRatio = 1.1, PCPriceRatio = 1.0 }
            });

            int changed = BPlan.Update(key, new MPlan { PCPriceRatio = 2.0, PCPriceRatioBackup = 2.0, PCPriceRatioTag = BaiduEnum.ColumnState.NoSet, IsPCPriceRatio = true, IsPCPriceRatioBackup = true, IsPCPriceRatioTag = true },
                new List<SqlWhere> { new SqlWhere { ColumnName = EPlan.CampaignId.ToString(), Search = SearchSign.Equal, Value = 11L } });

            Assert.Equal(1, changed);
            var plan = Assert.Single(BPlan.GetPlanRatioById(key, new[] { "11" }));
            Assert.Equal(2, plan.BidPreferBackup);
            Assert.Equal(2.0, plan.PCPriceRatio);
            Assert.Equal(2.0, plan.PCPriceRatioBackup);
            Assert.Equal(1.5, plan.PriceRatio);
            Assert.Equal(BaiduEnum.ColumnState.SUCCESS, plan.PriceRatioTag);
            Assert.Equal(1.0, Assert.Single(BPlan.GetPlanRatioById(key, new[] { "12" })).PCPriceRatio);
            Assert.Equal(2, BAccount.GetAccountData(key).PlanCount);
        }

        [Fact]
        public void TheAccountListCarriesTheRegisteredDomain()
        {
            StoreAccount(7001, "shop");
            BaiduTables.AccountTable(key).UpdateColumn("RegDomain", "shop.example", null);
            BaiduTables.AccountTable(key).UpdateColumn(EAccount.CAPTION_BD_ACCOUNT.ToString(), "7001", null);

            var list = BAccount.GetList(key, new List<SqlWhere> { new SqlWhere { ColumnName = EAccount.CAPTION_BD_ACCOUNT.ToString(), Search = SearchSign.Equal, Value = "7001" } });

            var account = Assert.Single(list);
            Assert.Equal("shop.example", account.RegDomain);
            Assert.Equal("[\"shop.example\"]", account.domains);
            Assert.Empty(BAccount.GetList(key, new List<SqlWhere> { new SqlWhere { ColumnName = EAccount.CAPTION_BD_ACCOUNT.ToString(), Search = SearchSign.Equal, Value = "7002" } }));
        }

        [Fact]
        public void TheIdeasOfAGroupAreReadWithTheirLinks()
        {
            BaiduTables.IdeaTable(key).Insert(new[]
            {
                new VIdea { Ideauuid = "i1", GroupID = 21, VisitUrl = "http://www.shop.example/a", ShowUrl = "www.shop.example" },
                new VIdea { Ideauuid = "i2", GroupID = 21, VisitUrl = "http://m.shop.example/b", ShowUrl = "m.shop.example" },
                new VIdea { Ideauuid = "i3", GroupID = 22, VisitUrl = "http://other.example/", ShowUrl = "other.example" }
            });

            var ideas = BIdea.GetList(key, new List<SqlWhere> { new SqlWhere { ColumnName = EIdea.GroupID.ToString(), Search = SearchSign.Equal, Value = 21L } });

            Assert.Equal(new[] { "http://www.shop.example/a", "http://m.shop.example/b" }, ideas.ConvertAll(i => i.VisitUrl));
            Assert.Equal(3, BAccount.GetAccountData(key).IdeaCount);
        }
    }
}
