/*
 * Reads account-level report figures for the database picked by a DBKey: average cost, highest
 * cost, total impressions and the date of the latest report. The three aggregate methods first
 * turn the CreateReportType into a list of SqlWhere filters. They then get a connection from the
 * shared Setting.iAccountReport instance and pass both to the matching query on that same
 * instance. Exceptions raised inside each try are logged and replaced by a neutral value, either 0
 * or a default DateTime, so callers get a number rather than an error.
 */
using Pro.GallaLor.Common;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Bll
{
    public class BAccountReport
    {
        /// <summary>
        /// 获取平均出价
        /// </summary>
        /// <returns></returns>
        public static double GetAvgCost(DBKey key, CreateReportType report)
        {
            try
            {
                // The filters are built before a connection is requested, so an exception from
                // GetSqlWhere ends the call before GetDbConnection runs.
                List<SqlWhere> where = ReportSqlWhere.GetSqlWhere(report);
                DbConnection conn = Setting.iAccountReport.GetDbConnection(key);
                return Setting.iAccountReport.GetAvgCost(conn, where);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetAvgCost", ee);
                // The same 0 comes back for a failed query and for a real average of zero, so
                // callers cannot tell the two apart.
                return 0;
            }
        }
        /// <summary>
        /// 获取最高出价
        /// </summary>
        /// <returns></returns>
        public static double GetMaxCost(DBKey key, CreateReportType report)
        {
            try
            {
                List<SqlWhere> where = ReportSqlWhere.GetSqlWhere(report);
                DbConnection conn = Setting.iAccountReport.GetDbConnection(key);
                // The maximum is taken over the rows that pass the same report filters as the
                // average, so both figures cover the same report range.
                return Setting.iAccountReport.GetMaxCost(conn, where);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetMaxCost", ee);
                return 0;
            }
        }

        /// <summary>
        /// 获取总展现量
        /// </summary>
        /// <returns></returns>
        public static int GetSumImpression(DBKey key, CreateReportType report)
        {
            try
            {
                List<SqlWhere> where = ReportSqlWhere.GetSqlWhere(report);
                DbConnection conn = Setting.iAccountReport.GetDbConnection(key);
                // The sum is returned as int, so the impression total has to fit in Int32 on its
                // way through this method.
                return Setting.iAccountReport.GetSumImpression(conn, where);
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetSumImpression", ee);
                return 0;
            }
        }
        /// <summary>
        /// 获取最后更新报告的日期
        /// </summary>
        /// <returns></returns>
        public static DateTime GetLastReportDateTime(DBKey key)
        {
            try
            {
                DbConnection conn = Setting.iAccountReport.GetDbConnection(key);
                DateTime? date = Setting.iAccountReport.GetLastReportDate(conn);
                // Reading Value on a nullable with no value throws InvalidOperationException, so
                // an empty report table ends up in the catch below.
                return date.Value;
            }
            catch (Exception ee)
            {
                MyLog.GallaLor.Print.Error("Begin GetLastReportDateTime", ee);
                // new DateTime() equals DateTime.MinValue, which callers can compare against to
                // detect a missing or failed date.
                return new DateTime();
            }
        }
    }
}
