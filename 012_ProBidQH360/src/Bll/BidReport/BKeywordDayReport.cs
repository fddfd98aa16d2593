/*
 * Fetches an account's daily keyword report rows for a time range and builds per-keyword totals
 * with derived rates. GetMediaReportByTimeSlot reads each report database that the time slot maps
 * to and concatenates the rows it finds. GetMediaSummaryReportStatisByTimeSlot merges those rows
 * by KeywordID and then recomputes click-through rate and cost per click from the summed counts.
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
    public class BKeywordDayReport : BKeywordDayReportBase
    {
        public static List<MKeywordDayReport> GetMediaReportByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayReport> models = new List<MKeywordDayReport>();

            Dictionary<string, TimeSlot> tslots = timeSlot.GetReportDbIndexs();
            foreach (KeyValuePair<string, TimeSlot> kvp in tslots)
            {
                // The key is the account id's text followed by the entry key, e.g. 42 and "K" give
                // "42K".
                DBKey dbKey = new DBKey { Type = DBType.BID_REPORT, Key = accountId + kvp.Key };
                // The lower bound is midnight of StartTime's day, but the upper bound is EndTime
                // itself and not its date, so rows are kept only up to that exact moment.
                List<MKeywordDayReport> itemModels = GetList(dbKey, new List<SqlWhere>()  {
                    new SqlWhere { Connection = ConnectionSign.AND, Search = SearchSign.MoreThanOrEqual, ColumnName = EKeywordDayReport.RDateTime.ToString(), Value = timeSlot.StartTime.Date},
                    new SqlWhere { Connection = ConnectionSign.AND, Search = SearchSign.LessThanOrEqual, ColumnName = EKeywordDayReport.RDateTime.ToString(), Value = timeSlot.EndTime}
                });
                // A null list from a database is ignored.
                if (itemModels != null) models.AddRange(itemModels);
            }
            return models;

        }

        public static Dictionary<long, MKeywordDayReport> GetMediaSummaryReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayReport> Models = GetMediaReportByTimeSlot(accountId, timeSlot);
            Dictionary<long, MKeywordDayReport> summary = new Dictionary<long, MKeywordDayReport>();
            foreach (MKeywordDayReport model in Models)
            {
                // Rows for a keyword already in the map are added into its stored copy; otherwise
                // a copy starts the entry.
                if (summary.ContainsKey(model.KeywordID)) summary[model.KeywordID].Add(model);
                else summary[model.KeywordID] = model.Copy();
            }
            // The rates are recomputed after all rows are summed, because rates from single rows
            // cannot simply be added together.
            foreach (var item in summary)
            {
                // CTR is a percentage, e.g. 5 clicks over 200 impressions gives 2.5; zero
                // impressions gives 0 rather than a division by zero.
                if (item.Value.RImpression == 0) item.Value.RCtr = 0;
                else item.Value.RCtr = (double)item.Value.RClick / item.Value.RImpression * 100;
                // CPC is cost per click, e.g. cost 30 over 5 clicks gives 6; with no clicks it is
                // set to 0.
                if (item.Value.RClick == 0) item.Value.RCpc = 0;
                else item.Value.RCpc = (double)item.Value.RCost / item.Value.RClick;
            }
            return summary;
        }

        public BKeywordDayReport()
        {
            string currentTag = "BKeywordDayReport-BKeywordDayReport";
        }
    }
}
