/*
 * Requests a keyword conversion report from the tracking report service and waits for its file
 * path, and reads daily keyword conversion rows back out of per-account SQLite report databases.
 * BuildReport submits the request and hands the returned report id to GenerateReport, which polls
 * until the file is ready. GetConvReportStatisByTimeSlot builds on GetConvReportByTimeSlot, which
 * merges rows from every database the time slot maps to, and sums conversions per keyword.
 */
using Jwsem.TrackingReportSDK.Model;
using Jwsem.TrackingReportSDK.Model.Request;
using Jwsem.TrackingReportSDK.Model.Response;
using Jwsem.TrackingReportSDK.Service;
using Pro.BidShenma.AccountManager;
using Pro.BidShenma.AccountManager.Report.Model;
using Pro.BidShenma.Model.BidReport;
using Pro.BidShenma.Model.BidReport.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidSqlite.DBLog;
using System;
using System.Collections.Generic;

namespace Pro.BidShenma.Bll.BidReport
{
    public class BKeywordDayConvReport : BKeywordDayConvReportBase
    {
		/// <param name="ltype">关键词转化：3
		/// </param>  
		public static string BuildReport(long accountId, DateTime aStartDate, DateTime aEndDate, int device=0,int rtype=0, int ltype=3)
        {
            try
            {
                // Times of day are dropped because both bounds are formatted from .Date as
                // year-month-day text; device is sent as dtype and plat is fixed at 8.
                Req_BuildReport req = new Req_BuildReport();
                req.accountId = accountId;
                req.dtype = device;
                req.bdate = aStartDate.Date.ToString("yyyy-MM-dd");
                req.edate = aEndDate.Date.ToString("yyyy-MM-dd");
                req.plat = 8;
                req.rtype = rtype;
                req.ltype =ltype;
                ReportService service = new ReportService();
                var buildRes = service.BuildReport(req);
                // Only an ok build status moves on to polling. Any other status yields an empty
                // string, while an exception yields null, so callers see two different failure
                // values.
                if (buildRes.status == Jwsem.TrackingReportSDK.Model.Enum.EStatus.ok)
                {
                    return GenerateReport(buildRes.body.reportId);
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Common.BidShenmaLog.Bll.Print.Error(ex);
                return null;
            }
        }

        public static string GenerateReport(string aReportID)
        {
            try
            {
                Req_GenerateReport req = new Jwsem.TrackingReportSDK.Model.Request.Req_GenerateReport();
                req.reportId = aReportID;
                ReportService service = new ReportService();
                ApiResult<Res_GenerateReport> res = null;
                // Polls every 500 ms, at most 600 times. It stops on a non-ok API status, when
                // body.status is 0, or when the attempts run out.
                for (int attempt = 0; attempt < 600; attempt++)
                {
                    res = service.GenerateReport(req);
                    if (res.status != Jwsem.TrackingReportSDK.Model.Enum.EStatus.ok)
                    {
                        break;
                    }
                    if (res.status == Jwsem.TrackingReportSDK.Model.Enum.EStatus.ok && res.body.status == 0)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                // Checked again after the loop because the loop also ends when the attempts run
                // out. A report still unready after 600 sleeps of 500 ms, at least 300 seconds,
                // gives an empty string.
                if (res.status == Jwsem.TrackingReportSDK.Model.Enum.EStatus.ok && res.body.status == 0)
                {
                    return res.body.reportFilePath;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Common.BidShenmaLog.Bll.Print.Error("方法:GenerateReport() 获取报告文件路径", ex);
                // Null here means an exception, unlike the empty string returned for a non-ok
                // status or a report that never became ready.
                return null;
            }
        }

        public static List<MKeywordDayConvReport> GetConvReportByTimeSlot(long accountId, TimeSlot timeSlot)
        {
            List<MKeywordDayConvReport> mKeywordDayConvReports = new List<MKeywordDayConvReport>();
            // Each entry's key is appended to the account id to choose a database, so account 123
            // with key k opens the NewReport database keyed "123" + k. Rows from all of them are
            // concatenated in the order of the index entries.
            var indexs = timeSlot.GetReportDbIndexs();
            foreach (var kv in indexs)
            {
                DBKey dbKey = new DBKey() { Type = DBType.NewReport, Key = accountId.ToString() + kv.Key };
                // The date range is half-open: ReportDate must be at least StartTime.Date and
                // below EndTime.Date, so rows dated on the slot's end day are excluded.
                List<MKeywordDayConvReport> result = BKeywordDayConvReportBase.GetList(dbKey, new List<SqlWhere>()
                { new SqlWhere { ColumnName = EKeywordDayConvReport.ReportDate.ToString(), Connection = ConnectionSign.And, Search = SearchSign.GreaterOrEqual, Value = timeSlot.StartTime.Date },
                new SqlWhere { ColumnName = EKeywordDayConvReport.ReportDate.ToString(), Connection = ConnectionSign.And, Search = SearchSign.Less, Value =timeSlot.EndTime.Date } });
                // A null result is skipped, so the other databases still contribute their rows.
                if (result != null)
                    mKeywordDayConvReports.AddRange(result);
            }
            return mKeywordDayConvReports;
        }

		public static Dictionary<long,long> GetConvReportStatisByTimeSlot(long accountId, TimeSlot timeSlot)
		{
            // Conv is summed per KeywordID across all returned rows. For example, rows (7, 2), (7,
            // 3) and (9, 1) give {7: 5, 9: 1}, and no rows give an empty dictionary.
            List<MKeywordDayConvReport> convReports= GetConvReportByTimeSlot(accountId, timeSlot);
			Dictionary<long,long> convRes= new Dictionary<long, long>();
            foreach (MKeywordDayConvReport mKeywordDayConvReport in convReports)
            {
                if (convRes.ContainsKey(mKeywordDayConvReport.KeywordID))
                    convRes[mKeywordDayConvReport.KeywordID] += mKeywordDayConvReport.Conv;
                else
                    convRes[mKeywordDayConvReport.KeywordID] = mKeywordDayConvReport.Conv;
            }
            return convRes;
        }
    }
}
