/*
 * Fetches a keyword performance report for one account over a date range and writes the figures
 * onto the account's keywords. The data comes either from the remote report service, which
 * generates a file that is then downloaded, or from rows already stored locally.
 * DownloadKeywordReport creates a task command and shows a progress dialog. The task runs
 * ExecuteReportTask, which hands its unpacked parameters to RunReport. For a fresh query RunReport
 * chains RequestReportId, WaitForReportReady, GetReportFileUrl and DownloadReport, stopping at the
 * first one that returns false. It then zeroes every keyword's report fields, applies the report
 * rows and pushes each keyword's values to the UI, reporting progress through the static task
 * command.
 */
namespace BaiduKeywordReport
{
    using Jwsem.baiduapi;
    using Jwsem.baiduapi.Model;
    using Pro.Bidding;
    using Pro.Bidding.BidHandler;
    using Pro.Bidding.Common;
    using Pro.Bidding.SQLite;
    using Pro.BidBaidu.Bll.BidData;
    using Pro.BidBaidu.Client.Controls.ProgressBar;
    using Pro.BidBaidu.Client.ExControls.Windows;
    using Pro.BidBaidu.Common;
    using Pro.BidBaidu.Model.BidData;
    using Pro.BidBaidu.Model.BidData.ColumnName;
    using Pro.BidBaiduClient.Common;
    using Pro.BidSqlite;
    using Pro.Common;
    using Pro.Common.Helper.FileHelper;
    using Pro.Common.HttpRequest;
    using Pro.Common.HttpRequest.Enum;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Windows;
    
    internal class ReportDownloader
    {
        /// <summary>
        /// Task command for the run in progress. DownloadKeywordReport sets it and RefreshKeywordUI
        /// reports progress through it. Because it is static, a second call to
        /// DownloadKeywordReport replaces the reference held for the first.
        /// </summary>
        private static TaskCommand reportTask;

        /// <summary>
        /// Asks the report service for an ID only (idOnly is true), not the report data itself, for
        /// the given dates and fixed numeric report options. On success the ID is taken from the
        /// first element of the response data and returned through the ref parameter. A failed
        /// status, an empty ID or any exception is logged and yields false. When the service
        /// supplies failure details, the code and message of the first one are logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool RequestReportId(DBKey dbKey, DateTime startDate, DateTime endDate, ref string reportId)
        {
            try
            {
                ReportRequestType request = new ReportRequestType();
                request.startDate = startDate.ToString(TextResources.FOhxhdFhJv(70114));
                request.endDate = endDate.ToString(TextResources.FOhxhdFhJv(70138));
                request.idOnly = true;
                // The values 11, 14, 5 and 2 are passed to the service as given; 14 matches the
                // RType and ReportType later stored with the results.
                request.levelOfDetails = 11;
                request.reportType = 14;
                request.unitOfTime = 5;
                request.statRange = 2;
                request.performanceData = new List<string> { TextResources.FOhxhdFhJv(70162), TextResources.FOhxhdFhJv(70174), TextResources.FOhxhdFhJv(70184), TextResources.FOhxhdFhJv(70198), TextResources.FOhxhdFhJv(70222) };
                // The auth header is looked up by the account key, so every call in this file acts
                // for the account named by dbKey.
                ApiHeader authHeader = AppGlobal.GetAuthHeader(dbKey.Key.ToLong());
                ReportService service = new ReportService(authHeader);
                ApiResult<getReportFileInfo> result = new ApiResult<getReportFileInfo>();
                result = service.getProfessionalReportId(request);
                if (result.status != ResultStatus.SUCCESS)
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(dbKey.Key.ToLong() + TextResources.FOhxhdFhJv(70232));
                    if ((result.header.failures != null) && (result.header.failures.Count > 0))
                    {
                        BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70252) + result.header.failures[0].code.ToString() + TextResources.FOhxhdFhJv(70258) + result.header.failures[0].message + TextResources.FOhxhdFhJv(70264));
                    }
                    return false;
                }
                // Only the first entry of the response data is read; any further entries are
                // ignored.
                reportId = result.body.data[0].reportId;
                if (string.IsNullOrEmpty(reportId))
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(dbKey.Key.ToLong() + TextResources.FOhxhdFhJv(70270));
                    return false;
                }
                return true;
            }
            catch (Exception exception)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70286), exception);
                return false;
            }
        }

        /// <summary>
        /// Polls the report state until the first data entry reports isGenerated equal to 3 or the
        /// attempts run out. Each pass sleeps 2000 ms before asking. The loop continues while
        /// attempts is at most 3, so it polls at most four times and waits about 8 seconds in all.
        /// After the loop, the last result alone decides success.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool WaitForReportReady(DBKey dbKey, string reportId)
        {
            try
            {
                int attempts = 0;
                ApiHeader authHeader = AppGlobal.GetAuthHeader(dbKey.Key.ToLong());
                ReportService service = new ReportService(authHeader);
                ApiResult<getFileStateResponseInfo> result = new ApiResult<getFileStateResponseInfo>();
                bool waiting;
                do
                {
                    Thread.Sleep(2000);
                    result = service.getReportState(reportId);
                    attempts++;
                    // The loop continues only while the result is not ready and attempts is at
                    // most 3. For example, after the fourth poll attempts becomes 4 and the loop
                    // ends whatever the state.
                    waiting = ((result.status != ResultStatus.SUCCESS) || (result.body.data[0].isGenerated != 3)) && (attempts <= 3);
                }
                while (waiting);
                // This repeats the loop's readiness test, so a run that ended because attempts ran
                // out is reported here as a failure.
                if ((result.status != ResultStatus.SUCCESS) || (result.body.data[0].isGenerated != 3))
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70324) + result.status + result.body.data[0].isGenerated);
                    if ((result.header.failures != null) && (result.header.failures.Count > 0))
                    {
                        BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70340) + result.header.failures[0].code.ToString() + TextResources.FOhxhdFhJv(70346) + result.header.failures[0].message + TextResources.FOhxhdFhJv(70352));
                    }
                    return false;
                }
                return true;
            }
            catch (Exception exception)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70358), exception);
                return false;
            }
        }

        /// <summary>
        /// Asks the service where the generated report file can be fetched and returns its path
        /// through the ref parameter. It reads the first data entry's reportFilePath. A failed
        /// status, an empty path or an exception is logged and yields false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool GetReportFileUrl(DBKey dbKey, string reportId, ref string fileUrl)
        {
            try
            {
                ApiHeader authHeader = AppGlobal.GetAuthHeader(dbKey.Key.ToLong());
                ReportService service = new ReportService(authHeader);
                ApiResult<getReportFileUrlResponseInfo> result = new ApiResult<getReportFileUrlResponseInfo>();
                result = service.getReportFileUrl(reportId);
                if (result.status != ResultStatus.SUCCESS)
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70402));
                    if ((result.header.failures != null) && (result.header.failures.Count > 0))
                    {
                        BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70428) + result.header.failures[0].code.ToString() + TextResources.FOhxhdFhJv(70434) + result.header.failures[0].message + TextResources.FOhxhdFhJv(70440));
                    }
                    return false;
                }
                fileUrl = result.body.data[0].reportFilePath;
                if (string.IsNullOrEmpty(fileUrl))
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70446));
                    return false;
                }
                return true;
            }
            catch (Exception exception)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70468), exception);
                return false;
            }
        }

        /// <summary>
        /// Downloads the report file to filePath, then parses it as CSV into reportDayList, one
        /// entry per keyword ID. Rows that repeat a keyword ID are merged into that keyword's
        /// entry. The local file is deleted only when both the download and the parse succeed. If
        /// either throws, the error is logged, false is returned and any file already written stays
        /// on disk.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool DownloadReport(DateTime startDate, DateTime endDate, string fileUrl, string filePath, ref List<MReportDay> reportDayList)
        {
            RequestParament paramenter = new RequestParament(fileUrl, RequestMethod.POST);
            // 0x57e40 is 360000, passed as the request timeout.
            paramenter.TimeOut = 0x57e40;
            paramenter.Headers.Set(TextResources.FOhxhdFhJv(70512), TextResources.FOhxhdFhJv(70546));
            paramenter.HttpwebVersion = HttpVersion.Version10;
            paramenter.ContentType = TextResources.FOhxhdFhJv(70582);
            paramenter.Expect100Continue = true;
            try
            {
                HttpWebRequest request = HttpRequestBase.GetHttpRequest(paramenter);
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    long contentLength = response.ContentLength;
                    using (Stream stream = response.GetResponseStream())
                    {
                        // FileMode.Create overwrites a file left at the same path by an earlier
                        // run.
                        using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                        {
                            long totalRead = 0L;
                            // The response is copied in 1024-byte (0x400) blocks until Read
                            // returns 0.
                            byte[] buffer = new byte[0x400];
                            int readCount = 0;
                            readCount = stream.Read(buffer, 0, 0x400);
                            while (readCount > 0)
                            {
                                fileStream.Write(buffer, 0, readCount);
                                readCount = stream.Read(buffer, 0, 0x400);
                                totalRead += readCount;
                            }
                        }
                    }
                    // The file is closed by the using block above before it is reopened for
                    // reading below.
                    response.Close();
                    try
                    {
                        MyCSVReader reader = new MyCSVReader();
                        using (StreamReader streamReader = new StreamReader(filePath, Encoding.GetEncoding(TextResources.FOhxhdFhJv(70646))))
                        {
                            // Maps the keyword ID text of the CSV row to the entry already added
                            // to reportDayList, so repeated rows for a keyword can be merged.
                            Dictionary<string, MReportDay> dictionary = new Dictionary<string, MReportDay>();
                            bool isHeader = true;
                            while (true)
                            {
                                string inputString = streamReader.ReadLine();
                                // Reading stops at the first empty line, not only at end of file,
                                // so rows after a blank line are never read.
                                if (string.IsNullOrEmpty(inputString))
                                {
                                    break;
                                }
                                string[] readLine = reader.GetReadLine(inputString);
                                if ((readLine == null) || (readLine.Length == 0))
                                {
                                    continue;
                                }
                                // The first row that parses to at least one field is treated as
                                // the header and skipped.
                                if (isHeader)
                                {
                                    isHeader = false;
                                    continue;
                                }
                                // On a repeated keyword, impressions, clicks and cost are summed
                                // and CTR and CPC are recomputed from the sums. For example, rows
                                // of 100 impressions, 5 clicks and cost 10, then 300 impressions,
                                // 3 clicks and cost 6, merge to 400, 8 and 16. That gives CTR
                                // 8*100/400 = 2.0 and CPC 16/8 = 2.0. The entry is removed and
                                // re-added, so it moves to the end of the list.
                                if ((dictionary != null) && (dictionary.Count > 0))
                                {
                                    if (dictionary.ContainsKey(readLine[4]))
                                    {
                                        reportDayList.Remove(dictionary[readLine[4]]);
                                        dictionary[readLine[4]].RImpression += ObjectExtensions.ToLong(readLine[6]);
                                        dictionary[readLine[4]].RClick += ObjectExtensions.ToLong(readLine[7]);
                                        dictionary[readLine[4]].RCost += readLine[8].ToDouble();
                                        // CTR is a percentage rounded to two places and is 0 when
                                        // there are no impressions, which avoids dividing by zero.
                                        dictionary[readLine[4]].RCtr = (dictionary[readLine[4]].RImpression > 0) ? Math.Round((ObjectExtensions.ToDouble((object) (dictionary[readLine[4]].RClick * 100L)) / ((double) dictionary[readLine[4]].RImpression)), 2) : 0.0;
                                        // CPC is not rounded here and is 0 when there are no
                                        // clicks.
                                        dictionary[readLine[4]].RCpc = (dictionary[readLine[4]].RClick > 0) ? (dictionary[readLine[4]].RCost / ((double) dictionary[readLine[4]].RClick)) : 0.0;
                                        reportDayList.Add(dictionary[readLine[4]]);
                                        continue;
                                    }
                                }
                                // Column layout used here: 1 account, 2 plan, 3 group, 4 keyword
                                // ID, 6 impressions, 7 clicks, 8 cost, 9 CTR with a percent sign,
                                // 10 CPC. Columns 0 and 5 are not read.
                                MReportDay item = new MReportDay();
                                // The row's uuid joins the formatted start and end dates with the
                                // keyword ID, so the same keyword over the same range always gets
                                // the same uuid.
                                item.SetReportDayuuid(startDate.ToString(TextResources.FOhxhdFhJv(70662)) + endDate.ToString(TextResources.FOhxhdFhJv(70682)) + readLine[4]);
                                item.SetAccountID(ObjectExtensions.ToLong(readLine[1]));
                                item.SetPlanID(ObjectExtensions.ToLong(readLine[2]));
                                item.SetGroupID(ObjectExtensions.ToLong(readLine[3]));
                                item.SetKeywordID(ObjectExtensions.ToLong(readLine[4]));
                                item.SetRImpression(ObjectExtensions.ToLong(readLine[6]));
                                item.SetRClick(ObjectExtensions.ToLong(readLine[7]));
                                item.SetRCost(readLine[8].ToDouble());
                                // The CTR text is cut before its '%' and rounded to two places.
                                // For example, "3.456%" becomes 3.46. A value with no '%' makes
                                // IndexOf return -1, Substring throws, and the whole parse fails.
                                item.SetRCtr(Math.Round(readLine[9].Substring(0, readLine[9].IndexOf('%')).ToDouble(), 2));
                                item.SetRCpc(readLine[10].ToDouble());
                                item.SetRType(14L);
                                item.SetRDateTime(DateTime.Now);
                                reportDayList.Add(item);
                                // The dictionary key is the parsed ID turned back into text, while
                                // lookups above use the raw column text.
                                dictionary[item.KeywordID.ToString()] = item;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70702), exception);
                        return false;
                    }
                }
            }
            catch (Exception exception2)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70724), exception2);
                return false;
            }
            if (File.Exists(filePath))
            {
                DirectoryHelper.DeleteFile(filePath);
            }
            return true;
        }

        /// <summary>
        /// Reads report-day rows already stored for this range. It uses a LIKE search whose pattern
        /// joins the formatted start and end dates with a fixed suffix. Used by RunReport when
        /// isQuery is false, in place of the remote download.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<MReportDay> LoadStoredReport(DBKey dbKey, DateTime startDate, DateTime endDate)
        {
            SqlWhere where = new SqlWhere
            {
                Connection = ConnectionSign.AND,
                Search = SearchSign.Like,
                ColumnName = TextResources.FOhxhdFhJv(70744),
                Value = startDate.ToString(TextResources.FOhxhdFhJv(70774)) + endDate.ToString(TextResources.FOhxhdFhJv(70794)) + TextResources.FOhxhdFhJv(70814)
            };
            return BReportDayBase.GetList(dbKey, new List<SqlWhere> { where }, null, null, null, new EReportDay[0]);
        }

        /// <summary>
        /// Loads every keyword whose account column equals this account's key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<MBidKeyword> LoadAccountKeywords(DBKey dbKey)
        {
            SqlWhere where = new SqlWhere
            {
                Connection = ConnectionSign.AND,
                Search = SearchSign.Equal,
                ColumnName = TextResources.FOhxhdFhJv(70820),
                Value = dbKey.Key.ToLong()
            };
            return BBidKeywordBase.GetList(dbKey, new List<SqlWhere> { where }, null, null, null, null);
        }

        /// <summary>
        /// Writes zero to the cost, click, impression, CPC and CTR fields of every listed keyword
        /// and stamps the update time. RunReport calls it before applying report rows, so keywords
        /// absent from the report end with zeros and keep no figures from an earlier run. Each
        /// update object carries only the keyword ID and these fields, with each matching Is flag
        /// set to true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetKeywordReportData(DBKey dbKey, List<MBidKeyword> mBidKeywordList)
        {
            List<MBidKeyword> updateList = new List<MBidKeyword>();
            foreach (MBidKeyword keyword in mBidKeywordList)
            {
                MBidKeyword item = new MBidKeyword();
                item.SetKeywordID(keyword.KeywordID);
                item.SetRCost(0.0);
                item.SetRClick(0L);
                item.SetRImpression(0L);
                item.SetRCpc(0.0);
                item.SetRCtr(0.0);
                item.SetUpdateTime(DateTime.Now);
                item.IsRCost = true;
                item.IsRClick = true;
                item.IsRImpression = true;
                item.IsRCpc = true;
                item.IsRCtr = true;
                item.IsUpdateTime = true;
                updateList.Add(item);
            }
            BBidKeywordBase.Update(dbKey, updateList, null, null);
        }

        /// <summary>
        /// Copies each report row's figures onto its keyword through one batch update. Only a fresh
        /// remote query that is not a verify run also stores the rows and a report record.
        /// Stored-report runs (isQuery false) and verify runs update the keywords only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyReportToKeywords(DBKey dbKey, DateTime startDate, DateTime endDate, List<MReportDay> mReportDayList, bool isQuery, bool isVirify)
        {
            List<MBidKeyword> updateList = new List<MBidKeyword>();
            foreach (MReportDay reportDay in mReportDayList)
            {
                MBidKeyword item = new MBidKeyword();
                item.SetKeywordID(reportDay.KeywordID);
                item.SetRCost(reportDay.RCost);
                item.SetRClick(reportDay.RClick);
                item.SetRImpression(reportDay.RImpression);
                item.SetRCpc(reportDay.RCpc);
                item.SetRCtr(reportDay.RCtr);
                item.SetUpdateTime(DateTime.Now);
                item.IsRCost = true;
                item.IsRClick = true;
                item.IsRImpression = true;
                item.IsRCpc = true;
                item.IsRCtr = true;
                item.IsUpdateTime = true;
                updateList.Add(item);
            }
            BBidKeywordBase.Update(dbKey, updateList, null, null);
            if (isQuery && !isVirify)
            {
                BReportDayBase.Insert(dbKey, mReportDayList, null, null);
                MReport report = new MReport();
                // The report record's uuid is built from the two formatted dates alone, without
                // the keyword part used for report-day rows.
                report.SetReportuuid(startDate.ToString(TextResources.FOhxhdFhJv(70842)) + endDate.ToString(TextResources.FOhxhdFhJv(70862)));
                report.SetAccountID(dbKey.Key.ToLong());
                report.SetStartDate(startDate);
                report.SetEndData(endDate);
                report.SetCreateTime(DateTime.Now);
                report.SetUpdateTime(DateTime.Now);
                report.SetReportType(14L);
                BReportBase.Insert(dbKey, report);
            }
        }

        /// <summary>
        /// Re-reads the account's keywords after the updates and sends each keyword's stored report
        /// figures to the UI as a Report update event. Progress is reported as index of total,
        /// counting from 1, through the static task command. It then pauses 200 ms before
        /// returning.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshKeywordUI(DBKey dbKey)
        {
            int index = 1;
            List<MBidKeyword> keywordList = new List<MBidKeyword>();
            keywordList = this.LoadAccountKeywords(dbKey);
            foreach (MBidKeyword keyword in keywordList)
            {
                BidUpdateUIEvent updateEvent = new BidUpdateUIEvent(EBidUpdateUIType.Report);
                updateEvent.KeywordId = keyword.KeywordID;
                updateEvent.RClick = keyword.RClick;
                updateEvent.RCost = keyword.RCost;
                updateEvent.RCpc = keyword.RCpc;
                updateEvent.RCtr = keyword.RCtr;
                updateEvent.RImpression = keyword.RImpression;
                updateEvent.IsShowReport = true;
                OperatorUI.UpdateUI(keyword, updateEvent);
                reportTask.Report((double) index++, (double) keywordList.Count, TextResources.FOhxhdFhJv(70882), null);
            }
            Thread.Sleep(200);
        }

        /// <summary>
        /// Entry point: creates the task command, shows a progress dialog for it and starts
        /// ExecuteReportTask with the five arguments. The object array's order (dbKey, startDate,
        /// endDate, isQuery, isVirify) must match the positional casts in ExecuteReportTask. It
        /// returns true once ShowDialog returns, whether or not the report run succeeded. The run's
        /// outcome goes only to task.Complate. If no task command is created, a message is shown
        /// and false is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool DownloadKeywordReport(DBKey dbKey, DateTime startDate, DateTime endDate, bool isQuery, bool isVirify)
        {
            try
            {
                reportTask = CmdManager.CreateTaskCommand(dbKey, TextResources.FOhxhdFhJv(70904), new TaskCommand.CommandFunEventHandler(this.ExecuteReportTask));
                if (((object) reportTask) == null)
                {
                    MessageDialog.Show(TextResources.FOhxhdFhJv(70926), TextResources.FOhxhdFhJv(70954), MessageBoxButton.OK);
                    return false;
                }
                EditorProgressBar progressBar = new EditorProgressBar(reportTask, 500, false);
                // Sets the progress to 0 of 1 before Excute is called.
                reportTask.Report(0.0, 1.0, TextResources.FOhxhdFhJv(70962), null);
                reportTask.Excute(new object[] { dbKey, startDate, endDate, isQuery, isVirify });
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception exception)
            {
                // Any exception here is logged, and the start error dialog is shown through the
                // application dispatcher using a delegate cached in DialogActions.
                Application.Current.Dispatcher.Invoke((Delegate) (DialogActions.StartErrorAction ?? (DialogActions.StartErrorAction = new Action(DialogActions.Instance.ShowStartError))), new object[0]);
                BidBaiduClientLog.BidKeyword.Print.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Task handler that unpacks the parameters by position and runs RunReport. canQuery stays
        /// false unless RunReport returns true. The finally block reports the outcome to the task
        /// as true or false, so a completion is sent even after an exception. An exception also
        /// shows the run error dialog through the dispatcher.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExecuteReportTask(TaskCommand task, params object[] Params)
        {
            bool canQuery = false;
            try
            {
                if (task.IsCancel)
                {
                    // When the task is already cancelled, RunReport is not called and canQuery
                    // stays false.
                    task.Complate(null, null, TextResources.FOhxhdFhJv(70990));
                }
                else
                {
                    DBKey dbKey = Params[0] as DBKey;
                    DateTime startDate = (DateTime) Params[1];
                    DateTime endDate = (DateTime) Params[2];
                    bool isQuery = (bool) Params[3];
                    bool isVirify = (bool) Params[4];
                    canQuery = this.RunReport(dbKey, startDate, endDate, isQuery, isVirify);
                }
            }
            catch (Exception exception)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(70998), exception);
                Application.Current.Dispatcher.Invoke((Delegate) (DialogActions.RunErrorAction ?? (DialogActions.RunErrorAction = new Action(DialogActions.Instance.ShowRunError))), new object[0]);
            }
            finally
            {
                if (canQuery)
                {
                    task.Complate(true, null, TextResources.FOhxhdFhJv(71028));
                }
                else
                {
                    task.Complate(false, null, TextResources.FOhxhdFhJv(71036));
                }
            }
        }

        /// <summary>
        /// Builds the report rows, either by loading stored rows (isQuery false) or through the
        /// four remote steps, each of which can end the run with false. Then it resets the
        /// account's keywords and applies the rows. Rows are applied only when there are any, so an
        /// empty or null list leaves every keyword at zero. The UI refresh runs in both cases, and
        /// true is returned unless a step fails or an exception occurs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool RunReport(DBKey dbKey, DateTime startDate, DateTime endDate, bool isQuery, bool isVirify)
        {
            try
            {
                List<MReportDay> mReportDayList = new List<MReportDay>();
                List<MBidKeyword> keywordList = new List<MBidKeyword>();
                if (!isQuery)
                {
                    mReportDayList = this.LoadStoredReport(dbKey, startDate, endDate);
                }
                else
                {
                    string reportId = string.Empty;
                    string fileUrl = string.Empty;
                    // The download path lies under the current user's account data folder and is
                    // built from the account key and the two dates.
                    string path = ManagerFile.CurrentUserDownAccountDataPath + TextResources.FOhxhdFhJv(71044) + dbKey.Key.ToLong() + TextResources.FOhxhdFhJv(71050) + startDate.Date.ToString(TextResources.FOhxhdFhJv(71056)) + TextResources.FOhxhdFhJv(71076) + endDate.Date.ToString(TextResources.FOhxhdFhJv(71082)) + TextResources.FOhxhdFhJv(71102) + reportId + TextResources.FOhxhdFhJv(71108);
                    if (!this.RequestReportId(dbKey, startDate, endDate, ref reportId))
                    {
                        return false;
                    }
                    if (!this.WaitForReportReady(dbKey, reportId))
                    {
                        return false;
                    }
                    if (!this.GetReportFileUrl(dbKey, reportId, ref fileUrl))
                    {
                        return false;
                    }
                    if (!this.DownloadReport(startDate, endDate, fileUrl, path, ref mReportDayList))
                    {
                        return false;
                    }
                }
                // The keyword list is loaded only to pass to the reset step. RefreshKeywordUI
                // loads it again after the updates.
                keywordList = this.LoadAccountKeywords(dbKey);
                this.ResetKeywordReportData(dbKey, keywordList);
                if ((mReportDayList != null) && (mReportDayList.Count > 0))
                {
                    this.ApplyReportToKeywords(dbKey, startDate, endDate, mReportDayList, isQuery, isVirify);
                }
                this.RefreshKeywordUI(dbKey);
                return true;
            }
            catch (Exception exception)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(TextResources.FOhxhdFhJv(71120), exception);
                return false;
            }
        }

        /// <summary>
        /// Sets the shared task command field to null when the type is first used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static ReportDownloader()
        {
            reportTask = null;
        }

        /// <summary>
        /// Holds one shared instance and two lazily cached Action delegates for the error dialogs,
        /// so callers can pass them to Dispatcher.Invoke from a background thread.
        /// </summary>
        [System.Serializable]
        private sealed class DialogActions
        {
            public static readonly ReportDownloader.DialogActions Instance;
            /// <summary>
            /// Created on first use in DownloadKeywordReport's catch block and reused after that.
            /// </summary>
            public static Action StartErrorAction;
            /// <summary>
            /// Created on first use in ExecuteReportTask's catch block and reused after that.
            /// </summary>
            public static Action RunErrorAction;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            static DialogActions()
            {
                ReportDownloader.DialogActions.Instance = new ReportDownloader.DialogActions();
            }

            /// <summary>
            /// Shows the dialog used when starting the report task fails.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ShowStartError()
            {
                MessageDialog.Show(TextResources.FOhxhdFhJv(74400), TextResources.FOhxhdFhJv(74422), MessageBoxButton.OK);
            }

            /// <summary>
            /// Shows the dialog used when the report task throws while running.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ShowRunError()
            {
                MessageDialog.Show(TextResources.FOhxhdFhJv(74430), TextResources.FOhxhdFhJv(74452), MessageBoxButton.OK);
            }
        }
    }
}
