/*
 * Data-access contract for plan rows. The execute and read methods run ICommand values built on a
 * connection from GetDbConnection. Every other method takes only a DbConnection, so its filter is
 * fixed by the method: sums return counts, and lists return rows for one condition.
 */
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Model;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IPlan
    {
        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand command);

        object ExecuteScalar(ICommand command);

        void GetDbDataReader(ICommand command, IDbDataReaderCallBack callback);

        DataSet GetDataSet(ICommand command);

        DataTable GetDataTable(ICommand command);

        ICommand GetInsertCommand(DbConnection connection, MPlan mbidding);

        /// <summary>
        /// Returns a list of DataCount entries rather than the single int the GetSum methods give.
        /// </summary>
        List<DataCount> GetEmptyCountList(DbConnection connection);

        int GetSumPlan(DbConnection connection);

        int GetSumPausePlan(DbConnection connection);

        int GetSumLessBudgetPlan(DbConnection connection);

        int GetSumEmptyPlan(DbConnection connection);

        int GetSumOfflinePlan(DbConnection connection);

        List<MStatusData> GetListPausePlan(DbConnection connection);

        List<MStatusData> GetListLessBudgetPlan(DbConnection connection);

        /// <summary>
        /// This method and GetOfflinePlan return full MPlan models, not MStatusData like the pause
        /// and budget lists.
        /// </summary>
        List<MPlan> GetListOfflinePlan(DbConnection connection);

        List<MPlan> GetOfflinePlan(DbConnection connection);

        List<MEmptyData> GetListEmptyPlan(DbConnection connection);
    }
}
