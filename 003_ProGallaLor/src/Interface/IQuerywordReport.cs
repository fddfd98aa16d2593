/*
 * Offers only inserts for query word report rows: get a DbConnection by DBKey, build the
 * MQuerywordReport insert on it, run it through ExecuteNonQuery.
 */
using System.Data.Common;
using Pro.GallaLor.Model;
using Pro.GallaLor.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IQuerywordReport
    {
        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand ICommand);

        ICommand GetInsertCommand(DbConnection connection, MQuerywordReport mbidding);

    }
}
