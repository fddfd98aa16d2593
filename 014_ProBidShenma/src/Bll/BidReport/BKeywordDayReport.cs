/*
 * Downloads keyword reports from the Huichuan platform and reads stored daily keyword media
 * reports back for analysis. DownloadReport hands each received batch to the caller's callback and
 * reports success from the progress group's final state. GetMediaReportByTimeSlot gathers matching
 * rows from every database index of a time slot. GetMediaSummaryReportStatisByTimeSlot merges
 * those rows per keyword and then recomputes click-through rate and cost per click from the merged
 * totals.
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
    using Jw.SDK.Feed.Huichuan.Model;
    using Jw.Common;
    using Jw.SDK;
    using EReportType = Jw.SDK.Feed.Huichuan.EReportType;

    public class BKeywordDayReport : BKeywordDayReportBase
    {
        #region 定向实体方法

        /// <summary>
        /// 下载报告
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownloadReport(long accountId, DateTime _startDate, DateTime _endDate, Func<Auth, KeywordReport[], int> funcIn)
        {
            // Any exception from building the request or downloading is logged and turned into a
            // false result, so callers see only true or false.
            try
            {
                Jw.SDK.Feed.Huichuan.Download down = new Jw.SDK.Feed.Huichuan.Download();
                var p = new ProgressGroup(UiStr._63800196);
                // Credentials come from Auth.GetAuth for the Huichuan platform and this account.
                // The request asks for keyword-level data between the two dates, and funcIn is
                // passed through to receive each batch of KeywordReport rows.
                down.DownloadReport(Auth.GetAuth(EPlatform.Huichuan, accountId), new DownReport()
                {
                    CRType = EReportType.Keyword,
                    StartDate = _startDate,
                    EndDate = _endDate
                }, p, funcIn);
                // Success is judged by the progress group's state after the call, not by any
                // return value, so any state other than Success yields false.
                return p.State == ProgressState.Success;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("下载关键词报告错误", ex);
                return false;
            }
        }

        /// <summary>
        /// 获取指定时间段媒体报告
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MKeywordDayReport> GetMediaReportByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayReport> list = new List<MKeywordDayReport>();
            System.Collections.Generic.Dictionary<string, TimeSlot> dbIndexs = timeSlot.GetReportDbIndexs();
            foreach (var item in dbIndexs)
            {
                DBKey dbKey = new DBKey()
                {
                    Type = DBType.Account,
                    Key = accountId.ToString() + item.Key
                };
                // The lower bound compares RDateTime with StartTime.Date, but the upper bound uses
                // EndTime as given, including its time of day. Rows from every database are
                // appended in index order, and null results are skipped.
                var MKeywordDayReportList = GetList(dbKey, new List<SqlWhere>()
                {
                    new SqlWhere()
                    {
                        Connection = ConnectionSign.And,
                        Search = SearchSign.GreaterThanOrEqual,
                        ColumnName = nameof(EKeywordDayReport.RDateTime),
                        Value = timeSlot.StartTime.Date
                    },
                    new SqlWhere()
                    {
                        Connection = ConnectionSign.And,
                        Search = SearchSign.LessThanOrEqual,
                        ColumnName = nameof(EKeywordDayReport.RDateTime),
                        Value = timeSlot.EndTime
                    }
                });
                if (MKeywordDayReportList != null)
                    list.AddRange(MKeywordDayReportList);
            }
            return list;
        }

        /// <summary>
        /// 获取指定时间段媒体报告汇总
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Collections.Generic.Dictionary<long, MKeywordDayReport> GetMediaSummaryReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayReport> list = GetMediaReportByTimeSlot(accountId, timeSlot);
            System.Collections.Generic.Dictionary<long, MKeywordDayReport> statisMediaReport = new System.Collections.Generic.Dictionary<long, MKeywordDayReport>();
            foreach (MKeywordDayReport item in list)
            {
                // Rows are merged per KeywordID as in the other report types: Copy seeds an entry
                // and Add folds in later rows.
                if (statisMediaReport.ContainsKey(item.KeywordID))
                    statisMediaReport[item.KeywordID].Add(item);
                else
                    statisMediaReport[item.KeywordID] = item.Copy() as MKeywordDayReport;
            }
            // The ratios are recomputed after merging because they cannot be summed from daily
            // values and must come from the combined clicks, impressions and cost.
            foreach (var item in statisMediaReport)
            {
                // A zero denominator sets the ratio to 0 instead of dividing.
                if (item.Value.RImpression == 0)
                    item.Value.RCtr = 0;
                else
                    item.Value.RCtr = (double)item.Value.RClick / (double)item.Value.RImpression * 100;
                if (item.Value.RClick == 0)
                    item.Value.RCpc = 0;
                else
                    item.Value.RCpc = (double)item.Value.RCost / (double)item.Value.RClick;
            }
            return statisMediaReport;
        }
        #endregion
    }
}
