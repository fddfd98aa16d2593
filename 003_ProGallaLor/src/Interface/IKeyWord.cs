/*
 * Data-access contract for keyword rows, used in three steps: GetDbConnection turns a DBKey into a
 * DbConnection, a Get...Command builder turns that connection plus an MKeyWord or SqlWhere,
 * SqlSort, SqlGroup and SqlLimit values into an ICommand, and an execute or read method runs that
 * command. The execute methods take no connection, so a command runs on the connection it was
 * built with. GetList and the GetSum and GetList regions skip the middle step and return results
 * straight from a connection.
 */
using System.Collections.Generic;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.GallaLor.Model;
using System.Data.Common;
using Pro.GallaLor.Common;
using System.Data;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IKeyWord
    {

        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand command);

        object ExecuteScalar(ICommand command);

        /// <summary>
        /// Returns nothing; rows reach the caller only through the callback, so any work on them
        /// has to happen inside it.
        /// </summary>
        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);

        DataSet GetDataSet(ICommand command);

        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection, MKeyWord mbidding);

        /// <summary>
        /// Takes the new MKeyWord values and the SqlWhere filters that pick the rows;
        /// GetDeleteCommand below takes only filters.
        /// </summary>
        ICommand GetUpdateCommand(DbConnection connection, MKeyWord mbidding, List<SqlWhere> wheres);

        ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres);

        /// <summary>
        /// This overload takes one column as a string; the next takes typed EKeyWord columns as
        /// params, so a caller may list them inline or pass none.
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
              params EKeyWord[] columns);

        ICommand GetSelectCommandBiding(
              DbConnection connection,
              List<SqlWhere> wheres,
              List<SqlSort> sorts,
              SqlGroup group, SqlLimit limit,
              params EKeyWord[] columns);

        ICommand GetSelectFullCommand(
              DbConnection connection,
              List<SqlWhere> wheres,
              List<SqlSort> sorts,
              SqlGroup group, SqlLimit limit,
              params EKeyWord[] columns);

        List<MKeyWord> GetList(
            DbConnection connection,
            List<SqlWhere> wheres,
            List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit,
            params EKeyWord[] columns);

        ICommand GetRepeatValidationCommand(DbConnection connection, List<string> groupuuids);

        List<ICommand> GetRepeatValidationCommands(DbConnection connection, List<string> groupuuids);

        /// <summary>
        /// Unlike GetSelectFullCommand, this takes the column as a single string rather than
        /// EKeyWord values.
        /// </summary>
        ICommand GetBiddingSelectFullCommand(
            DbConnection connection,
            List<SqlWhere> wheres,
            List<SqlSort> sorts,
            SqlGroup group, SqlLimit limit,
            string column);

        /// <summary>
        /// Takes a plan and a group, each as a uuid and a numeric id, plus suuid and tuuid;
        /// ISublink and IMobileSublink declare the same signature.
        /// </summary>
        ICommand GetInsertIntoSelectCommand(
            DbConnection connection,
            string planuuid, long planid,
            string groupuuid, long groupid,
            string suuid, string tuuid);

        #region GetSum

        /// <summary>
        /// Each count takes only a connection, so its filter is fixed by the method rather than
        /// passed in as SqlWhere values.
        /// </summary>
        int GetSumKeyword(DbConnection connection);

        int GetSumPauseKeyword(DbConnection connection);

        int GetSumLowQualityKeyword(DbConnection connection);

        int GetSumNoQualityKeyword(DbConnection connection);

        int GetSumRepeatKeyword(DbConnection connection);

        int GetSumNoPromoteKeyword(DbConnection connection);

        int GetSumNoSearchKeyword(DbConnection connection);

        int GetSumLessSearchKeyword(DbConnection connection);

        #endregion

        #region GetList

        List<MRepeatData> GetListRepeatKeyword(DbConnection connection);

        List<MStatusData> GetListNoPromoteKeyword(DbConnection connection);

        List<MStatusData> GetListPauseKeyword(DbConnection connection);

        List<MStatusData> GetListNoSearchKeyword(DbConnection connection);

        List<MStatusData> GetListLessSearchKeyword(DbConnection connection);

        List<MQualityData> GetListLessQualityKeyword(DbConnection connection);

        List<MQualityData> GetListNoQualityKeyword(DbConnection connection);

        #endregion
    }
}
