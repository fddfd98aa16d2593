/*
 * Static wrappers over Setting.iPlanReport for plan-level report queries. Each method gets a
 * connection for the DBKey, forwards the CreateReportType where one is taken, and on an exception
 * logs it and returns a neutral value instead of throwing: DateTime.MinValue, 0 or an empty list.
 */
using Pro.GallaLor.Bll;
using Pro.GallaLor.Log;
using Pro.GallaLor.Model;
using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Bll
{
    public class BPlanReport
    {
        public static DateTime GetLastReportDateTime(DBKey key)
        {
            try
            {
                var conn = Bll.Setting.iPlanReport.GetDbConnection(key);
                return Setting.iPlanReport.GetLastReportDateTime(conn);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetLastReportDateTime", ex);
                // new DateTime() equals DateTime.MinValue, so callers can compare against it to
                // detect a failed lookup.
                return new DateTime();
            }
        }

        public static int GetSumNoImpressionPlan(DBKey key, CreateReportType report)
        {
            try
            {
                var conn = Bll.Setting.iPlanReport.GetDbConnection(key);
                return Setting.iPlanReport.GetSumNoImpressionPlan(conn, report);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetSumNoImpressionPlan", ex);
                // 0 is returned both on error and when the data layer counts no plans.
                return 0;
            }
        }

        public static int GetSumNoClickPlan(DBKey key, CreateReportType report)
        {
            try
            {
                var conn = Bll.Setting.iPlanReport.GetDbConnection(key);
                return Setting.iPlanReport.GetSumNoClickPlan(conn, report);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetSumNoClickPlan", ex);
                return 0;
            }
        }

        public static List<MReportData> GetListNoImpressionPlan(DBKey key, CreateReportType report)
        {
            // The list is created before the try, so a failure returns an empty list instead of
            // null.
            List<MReportData> list = new List<MReportData>();
            try
            {
                var conn = Bll.Setting.iPlanReport.GetDbConnection(key);
                list = Setting.iPlanReport.GetListNoImpressionPlan(conn, report);
            }
            catch (Exception ex)
            {
                // Here list is still the empty list created above, because the assignment only
                // completes when the data call returns. Clear keeps it empty before it is
                // returned.
                list.Clear();
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetSumNoImpressionPlan", ex);
            }
            return list;
        }

        public static List<MReportData> GetListNoClickPlan(DBKey key, CreateReportType report)
        {
            List<MReportData> list = new List<MReportData>();
            try
            {
                var conn = Bll.Setting.iPlanReport.GetDbConnection(key);
                list = Setting.iPlanReport.GetListNoClickPlan(conn, report);
            }
            catch (Exception ex)
            {
                // Same as above: the data call never completed, so list is still the initial empty
                // list, and Clear leaves it empty.
                list.Clear();
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetSumNoClickPlan", ex);
            }
            return list;
        }
    }
}
