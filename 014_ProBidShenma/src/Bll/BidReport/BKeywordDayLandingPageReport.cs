/*
 * Loads per-keyword daily landing page report rows for one account within a time slot, then
 * combines them per keyword. GetLandingPageReportStatisByTimeSlot depends on
 * GetLandingPageByTimeSlot for its rows, and that method walks every database index the slot
 * yields, filters each database by report date and appends what it finds. Nothing is cached, so
 * every call queries the databases again.
 */
namespace Pro.BidShenma.Bll.BidReport
{
    using Pro.Bidding.SQLite;
    using Pro.BidSqlite;
    using Pro.BidShenma.AccountManager.Report.Model;
    using Pro.BidShenma.Common;
    using Pro.BidShenma.Model.BidReport;
    using Pro.BidShenma.Model.BidReport.ColumnName;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class BKeywordDayLandingPageReport : BKeywordDayLandingPageReportBase
    {
        #region 定向实体方法

        /// <summary>
        /// 获取指定时间段落地页报告列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKeywordDayLandingPageReport> GetLandingPageByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayLandingPageReport> list = new List<MKeywordDayLandingPageReport>();
            // The dictionary key, prefixed with the account id, forms the DBKey of one account
            // database. An empty dictionary leaves the result list empty.
            System.Collections.Generic.Dictionary<string, TimeSlot> dbIndexs = timeSlot.GetReportDbIndexs();
            foreach (var item in dbIndexs)
            {
                DBKey dbKey = new DBKey()
                {
                    Type = DBType.Account,
                    Key = accountId.ToString() + item.Key
                };
                // Rows are kept when ReportDate is at least StartTime.Date and at most
                // EndTime.Date, both bounds inclusive and taken from the full slot. Databases that
                // return null contribute nothing.
                List<MKeywordDayLandingPageReport> landingPageList = GetList(dbKey, new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        ColumnName = EKeywordDayLandingPageReport.ReportDate.ToString(),
                        Connection = ConnectionSign.And,
                        Search = SearchSign.GreaterThanOrEqual,
                        Value = timeSlot.StartTime.Date
                    },
                    new SqlWhere()
                    {
                        ColumnName = EKeywordDayLandingPageReport.ReportDate.ToString(),
                        Connection = ConnectionSign.And,
                        Search = SearchSign.LessThanOrEqual,
                        Value = timeSlot.EndTime.Date
                    }
                });
                if (landingPageList != null)
                    list.AddRange(landingPageList);
            }
            return list;
        }

        /// <summary>
        /// 获取指定时间段落地页报告汇总
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Collections.Generic.Dictionary<long, MKeywordDayLandingPageReport> GetLandingPageReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayLandingPageReport> list = GetLandingPageByTimeSlot(accountId, timeSlot);
            System.Collections.Generic.Dictionary<long, MKeywordDayLandingPageReport> statisMediaReport = new System.Collections.Generic.Dictionary<long, MKeywordDayLandingPageReport>();
            foreach (MKeywordDayLandingPageReport item in list)
            {
                // Rows are grouped on KeywordId. A keyword's first row enters the dictionary
                // through Copy, and each further row for that keyword is merged into the stored
                // entry with Add. Two rows for keyword 12 and one for keyword 30 therefore produce
                // two entries.
                if (statisMediaReport.ContainsKey(item.KeywordId))
                    statisMediaReport[item.KeywordId].Add(item);
                else
                    statisMediaReport[item.KeywordId] = item.Copy() as MKeywordDayLandingPageReport;
            }

            return statisMediaReport;
        }
        #endregion
    }
}
