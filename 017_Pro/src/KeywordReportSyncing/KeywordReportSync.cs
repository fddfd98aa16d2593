/*
 * Synchronises per-keyword report figures for one account between a remote report service, the
 * local report tables and the keyword table, while a modal progress dialog is shown.
 * RunSyncWithProgress creates a task command and starts it; its callback unpacks the parameters
 * and calls ReportKeywordSync. That method either reads day rows stored by an earlier run, or
 * requests report IDs, polls their state, fetches a download URL, downloads and unpacks the file
 * and parses the CSV into MReportDay rows. It then zeroes every keyword of the account and writes
 * the merged figures back, storing ranges that do not end today for later reuse. Its finally step
 * pushes each keyword's figures to the UI and reports progress through the static reportTask,
 * which RunSyncWithProgress must have set first.
 */
using System;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Pro.Common;
using Pro.Common.Helper.FileHelper;
using Pro.BidSqlite;
using Pro.Bidding;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Client;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.Controls.ProgressBar;
using Pro.BidSogou.Client.ExControls.Windows;

using Jwsem.sogouapi;
using Jwsem.sogouapi.Sougou.ReportService;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.MyEnum;
using Jwsem.sogouapi.Common;
using MBidKeyword = Pro.BidSogou.Model.BidData.MBidKeyword;

namespace KeywordReportSyncing
{
    /// <summary>
    /// The only shared state is the static reportTask, so one progress task is tracked across all
    /// instances; RunSyncWithProgress is the single internal entry point and every other member is
    /// private.
    /// </summary>
    internal class KeywordReportSync
    {
        #region Fields

        /// <summary>
        /// Assigned by RunSyncWithProgress and read by ShowStatisticsOnUI to report progress;
        /// ShowStatisticsOnUI calls it without a null check, so it must be assigned before a sync
        /// reaches the UI step.
        /// </summary>
        private static TaskCommand reportTask = null;

        #endregion

        #region Method

        ///<summary>
        /// 获取指定关键词报表数据
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private List<MReportDay> GetHistoryReportDays(DBKey account, DateTime startDate, DateTime endDate)
        {
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.Connection = ConnectionSign.Begin;
            sqlWhere.Search = SearchSign.GreaterThanAndEqual;
            sqlWhere.ColumnName = EReportDay.ReportDayUUID.ToString();
            // ReadReportFile builds each ReportDayUUID as the start and end dates in yyyyMMdd
            // followed by the keyword ID, so this value is that 16-character date prefix followed
            // by the text "%", compared with GreaterThanAndEqual through SqlWhere.
            sqlWhere.Value = startDate.ToString("yyyyMMdd") + endDate.ToString("yyyyMMdd") + "%";

            // The rows read here are the ones UpdateKeywordStatistics inserts through
            // BReportDayBase.Insert after downloading a range that does not end today.
            return BReportDayBase.GetList(account, new List<SqlWhere>() { sqlWhere });
        }

        /// <summary>
        /// 获取所有关键词数据
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private List<MBidKeyword> GetAllKeywords(DBKey account, DateTime startDate, DateTime endDate)
        {
            SqlWhere sqlWhere = new SqlWhere();
            sqlWhere.Connection = ConnectionSign.Begin;
            sqlWhere.Search = SearchSign.Equal;
            sqlWhere.ColumnName = EBidKeyword.KeywordAccountID.ToString();
            // Only the account key filters the query, so every keyword row stored under this
            // account is returned whatever the date range.
            sqlWhere.Value = account.Key.ToLong();

            return BBidKeywordBase.GetList(account, new List<SqlWhere>() { sqlWhere });
        }

        /// <summary>
        /// 更新主表数据
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ResetKeywordStatistics(DBKey account, List<MBidKeyword> Keywords)
        {
            List<MBidKeyword> MBidKeywords = new List<MBidKeyword>();
            foreach (MBidKeyword MBidKeyword in Keywords)
            {
                // A fresh MBidKeyword is built instead of editing the loaded one, so it carries
                // only the keyword ID, the five report figures set to zero and the update time.
                MBidKeyword keyword = new MBidKeyword();
                keyword.SetKeywordID(MBidKeyword.KeywordID)
                                        .SetRCost(0)
                                        .SetRClick(0)
                                        .SetRImpression(0)
                                        .SetRCpc(0)
                                        .SetRCtr(0)
                                        .SetUpdateTime(DateTime.Now);
                // Each assigned field gets its matching Is flag; CreateKeywordStatistics sets the
                // same six flags, so the reset and the later update flag the same set of fields.
                keyword.IsRCost = true;
                keyword.IsRClick = true;
                keyword.IsRImpression = true;
                keyword.IsRCpc = true;
                keyword.IsRCtr = true;
                keyword.IsUpdateTime = true;

                MBidKeywords.Add(keyword);
            }

            // Runs before UpdateKeywordStatistics, so a keyword absent from the new report ends
            // with zero figures rather than the ones from an earlier sync.
            BBidKeywordBase.Update(account, MBidKeywords);
        }

        /// <summary>
        /// 插入主表数据
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void UpdateKeywordStatistics(DBKey account, DateTime startDate, DateTime endDate, List<MReportDay> historyReports, List<MReportDay> currentReports, bool isMonth, bool yesterday)
        {
            // Keyed by keyword ID; holds one merged MBidKeyword per keyword until the single bulk
            // update at the end.
            Dictionary<Int64, MBidKeyword> keywordMap = new Dictionary<long, MBidKeyword>();
            List<MReport> reportLists = new List<MReport>();

            MBidKeyword keyword = new MBidKeyword();

            // Taken only when the range ends today and yesterday is false, which is when
            // ReportKeywordSync downloaded two reports: one up to yesterday into historyReports
            // and one for today into currentReports; historyReports is null here when the past
            // report failed with code 1025009.
            if (endDate.Date == DateTime.Now.Date && !yesterday)
            {
                if (historyReports != null && historyReports.Count > 0)//需要插入
                {
                    foreach (MReportDay reportDay in historyReports)
                    {
                        keyword = CreateKeywordStatistics(account, startDate, endDate, reportDay, isMonth, yesterday);
                        keywordMap.Add(keyword.KeywordID, keyword);
                    }
                }
                //现在开始下载的数据
                if (currentReports != null || currentReports.Count > 0)
                {
                    foreach (MReportDay reportDay in currentReports)
                    {
                        // Today's rows are merged into the past totals: cost and clicks add up and
                        // CPC is recomputed from the sums, e.g. past cost 10.0 over 4 clicks plus
                        // today's 2.0 over 1 click gives cost 12.0, 5 clicks and CPC 2.4.
                        // Impressions and CTR are not merged, since CreateKeywordStatistics
                        // already set them to -1 for a range ending today.
                        if (keywordMap.ContainsKey(reportDay.KeywordID))
                        {
                            keywordMap[reportDay.KeywordID].RCost += reportDay.RCost;
                            keywordMap[reportDay.KeywordID].RClick += reportDay.RClick;
                            // CPC is overwritten only when the quotient is positive, so a zero
                            // total cost keeps the CPC copied from the past row.
                            if (keywordMap[reportDay.KeywordID].RCost / keywordMap[reportDay.KeywordID].RClick.ToDoubleF2() > 0)
                            {
                                keywordMap[reportDay.KeywordID].RCpc = keywordMap[reportDay.KeywordID].RCost / keywordMap[reportDay.KeywordID].RClick.ToDoubleF2();
                            }
                        }
                        else
                        {
                            keyword = CreateKeywordStatistics(account, startDate, endDate, reportDay, isMonth, yesterday);
                            keywordMap.Add(keyword.KeywordID, keyword);
                        }
                    }
                }
            }
            else
            {
                // Every row of both lists becomes a map entry; Dictionary.Add throws
                // ArgumentException when a keyword ID appears twice, and ReportKeywordSync's catch
                // then returns false for the whole sync.
                if (historyReports.Count > 0)//需要插入
                {
                    foreach (MReportDay reportDay in historyReports)
                    {
                        keyword = CreateKeywordStatistics(account, startDate, endDate, reportDay, isMonth, yesterday);
                        keywordMap.Add(keyword.KeywordID, keyword);
                    }
                }
                if (currentReports.Count > 0)
                {
                    foreach (MReportDay reportDay in currentReports)
                    {
                        keyword = CreateKeywordStatistics(account, startDate, endDate, reportDay, isMonth, yesterday);
                        keywordMap.Add(keyword.KeywordID, keyword);
                    }
                }
            }
            // A range that does not end today is stored as a report header, whose UUID is the
            // start and end dates in yyyyMMdd and whose report type is 14, plus the parsed day
            // rows of historyReports, which GetHistoryReportDays reads back when a later sync
            // passes isMonth false.
            if (isMonth && endDate.Date != DateTime.Now.Date)//下载本次报表
            {
                //Report --start
                MReport reportMonth = new MReport();
                reportMonth.SetReportuuid(startDate.ToString("yyyyMMdd") + endDate.ToString("yyyyMMdd"))
                    .SetAccountID(account.Key.ToLong())
                    .SetStartDate(startDate)
                    .SetEndData(endDate)
                    .SetCreateTime(DateTime.Now)
                    .SetUpdateTime(DateTime.Now)
                    .SetReportType(14);
                reportLists.Add(reportMonth);
                //ReportDay
                BReportDayBase.Insert(account, historyReports);
                BReportBase.Insert(account, reportMonth);
            }

            // Only keywords that appeared in a report reach this update; all others keep the zeros
            // written by ResetKeywordStatistics.
            List<MBidKeyword> updateKeywords = new List<MBidKeyword>(keywordMap.Values);

            BBidKeywordBase.Update(account, updateKeywords);
        }

        /// <summary>
        /// 显示更新的数据到UI
        /// </summary>
        /// <param name="account"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ShowStatisticsOnUI(DBKey account, DateTime startDate, DateTime endDate)
        {
            int index = 0;
            List<MBidKeyword> KeywordListAll = new List<MBidKeyword>();
            // Reloads the account's keywords after the update, so the UI shows what was stored,
            // including zeros from the reset; this runs from ReportKeywordSync's finally block
            // even when the sync failed.
            KeywordListAll = GetAllKeywords(account, startDate, endDate); //获取所有关键词记录
            foreach (MBidKeyword MBidKeyword in KeywordListAll)
            {
                BidUpdateUIEvent event1 = new BidUpdateUIEvent(EBidUpdateUIType.Statistics);

                event1.KeywordId = MBidKeyword.KeywordID;
                event1.RClick = MBidKeyword.RClick;
                event1.RCost = MBidKeyword.RCost;
                event1.RCpc = MBidKeyword.RCpc;
                event1.RCtr = MBidKeyword.RCtr;
                // -1 is the marker ReadReportFile and CreateKeywordStatistics use for an
                // unavailable figure; both impressions and CTR are then shown as "--".
                if (MBidKeyword.RImpression == -1)
                {
                    event1.RVImpression = "--";
                    event1.RVCtr = "--";
                }
                else
                {
                    event1.RVImpression = MBidKeyword.RImpression.ToString();
                    event1.RVCtr = MBidKeyword.RCtr.ToString();
                }

                event1.IsShowReport = true;

                OperatorUI.UpdateUI(MBidKeyword, event1);
                // index is incremented after it is passed, so the reports run from 0 to Count-1
                // out of Count.
                reportTask.Report(index++, KeywordListAll.Count, AppStrings.BidAllKeywordReport_UpdateEditUI, null);    // 报表     
            }
        }

        /// <summary>
        /// 更新指定账户的关键词数据
        /// </summary>
        /// <param name="account"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal Boolean RunSyncWithProgress(DBKey account, DateTime startDate, DateTime endDate, Boolean isMonth, Boolean yesterday)
        {
            try
            {
                // ReportKeywordSyncCallBack is handed over as the work to run; a null return is
                // treated as another task already running and reported to the user with
                // Task_IsRunning.
                reportTask = CmdManager.CreateTaskCommand(account, AppStrings.BidAllKeywordReport_UpdateEditUI, ReportKeywordSyncCallBack);
                if (reportTask == null)
                {
                    MessageDialog.Show(AppStrings.Task_IsRunning, String.Empty, MessageBoxButton.OK);
                    return false;
                }

                EditorProgressBar progressBar = new EditorProgressBar(reportTask, 500);

                reportTask.Report(0, 1, AppStrings.BidAllKeywordReport_ActiveDotting, null);    //       启动中
                // Arguments go in the order account, startDate, endDate, isMonth, yesterday, which
                // ReportKeywordSyncCallBack unpacks by position from Params; changing one side
                // means changing the other.
                reportTask.Excute(account, startDate, endDate, isMonth, yesterday);
                // ShowDialog blocks until the dialog closes; the true returned afterwards only
                // means the task was started, while the sync's own outcome goes to Complate in the
                // callback.
                progressBar.ShowDialog();

                return true;
            }
            catch (Exception ex)
            {
                // The message box is marshalled onto the UI thread through the application
                // dispatcher before the exception is logged.
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageDialog.Show(AppStrings.BidAllKeywordReport_UpdateEditUI, String.Empty, MessageBoxButton.OK);
                }));
                BidSogouClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 同步执行方法
        /// </summary>
        /// <param name="script"></param>
        /// <param name="Params"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ReportKeywordSyncCallBack(TaskCommand script, params object[] Params)
        {
            // Starts false, so an exception, a cancellation or a failed sync all end in
            // Complate(false, null, Fail) from the finally block.
            Boolean result = false;
            try
            {
                // On cancellation Complate gets the cancel text, and because a return inside try
                // still runs finally, Complate(false, null, Fail) is called after it.
                if (script.IsCancel)  // 已取消
                {
                    script.Complate(null, null, AppStrings.AccountReport_Cancle);
                    return;
                }

                // Params must hold the five values passed to Excute in that order; a missing
                // element or a value that is not a DateTime or Boolean throws and is caught below.
                var account = Params[0] as DBKey;
                var startDate = (DateTime)Params[1];
                var endDate = (DateTime)Params[2];
                var isMonth = (Boolean)Params[3];
                var yesterday = (Boolean)Params[4];

                result = ReportKeywordSync(account, startDate, endDate, isMonth, yesterday);
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error("Script.ReportKeywordSyncCallBack", ex);
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    MessageDialog.Show(AppStrings.KeywordReport_UpdateReportFail, String.Empty, MessageBoxButton.OK);
                }));
            }
            finally
            {
                if (result)
                {
                    script.Complate(true, null, AppStrings.Suc);
                }
                else
                {
                    script.Complate(false, null, AppStrings.Fail);
                }
            }
        }

        /// <summary>
        /// 获取报表ID
        /// </summary>
        /// <param name="account"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private Boolean GetReportId(DBKey account, DateTime startDate, DateTime endDate, ref String reportId, Boolean yesterday)
        {
            try
            {
                // Requests only a report ID; the caller then polls its state with GetReportState
                // and resolves the download URL with GetReportPath.
                ReportRequestType reportRequestType = new ReportRequestType();
                reportRequestType.idOnly = true; // false表示同时加载主表及明细表数据
                // Each Specified flag follows the XmlSerializer convention for optional value-type
                // fields: a field is sent only when its Specified companion is true, so every
                // value set here needs its flag.
                reportRequestType.idOnlySpecified = true;
                reportRequestType.levelOfDetails = 1; // 统计维度
                reportRequestType.levelOfDetailsSpecified = true;
                reportRequestType.reportType = 5;
                // In yesterday mode the request runs from today at midnight to endDate minus one
                // hour with unit of time 4; otherwise it runs from the start of startDate's day to
                // endDate with unit of time 1.
                if (yesterday)
                {
                    reportRequestType.startDate = DateTime.Now.Date;
                    reportRequestType.endDate = endDate.AddHours(-1);
                    reportRequestType.unitOfTime = 4; // 时间统计单位：4_日(必须是BUCT支持的统计粒度)
                }
                else
                {
                    reportRequestType.startDate = startDate.Date;
                    reportRequestType.endDate = endDate;
                    reportRequestType.unitOfTime = 1;
                }

                reportRequestType.unitOfTimeSpecified = true;
                reportRequestType.statRange = 1; // 统计范围
                reportRequestType.statRangeSpecified = true;
                reportRequestType.performanceData = new String[] {
                "impression",
                "click",
                "cost",
                "cpc",
                "ctr",
                "position"};

                // The auth header is looked up by the account key, so each remote call in this
                // class runs under the account being synced.
                SogouAuthHeader ticket0700 = AppGlobal.GetAuthHeader(account.Key.ToLong());
                ServiceReport serviceReport = new ServiceReport(ticket0700);
                ApiResult<getReportDownloadFile> apiResult = serviceReport.getReportId(reportRequestType);
                // A non-success status or a missing body is logged with the first error message
                // and returns false, leaving reportId as the caller passed it.
                if (apiResult.status != ResultStatus.SUCCESS || apiResult.body == null)
                {
                    BidSogouClientLog.BidKeyword.Print.Error(account.Key.ToLong() + "返回报表ID失败：" + apiResult.getFirstErroMsg());
                    return false;
                }

                // The reply's FileInfo carries the report ID here; GetReportPath reads the same
                // field for the download URL.
                reportId = apiResult.body.FileInfo;
                if (String.IsNullOrEmpty(reportId))
                {
                    BidSogouClientLog.BidKeyword.Print.Error("返回报表ID失败.");
                    return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                BidSogouClientLog.BidKeyword.Print.Error("返回报表ID失败..", exception);
                return false;
            }
        }

        /// <summary>
        /// 获取报表ID
        /// </summary>
        /// <param name="account"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private Boolean GetTodayReportId(DBKey account, DateTime startDate, DateTime endDate, ref String reportId, Boolean yesterday)
        {
            try
            {
                // Builds the same request as the non-yesterday path of GetReportId except that
                // unit of time is always 4; ReportKeywordSync passes DateTime.Now as startDate, so
                // the request runs from today at midnight to endDate.
                ReportRequestType reportRequestType = new ReportRequestType();
                reportRequestType.idOnly = true; // false表示同时加载主表及明细表数据
                reportRequestType.idOnlySpecified = true;
                reportRequestType.levelOfDetails = 1; // 统计维度
                reportRequestType.levelOfDetailsSpecified = true;
                reportRequestType.reportType = 5;

                reportRequestType.startDate = startDate.Date;
                reportRequestType.endDate = endDate;
                reportRequestType.unitOfTime = 4; // 时间统计单位：4_日(必须是BUCT支持的统计粒度)

                reportRequestType.unitOfTimeSpecified = true;
                reportRequestType.statRange = 1; // 统计范围
                reportRequestType.statRangeSpecified = true;
                reportRequestType.performanceData = new String[] {
                "impression",
                "click",
                "cost",
                "cpc",
                "ctr",
                "position"};

                SogouAuthHeader ticket0700 = AppGlobal.GetAuthHeader(account.Key.ToLong());
                ServiceReport serviceReport = new ServiceReport(ticket0700);
                ApiResult<getReportDownloadFile> apiResult = serviceReport.getReportId(reportRequestType);
                if (apiResult.status != ResultStatus.SUCCESS || apiResult.body == null)
                {
                    BidSogouClientLog.BidKeyword.Print.Error(account.Key.ToLong() + "返回报表ID失败：" + apiResult.getFirstErroMsg());
                    return false;
                }

                reportId = apiResult.body.FileInfo;
                if (String.IsNullOrEmpty(reportId))
                {
                    BidSogouClientLog.BidKeyword.Print.Error("返回报表ID失败.");
                    return false;
                }

                return true;
            }
            catch (Exception exception)
            {
                BidSogouClientLog.BidKeyword.Print.Error("返回报表ID失败..", exception);
                return false;
            }
        }

        /// <summary>
        /// 获取报表状态
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private ApiResult<getReportDownloadFileStatus> GetReportState(DBKey account, String reportId)
        {
            try
            {
                // Returns the last status reply: the Success reply at once, otherwise the failing
                // or Notfound reply, and null if an exception is thrown.
                ApiResult<getReportDownloadFileStatus> stateResult = new ApiResult<getReportDownloadFileStatus>();

                SogouAuthHeader ticket0700 = AppGlobal.GetAuthHeader(account.Key.ToLong());
                ServiceReport serviceReport = new ServiceReport(ticket0700);

                // The state is polled once a second. The loop ends when a status call fails, the
                // file reports Success or Notfound; i counts attempts but never stops the loop.
                Int32 i = 0;
                EGeneratedStaus generatedStatus = 0;
                do
                {
                    stateResult = serviceReport.getReportState(reportId);
                    // The sleep follows every call, including the one that returns Success, so
                    // each state check takes at least a second.
                    Thread.Sleep(1000);
                    if (stateResult.status == ResultStatus.SUCCESS)
                    {
                        if (stateResult.body.status == EGeneratedStaus.Success)
                        {
                            return stateResult;
                        }

                        generatedStatus = stateResult.body.status;
                    }
                    i++;
                }
                while (stateResult.status == ResultStatus.SUCCESS && generatedStatus != EGeneratedStaus.Notfound);

                // Both exit conditions reach the same return; this branch only adds a log entry
                // with the first error message.
                if (stateResult.status != ResultStatus.SUCCESS || generatedStatus == EGeneratedStaus.Notfound)
                {
                    BidSogouClientLog.BidKeyword.Print.Error("获取报表状态失败：" + stateResult.getFirstErroMsg());
                    return stateResult;
                }

                return stateResult;
            }
            catch (Exception exception)
            {
                BidSogouClientLog.BidKeyword.Print.Error("获取报表状态错误..:", exception);
                return null;
            }
        }

        /// <summary>
        /// 下载缓冲区
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private Boolean DownloadReportFile(String reportId, String uri, String filePath, String srcFileName, Boolean yesterday)
        {
            try
            {
                // ReportKeywordSync passes the URL from GetReportPath as uri, the .zip path as
                // filePath and the plain path as srcFileName; the download is written to filePath
                // and unpacked into srcFileName.
                var request = (HttpWebRequest)HttpWebRequest.Create(uri);
                request.Proxy = null;
                // 360000 ms allows six minutes for the response; HTTP/1.0 without keep-alive
                // closes the connection after each download.
                request.Timeout = 360000;
                request.Headers.Set("Accept-Encoding", "gzip, deflate");
                request.ContentType = "application/xml";
                // ServicePoint settings are shared by every request to the same host, so the
                // Expect100Continue and connection limit values stay in effect after this call.
                request.ServicePoint.Expect100Continue = true;
                request.ServicePoint.ConnectionLimit = int.MaxValue;
                request.KeepAlive = false;
                request.ProtocolVersion = System.Net.HttpVersion.Version10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Int64 contentLength = response.ContentLength;
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        // FileMode.Create overwrites a file left at the same path by an earlier
                        // run of the same range.
                        using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                        {
                            Int64 downLength = 0;

                            Byte[] buffer = new Byte[1024];

                            Int32 iStep = 0;

                            // Copies the response in 1024-byte chunks until Read returns 0 at the
                            // end of the stream.
                            iStep = responseStream.Read(buffer, 0, 1024);
                            while (iStep > 0)
                            {
                                fileStream.Write(buffer, 0, iStep);
                                iStep = responseStream.Read(buffer, 0, 1024);
                                downLength += iStep;
                            }
                        }
                    }

                    response.Close();
                }

                // UnMakeGZipFile gets the downloaded file and the target path; on a false result
                // the method returns before the compressed file is deleted.
                Boolean loalIs = MyCompression.UnMakeGZipFile(filePath, srcFileName);
                if (!loalIs)
                {
                    BidSogouClientLog.BidKeyword.Print.Error("解压缩失败.");
                    return false;
                }

                //删除实际报表压缩包   
                DirectoryHelper.DeleteFile(filePath);

                return true;
            }
            catch (Exception ex)
            {
                BidSogouClientLog.BidKeyword.Print.Error("下载缓冲区失败!", ex);
                return false;
            }
        }

        /// <summary>
        /// 读取报表文件
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ReadReportFile(DBKey account, DateTime startDate, DateTime endDate, String filePath, ref List<MReportDay> reportDays)
        {
            // Keyed by keyword ID text, so later rows for the same keyword are folded into the
            // first MReportDay instead of adding a second one.
            Dictionary<String, MReportDay> ReportListTemp = new Dictionary<String, MReportDay>();
            MyCSVReader MyCsvReader = new MyCSVReader();
            // The file is read as GB2312 text, one line at a time, and each line is split into
            // fields by MyCSVReader.
            using (StreamReader sr = new StreamReader(filePath, System.Text.Encoding.GetEncoding("gb2312")))
            {
                Int32 iRow = 0;
                while (true)
                {
                    //读取一行
                    String txtLine = sr.ReadLine();
                    // An empty line ends reading, so no row after a blank line is parsed.
                    if (String.IsNullOrEmpty(txtLine))
                    {
                        break;
                    }

                    String[] valueArray;
                    valueArray = MyCsvReader.GetReadLine(txtLine);

                    if (valueArray == null && valueArray.Length == 0)
                    {
                        continue;
                    }

                    // The first two parsed rows are treated as headers and skipped.
                    if (iRow < 2)//标题行
                    {
                        iRow++;
                    }
                    else
                    {
                        if (ReportListTemp != null && ReportListTemp.Count > 0)
                        {
                            // A repeated keyword, such as one row per day, is merged: clicks,
                            // impressions and cost add up and CPC and CTR are recomputed from the
                            // sums; rows of cost 3.00, 2 clicks, 100 impressions and 1.50, 1, 50
                            // give cost 4.5, 3 clicks, 150 impressions, CPC 1.5 and CTR 2.0.
                            if (ReportListTemp.ContainsKey(valueArray[5]))
                            {
                                // The merged object is changed in place, so removing and re-adding
                                // it only moves it to the end of reportDays.
                                reportDays.Remove(ReportListTemp[valueArray[5]]);
                                ReportListTemp[valueArray[5]].RClick += valueArray[8].ToLong();
                                ReportListTemp[valueArray[5]].RImpression += valueArray[9].ToLong();
                                ReportListTemp[valueArray[5]].RCost += Math.Round(StringExtensions.ToDouble(valueArray[6]), 2);
                                ReportListTemp[valueArray[5]].RCpc = Math.Round(ReportListTemp[valueArray[5]].RCost / ReportListTemp[valueArray[5]].RClick, 2);
                                ReportListTemp[valueArray[5]].RCtr = Math.Round(ReportListTemp[valueArray[5]].RClick.ToDouble() * 100 / ReportListTemp[valueArray[5]].RImpression, 2);
                                reportDays.Add(ReportListTemp[valueArray[5]]);
                                continue;
                            }
                        }

                        MReportDay reportDay = new MReportDay();
                        // Columns used are 2 account name, 3 plan ID, 4 group ID, 5 keyword ID, 6
                        // cost, 7 CPC, 8 clicks, 9 impressions, 10 CTR with a percent sign and 11
                        // position; the UUID is start and end dates in yyyyMMdd plus the keyword
                        // ID, the form GetHistoryReportDays searches for.
                        reportDay.SetReportDayuuid(startDate.ToString("yyyyMMdd") + endDate.ToString("yyyyMMdd") + valueArray[5])
                                    .SetAccountID(account.Key.ToLong())
                                    .SetAccountName(valueArray[2])
                                    .SetPlanID(valueArray[3].ToLong())
                                    .SetGroupID(valueArray[4].ToLong())
                                    .SetKeywordID(valueArray[5].ToLong());
                        // A "--" cell is stored as -1, which CreateKeywordStatistics copies for
                        // ranges not ending today and ShowStatisticsOnUI shows as "--".
                        if (valueArray[9] == "--")
                        {
                            reportDay.SetRImpression(-1);
                        }
                        else
                        {
                            reportDay.SetRImpression(valueArray[9].ToLong());
                        }

                        reportDay.SetRClick(valueArray[8].ToLong())
                                    .SetRCost(Math.Round(StringExtensions.ToDouble(valueArray[6]), 2));
                        if (valueArray[10] == "--")
                        {
                            reportDay.SetRCtr(-1);
                        }
                        else
                        {
                            // Only the text before the percent sign is parsed, then rounded to two
                            // places, so "3.456%" becomes 3.46.
                            reportDay.SetRCtr(Math.Round(StringExtensions.ToDouble(valueArray[10].Substring(0, valueArray[10].IndexOf('%'))), 2));
                        }

                        reportDay.SetRCpc(StringExtensions.ToDouble(valueArray[7]))
                                    .SetRPosition(StringExtensions.ToDouble(valueArray[11]))
                                    .SetRDateTime(DateTime.Now);
                        reportDays.Add(reportDay);
                        ReportListTemp[reportDay.KeywordID.ToString()] = reportDay;

                    }
                }

                sr.Close();
            }
            // The parsed file is deleted once read; an exception while parsing leaves this method
            // before this point, so the file then stays on disk.
            if (File.Exists(filePath))
                DirectoryHelper.DeleteFile(filePath);

        }

        /// <summary>
        /// 获取报表地址
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private Boolean GetReportPath(DBKey account, String reportId, ref String uri)
        {
            try
            {
                // Resolves a finished report ID into its download URL, returned through uri from
                // the reply's FileInfo; returns false on a failed call, an empty URL or an
                // exception.
                SogouAuthHeader ticket0700 = AppGlobal.GetAuthHeader(account.Key.ToLong());
                ServiceReport serviceReport = new ServiceReport(ticket0700);
                ApiResult<getReportDownloadFile> apiResult = serviceReport.getReportPath(reportId);
                if (apiResult.status != ResultStatus.SUCCESS || apiResult.body == null)
                {
                    BidSogouClientLog.BidKeyword.Print.Error("获取报表地址失败：结果返回" + apiResult.status + "_" + apiResult.getFirstErroMsg());
                    return false;
                }

                uri = apiResult.body.FileInfo;
                if (String.IsNullOrEmpty(uri))
                {
                    BidSogouClientLog.BidKeyword.Print.Error("获取报表地址失败：UR为空失败.");
                    return false;
                }

                return true;

            }
            catch (Exception exception)
            {
                BidSogouClientLog.BidKeyword.Print.Error("下载关键词报表错误.:", exception);
                return false;
            }
        }

        /// <summary>
        /// 启动下载关键词数据
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private Boolean ReportKeywordSync(DBKey account, DateTime startDate, DateTime endDate, Boolean isMonth, Boolean yesterday)
        {
            try
            {
                List<MReportDay> historyReports = new List<MReportDay>();  //历史记录
                List<MBidKeyword> keywords = new List<MBidKeyword>();
                List<MReportDay> currentReports = new List<MReportDay>();  //现在实际的报表数据

                // A range ending today is always downloaded, never read from the local report
                // table, and UpdateKeywordStatistics does not store it, so only ranges ending
                // before today are kept for reuse.
                if (endDate.Date == DateTime.Now.Date)
                {
                    isMonth = true;
                }
                // With isMonth false the figures come from day rows stored by an earlier download
                // of the same range, and no remote call is made.
                if (!isMonth)
                    historyReports = GetHistoryReportDays(account, startDate, endDate);

                else
                {
                    String reportId = String.Empty;
                    String srcFileName = String.Empty;
                    String uri = String.Empty;
                    String todayReportId = String.Empty;
                    String filePath = String.Empty;
                    String zipFilePath = String.Empty;
                    String todayFilePath = String.Empty;
                    String todayZipFilePath = String.Empty;

                    // reportId and todayReportId are still empty when the paths are built, so
                    // names take the form account_start_end_ with .zip added for the compressed
                    // copy, and repeated syncs of the same range reuse the same paths.
                    filePath = Pro.Bidding.ManagerFile.CurrentUserDownAccountDataPath + "\\" + account.Key.ToLong() + "_" + startDate.Date.ToString("yyyyMMdd") + "_" + endDate.Date.ToString("yyyyMMdd") + "_" + reportId;
                    zipFilePath = Pro.Bidding.ManagerFile.CurrentUserDownAccountDataPath + "\\" + account.Key.ToLong() + "_" + startDate.Date.ToString("yyyyMMdd") + "_" + endDate.Date.ToString("yyyyMMdd") + "_" + reportId + ".zip";

                    // Ranges ending today outside yesterday mode are split: a report up to
                    // yesterday feeds historyReports and a report for today feeds currentReports,
                    // which UpdateKeywordStatistics then adds together per keyword.
                    if (endDate.Date == DateTime.Now.Date && !yesterday)
                    {
                        //以前的、今天的
                        filePath = Pro.Bidding.ManagerFile.CurrentUserDownAccountDataPath + "\\" + account.Key.ToLong() + "_" + startDate.Date.ToString("yyyyMMdd") + "_" + endDate.Date.AddDays(-1).ToString("yyyyMMdd") + "_" + reportId;
                        zipFilePath = Pro.Bidding.ManagerFile.CurrentUserDownAccountDataPath + "\\" + account.Key.ToLong() + "_" + startDate.Date.ToString("yyyyMMdd") + "_" + endDate.Date.AddDays(-1).ToString("yyyyMMdd") + "_" + reportId + ".zip";
                        todayFilePath = Pro.Bidding.ManagerFile.CurrentUserDownAccountDataPath + "\\" + account.Key.ToLong() + "_" + startDate.Date.ToString("yyyyMMdd") + "_" + endDate.Date.ToString("yyyyMMdd") + "_" + todayReportId;
                        todayZipFilePath = Pro.Bidding.ManagerFile.CurrentUserDownAccountDataPath + "\\" + account.Key.ToLong() + "_" + startDate.Date.ToString("yyyyMMdd") + "_" + endDate.Date.ToString("yyyyMMdd") + "_" + todayReportId + ".zip";

                        if (!GetReportId(account, startDate, endDate.AddDays(-1), ref reportId, yesterday))//以前的
                            return false;
                        // Both report IDs are requested before either state is polled.
                        if (!GetTodayReportId(account, DateTime.Now, endDate, ref todayReportId, yesterday))  //今天的
                            return false;
                        #region 过去的
                        // GetReportState blocks, polling once a second until the report is ready
                        // or the state call fails.
                        if (GetReportState(account, reportId).status == ResultStatus.SUCCESS)
                        {
                            if (!GetReportPath(account, reportId, ref srcFileName))
                                return false;
                            if (!DownloadReportFile(reportId, srcFileName, zipFilePath, filePath, yesterday))
                                return false;
                            ReadReportFile(account, startDate, endDate.AddDays(-1), filePath, ref historyReports);
                        }
                        else
                        {
                            // On failure the state is polled again to read the first failure code;
                            // code 1025009 is accepted and leaves historyReports null, any other
                            // code aborts the sync before any keyword is reset.
                            if (GetReportState(account, reportId).header.failures[0].code == 1025009)
                            {
                                historyReports = null;
                            }
                            else
                                return false;
                        }
                        #endregion

                        #region 现在的

                        if (GetReportState(account, todayReportId).status == ResultStatus.SUCCESS)
                        {
                            if (!GetReportPath(account, todayReportId, ref uri))
                                return false;
                            if (!DownloadReportFile(reportId, uri, todayZipFilePath, todayFilePath, yesterday))
                                return false;
                            ReadReportFile(account, startDate, endDate, todayFilePath, ref currentReports);
                        }
                        else
                        {
                            // The same failure code is accepted for today's report, leaving
                            // currentReports empty.
                            if (GetReportState(account, todayReportId).header.failures[0].code == 1025009)
                            {

                            }
                            else
                                return false;
                        }
                        #endregion
                    }
                    else
                    {
                        //全部重新下载
                        if (!GetReportId(account, startDate, endDate, ref reportId, yesterday))//以前的
                            return false;

                        if (GetReportState(account, reportId).status == ResultStatus.SUCCESS)
                        {
                            if (!GetReportPath(account, reportId, ref srcFileName))
                                return false;
                            if (!DownloadReportFile(reportId, srcFileName, zipFilePath, filePath, yesterday))
                                return false;
                            // A single report covers the whole range here; in yesterday mode its
                            // rows go to currentReports, otherwise to historyReports, the list
                            // UpdateKeywordStatistics stores for later reuse.
                            if (yesterday)
                                ReadReportFile(account, startDate, endDate, filePath, ref currentReports);
                            else
                                ReadReportFile(account, startDate, endDate, filePath, ref historyReports);
                        }
                        else
                        {
                            // Accepting code 1025009 leaves both lists empty, so the sync goes on
                            // to reset every keyword of the account to zero.
                            if (GetReportState(account, reportId).header.failures[0].code == 1025009)
                            {

                            }
                            else
                                return false;
                        }
                    }


                }
                // The reset and update run only after every download step succeeded; an early
                // return false above leaves the stored keyword figures as they were.
                keywords = GetAllKeywords(account, startDate, endDate);

                ResetKeywordStatistics(account, keywords);

                UpdateKeywordStatistics(account, startDate, endDate, historyReports, currentReports, isMonth, yesterday);

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from any step, including parsing and the database updates, end here
                // as false; the finally block below still refreshes the UI with whatever is
                // stored.
                BidSogouClientLog.BidKeyword.Print.Error("Script.ReportKeywordSync", ex);
                return false;
            }
            finally
            {
                //显示数据到UI
                ShowStatisticsOnUI(account, startDate, endDate);
            }
        }

        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private MBidKeyword CreateKeywordStatistics(DBKey account, DateTime startDate, DateTime endDate, MReportDay reportDay, Boolean isMonth, Boolean yesterday)
        {
            // Copies one report row into a new MBidKeyword for the bulk update; cost, clicks and
            // CPC come from the row, while impressions and CTR become -1 whenever the range ends
            // today and so show as "--".
            MBidKeyword MBidKeyword = new MBidKeyword();
            MBidKeyword.SetKeywordID(reportDay.KeywordID)
                    .SetRCost(reportDay.RCost)
                    .SetRClick(reportDay.RClick);

            if (endDate.Date == DateTime.Now.Date)
            {
                MBidKeyword.SetRImpression(-1)
                        .SetRCtr(-1);
            }
            else
            {
                MBidKeyword.SetRImpression(reportDay.RImpression)
                        .SetRCtr(reportDay.RCtr);
            }
            MBidKeyword.SetRCpc(reportDay.RCpc)
                    .SetUpdateTime(DateTime.Now);
            MBidKeyword.IsRCost = true;
            MBidKeyword.IsRClick = true;
            MBidKeyword.IsRImpression = true;
            MBidKeyword.IsRCpc = true;
            MBidKeyword.IsRCtr = true;
            MBidKeyword.IsUpdateTime = true;

            return MBidKeyword;
        }

        #endregion

    }
}
