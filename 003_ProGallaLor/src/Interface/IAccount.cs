/*
 * Defines the account data contract in three layers: GetDbConnection returns a DbConnection for a
 * DBKey, the builders turn that connection plus an MAccount or SqlWhere, SqlSort, SqlGroup and
 * SqlLimit arguments into an ICommand, and the executors run an ICommand for a row count, scalar,
 * reader callback, DataSet or DataTable. GetList, GetOfflineTime and GetMAccount return typed
 * results directly from a connection.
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
    /// <summary>
    /// 账户数据接口
    /// </summary>
    public interface IAccount
    {
        DbConnection GetDbConnection(DBKey key);
        int ExecuteNonQuery(ICommand command);
        object ExecuteScalar(ICommand command);
        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);
        DataSet GetDataSet(ICommand command);
        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection, MAccount mbidding);
        ICommand GetUpdateCommand(DbConnection connection, MAccount mbidding, List<SqlWhere> wheres);
        ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres);
        ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column);
        /// <summary>
        /// Overload of the raw-string version above: columns are picked by EAccount, and params
        /// lets callers list them inline.
        /// </summary>
        ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EAccount[] columns);
        ICommand GetSelectFullCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EAccount[] columns);
        List<MAccount> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EAccount[] columns);

        List<MOfflineTime> GetOfflineTime(DbConnection connection);
        /// <summary>
        /// Unlike GetList this takes no filter, sort, group or limit and returns a single MAccount
        /// rather than a list.
        /// </summary>
        MAccount GetMAccount(DbConnection connection, params EAccount[] columns);
    }
}
