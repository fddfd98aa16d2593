/*
 * Data-access contract for MSublink rows. GetDbConnection maps a DBKey to a DbConnection. The
 * builders take that connection and SqlWhere, SqlSort, SqlGroup and SqlLimit values to produce an
 * ICommand, and the execute and read methods run it. IMobileSublink declares the same members for
 * MMobileSublink.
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
    public interface ISublink
    {
        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand command);

        object ExecuteScalar(ICommand command);

        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);

        DataSet GetDataSet(ICommand command);

        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection, MSublink mbidding);

        /// <summary>
        /// Takes both the new MSublink values and the filters that choose the rows;
        /// GetDeleteCommand needs only the filters.
        /// </summary>
        ICommand GetUpdateCommand(DbConnection connection, MSublink mbidding, List<SqlWhere> wheres);

        ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere>  wheres);

        ICommand GetSelectCommand(
              DbConnection connection,
              List<SqlWhere> wheres, 
              List<SqlSort> sorts, 
              SqlGroup group, SqlLimit limit, string column);

        /// <summary>
        /// params ESublink[] lets callers list columns inline, or pass none.
        /// </summary>
        ICommand GetSelectCommand(
              DbConnection connection,
              List<SqlWhere> wheres,
              List<SqlSort> sorts,
              SqlGroup group, SqlLimit limit,
              params ESublink[] columns);

        ICommand GetSelectFullCommand(
             DbConnection connection,
             List<SqlWhere> wheres,
             List<SqlSort> sorts,
             SqlGroup group, SqlLimit limit,
             params ESublink[] columns);

        /// <summary>
        /// Returns MSublink models directly instead of an ICommand, so the caller needs only the
        /// connection.
        /// </summary>
        List<MSublink> GetList(
            DbConnection connection,
            List<SqlWhere> wheres,
            List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit,
            params ESublink[] columns);


        ICommand GetInsertIntoSelectCommand(
            DbConnection connection,
            string planuuid,long planid,
            string groupuuid, long groupid,
            string suuid,string tuuid);

    }
}
