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
    /// Mobile sublink access, with the same shape as ISublink but typed to the mobile model and
    /// column enum.
    /// </summary>
    public interface IMobileSublink
    {
        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand command);

        object ExecuteScalar(ICommand command);

        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);

        DataSet GetDataSet(ICommand command);

        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection,MMobileSublink mbidding);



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
              params EMobileSublink[] columns);


        List<MMobileSublink> GetList(
            DbConnection connection,
            List<SqlWhere> wheres,
            List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit,
            params EMobileSublink[] columns);



    }
}
