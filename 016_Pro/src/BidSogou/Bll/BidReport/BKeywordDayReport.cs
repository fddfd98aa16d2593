/*
 * Builds Sogou keyword reports through the report API and reads stored keyword-day rows back from
 * local report databases. BuildReport asks the API for a keyword-level report id, and
 * GenerateReport polls that id until the report is done, then fetches its download path. Both
 * methods log every failure and return false rather than throw. GetMediaReportByTimeSlot collects
 * rows from each report database in a time slot. GetMediaSummaryReportStatisByTimeSlot merges
 * those rows per keyword and recomputes CTR and CPC from the summed totals.
 */
using System;
using System.Collections.Generic;
using Pro.BidSogou.Model.BidReport;
using Pro.BidSogou.Model.BidReport.ColumnName;
using Pro.BidSqlite;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Pro.BidSogou.Common;
using Jwsem.sogouapi.MyEnum;
using System.Threading;
using Pro.BidSogou.Bll;
using Jwsem.sogouapi.Api;
using Pro.Bidding.SQLite;
using Pro.BidSogou.AccountManager.Report.Model;
using System.Runtime.CompilerServices;
using ColumnName = Pro.BidSogou.Model.BidReport.ColumnName;
namespace Pro.BidSogou.Bll.BidReport
{		
	public class BKeywordDayReport : BKeywordDayReportBase
	{
		#region "BuildReport"
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static bool BuildReport(long accountId, DateTime aStartDate, DateTime aEndDate, out string downloadUrl, int device = 0, int rtype = 1, EUnitOfTime unitOfTime = EUnitOfTime.OneDay)
        {
            // An out parameter must be assigned on every path, the catch block included, so
            // callers see an empty string whenever the method fails.
            downloadUrl = string.Empty;
            try
            {
                reportGetReportIdReq req = new reportGetReportIdReq();
                req.idOnly = true;
                req.levelOfDetails = ELevelOfDetails.keyword;
                req.reportType = EGenReportType.keyword;
                req.startDate = aStartDate.Date;
                req.endDate = aEndDate.Date;
                req.unitOfTime = unitOfTime;
                // device and rtype are cast straight to the API enums with no range check, so
                // callers must pass integers that match those enum values.
                req.platform = (ESogouPlatform)device;
                req.statRange = (EGenStatRange)rtype;
                req.performanceData = new List<string>() { "impression", "click", "cost", "ctr", "cpc", "conversions" };
                var header = AppGlobal.GetAuthHeader(accountId, ETokenType.admin);
                var api = new ReportService(header);
                // The request only asks for a report id (idOnly); the file is produced later and
                // is polled for in GenerateReport.
                var result = api.getReportId(req);
                if (result.status != ResultStatus.success || result.body == null)
                {
                    BidSogouLog.Bll.Print.Error(accountId + " api.getReportId error-" + result.desc);
                    return false;
                }
                var reportId = result.body.reportId;
                if (String.IsNullOrEmpty(reportId))
                {
                    BidSogouLog.Bll.Print.Error("API接口监测报表任务ID获取异常！");
                    return false;
                }
                // The result and the download URL come straight from GenerateReport.
                return GenerateReport(accountId, reportId, out downloadUrl);
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("API接口监测报表任务ID获取异常", ex);
                return false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GenerateReport(long accountId, string reportId, out string downloadUrl)
        {
            downloadUrl = string.Empty;
            try
            {
                var result = new Jwsem.sogouapi.Common.ApiResult<reportGetReportStateRsp>();
                var header = AppGlobal.GetAuthHeader(accountId, ETokenType.admin);
                var api = new ReportService(header);
                // status starts as processing, so if no response ever carries a body, the check
                // after the loop counts the report as not successful.
                EGeneratedStaus status = EGeneratedStaus.processing;
                // Polls every two seconds, at most 600 times; it leaves when the state is success
                // or fail, when the response lists failures, or when the attempts run out.
                for (int attempt = 0; attempt < 600; attempt++)
                {
                    result = api.getReportState(new reportGetReportStateReq() { reportId = reportId });
                    if (result != null && result.body != null)
                        status = result.body.isGenerated;
                    if (result != null && ((result.body != null && (result.body.isGenerated == EGeneratedStaus.success ||
                        result.body.isGenerated == EGeneratedStaus.fail)) || (result.failures != null && result.failures.Count > 0)))
                        break;
                    // 600 waits of 2000 ms come to at most 1,200 seconds (20 minutes) of sleep,
                    // not counting request time, and the calling thread stays blocked throughout.
                    Thread.Sleep(2000);
                    continue;
                }
                // status holds the last state read, so a failed report, or one still processing
                // when the attempts ran out, takes this branch too.
                if (result.status != ResultStatus.success || status != EGeneratedStaus.success)
                {
                    // With this failure code the method returns true while downloadUrl is still
                    // empty, so callers must accept success without a URL.
                    if (result.failures != null && result.failures.Count > 0 && result.failures[0].code == 1025009)
                        //关键词报表数据为空
                        return true;
                    // If the API gave no response at all, result is null here, the member access
                    // throws, and the catch block returns false.
                    BidSogouLog.Bll.Print.Error(" api.getReportState error-" + result.desc);
                    return false;
                }
                var pathRsp = api.getReportPath(new reportGetReportPathReq() { reportId = reportId });
                // The report path is fetched only after the state check has passed.
                if (pathRsp.status != ResultStatus.success || pathRsp.body == null)
                {
                    BidSogouLog.Bll.Print.Error("api.getReportPath api error-" + pathRsp.status.ToString() + ":" + pathRsp.desc);
                    return false;
                }
                downloadUrl = pathRsp.body.reportPath;
                if (String.IsNullOrEmpty(downloadUrl))
                {
                    BidSogouLog.Bll.Print.Error("API接口对监测报表的数据处理、聚合逻辑获取URL异常！");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("报表方式异常", ex);
                return false;
            }
        }
		#endregion

		#region "新报表专用"
        /// <summary>
        /// 根据时间段 获取媒体平台报表指标信息
        /// </summary>
        /// <param name="accountId">账户ID</param>
        /// <param name="timeSlot">日期</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static List<MKeywordDayReport> GetMediaReportByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            var rtn = new List<MKeywordDayReport>();
            var reportIndexs = timeSlot.GetReportDbIndexs();
            foreach (var reportIndexDate in reportIndexs)
            {
                DBKey key = new DBKey() { Type = DBType.Report, Key = accountId.ToString() + reportIndexDate.Key };
                // The lower bound is the start date at midnight, but the upper bound keeps
                // EndTime's time of day, so rows dated after EndTime on the last day are left out.
                var reports = GetList(key, new List<SqlWhere>() {
                new SqlWhere(){Connection = ConnectionSign.and, Search =SearchSign.MoreThanEquals, ColumnName = ColumnName.EKeywordDayReport.RDateTime.ToString(),Value = timeSlot.StartTime.Date},
                new SqlWhere(){Connection = ConnectionSign.and, Search = SearchSign.LessThanEquals, ColumnName = ColumnName.EKeywordDayReport.RDateTime.ToString(),Value = timeSlot.EndTime}});
                // A database that yields null contributes nothing, and the remaining indexes are
                // still read.
                if (reports != null)
                    rtn.AddRange(reports);
            }
            return rtn;
        }
        /// <summary>
        /// 根据时间段 获取媒体平台报表指标信息
        /// Dictionary &lt; 关键词ID(long), 数据(MKeywordDayReport) &gt;
        /// </summary>
        /// <param name="accountId">账户ID</param>
        /// <param name="timeSlot">日期</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static Dictionary<long, MKeywordDayReport> GetMediaSummaryReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            var datas = GetMediaReportByTimeSlot(accountId, timeSlot);
            Dictionary<long, MKeywordDayReport> rtn = new Dictionary<long, MKeywordDayReport>();
            // The first row for a keyword is stored through Copy, and later rows for that
            // KeywordID go to Add on the stored entry.
            foreach (var d in datas)
            {
                if (rtn.ContainsKey(d.KeywordID))
                    rtn[d.KeywordID].Add(d);
                else
                    rtn[d.KeywordID] = d.Copy();
            }
            // The ratios are recomputed from the summed totals, not added up across rows. For
            // example, rows with 1/100 and 2/100 clicks per impression give 3/200, a CTR of 1.5.
            foreach (var d in rtn)
            {
                // With zero impressions the floating division would give NaN or infinity, so CTR
                // is set to 0 instead.
                if (d.Value.RImpression == 0)
                    d.Value.RCtr = 0;
                else
                    d.Value.RCtr = (double)d.Value.RClick / d.Value.RImpression * 100;

                if (d.Value.RClick == 0)
                    d.Value.RCpc = 0;
                else
                    d.Value.RCpc = (double)d.Value.RCost / d.Value.RClick;
            }
            return rtn;
        }
		#endregion
	}
}
