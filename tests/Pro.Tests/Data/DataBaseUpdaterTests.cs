using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using Pro.DalSqlite.Common;
using Pro.Model;
using Xunit;

namespace Pro.Tests.Data
{
    public class DataBaseUpdaterTests : IDisposable
    {
        private readonly DBKey key = new DBKey { Type = DBType.Shenma, Key = Guid.NewGuid().ToString("N") };

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            ManagerFile.DeletaDataBase(key);
        }

        private void CreateEmptyFile()
        {
            string path = ManagerFile.GetDataBasePath(key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            SQLiteConnection.CreateFile(path);
        }

        private List<string> PlanColumns()
        {
            List<string> columns = new List<string>();
            using (SQLiteConnection connection = new SQLiteConnection("data source=" + ManagerFile.GetDataBasePath(key)))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand("PRAGMA table_info(Shenma_Plan)", connection))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) columns.Add(reader.GetString(1));
                }
            }
            return columns;
        }

        [Fact]
        public void AnOldDatabaseIsTakenToTheNewVersion()
        {
            CreateEmptyFile();
            Dictionary<string, List<string>> all = DataBaseUpdater.UpdateDatabaseValid(key, "1.0.0.0");
            Assert.Equal(new[] { "1.0.0824.3960", "1.1.0323.3960" }, all.Keys);
            Assert.True(DataBaseUpdater.UpdateDataBase(key, new Dictionary<string, List<string>> { { "1.0.0824.3960", all["1.0.0824.3960"] } }));
            Assert.DoesNotContain("IsDynamicCreative", PlanColumns());

            Dictionary<string, List<string>> rest = DataBaseUpdater.UpdateDatabaseValid(key, "1.0.0.0");
            Assert.Equal(new[] { "1.1.0323.3960" }, rest.Keys);
            Assert.True(DataBaseUpdater.UpdateDataBase(key, rest));

            Assert.Contains("IsDynamicCreative", PlanColumns());
            Assert.Equal(74, PlanColumns().Count);
            Assert.False(DataBaseUpdater.IsNeedUpdateDB(key));
        }

        [Fact]
        public void ANewDatabaseIsMadeAtTheNewestVersion()
        {
            Assert.True(ManagerFile.InitDataBase(key));

            Assert.Equal(74, PlanColumns().Count);
            Assert.False(DataBaseUpdater.IsNeedUpdateDB(key));
        }

        [Fact]
        public void AFailingStepChangesNothing()
        {
            CreateEmptyFile();
            Dictionary<string, List<string>> broken = new Dictionary<string, List<string>>
            {
                { "1.0.0824.3960", new List<string> { "CREATE TABLE Shenma_Plan (Planuuid TEXT)", "INSERT INTO Nowhere VALUES (1)" } }
            };

            Assert.False(DataBaseUpdater.UpdateDataBase(key, broken));

            Assert.Empty(PlanColumns());
            Assert.Equal(2, DataBaseUpdater.UpdateDatabaseValid(key, "1.0.0.0").Count);
        }

        [Fact]
        public void OnlyExistingDatabasesOfTheirTypeAreUpdated()
        {
            Assert.Empty(DataBaseUpdater.UpdateDatabaseValid(key, "1.0.0.0"));

            DBKey baidu = new DBKey { Type = DBType.BAIDU, Key = key.Key };
            string path = ManagerFile.GetDataBasePath(baidu);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            SQLiteConnection.CreateFile(path);
            try
            {
                Assert.Empty(DataBaseUpdater.UpdateDatabaseValid(baidu, "1.0.0.0"));
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                ManagerFile.DeletaDataBase(baidu);
            }
        }
    }
}
