/*
 * Declares the operations for running commands on a given DbConnection: choosing a query state
 * from a query mode, fetching a scalar, reader or DataTable result, and disconnecting.
 */
using Pro.BidSqlite;
using System.Data;
using System.Data.Common;

namespace App.Data
{
  internal interface IQueryExecutor
  {
    EQueryState ResolveQueryState(
      QueryOptions.QueryMode mode,
      DbConnection connection);

    object ExecuteScalar(DbConnection connection, ICommand command);

    DbDataReader ExecuteReader(DbConnection connection, ICommand command);

    DataTable ExecuteDataTable(DbConnection connection, ICommand command);

    void Disconnect(DbConnection connection);
  }
}
