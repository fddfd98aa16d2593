using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using Pro.BidSqlite;
using Xunit;

namespace Pro.Tests.Data
{
    public class DBSqliteManagerTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "bidsqlite_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly SQLiteConnection connection;
        private readonly DBSqliteManager manager = new DBSqliteManager();

        public DBSqliteManagerTests()
        {
            connection = new SQLiteConnection("data source=" + path);
            Assert.True(manager.SynchroExec(connection, Sql("CREATE TABLE Keyword (KeywordID INTEGER PRIMARY KEY, Keyword TEXT, Price DOUBLE)")));
        }

        public void Dispose()
        {
            connection.Dispose();
            SQLiteConnection.ClearAllPools();
            File.Delete(path);
        }

        private ICommand Sql(string text, params object[] values)
        {
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            for (int i = 0; i < values.Length; i++) parameters.Add(new SQLiteParameter("p" + i, values[i]));
            return new ICommand { Connection = connection, SqlText = text, Parameters = parameters.ToArray() };
        }

        private ICommand Insert(long id, string word, double price) => Sql("INSERT INTO Keyword VALUES (@p0, @p1, @p2)", id, word, price);

        private long Count() => Convert.ToInt64(manager.ExecuteScalar(connection, Sql("SELECT COUNT(*) FROM Keyword")));

        [Fact]
        public void KeywordsAreWrittenReadUpdatedAndDeleted()
        {
            Assert.True(manager.SynchroExec(connection, new List<ICommand> { Insert(1, "flowers", 1.5), Insert(2, "roses", 2.0) }));

            List<string> words = new List<string>();
            manager.GetDataReader(connection, Sql("SELECT Keyword FROM Keyword ORDER BY KeywordID"), reader => { while (reader.Read()) words.Add(reader.GetString(0)); });
            Assert.Equal(new[] { "flowers", "roses" }, words);

            Assert.Equal(2, manager.ExecuteNonQuery(Sql("UPDATE Keyword SET Price = Price + @p0", 0.5)));
            DataTable table = manager.ExecuteDataTable(connection, Sql("SELECT Price FROM Keyword WHERE KeywordID = @p0", 2L));
            Assert.Equal(2.5, table.Rows[0][0]);

            Assert.Equal(1, manager.ExecuteNonQuery(Sql("DELETE FROM Keyword WHERE Keyword = @p0", "flowers")));
            Assert.Equal(1, Count());
        }

        [Fact]
        public void AFailingCommandUndoesTheWholeBatch()
        {
            Assert.False(manager.SynchroExec(connection, new List<ICommand> { Insert(1, "flowers", 1.5), Sql("INSERT INTO Nowhere VALUES (1)") }));

            Assert.Equal(0, Count());
        }

        [Fact]
        public void ACancelledBatchWritesNothing()
        {
            List<EQueryState> states = new List<EQueryState>();

            bool written = manager.SynchroExec(connection, new List<ICommand> { Insert(1, "flowers", 1.5) }, e => states.Add(e.State), new MDBTaskCancle { IsCancle = true });

            Assert.False(written);
            Assert.Equal(new[] { EQueryState.Cancled }, states);
            Assert.Equal(0, Count());
        }

        [Fact]
        public void BatchesInATransactionAreUndoneByItsRollback()
        {
            Assert.True(DBSqliteConnection.BeginTransaction(connection));
            Assert.True(manager.SynchroExec(connection, Insert(1, "flowers", 1.5)));
            Assert.True(DBSqliteConnection.RollBackTransaction(connection));
            Assert.Equal(0, Count());

            Assert.True(DBSqliteConnection.BeginTransaction(connection));
            Assert.True(manager.SynchroExec(connection, Insert(2, "roses", 2.0)));
            Assert.True(DBSqliteConnection.CommitTransaction(connection));
            Assert.Equal(1, Count());

            Assert.False(DBSqliteConnection.CommitTransaction(connection));
        }

        [Fact]
        public void AQueuedBatchWaitsForTheTransactionOfItsDatabase()
        {
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Assert.True(DBSqliteConnection.BeginTransaction(connection));
                manager.AsynchroExec(connection, Insert(1, "flowers", 1.5), e => { if (e.FinishCount == 1) done.Set(); });

                Assert.False(done.Wait(300));
                Assert.True(DBSqliteConnection.CommitTransaction(connection));

                Assert.True(done.Wait(5000));
                Thread.Sleep(200);
                Assert.Equal(1, Count());
            }
        }
    }
}
