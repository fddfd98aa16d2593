/*
 * Offers only connection lookup by DBKey and execution of a ready ICommand, for a row count,
 * scalar, reader callback or DataTable, with no entity builders or DataSet.
 */
using System.Data;
using System.Data.Common;
using Pro.GallaLor.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface ICustomDbOper
    {
        DbConnection GetDbConnection(DBKey key);
        int ExecuteNonQuery(ICommand command);
        object ExecuteScalar(ICommand command);
        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);
        DataTable GetDataTable(ICommand command);
    }
}
