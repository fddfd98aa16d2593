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
