using System.Collections.Generic;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using System.Data.Common;
using Pro.GallaLor.Common;
using System.Data;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    /// <summary>
    /// Sublink access, with the same shape as IMobileSublink but typed to the desktop model and
    /// column enum.
    /// </summary>
    public interface ISublink
    {
        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand command);

        object ExecuteScalar(ICommand command);

        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);

        DataSet GetDataSet(ICommand command);

        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection, MSublink mbidding);



        ICommand GetSelectCommand(
              DbConnection connection,
              List<SqlWhere> wheres, 
              List<SqlSort> sorts, 
              SqlGroup group, SqlLimit limit, string column);

        ICommand GetSelectCommand(
              DbConnection connection,
              List<SqlWhere> wheres,
              List<SqlSort> sorts,
              SqlGroup group, SqlLimit limit,
              params ESublink[] columns);


        List<MSublink> GetList(
            DbConnection connection,
            List<SqlWhere> wheres,
            List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit,
            params ESublink[] columns);



    }
}
