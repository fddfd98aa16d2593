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
    }
}
