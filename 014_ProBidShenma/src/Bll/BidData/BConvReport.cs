/*
 * Requests a conversion report from the tracking-report service for one account and date range,
 * then polls until a report file path is ready. It also looks up the account's conversion
 * permission and stores it in the shared AppGlobal.IsConv flag. NeedDownload compares a requested
 * time slot against the dates already recorded through BConvReportDate and returns the missing
 * days as TimeSlot ranges. Stored conversion rows for a slot can be read back and summed per
 * keyword ID.
 */
using Jwsem.TrackingReportSDK.Model;
using Jwsem.TrackingReportSDK.Model.Request;
using Jwsem.TrackingReportSDK.Model.Response;
using Jwsem.TrackingReportSDK.Service;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma.AccountManager.Report.Model;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.Common;
using System;
using System.Collections.Generic;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 转化报告
    /// </summary>
    public class BConvReport : BConvReportBase
    {
        /// <summary>
        /// 生成转化报告
        /// </summary>
        public static string BuildReport(DBKey aKey, DateTime aStartDate, DateTime aEndDate, int rtype = 0)
        {
            // The result has three meanings: a report file path on success, an empty string when
            // the build call or the poll does not succeed, and null when an exception is thrown
            // here or inside GenerateReport.
            try
            {
                Req_BuildReport req = new Req_BuildReport();
                req.accountId = MyConvert.ToLong(aKey.Key);
                req.dtype = 0;
                req.bdate = aStartDate.Date.ToString("yyyy-MM-dd");
                req.edate = aEndDate.Date.ToString("yyyy-MM-dd");
                req.plat = 3; //神马
                req.rtype = rtype;  
                ReportService serv = new ReportService();
                var rbuild = serv.BuildReport(req);
                // On success this blocks in GenerateReport until the report is ready or the poll
                // gives up, so the caller waits through the whole poll.
                if (rbuild.status == StatusCode.OK)
                    return GenerateReport(rbuild.body.reportId);
                else
                    return string.Empty;
            }
            catch (Exception e)
            {
                BidShenmaLog.Bll.Print.Error(e);
                return null;
            }
        }
        /// <summary>
        /// 创建转化报告
        /// </summary>
        public static string GenerateReport(string aReportID)
        {
            try
            {
                Req_GenerateReport req = new Req_GenerateReport();
                req.reportId = aReportID;
                ReportService serv = new ReportService();

                ApiResult<Res_GenerateReport> result = null;

                // The loop ends when a call fails, body.status reaches 0, or the poll limit is
                // reached, sleeping 500 ms between polls.
                int polls = 0;
                while (true)
                {
                    result = serv.GenerateReport(req);
                    if (result.status != StatusCode.OK)
                    {
                        break;
                    }
                    if (result.status == StatusCode.OK && result.body.status == 0)
                    {
                        // 报表已生成
                        break;
                    }
                    else
                    {
                        // With a limit of 600, the service is called at most 600 times with 599
                        // sleeps of 500 ms between calls, about five minutes of waiting before an
                        // empty string is returned.
                        if (++polls >= 600)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                }
                if (result.status == StatusCode.OK && result.body.status == 0)
                    return result.body.reportFilePath;
                else
                    return string.Empty;
            }
            catch (Exception e)
            {
                BidShenmaLog.Bll.Print.Error("转化跟踪", e);
                return null;
            }
        }
        /// <summary>
        /// 设置账户转化权限
        /// </summary>
        public static void SetConvPermission(long aid)
        {
            try
            {
                //查询转化权限
                AccountService acServ = new AccountService();
                var permissionRet = acServ.Permission(new Req_Permission
                {
                    accountId = aid,
                    plat = 3    //神马
                });

                // IsConv becomes true only when the call succeeds and the body is non-null and
                // converts to true. If an exception is thrown before this assignment, IsConv keeps
                // its previous value.
                AppGlobal.IsConv = permissionRet.status == Jwsem.TrackingReportSDK.Model.StatusCode.OK && permissionRet.body != null &&
                    MyConvert.ToBool(permissionRet.body);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("转化跟踪", ex);
            }
        }

        public static bool NeedDownload(DBKey key, TimeSlot timeSlot, out List<TimeSlot> timeSlots)
        {
            return NeedDownload(timeSlot, BConvReportDate.GetConvReportDateByTimeSlot(key, timeSlot), out timeSlots);
        }

        /// <summary>
        /// 计划是否需要下载
        /// </summary>
        /// <returns>true需要下载，false不用下载</returns>
        public static bool NeedDownload(TimeSlot timeSlot, List<MConvReportDate> alredayTimes, out List<TimeSlot> timeSlots)
        {
            // timeSlots is assigned before the try, so callers always receive a list. A null
            // alredayTimes throws inside the try, is logged, and returns false with this list
            // empty.
            timeSlots = new List<TimeSlot>();
            try
            {
                int[] indexs = new int[alredayTimes.Count];
                // With nothing recorded, the whole requested slot is the one range to download.
                if (!(alredayTimes.Count > 0))
                {
                    timeSlots.Add(timeSlot);
                    return true;
                }
                // minDate and maxDate bound the recorded days, and the day indexes let the gap
                // search below work on integers.
                DateTime nowDate = alredayTimes[0].ReportDate.Date, maxDate = nowDate, minDate = nowDate;

                for (int i = 0; i < alredayTimes.Count; i++)
                {
                    DateTime tempdate = alredayTimes[i].ReportDate.Date;
                    if (minDate > tempdate) minDate = tempdate;
                    if (maxDate < tempdate) maxDate = tempdate;
                    indexs[i] = TimeSlot.GetDayIndex(tempdate);
                }
                int maxIndex = TimeSlot.GetDayIndex(maxDate), minIndex = TimeSlot.GetDayIndex(minDate);
                // When MyTools.GetDateTimeDaysDiff gives a positive difference, two ranges are
                // added. One is a leading range from the requested start to the day before
                // minDate. The other is a trailing range from the day after maxDate to the
                // requested end.
                DateTime aimMinDate = timeSlot.StartTime.Date, aimMaxDate = timeSlot.EndTime.Date;

                //有需要下载的时间
                if (MyTools.GetDateTimeDaysDiff(minDate, aimMinDate) > 0) timeSlots.Add(new TimeSlot(aimMinDate, minDate.AddDays(-1)));
                if (MyTools.GetDateTimeDaysDiff(aimMaxDate, maxDate) > 0) timeSlots.Add(new TimeSlot(maxDate.AddDays(+1), aimMaxDate));
                else
                {
                    // This runs only when no trailing range was added. If the requested end is
                    // today, today is requested again even when it is already recorded.
                    DateTime nowDateTime = DateTime.Now.Date;
                    if (aimMaxDate == nowDateTime) timeSlots.Add(new TimeSlot(aimMaxDate, aimMaxDate));
                }
                // Holds one flag per day from minIndex to maxIndex. Both ends are always true
                // because they come from recorded dates.
                bool[] day = new bool[maxIndex - minIndex + 1];
                foreach (int index in indexs) //表示已经下载过的
                    day[index - minIndex] = true;
                // star holds the position of the last recorded day. Starting at -1 means position
                // 0, which is always recorded, adds no range.
                int star = -1;
                for (int i = 0; i < day.Length; i++)
                {
                    if (day[i])
                    {
                        // A jump of more than one between recorded positions is a gap. For
                        // example, recorded indexes 10, 11 and 14 give day = [T,T,F,F,T]; at i = 4
                        // with star = 1, the range 12..13 is added through the integer day-index
                        // constructor.
                        if (i - star != 1) timeSlots.Add(new TimeSlot(star + minIndex + 1, i + minIndex - 1));
                        star = i;
                    }
                }

                return timeSlots.Count > 0;
            }
            catch (Exception e)
            {
                BidShenmaLog.Bll.Print.Error("IsDljCheckPlan", e);
                return false;
            }

        }

        /// <summary>
        /// Reads rows dated from StartTime up to EndTime plus 23 hours 59 minutes, so a midnight
        /// EndTime covers that whole day down to the minute.
        /// </summary>
        public static List<MConvReport> GetConvReportByTimeSlot(DBKey dbKey, TimeSlot timeSlot)
        {
            //先查询时间范围
            List<SqlWhere> where = new List<SqlWhere>()
            {
                new SqlWhere()
                {
                     ColumnName = EConvReport.ReportDate.ToString(),
                     Connection = ConnectionSign.And,
                     Search = SearchSign.GreaterThanOrEqual,
                     Value = timeSlot.StartTime
                },
                new SqlWhere()
                {
                     ColumnName = EConvReport.ReportDate.ToString(),
                     Connection = ConnectionSign.And,
                     Search = SearchSign.LessThanOrEqual,
                     Value = timeSlot.EndTime.AddHours(23).AddMinutes(59)
                }
            };

            return GetList(dbKey, where, null, null, null, new EConvReport[0]);
        }
        /// <summary>
        /// 统计每个keywordID有多少个转化，不分平台
        /// </summary>
        /// <returns>返回keywordID转化数</returns>
        public static Dictionary<long, long> GetConvReportStatisByTimeSlot(DBKey dbKey, TimeSlot timeSlot)
        {
            List<MConvReport> conv = GetConvReportByTimeSlot(dbKey, timeSlot);
            Dictionary<long, long> dic = new Dictionary<long, long>();
            foreach (var item in conv)
            {
                // Rows of one keyword from different plans, groups, ideas, devices or dates are
                // summed; for example, rows with Conv 2 and 3 for keyword 5 give 5. An empty query
                // yields an empty dictionary.
                if (dic.ContainsKey(item.KeywordID))
                    dic[item.KeywordID] += item.Conv;
                else
                    dic[item.KeywordID] = item.Conv;
            }
            return dic;
        }
    }
}
