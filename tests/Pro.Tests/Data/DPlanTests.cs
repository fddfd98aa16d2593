using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.DalSqlite.Common;
using Pro.DalSqlite.Shenma;
using Pro.Model;
using Pro.Model.Shenma;
using Xunit;
using SqlWhere = Pro.Model.SqlWhere;
using SearchSign = Pro.Model.SearchSign;

namespace Pro.Tests.Data
{
    public class DPlanTests : IDisposable
    {
        private readonly DBKey key = new DBKey { Type = DBType.Shenma, Key = Guid.NewGuid().ToString("N") };
        private readonly DBSqliteManager manager = new DBSqliteManager();
        private readonly SQLiteConnection connection;

        public DPlanTests()
        {
            Assert.True(ManagerFile.InitDataBase(key));
            connection = new SQLiteConnection("data source=" + ManagerFile.GetDataBasePath(key));
        }

        public void Dispose()
        {
            connection.Dispose();
            ManagerConnection.DeleteDataBase(key);
            SQLiteConnection.ClearAllPools();
        }

        private bool Exec(string sql, params object[] values)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            for (int i = 0; i < values.Length; i++) parameters.Add(new SQLiteParameter("p" + i, values[i]));
            return manager.SynchroExec(connection, new ICommand { Connection = connection, SqlText = sql, Parameters = parameters.ToArray() });
        }

        private List<VPlan> ReadAll()
        {
            Dictionary<EPlan, bool> all = new Dictionary<EPlan, bool>();
            foreach (EPlan column in Enum.GetValues(typeof(EPlan))) all[column] = true;
            return new DPlan { Key = key }.GetDataList(all);
        }

        [Fact]
        public void APlanIsWrittenReadUpdatedAndDeleted()
        {
            DateTime created = new DateTime(2024, 3, 1, 8, 30, 0);
            Assert.True(Exec("INSERT INTO Shenma_Plan (Planuuid, AccountID, PlanId, PlanName, Budget, Tag, CreateTime, IsDynamicCreative, RepeatTag) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                "p-1", 11L, 101L, "spring", 50.5, (short)1, created, true, 7L));

            VPlan plan = Assert.Single(ReadAll());
            Assert.Equal("p-1", plan.Planuuid);
            Assert.Equal(101L, plan.PlanId);
            Assert.Equal("spring", plan.PlanName);
            Assert.Equal(50.5, plan.Budget);
            Assert.Equal(created, plan.CreateTime);
            Assert.True(plan.IsDynamicCreative);

            Assert.True(Exec("UPDATE Shenma_Plan SET PlanName = @p0, Budget = @p1 WHERE Planuuid = @p2", "summer", 80.0, "p-1"));
            plan = Assert.Single(ReadAll());
            Assert.Equal("summer", plan.PlanName);
            Assert.Equal(80.0, plan.Budget);

            Assert.True(Exec("DELETE FROM Shenma_Plan WHERE Planuuid = @p0", "p-1"));
            Assert.Empty(ReadAll());
        }

        [Fact]
        public void APlanAndItsKeywordsAreWrittenReadUpdatedAndDeleted()
        {
            DShenmaTable<VPlan> plans = new DShenmaTable<VPlan>(key, "Shenma_Plan", "Planuuid", null);
            DShenmaTable<VKeyWord> keywords = new DShenmaTable<VKeyWord>(key, "Shenma_KeyWord", "KeyWorduuid", null);
            Assert.Equal(1, plans.Insert(new[] { new VPlan { Planuuid = "p-1", PlanId = 101, PlanName = "spring", Budget = 50 } }));
            Assert.Equal(2, keywords.Insert(new[]
            {
                new VKeyWord { KeyWorduuid = "k-1", KeyWordID = 1, Planuuid = "p-1", PlanID = 101, KeyWord = "flowers", Price = 1.5 },
                new VKeyWord { KeyWorduuid = "k-2", KeyWordID = 2, Planuuid = "p-1", PlanID = 101, KeyWord = "roses", Price = 2.0 }
            }));

            Assert.Equal("spring", Assert.Single(ReadAll()).PlanName);
            List<SqlWhere> ofPlan = new List<SqlWhere> { new SqlWhere { ColumnName = "Planuuid", Search = SearchSign.Equal, Value = "p-1" } };
            List<VKeyWord> read = keywords.GetList(ofPlan, null);
            Assert.Equal(new[] { "flowers", "roses" }, read.Select(k => k.KeyWord).OrderBy(k => k));

            VKeyWord flowers = read.Single(k => k.KeyWorduuid == "k-1");
            flowers.Price = 3.25;
            Assert.Equal(1, keywords.Update(new[] { flowers }, "Price"));
            Assert.Equal(3.25, Assert.Single(keywords.GetByKeys(new[] { "k-1" })).Price);

            Assert.Equal(2, keywords.Delete(ofPlan));
            Assert.Empty(keywords.GetList(ofPlan, null));
            Assert.True(Exec("DELETE FROM Shenma_Plan WHERE Planuuid = @p0", "p-1"));
            Assert.Empty(ReadAll());
        }

        [Fact]
        public void FlagsMissingForSomeColumnsGiveNoRowsInsteadOfAnError()
        {
            Assert.True(Exec("INSERT INTO Shenma_Plan (Planuuid, PlanName) VALUES (@p0, @p1)", "p-1", "spring"));

            Assert.Empty(new DPlan { Key = key }.GetDataList(new Dictionary<EPlan, bool> { { EPlan.Planuuid, true } }));
        }
    }
}
