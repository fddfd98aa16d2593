/*
 * Static wrappers over Setting.iGroupReport for group-level report queries. Each method gets a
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
    public class BGroupReport
    {
        public static DateTime GetLastReportDateTime(DBKey key)
        {
            try
            {
                var conn = Bll.Setting.iGroupReport.GetDbConnection(key);
                return Setting.iGroupReport.GetLastReportDateTime(conn);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetLastReportDateTime", ex);
                // new DateTime() equals DateTime.MinValue, so callers can compare against it to
                // detect a failed lookup.
                return new DateTime();
            }
        }

        public static int GetSumNoImpressionGroup(DBKey key, CreateReportType report)
        {
            try
            {
                var conn = Bll.Setting.iGroupReport.GetDbConnection(key);
                return Setting.iGroupReport.GetSumNoImpressionGroup(conn, report);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetSumNoImpressionGroup", ex);
                // 0 is returned both on error and when the data layer counts no groups.
                return 0;
            }
        }

        public static int GetSumNoClickGroup(DBKey key, CreateReportType report)
        {
            try
            {
                var conn = Bll.Setting.iGroupReport.GetDbConnection(key);
                return Setting.iGroupReport.GetSumNoClickGroup(conn, report);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetSumNoClickGroup", ex);
                return 0;
            }
        }

        public static List<MReportData> GetListNoClickGroup(DBKey key, CreateReportType report)
        {
            // The list is created before the try, so a failure returns this empty list instead of
            // null.
            List<MReportData> list = new List<MReportData>();
            try
            {
                var conn = Bll.Setting.iGroupReport.GetDbConnection(key);
                list = Setting.iGroupReport.GetListNoClickGroup(conn, report);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetListNoClickGroup", ex);
            }
            // Either the data layer's list or the empty one is returned, so callers can iterate
            // without a null check.
            return list;
        }

        public static List<MReportData> GetListNoImpressionGroup(DBKey key, CreateReportType report)
        {
            List<MReportData> list = new List<MReportData>();
            try
            {
                var conn = Bll.Setting.iGroupReport.GetDbConnection(key);
                list = Setting.iGroupReport.GetListNoImpressionGroup(conn, report);
            }
            catch (Exception ex)
            {
                Pro.GallaLor.Log.MyLog.GallaLor.Print.Error("Begin GetListNoImpressionGroup", ex);
            }
            return list;
        }
    }
}
