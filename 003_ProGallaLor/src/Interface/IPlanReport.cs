/*
 * Contract for plan report rows. Inserts go through GetInsertCommand and ExecuteNonQuery. The
 * count and list methods take a CreateReportType alongside the connection, so the same question
 * can be asked for each report kind.
 */
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IPlanReport
    {
        DbConnection GetDbConnection(DBKey key);

        int ExecuteNonQuery(ICommand ICommand);

        ICommand GetInsertCommand(DbConnection connection, MPlanReport mbidding);

        /// <summary>
        /// Takes no CreateReportType, unlike the count and list methods below.
        /// </summary>
        DateTime GetLastReportDateTime(DbConnection connection);

        int GetSumNoImpressionPlan(DbConnection connection, CreateReportType report);

        int GetSumNoClickPlan(DbConnection connection, CreateReportType report);

        List<MReportData> GetListNoImpressionPlan(DbConnection connection, CreateReportType report);

        List<MReportData> GetListNoClickPlan(DbConnection connection, CreateReportType report);
    }
}
