/*
 * Offers only inserts for region report rows: get a DbConnection by DBKey, build the MRegionReport
 * insert on it, run it through ExecuteNonQuery.
 */
using System.Data.Common;
using Pro.GallaLor.Model;
using Pro.GallaLor.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IRegionReport
    {

        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand ICommand);

        ICommand GetInsertCommand(DbConnection connection, MRegionReport mbidding);
    }
}
