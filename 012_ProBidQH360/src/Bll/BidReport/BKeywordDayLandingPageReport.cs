/*
 * Reads an account's daily keyword landing-page report rows for a time range and sums them per
 * keyword. GetLandingPageByTimeSlot asks the time slot for its report database keys and collects
 * the matching rows from each database into one list. GetLandingPageReportStatisByTimeSlot then
 * groups that list by KeywordId, so each keyword gets one merged model.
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
    public class BKeywordDayLandingPageReport:BKeywordDayLandingPageReportBase
    {
        public static List<MKeywordDayLandingPageReport> GetLandingPageByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayLandingPageReport> models = new List<MKeywordDayLandingPageReport>();

            // The time slot decides which report databases hold the range; an empty map gives an
            // empty result.
            Dictionary<string, TimeSlot> tslots = timeSlot.GetReportDbIndexs();
            foreach (KeyValuePair<string, TimeSlot> kvp in tslots)
            {
                // The account id and the entry key are joined as text into the database key, e.g.
                // 7 and "A" give "7A".
                DBKey dbKey = new DBKey { Type = DBType.BID_REPORT, Key = accountId + kvp.Key };
                // The same inclusive ReportDate window, from StartTime's day to EndTime's day, is
                // applied in every database, whatever slot kvp.Value holds.
                List<MKeywordDayLandingPageReport> itemModels = GetList(dbKey, new List<SqlWhere>()
                {
                    new SqlWhere { ColumnName = EKeywordDayLandingPageReport.ReportDate.ToString(), Connection = ConnectionSign.AND, Search = SearchSign.MoreThanOrEqual, Value = timeSlot.StartTime.Date},
                    new SqlWhere { ColumnName = EKeywordDayLandingPageReport.ReportDate.ToString(), Connection = ConnectionSign.AND, Search = SearchSign.LessThanOrEqual, Value = timeSlot.EndTime.Date}
                });
                // Databases that return null add nothing to the result.
                if (itemModels != null) models.AddRange(itemModels);
            }
            return models;

        }
        public static Dictionary<long, MKeywordDayLandingPageReport> GetLandingPageReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayLandingPageReport> Models = GetLandingPageByTimeSlot(accountId, timeSlot);
            Dictionary<long, MKeywordDayLandingPageReport> summary = new Dictionary<long, MKeywordDayLandingPageReport>();
            foreach (MKeywordDayLandingPageReport model in Models)
            {
                // The first row for a keyword is stored as a copy, and later rows are added into
                // that copy, so a keyword seen on three days ends as one entry combining all
                // three.
                if (summary.ContainsKey(model.KeywordId)) summary[model.KeywordId].Add(model);
                else summary[model.KeywordId] = model.Copy();
            }
            return summary;
        }

        public BKeywordDayLandingPageReport()
        {
            string currentTag = "BKeywordDayLandingPageReport-BKeywordDayLandingPageReport";
        }
    }
}
