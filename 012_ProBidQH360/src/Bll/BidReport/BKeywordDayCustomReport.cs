/*
 * Loads an account's daily keyword custom report rows for a time range and combines them into one
 * total per keyword. The time slot supplies one or more report database keys, and each of those
 * databases is queried with the same date filter. GetCustomReportStatisByTimeSlot takes the
 * combined list from GetConvReportByTimeSlot and merges rows that share a KeywordID through the
 * model's Copy and Add.
 */
using System;
using System.Collections.Generic;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Model.BidReport;
using Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.BidQH360.AccountManager.Report.Model;
using Pro.BidQH360.Bll.BidReport;

namespace Pro.BidQH360.Bll.BidReport
{
    public class BKeywordDayCustomReport : BKeywordDayCustomReportBase
    {
        public static List<MKeywordDayCustomReport> GetConvReportByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayCustomReport> models = new List<MKeywordDayCustomReport>();
            // Each entry names one report database to read; if there are no entries the method
            // returns an empty list.
            Dictionary<string, TimeSlot> tslots = timeSlot.GetReportDbIndexs();
            foreach (KeyValuePair<string, TimeSlot> kvp in tslots)
            {
                // The database key is the account id's digits followed by the entry key, so
                // account 42 with key "K" gives "42K".
                DBKey dbKey = new DBKey { Type = DBType.BID_REPORT, Key = accountId + kvp.Key };
                // Both bounds come from the outer timeSlot, not kvp.Value, and both are inclusive
                // dates, so each database matches ReportDate from StartTime's day through
                // EndTime's day.
                List<MKeywordDayCustomReport> itemModels = GetList(dbKey, new List<SqlWhere>()
                {
                    new SqlWhere { ColumnName = EKeywordDayCustomReport.ReportDate.ToString(), Connection = ConnectionSign.AND, Search = SearchSign.MoreThanOrEqual, Value = timeSlot.StartTime.Date},
                    new SqlWhere { ColumnName = EKeywordDayCustomReport.ReportDate.ToString(), Connection = ConnectionSign.AND, Search = SearchSign.LessThanOrEqual, Value = timeSlot.EndTime.Date}
                });
                // A null result from one database is skipped, and the rows from the other
                // databases are still returned.
                if (itemModels != null) models.AddRange(itemModels);
            }
            return models;

        }

        public static Dictionary<long, MKeywordDayCustomReport> GetCustomReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayCustomReport> Models = GetConvReportByTimeSlot(accountId, timeSlot);
            Dictionary<long, MKeywordDayCustomReport> summary = new Dictionary<long, MKeywordDayCustomReport>();
            foreach (MKeywordDayCustomReport model in Models)
            {
                //由于liveside中，QH360_KeywordDayCustomReport表里的KeywordID存在重复数据的情况，所以若key不存在summary中需要copy而不是直接保存而造成数据覆盖
                if (summary.ContainsKey(model.KeywordID)) summary[model.KeywordID].Add(model);
                else summary[model.KeywordID] = model.Copy();
            }
            // Keys are keyword ids; a keyword with no rows in the range is absent rather than
            // present with zero values.
            return summary;
        }

        public BKeywordDayCustomReport()
        {
            string currentTag = "BKeywordDayCustomReport-BKeywordDayCustomReport";
        }
    }
}
