/*
 * Offers only inserts for keyword report rows: get a DbConnection by DBKey, build the
 * MKeywordReport insert on it, run it through ExecuteNonQuery.
 */
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Model;
using System.Data.Common;
using Pro.GallaLor.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IKeywordReport
    {
        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand ICommand);

        ICommand GetInsertCommand(DbConnection connection, MKeywordReport mbidding);

    }
}
