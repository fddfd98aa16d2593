/*
 * Reads keyword-day landing-page rows from every report database that a time slot spans, and
 * merges them per keyword. GetLandingPageByTimeSlot walks the indexes from GetReportDbIndexs,
 * opens one report database per index and keeps rows whose ReportDate falls between the slot's
 * start and end dates, both inclusive. GetLandingPageReportStatisByTimeSlot calls it and folds the
 * collected rows into one entry per KeywordId.
 */
using System;
using System.Collections.Generic;
using Pro.BidSogou.Model.BidReport;
using Pro.BidSogou.Model.BidReport.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidSogou.AccountManager.Report.Model;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidSogou.Model.BidReport.ColumnName;
namespace Pro.BidSogou.Bll.BidReport
{		
	public class BKeywordDayLandingPageReport : BKeywordDayLandingPageReportBase
	{
		#region "新报表专用"
        /// <summary>
        /// 根据时间段 获取落地页报表指标信息
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static List<MKeywordDayLandingPageReport> GetLandingPageByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            var rtn = new List<MKeywordDayLandingPageReport>();
            var reportIndexs = timeSlot.GetReportDbIndexs();
            foreach (var reportIndexDate in reportIndexs)
            {
                // The database key is the account id with the index key appended directly, with no
                // separator between them.
                DBKey key = new DBKey() { Type = DBType.Report, Key = accountId.ToString() + reportIndexDate.Key };
                // Both bounds use .Date, so the time of day in the slot is ignored and whole start
                // and end days are included.
                var landings = GetList(key, new List<SqlWhere>() {
                new SqlWhere(){ColumnName = ColumnName.EKeywordDayLandingPageReport.ReportDate.ToString(),Connection = ConnectionSign.and,Search = SearchSign.MoreThanEquals,Value = timeSlot.StartTime.Date},
                new SqlWhere(){ColumnName = ColumnName.EKeywordDayLandingPageReport.ReportDate.ToString(),Connection = ConnectionSign.and,Search = SearchSign.LessThanEquals,Value = timeSlot.EndTime.Date}});
                // A null result from GetList is skipped, so that database adds no rows and the
                // loop goes on with the next index.
                if (landings != null)
                    rtn.AddRange(landings);
            }
            return rtn;
        }
        /// <summary>
        /// 根据时间段 获取落地页报表指标信息
        ///  Dictionary<KeywordId,MData>
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static Dictionary<long, MKeywordDayLandingPageReport> GetLandingPageReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            var datas = GetLandingPageByTimeSlot(accountId, timeSlot);
            Dictionary<long, MKeywordDayLandingPageReport> rtn = new Dictionary<long, MKeywordDayLandingPageReport>();
            foreach (var d in datas)
            {
                // The first row for a keyword is stored through Copy, and every later row with the
                // same KeywordId is passed to Add on that stored entry, so the result has one
                // entry per keyword.
                if (rtn.ContainsKey(d.KeywordId))
                    rtn[d.KeywordId].Add(d);
                else
                    rtn[d.KeywordId] = d.Copy();
            }
            return rtn;
        }
		#endregion
	}
}
