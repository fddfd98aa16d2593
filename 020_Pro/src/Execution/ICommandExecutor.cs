/*
 * Declares the operations a command executor offers on a DbConnection. It can run a SQLite command
 * batch and report an EQueryState, or run one command and return a scalar, a reader or a
 * DataTable.
 */
using System.Data;
using System.Data.Common;
using Pro.BidSqlite;
using Query;

namespace Execution
{
    internal interface ICommandExecutor
    {
        EQueryState Run(SqliteCommandBatch proxy, DbConnection conn);

        object ExecuteScalar(DbConnection conn, ICommand command);

        DbDataReader ExecuteReader(DbConnection conn, ICommand command);

        DataTable ExecuteTable(DbConnection conn, ICommand command);

        void PrepareConnection(DbConnection conn);
    }
}
