using System;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;
using Pro.DalSqlite.Common;
using Pro.DalSqlite.Shenma;
using Pro.Model;
using Pro.Model.Shenma;
using Xunit;

namespace Pro.Tests.Data
{
    /// <summary>
    /// The write right ManagerConnection hands out per database (Pro.DalSqlite.Common.ManagerConnection).
    /// </summary>
    public class ManagerConnectionTests
    {
        private readonly DBKey first = new DBKey { Type = DBType.Shenma, Key = Guid.NewGuid().ToString("N") };
        private readonly DBKey second = new DBKey { Type = DBType.Shenma, Key = Guid.NewGuid().ToString("N") };

        [Fact]
        public void TwoThreadsWritingPlansUnderTheirOwnWriteConnectionsToTwoDatabasesBothFinish()
        {
            const int rounds = 1000;
            Action<DBKey> write = key =>
            {
                DShenmaTable<VPlan> plans = new DShenmaTable<VPlan>(key, "Shenma_Plan", "Planuuid", null);
                for (int i = 0; i < rounds; i++)
                {
                    // The plan table takes a second write connection while this thread holds one,
                    // as a batch save does inside its write session.
                    SQLiteConnection held = ManagerConnection.GetSQLiteConnection(key, AcquireType.Write);
                    try { plans.Insert(new[] { new VPlan { Planuuid = "p-" + i, PlanId = i, PlanName = "plan " + i } }); }
                    finally { ManagerConnection.ReleaseSQLiteConnection(held); }
                }
            };
            Task one = Task.Run(() => write(first));
            Task two = Task.Run(() => write(second));

            Assert.True(Task.WaitAll(new[] { one, two }, TimeSpan.FromSeconds(60)));
            Assert.Equal(rounds, new DShenmaTable<VPlan>(first, "Shenma_Plan", "Planuuid", null).Count(null));
            Assert.Equal(rounds, new DShenmaTable<VPlan>(second, "Shenma_Plan", "Planuuid", null).Count(null));
            // Closing takes the same locks, so it runs only once both writers have finished.
            ManagerConnection.DeleteDataBase(first);
            ManagerConnection.DeleteDataBase(second);
            SQLiteConnection.ClearAllPools();
        }

        [Fact]
        public void TwoThreadsAskingForTheFreeWriteRightAtOnceTakeItInTurn()
        {
            int ready = 0, holders = 0, overlaps = 0, runs = 0;
            Action write = () =>
            {
                for (int i = 0; i < 200; i++)
                {
                    // As the batch saves do: a connection first, then the write right on it.
                    SQLiteConnection conn = ManagerConnection.GetSQLiteConnection(first);
                    Interlocked.Increment(ref ready);
                    while (Volatile.Read(ref ready) < 2 * (i + 1)) { }
                    ManagerConnection.AcquireWrite(conn, () =>
                    {
                        Interlocked.Increment(ref runs);
                        if (Interlocked.Increment(ref holders) > 1) Interlocked.Increment(ref overlaps);
                        Thread.Sleep(1);
                        Interlocked.Decrement(ref holders);
                    });
                }
            };
            Task one = Task.Run(write), two = Task.Run(write);

            Assert.True(Task.WaitAll(new[] { one, two }, TimeSpan.FromSeconds(60)));
            ManagerConnection.DeleteDataBase(first);
            SQLiteConnection.ClearAllPools();
            Assert.Equal(0, overlaps);
            Assert.Equal(400, runs);
        }
    }
}
