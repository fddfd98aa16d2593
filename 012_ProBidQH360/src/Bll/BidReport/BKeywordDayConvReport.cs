/*
 * Asks the tracking report service to build a conversion report for one account and date range,
 * then polls until the report is ready and returns its file path. It also reads stored daily
 * keyword conversion rows for a time slot and sums conversions per keyword. BuildReport submits
 * the request and passes the returned report id to GenerateReport, which blocks while it polls.
 * GetConvReportStatisByTimeSlot builds on GetConvReportByTimeSlot, which queries one database for
 * each index the time slot yields. The service methods return an empty string when the service
 * does not succeed and null when an exception is caught.
 */
using Jwsem.TrackingReportSDK.Model.Request;
using Jwsem.TrackingReportSDK.Service;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Common;
using Pro.BidQH360.Dal.BidReport;
using Pro.BidQH360.Model.BidReport;
using Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Pro.BidQH360.Bll.BidReport
{
    public class BKeywordDayConvReport : BKeywordDayConvReportBase
    {

        /// <summary>
        /// 生成转化报告
        /// </summary>
        public static string BuildReport(long accountId, DateTime aStartDate, DateTime aEndDate, int device = 0, int rtype = 0, int ltype = 3)
        {
            try
            {
                // Both dates are cut to their date part and sent as yyyy-MM-dd text, and plat is
                // always 1 whatever the arguments are.
                var request = new Req_BuildReport();
                request.accountId = accountId;
                request.dtype = device;
                request.bdate = aStartDate.Date.ToString("yyyy-MM-dd");
                request.edate = aEndDate.Date.ToString("yyyy-MM-dd");
                request.plat = 1;
                request.rtype = rtype;
                request.ltype = ltype;

                var service = new ReportService();

                var response = service.BuildReport(request);


				// Any status other than 200 gives string.Empty, not null, so callers can tell a
				// refused request from a caught exception.
				if(response.status == 200)
                {
					// This call blocks the calling thread while GenerateReport polls, so
					// BuildReport can take minutes to return.
					return GenerateReport(response.body.reportId);
				}

			

                return string.Empty;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error(ex);
                return null;
            }


        }

        /// <summary>
        /// 生成转化报告
        /// </summary>
        public static string GenerateReport(string aReportID)
        {
            try
            {
				Req_GenerateReport req_GenerateReport = new Req_GenerateReport();
				req_GenerateReport.reportId = aReportID;
				var service = new Jwsem.TrackingReportSDK.Service.ReportService();

				Jwsem.TrackingReportSDK.Model.ApiResult<Jwsem.TrackingReportSDK.Model.Response.Res_GenerateReport> response = null;
				// At most 600 attempts with a 500 ms sleep between them bounds the wait at about
				// 300 seconds, plus the time the requests take.
				for (int attempt = 0; attempt < 600; attempt++)
				{
					response = service.GenerateReport(req_GenerateReport);
					// A non-200 status ends polling at once without a retry.
					if (response.status != 200) {
						break;
					}

					//已生成，跳出
					if (response.status == 200 && response.body.status == 0)
						break;

					// The loop only reaches this sleep while the service answers 200 but
					// body.status is still non-zero.
					System.Threading.Thread.Sleep(500);
				}
			

                // Reached when the report is ready, when polling stopped on an error status,
                // or when the attempts ran out; only the first gives a path.
                if (response.status == 200 && response.body.status == 0)
                {
                    return response.body.reportFilePath;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("GenerateReport", ex);
                return null;
            }
        }


        /// <summary>
        /// 获取时间段内的转化计划，因为数据库按月分表
        /// </summary>
        public static List<MKeywordDayConvReport> GetConvReportByTimeSlot(long accountId, Pro.BidQH360.AccountManager.Report.Model.TimeSlot timeSlot)
        {
            List<MKeywordDayConvReport> convReports = new List<MKeywordDayConvReport>();
            // Each index gives its own DBKey, built from the account id followed by the index key,
            // and rows are added in the order the indexes come.
            var dbindexs = timeSlot.GetReportDbIndexs();
            foreach (var dbindex in dbindexs)
            {
                DBKey dBKey = new DBKey()
                {
                    Type = DBType.KeywordStrategyLogDayConvReportDB,
                    Key = accountId.ToString() + dbindex.Key
                };

                // Both bounds use only the date part and are inclusive, so a slot from the 1st to
                // the 3rd matches rows dated the 1st, 2nd and 3rd.
                var list = GetList(dBKey,
                    new List<SqlWhere>() {

					new SqlWhere(){ ColumnName=EKeywordDayConvReport.ReportDate.ToString(), Connection= ConnectionSign.And, Search=SearchSign.MoreOrEqu,Value=timeSlot.StartTime.Date},
					new SqlWhere(){ ColumnName=EKeywordDayConvReport.ReportDate.ToString(), Connection= ConnectionSign.And, Search=SearchSign.LittleOrEqu,Value=timeSlot.EndTime.Date},
                    }, null, null, null);

				// A null list is skipped, so one database that yields nothing does not stop the
				// others from being read.
				if (list != null)
					convReports.AddRange(list);
            }
            return convReports;
        }

        /// <summary>
        /// 获取时间段内的转化计划的统计情况，按照KeyworksID，聚合转化数量
        /// </summary>
        /// <returns>key->KeywordID Value->转化数量</returns>
        public static Dictionary<long, long> GetConvReportStatisByTimeSlot(long accountId, Pro.BidQH360.AccountManager.Report.Model.TimeSlot timeSlot)
        {
            List<MKeywordDayConvReport> convReports = GetConvReportByTimeSlot(accountId, timeSlot);
            Dictionary<long, long> KeywordConvReport = new Dictionary<long, long>();
            foreach (MKeywordDayConvReport convReport in convReports)
            {
                // Rows with the same KeywordID add up: (7, Conv 2) and (7, Conv 3) give {7: 5}.
                // Keywords with no rows are absent, not zero.
                if (KeywordConvReport.ContainsKey(convReport.KeywordID))
                    KeywordConvReport[convReport.KeywordID] += convReport.Conv;
                else
                    KeywordConvReport[convReport.KeywordID] = convReport.Conv;
            }
            return KeywordConvReport;
        }
    }
}
