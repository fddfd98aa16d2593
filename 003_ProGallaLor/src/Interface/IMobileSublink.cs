/*
 * Data-access contract for MMobileSublink rows, with the same shape as ISublink but typed on
 * MMobileSublink and EMobileSublink. A DbConnection from GetDbConnection feeds the command
 * builders, and their ICommand goes to ExecuteNonQuery, ExecuteScalar, GetDbDataReader, GetDataSet
 * or GetDataTable. GetList returns models straight from a connection.
 */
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
    public interface IMobileSublink
    {
        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand command);

        object ExecuteScalar(ICommand command);

        /// <summary>
        /// Rows come back only through the callback; the method itself returns nothing.
        /// </summary>
        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);

        DataSet GetDataSet(ICommand command);

        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection,MMobileSublink mbidding);

        ICommand GetUpdateCommand(DbConnection connection, MMobileSublink mbidding, List<SqlWhere> wheres);

        ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere>  wheres);

        /// <summary>
        /// This overload takes a single string column; the one below takes EMobileSublink values as
        /// params.
        /// </summary>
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

        ICommand GetSelectFullCommand(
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


        /// <summary>
        /// Same signature as in ISublink and IKeyWord: a plan and a group, each given as a uuid and
        /// a numeric id, plus suuid and tuuid.
        /// </summary>
        ICommand GetInsertIntoSelectCommand(
            DbConnection connection,
            string planuuid, long planid,
            string groupuuid, long groupid,
            string suuid, string tuuid);

    }
}
