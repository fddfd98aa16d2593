using Pro.BidSqlite;

namespace Pro.Bidding.SQLite
{
    using ManagerFile = Pro.Bidding.ManagerFile;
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

        /// <summary>
        /// Deletes the physical database of the key: through DeleteDataBase (write lock, close the
        /// cached connection, drop it) while it has a connection in the cache, else the file alone.
        /// True when the file is gone.
        /// </summary>
        public static bool DeletaDataBase(DBKey key)
        {
            if (key == null) return false;
            if (ConnectionDictionary.ContainsKey(key.ToString()))
            {
                return DeleteDataBase(key);
            }
            return ManagerFile.DeletaDataBase(key);
        }
    }
}
