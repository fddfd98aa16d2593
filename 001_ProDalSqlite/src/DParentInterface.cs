using System.Data.Common;
using Pro.DalSqlite.Common;
using Pro.Model;

namespace Pro.DalSqlite
{
    /// <summary>
    /// Base of the desktop data-access classes: the database they read (Key), its connection, and
    /// the table they stand for.
    /// </summary>
    public class DParentInterface
    {
        /// <summary>
        /// The database read by the next query.
        /// </summary>
        public DBKey Key { get; set; }

        /// <summary>
        /// Connection of the current query, from CreateSimpleDataBase.
        /// </summary>
        protected DbConnection conn;

        protected readonly TableNames sql = new TableNames();

        /// <summary>
        /// One write lock per database, shared by all its tables' writers.
        /// </summary>
        protected static readonly System.Collections.Generic.Dictionary<string, object> WriteLocks = new System.Collections.Generic.Dictionary<string, object>();

        public string TableName { get; set; }

        /// <summary>
        /// Opens conn on Key's database; a missing database is made first, with its tables.
        /// </summary>
        protected void CreateSimpleDataBase()
        {
            // One pooled connection per object: the previous one goes back to the pool.
            if (conn != null) ManagerConnection.ReleaseSQLiteConnection(conn);
            conn = ManagerConnection.GetSQLiteConnection(Key);
        }

        /// <summary>
        /// Runs the command on the connection it carries and hands the reader to the callback.
        /// </summary>
        public void GetDbDataReader(Pro.BidSqlite.ICommand command, Pro.BidSqlite.IDbDataReaderCallBack callback)
        {
            new Pro.BidSqlite.DBSqliteManager().GetSQLiteDataReader(command, callback);
        }

        /// <summary>
        /// Runs the query on the connection; the caller closes the reader.
        /// </summary>
        protected DbDataReader GetDataReader(string commandText, DbConnection connection)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = commandText;
            return command.ExecuteReader();
        }
    }

    /// <summary>
    /// Table of a model type: the platform of its namespace and the model's name without its
    /// V/M prefix, e.g. Pro.Model.Shenma.VPlan gives Shenma_Plan.
    /// </summary>
    public class TableNames
    {
        public string GetTableName<T>()
        {
            string name = typeof(T).Name;
            if (name.Length > 1 && (name[0] == 'V' || name[0] == 'M') && char.IsUpper(name[1])) name = name.Substring(1);
            string ns = typeof(T).Namespace ?? string.Empty;
            string platform = ns.Substring(ns.LastIndexOf('.') + 1);
            return platform + "_" + name;
        }
    }
}
