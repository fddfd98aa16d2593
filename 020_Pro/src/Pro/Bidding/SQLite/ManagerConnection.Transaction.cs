using Pro.BidSqlite;

namespace Pro.Bidding.SQLite
{
    /// <summary>
    /// Transactions on the connection of a database key; the batches written through
    /// DBSqliteManager on that database meanwhile join the transaction.
    /// </summary>
    public partial class ManagerConnection
    {
        public static bool BeginTransaction(DBKey key)
        {
            return DBSqliteConnection.BeginTransaction(GetSQLiteConnection(key));
        }

        public static bool CommitTransaction(DBKey key)
        {
            return DBSqliteConnection.CommitTransaction(GetSQLiteConnection(key));
        }

        public static bool RollBackTransaction(DBKey key)
        {
            return DBSqliteConnection.RollBackTransaction(GetSQLiteConnection(key));
        }
    }
}
