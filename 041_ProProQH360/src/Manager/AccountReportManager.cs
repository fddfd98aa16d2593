/*
 * Uploads daily 360 account report data (computer and mobile) to an analytics service, either on a
 * background worker fed by a queue or by a direct SendReport call. AddReportTask enqueues account
 * keys and starts the worker on first use; TaskThread takes keys off the shared static queue and
 * hands each to SendReport. SendReport asks the analytics service for the date range, fetches both
 * device reports for that range, fills gaps with blank days and posts one combined payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.Common;
using Pro.Log;
using Pro.Model;

namespace Pro.ProQH360.Manager
{
    public class AccountReportManager
    {
        /// <summary>
        /// Shared between callers of AddReportTask and the worker thread; keys are handled in the
        /// order the queue returns them.
        /// </summary>
        private static SafedQueue<DBKey> TaskQueue = new SafedQueue<DBKey>();

        private static Thread threadWork = null;

        public static void AddReportTask(DBKey aKey)
        {
            // The worker is created lazily on the first enqueued key and then reused for all later
            // keys.
            if (threadWork == null)
            {
                threadWork = new Thread(TaskThread);
                // A background thread does not keep the process alive at shutdown.
                threadWork.IsBackground = true;
                threadWork.Start();
            }
            TaskQueue.Enqueue(aKey);
        }

        /// <summary>
        /// Runs forever; any exception is logged and the loop continues, so one bad key does not
        /// stop later ones. A null key from the queue is skipped.
        /// </summary>
        private static void TaskThread(object state)
        {
            while (true)
            {
                try
                {
                    DBKey aKey = TaskQueue.Dequeue();
                    if (aKey != null)
                    {
                        SendReport(aKey);
                    }
                }
                catch (Exception ex)
                {
                    MyLog.Bll.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 获取账户按天的报表(计算机端和移动端),并发送记录到统计端
        /// </summary>
        /// <param name="aKey"></param>
        public static bool SendReport(DBKey aKey)
        {
            try
            {
                if (aKey != null)
                {
                    var analyticsService = new Services.Service.AnalyticsService();
                    // The upload range comes from the analytics service for this account ID, and
                    // both ends are truncated to whole days.
                    var result = analyticsService.Get360ReportUpdateTime(MyConvert.ToLong(aKey.Key));
                    var times = MyJson.Deserialize<Services.Model.ReportUploadDate>(result.Body);
                    DateTime startTime = times.StartTime.Date;
                    DateTime endTime = times.EndTime.Date;
                    var authHeader = PromotePlatformQH360.QH360Logon.GetAuthHeaderByUserID(aKey.Key);
                    // Without an auth header nothing is fetched or sent.
                    if (authHeader == null)
                    {
                        return false;
                    }
                    var apiReport = new API.QH360.APIReport(authHeader);
                    Dictionary<DateTime, API.QH360.Model.MReportApiAccount> pcdict = new Dictionary<DateTime, API.QH360.Model.MReportApiAccount>();
                    Dictionary<DateTime, API.QH360.Model.MReportApiAccount> mbdict = new Dictionary<DateTime, API.QH360.Model.MReportApiAccount>();
                    List<API.QH360.Model.MReportApiAccount> pcreport = new List<API.QH360.Model.MReportApiAccount>();
                    List<API.QH360.Model.MReportApiAccount> mbreport = new List<API.QH360.Model.MReportApiAccount>();
                    List<API.QH360.Model.MReportApiAccount> sendreport = new List<API.QH360.Model.MReportApiAccount>();
                    var pcrelust = apiReport.accountDaily(startTime, endTime, API.QH360.MyEnum.ReportDeviceType.COMPUTER, ref pcreport);
                    // A failure in either device report aborts the whole upload, so partial data
                    // is never posted.
                    if (pcrelust.Failures != null && pcrelust.Failures.Count() > 0)
                    {
                        return false;
                    }
                    var mbrelust = apiReport.accountDaily(startTime, endTime, API.QH360.MyEnum.ReportDeviceType.MOBILE, ref mbreport);
                    if (mbrelust.Failures != null && mbrelust.Failures.Count() > 0)
                    {
                        return false;
                    }
                    // Pre-fills every day in the range with an empty record per device, so days
                    // missing from the API results still get a row.
                    for (DateTime day = startTime.Date; day.Date <= endTime.Date; day = day.AddDays(1).Date)
                    {
                        pcdict[day.Date] = new API.QH360.Model.MReportApiAccount { date = day.Date, type = "computer" };
                        mbdict[day.Date] = new API.QH360.Model.MReportApiAccount { date = day.Date, type = "mobile" };
                    }

                    // API rows replace placeholders by date; a later row for the same date wins,
                    // and rows outside the range are never sent.
                    foreach (var p in pcreport)
                    {
                        pcdict[p.date.Date] = p;
                    }
                    foreach (var p in mbreport)
                    {
                        mbdict[p.date.Date] = p;
                    }

                    // Emits computer then mobile for each day; a range from the 1st to the 3rd
                    // yields six records. If the start is after the end, R stays empty.
                    for (DateTime day = startTime.Date; day.Date <= endTime.Date; day = day.AddDays(1).Date)
                    {
                        sendreport.Add(pcdict[day.Date]);
                        sendreport.Add(mbdict[day.Date]);
                    }
                    var senddata = new Services.Model.QH360ReportUploadData();
                    senddata.I = MyConvert.ToLong(aKey.Key);
                    senddata.R = new List<Services.Model.ReportUploadData>();
                    foreach (var p in sendreport)
                    {
                        var d = new Services.Model.ReportUploadData();
                        // Each record's date is written as yyyyMMdd, alongside clicks, views,
                        // totalCost and type.
                        d.D = p.date.ToString("yyyyMMdd");
                        d.K = p.clicks;
                        d.M = p.views;
                        d.O = p.totalCost;
                        d.T = p.type;
                        senddata.R.Add(d);
                    }

                    var bodydata = MyJson.SerializeObject(senddata);
                    analyticsService.Save360ReportData(bodydata);
                    // True means the save call returned without throwing.
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false rather than rethrown.
                MyLog.Bll.Print.Error(ex);
                return false;
            }

        }

    }
}
