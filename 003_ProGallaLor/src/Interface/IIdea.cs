/*
 * Defines the idea data contract, matching IAccount and IGroup in connection, executor, builder
 * and GetList members but keyed on MIdea and EIdea. It adds an insert-select builder and status
 * counters that take only a connection, with NoPromote, Pause and NoSearch also offered as
 * MStatusData lists.
 */
using System.Collections.Generic;

using Pro.GallaLor.Model;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.DalModel.Baidu.ColumnName;

using System.Data.Common;
using System.Data;
using Pro.GallaLor.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IIdea
    {
        DbConnection GetDbConnection(DBKey key);
        int ExecuteNonQuery(ICommand command);
        object ExecuteScalar(ICommand command);
        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);
        DataSet GetDataSet(ICommand command);
        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection, MIdea mbidding);
        ICommand GetUpdateCommand(DbConnection connection, MIdea mbidding, List<SqlWhere> wheres);
        ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres);
        ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column);
        ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EIdea[] columns);
        ICommand GetSelectFullCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EIdea[] columns);
        List<MIdea> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EIdea[] columns);
        /// <summary>
        /// Takes both a plan uuid and id and a group uuid and id, where IGroup's version takes a
        /// single parent pair, followed by suuid and tuuid.
        /// </summary>
        ICommand GetInsertIntoSelectCommand(DbConnection connection, string planuuid, long planid, string groupuuid, long groupid, string suuid, string tuuid);
        int GetSumIdea(DbConnection connection);
        int GetSumPauseIdea(DbConnection connection);
        /// <summary>
        /// GetSumIdea and GetSumRepeatIdea have no list query here, unlike IGroup, which also lists
        /// repeats as MRepeatData.
        /// </summary>
        int GetSumRepeatIdea(DbConnection connection);
        int GetSumNoPromoteIdea(DbConnection connection);
        int GetSumNoSearchIdea(DbConnection connection);
        List<MStatusData> GetListNoPromoteIdea(DbConnection connection);
        List<MStatusData> GetListPauseIdea(DbConnection connection);
        List<MStatusData> GetListNoSearchIdea(DbConnection connection);

    }
}
