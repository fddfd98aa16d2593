/*
 * Declares how a query request is checked against a database connection, how commands run on that
 * connection and return a scalar, reader or table, and how the connection is closed.
 */
using System.Data.Common;
using Queries;
using Pro.BidSqlite;

namespace Sqlite.Data.Access
{
    internal interface IQueryExecutor
    {
        EQueryState ValidateQuery(QueryRequest request, DbConnection connection);
        object ExecuteScalar(DbConnection connection, ICommand command);
        DbDataReader ExecuteReader(DbConnection connection, ICommand command);
        System.Data.DataTable ExecuteDataTable(DbConnection connection, ICommand command);
        void CloseConnection(DbConnection connection);
    }
}
