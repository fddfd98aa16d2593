/*
 * Defines the group data contract: the same connection, executor and builder members as IAccount,
 * keyed on MGroup and EGroup, plus checks over the stored groups. The checks come as int counters
 * and list queries returning MRepeatData, MStatusData or MEmptyData, and all of them take only a
 * connection, so any filter they apply lives in the implementation.
 */
using System;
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
    public interface IGroup
    {
        DbConnection GetDbConnection(DBKey key);
        int ExecuteNonQuery(ICommand command);
        object ExecuteScalar(ICommand command);
        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);
        DataSet GetDataSet(ICommand command);
        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection, MGroup mbidding);
        ICommand GetUpdateCommand(DbConnection connection, MGroup mbidding, List<SqlWhere> wheres);
        ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres);
        ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column);
        ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EGroup[] columns);
        ICommand GetSelectFullCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EGroup[] columns);
        List<MGroup> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EGroup[] columns);

        /// <summary>
        /// Builds one command from a list of plan uuids; the plural variant below returns a list of
        /// commands for the same input instead.
        /// </summary>
        ICommand GetRepeatValidationCommand(DbConnection connection, List<string> planuuids);
        List<ICommand> GetRepeatValidationCommands(DbConnection connection, List<String> planuuids);
        /// <summary>
        /// Takes one parent uuid and id, where IIdea's counterpart takes two parent pairs, plan and
        /// group.
        /// </summary>
        ICommand GetInsertIntoSelectCommand(DbConnection connection, string parentuuid, long parentid, string suuid, string tuuid);
        int GetSumGroup(DbConnection connection);
        int GetSumPauseGroup(DbConnection connection);
        /// <summary>
        /// GetSumGroup and the ByKeyword and ByIdea counters have no list counterpart; only the
        /// Repeat, Pause, Empty and Less counts also have a list query.
        /// </summary>
        int GetSumEmptyGroup(DbConnection connection);
        int GetSumEmptyByKeyword(DbConnection connection);
        int GetSumEmptyByIdea(DbConnection connection);
        int GetSumLessGroup(DbConnection connection);
        int GetSumLessByKeyword(DbConnection connection);
        int GetSumLessByIdea(DbConnection connection);
        int GetSumRepeatGroup(DbConnection connection);
        /// <summary>
        /// List queries mirror GetSumRepeatGroup, GetSumPauseGroup, GetSumEmptyGroup and
        /// GetSumLessGroup; Empty and Less share the MEmptyData element type.
        /// </summary>
        List<MRepeatData> GetListRepeatGroup(DbConnection connection);
        List<MStatusData> GetListPauseGroup(DbConnection connection);
        List<MEmptyData> GetListEmptyGroup(DbConnection connection);
        List<MEmptyData> GetListLessGroup(DbConnection connection);
    }
}
