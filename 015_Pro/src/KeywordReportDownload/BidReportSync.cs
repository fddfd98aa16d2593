/*
 * Refreshes the stored report figures (cost, clicks, impressions, CPC, CTR) of an account's bid
 * keywords over a date range, running as a background task behind a progress dialog. StartSync
 * registers RunSync with CmdManager, keeps the task in the static ReportTask and passes the key,
 * range and two flags through Excute; RunSync unpacks them, calls SyncKeywordReport and completes
 * the task with its result. With IsForcedUpdate the report is requested from the reporting
 * service, polled until ready, downloaded to a file and summed per keyword; otherwise rows saved
 * by an earlier download are read from the database. Every keyword of the account is first zeroed,
 * then rewritten from the report rows, with today's report added when the range ends today.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using KeywordReportDownload;
using Pro.BidSqlite;
using Pro.Bidding;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Jwsem.shenmaapi;
using Jwsem.shenmaapi.Api;
using Jwsem.shenmaapi.Model;
using Pro.Common.Helper.FileHelper;
using Pro.Common;
using Pro.Common.HttpRequest.Enum;
using Pro.Common.HttpRequest;
using System.Net;
using System.Text;

using System.IO;

using System.Collections.Generic;

namespace KeywordReportDownload
{
    /// <summary>
    /// Has no instance state of its own; the only shared state is the static ReportTask.
    /// </summary>
    class BidReportSync
    {
        /// <summary>
        /// Static, so every instance shares one task and each StartSync replaces it;
        /// SyncKeywordReport and GetTodayReport read it to stop polling on cancel and to report
        /// progress.
        /// </summary>
        private static TaskCommand ReportTask = null;

        /// <summary>
        /// Returns true once the task has been started and ShowDialog has returned, and false when
        /// no task was created or starting threw. It does not tell whether the sync succeeded; that
        /// result goes to Task.Complate.
        /// </summary>
        internal bool StartSync(DBKey Key, DateTime StartTime, DateTime EndTime, bool IsForcedUpdate, bool NotClearOldRow)
        {
            try
            {
                // RunSync becomes the task body, and the CmdDeleteKeyword text is reused in every
                // Report call and error message of this class.
                ReportTask = CmdManager.CreateTaskCommand(Key, CString.CmdDeleteKeyword, RunSync);
                // A null task means no work was started, so the user is asked to retry and nothing
                // runs.
                if (ReportTask == null)
                {
                    MessageDialog.Show("进度正在启动，请稍候重试", "教你一个乖", MessageBoxButton.OK);
                    return false;
                }

                // ShowDialog is called last, after the task has been given its arguments, so the
                // method returns only after that call returns.
                EditorProgressBar ProgressBar = new EditorProgressBar(ReportTask, 500, false);
                // Shows 0 of 1 until SyncKeywordReport reports the real row count.
                ReportTask.Report(0, 1, CString.CmdDeleteKeyword);
                // The five arguments go in the order RunSync reads them from Params; changing one
                // side requires changing the other.
                ReportTask.Excute(Key, StartTime, EndTime, IsForcedUpdate, NotClearOldRow);
                ProgressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // Shown through the dispatcher so the message box is raised on the UI thread.
                Application.Current.Dispatcher.Invoke(new Action(delegate { MessageDialog.Show(CString.CmdDeleteKeyword, "教你一个乖", MessageBoxButton.OK); }));
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Task body run with the arguments given to Excute. The task is completed with true only
        /// when SyncKeywordReport returned true; an exception or a false result completes it with
        /// false and "NO".
        /// </summary>
        private void RunSync(TaskCommand Task, params object[] Params)
        {
            bool RunDelete = false;
            try
            {
                // Cancelled before any work. The finally block still runs after this return, so
                // Complate is then also called with false.
                if (Task.IsCancel)
                {
                    Task.Complate(null, null, "您取消了操作");
                    return;
                }

                // Params order is key, start, end, forced flag, keep-old flag; a wrong type throws
                // here and lands in the catch, so the task completes with false.
                DBKey Key = Params[0] as DBKey;
                DateTime StartTime = (DateTime)Params[1];
                DateTime EndTime = (DateTime)Params[2];
                bool IsForcedUpdate = (bool)Params[3];
                bool NotClearOldRow = (bool)Params[4];

                RunDelete = SyncKeywordReport(Key, StartTime, EndTime, IsForcedUpdate, NotClearOldRow);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("qCZuoZJBVw", ex);
                // Raised through the dispatcher for the same UI-thread reason as in StartSync.
                Application.Current.Dispatcher.Invoke(new Action(delegate { MessageDialog.Show(CString.CmdSelectKeyword_Error, "教你一个乖", MessageBoxButton.OK); }));
            }
            finally
            {
                if (RunDelete) Task.Complate(true, null, "OK");
                else Task.Complate(false, null, "NO");
            }
        }

        /// <summary>
        /// Returns false only when a forced download cannot fetch the report; otherwise it writes
        /// two batches, first zeroing every keyword of the account and then giving each keyword in
        /// ListReportDay its figures, and returns true. Keywords with no report row stay at zero.
        /// Network, parsing and database exceptions are not caught here and reach RunSync.
        /// </summary>
        private bool SyncKeywordReport(DBKey Key, DateTime StartTime, DateTime EndTime, bool IsForcedUpdate, bool NotClearOldRow)
        {
            List<MReportDay> ListReportDay = new List<MReportDay>();
            List<MBidKeyword> ListBidKeyword = new List<MBidKeyword>();

            // Forced: fetch a fresh report from the service. Not forced: reuse rows stored by an
            // earlier forced run.
            if (IsForcedUpdate)
            {
                long TaskId = 0;
                string DownloadUrl = string.Empty;
                // The request settings match GetTodayReport except for the dates.
                var ReportType = new ReportRequestType();
                ReportType.startDate = StartTime.ToString(CString.OptiPro);
                ReportType.endDate = EndTime.ToString(CString.OptiPro);
                ReportType.idOnly = true;
                ReportType.levelOfDetails = (int)EReportLevelOfDetails.关键词;
                ReportType.reportType = (int)EReportReportType.关键词实时数据;
                ReportType.unitOfTime = (int)EReportUnitOfTime.每小时统计数据;
                ReportType.statRange = (int)EReportStatRange.有展现;
                ReportType.performanceData = new string[] { CString.BidType990, CString.BidType991, CString.BidType992, CString.BidType993, CString.BidType994, CString.BidType995 };
                ApiResult<GetReportResponseType> Result_GetReport = new ApiResult<GetReportResponseType>();
                ApiResult<getTaskStateResponse> Task_GetReport = new ApiResult<getTaskStateResponse>();
                var Header = AppGlobal.GetAuthHeader(Key.Key.ToLong());
                var ReportService = new ReportingService(Header);
                // Calls getReport at most three times. The condition is true on entry because
                // TaskId starts at 0; after each call the increment step copies the task id from a
                // successful result or resets it to 0. Example: first call fails, so TaskId is 0
                // and i is 1; second call succeeds with id 42, so TaskId is 42 and the loop ends.
                for (int i = 0; (Result_GetReport == null || Result_GetReport.status != ResultStatus.SUCCEED || TaskId == 0) && i < 3; TaskId = (Result_GetReport != null && Result_GetReport.status == ResultStatus.SUCCEED && Result_GetReport.body != null) ? Result_GetReport.body.taskId : 0, i++) Result_GetReport = ReportService.getReport(ReportType);
                // Polls once per second for at most 600 attempts; it stops early when ReportTask
                // is cancelled, when getTaskState fails, or when the state equals
                // CString.BidType098, the only state that leads to a download below. If TaskId
                // stayed 0 the loop does not run.
                for (int attempt = 0; TaskId != 0 && !(ReportTask != null && ReportTask.IsCancel) && attempt < 600; attempt++)
                {
                    Task_GetReport = ReportService.getTaskState(TaskId);
                    if (Task_GetReport == null || Task_GetReport.status != ResultStatus.SUCCEED || Task_GetReport.body.status == CString.BidType098) break;
                    System.Threading.Thread.Sleep(1000);
                }

                // Uses the last poll result; if the attempts ran out or polling was cancelled, the
                // state is not BidType098 and the else returns false.
                if (Task_GetReport != null && Task_GetReport.status == ResultStatus.SUCCEED && Task_GetReport.body.status == CString.BidType098)
                {
                    // getDownloadHeaderInfo fills DownloadUrl through ref and returns the data
                    // sent as the request body.
                    var fs = ReportService.getDownloadHeaderInfo(Task_GetReport.body.fileId, ref DownloadUrl);
                    RequestParament request = new RequestParament(DownloadUrl, RequestMethod.GET);
                    request.TimeOut = 360000;
                    request.Headers.Set(CString.BidType117, CString.BidType135);
                    request.KeepAlive = true;
                    request.HttpwebVersion = HttpVersion.Version10;
                    request.ContentType = CString.BidType1397;
                    request.Expect100Continue = true;
                    request.Data = fs;

                    HttpWebRequest httpWebRequest = HttpRequestBase.GetHttpRequest(request);
                    // The response body is copied to the file in 1024-byte chunks until Read
                    // returns 0.
                    using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                    {
                        long length = httpWebResponse.ContentLength;
                        // The name is built from the user's download folder, the two dates and
                        // constants; FileMode.Create overwrites any file already at that path, so
                        // repeating a sync over the same range reuses it.
                        string FileName = ManagerFile.CurrentUserDownAccountDataPath + CString.OptiPro126 + StartTime.Date.ToString(CString.OptiPro120) + CString.BidType1196 + EndTime.Date.ToString(CString.OptiPro120) + CString.BidType075;
                        using (Stream responseStream = httpWebResponse.GetResponseStream())
                        {
                            using (FileStream _FileStream = new FileStream(FileName, FileMode.Create))
                            {
                                byte[] bArr = new byte[1024];
                                long LLen = 0;
                                int size = responseStream.Read(bArr, 0, bArr.Length);
                                while (size > 0)
                                {
                                    _FileStream.Write(bArr, 0, size);
                                    size = responseStream.Read(bArr, 0, bArr.Length);
                                    LLen = LLen + size;

                                }
                            }
                        }
                        httpWebResponse.Close();

                        var _MyCSVReader = new MyCSVReader();
                        // Read back with the encoding named by CString.OptiPro123.
                        using (StreamReader _StreamReader = new StreamReader(FileName, Encoding.GetEncoding(CString.OptiPro123)))
                        {
                            // Maps keyword id text to its accumulated row; the report can hold
                            // several rows for one keyword, and they are merged into one.
                            Dictionary<string, MReportDay> dic_MReportDay = new Dictionary<string, MReportDay>();

                            bool IsColumnName = true;
                            while (true)
                            {
                                var Line = _StreamReader.ReadLine();
                                // Reading ends at end of file or at the first empty line; rows
                                // after a blank line are not read.
                                if (string.IsNullOrEmpty(Line)) break;
                                var strs = _MyCSVReader.GetReadLine(Line);
                                if (strs == null || strs.Length == 0) continue;
                                // The first line that parses to fields is treated as the header
                                // and skipped.
                                if (IsColumnName)
                                {
                                    IsColumnName = false;
                                    continue;
                                }
                                // This check only sends the first data row to the outer else,
                                // which builds the same row as the inner else; both store the new
                                // row under its keyword id.
                                if (dic_MReportDay != null && dic_MReportDay.Count > 0)
                                {
                                    // The lookup uses the raw text of column 4 while rows are
                                    // stored under KeywordID.ToString(), so they match only when
                                    // the text is the plain decimal form of the id.
                                    if (dic_MReportDay.ContainsKey(strs[4]))
                                    {
                                        // Removed and added again after the update, so a merged
                                        // keyword appears once and moves to the end of the list.
                                        ListReportDay.Remove(dic_MReportDay[strs[4]]);
                                        // Columns 6, 5 and 7 (clicks, impressions, cost) are
                                        // summed; position keeps the value from the keyword's
                                        // first row.
                                        dic_MReportDay[strs[4]].RClick = dic_MReportDay[strs[4]].RClick + strs[6].ToLong();
                                        dic_MReportDay[strs[4]].RImpression = dic_MReportDay[strs[4]].RImpression + strs[5].ToLong();
                                        dic_MReportDay[strs[4]].RCost = dic_MReportDay[strs[4]].RCost + strs[7].ToDouble();
                                        // CPC is recomputed from the totals, e.g. cost 4.5 over 3
                                        // clicks gives 1.5; it is 0 when cost and clicks are both
                                        // zero.
                                        if (dic_MReportDay[strs[4]].RCost == 0 && dic_MReportDay[strs[4]].RClick == 0) dic_MReportDay[strs[4]].RCpc = 0;
                                        else dic_MReportDay[strs[4]].RCpc = dic_MReportDay[strs[4]].RCost / dic_MReportDay[strs[4]].RClick.ToDouble();
                                        // CTR as a percentage of the totals: 3 clicks over 150
                                        // impressions gives 3 / 150 * 100 = 2.
                                        dic_MReportDay[strs[4]].RCtr = dic_MReportDay[strs[4]].RClick / dic_MReportDay[strs[4]].RImpression.ToDouble() * 100;
                                        ListReportDay.Add(dic_MReportDay[strs[4]]);
                                    }
                                    else
                                    {
                                        // Column layout: 1 account, 2 plan, 3 group, 4 keyword id,
                                        // 5 impressions, 6 clicks, 7 cost, 8 CTR, 9 CPC, 10
                                        // position.
                                        MReportDay _MReportDay = new MReportDay();
                                        // The id joins the formatted start date, end date and
                                        // keyword id text; the non-forced query below filters on
                                        // this start and end prefix.
                                        _MReportDay.SetReportDayuuid(StartTime.ToString(CString.OptiPro120) + EndTime.ToString(CString.OptiPro120) + strs[4]);
                                        _MReportDay.SetAccountID(strs[1].ToLong());
                                        _MReportDay.SetPlanID(strs[2].ToLong());
                                        _MReportDay.SetGroupID(strs[3].ToLong());
                                        _MReportDay.SetKeywordID(strs[4].ToLong());
                                        _MReportDay.SetRImpression(strs[5].ToLong());
                                        _MReportDay.SetRClick(strs[6].ToLong());
                                        _MReportDay.SetRCost(strs[7].ToDouble());
                                        // Only the text before '%' is kept; a value without '%'
                                        // makes IndexOf return -1 and Substring throw, which
                                        // aborts the whole sync.
                                        _MReportDay.SetRCtr(strs[8].Substring(0, strs[8].IndexOf('%')).ToDouble());
                                        _MReportDay.SetRCpc(strs[9].ToDouble());
                                        _MReportDay.SetRPosition(strs[10].ToDouble());
                                        _MReportDay.SetRType((int)EReportReportType.关键词实时数据);
                                        _MReportDay.SetRDateTime(DateTime.Now);
                                        ListReportDay.Add(_MReportDay);

                                        dic_MReportDay[_MReportDay.KeywordID.ToString()] = _MReportDay;
                                    }
                                }
                                else
                                {
                                    // The first data row is built exactly as in the inner else
                                    // above.
                                    MReportDay _MReportDay = new MReportDay();
                                    _MReportDay.SetReportDayuuid(StartTime.ToString(CString.OptiPro120) + EndTime.ToString(CString.OptiPro120) + strs[4]);
                                    _MReportDay.SetAccountID(strs[1].ToLong());
                                    _MReportDay.SetPlanID(strs[2].ToLong());
                                    _MReportDay.SetGroupID(strs[3].ToLong());
                                    _MReportDay.SetKeywordID(strs[4].ToLong());
                                    _MReportDay.SetRImpression(strs[5].ToLong());
                                    _MReportDay.SetRClick(strs[6].ToLong());
                                    _MReportDay.SetRCost(strs[7].ToDouble());
                                    _MReportDay.SetRCtr(strs[8].Substring(0, strs[8].IndexOf('%')).ToDouble());
                                    _MReportDay.SetRCpc(strs[9].ToDouble());
                                    _MReportDay.SetRPosition(strs[10].ToDouble());
                                    _MReportDay.SetRType((int)EReportReportType.关键词实时数据);
                                    _MReportDay.SetRDateTime(DateTime.Now);
                                    ListReportDay.Add(_MReportDay);

                                    dic_MReportDay[_MReportDay.KeywordID.ToString()] = _MReportDay;
                                }
                            }
                        }
                        //这里可以删除文件了
                        DirectoryHelper.DeleteFile(FileName);
                    }
                }
                // A report not fetched (request failed, state not finished, or the user cancelled)
                // fails the sync, so the stored keyword figures are not zeroed.
                else return false;
            }
            else
            {
                // Not forced: reads stored rows whose OptiPro530 column is LIKE the start and end
                // text followed by OptiPro531, the same prefix SetReportDayuuid builds, so rows
                // saved by an earlier forced run over this exact range are reused. With no stored
                // rows ListReportDay is empty and every keyword ends at zero.
                SqlWhere _SqlWhere1 = new SqlWhere();
                _SqlWhere1.Connection = ConnectionSign.AND;
                _SqlWhere1.Search = SearchSign.LIKE;
                _SqlWhere1.ColumnName = CString.OptiPro530;
                _SqlWhere1.Value = StartTime.ToString(CString.OptiPro120) + EndTime.ToString(CString.OptiPro120) + CString.OptiPro531;
                {
                    ListReportDay = BReportDayBase.GetList(Key, new List<SqlWhere>() { _SqlWhere1 }, null, null, null);
                }
            }
            // Selects every bid keyword whose OptiPro145 column equals the account id held in Key.
            SqlWhere _SqlWhere = new SqlWhere();
            _SqlWhere.Connection = ConnectionSign.AND;
            _SqlWhere.Search = SearchSign.EQ;
            _SqlWhere.ColumnName = CString.OptiPro145;
            _SqlWhere.Value = Key.Key.ToLong();
            ListBidKeyword = BBidKeywordBase.GetList(Key, new List<SqlWhere>() { _SqlWhere }, null, null, null, null);

            // Zeroing pass: each keyword gets zero figures, a new update time and its Is flags
            // set, the UI is told of the change, and all rows are written in one batch, so
            // keywords absent from the report show zero instead of old figures.
            List<MBidKeyword> tmpListBidKeyword = new List<MBidKeyword>();
            foreach (MBidKeyword Item in ListBidKeyword)
            {
                MBidKeyword NewItem = new MBidKeyword();
                NewItem.SetKeywordID(Item.KeywordID);
                NewItem.SetRCost(0);
                NewItem.SetRClick(0);
                NewItem.SetRImpression(0);
                NewItem.SetRCpc(0);
                NewItem.SetRCtr(0);
                NewItem.SetUpdateTime(DateTime.Now);
                NewItem.IsRCost = true;
                NewItem.IsRClick = true;
                NewItem.IsRImpression = true;
                NewItem.IsRCpc = true;
                NewItem.IsRCtr = true;
                NewItem.IsUpdateTime = true;
                tmpListBidKeyword.Add(NewItem);
                BidUpdateUIEvent EEvent = new BidUpdateUIEvent(EBidUpdateUIType.EditBidKeyword);
                EEvent.KeywordId = NewItem.KeywordID;
                EEvent.RClick = NewItem.RClick;
                EEvent.RCost = NewItem.RCost;
                EEvent.RCpc = NewItem.RCpc;
                EEvent.RCtr = NewItem.RCtr;
                EEvent.RImpression = NewItem.RImpression;
                EEvent.IsShowReport = true;
                OperatorUI.UpdateUI(NewItem, EEvent);
            }
            // Written before the second pass, whose batch then overwrites only keywords that have
            // report rows.
            BBidKeywordBase.Update(Key, tmpListBidKeyword);
            // The list is emptied so it can hold the second batch.
            tmpListBidKeyword.Clear();

            // IIndex and Count drive the progress shown for each report row.
            int IIndex = 0;
            int Count = ListReportDay.Count;
            // NotClearOldRow skips both storing rows here and adding today's figures below.
            if (!NotClearOldRow)
            {
                // Rows are stored only after a forced download of a range ending before today; a
                // range ending today is never stored, so a later non-forced sync of it finds no
                // rows.
                if (IsForcedUpdate && EndTime.Date != DateTime.Now.Date)
                {
                    BReportDayBase.Insert(Key, ListReportDay);
                    // Header row for the stored range, keyed by the start and end text and
                    // carrying the same report type as the day rows.
                    MReport _MReportDay = new MReport();
                    _MReportDay.SetReportuuid(StartTime.ToString(CString.OptiPro120) + EndTime.ToString(CString.OptiPro120));
                    _MReportDay.SetAccountID(Key.Key.ToLong());
                    _MReportDay.SetStartDate(StartTime);
                    _MReportDay.SetEndData(EndTime);
                    _MReportDay.SetCreateTime(DateTime.Now);
                    _MReportDay.SetUpdateTime(DateTime.Now);
                    _MReportDay.SetReportType((int)EReportReportType.关键词实时数据);
                    BReportBase.Insert(Key, _MReportDay);
                }
            }
            // Today's report is downloaded on every run whatever the flags, and is used only in
            // the branch below when the range ends today; its exceptions also reach RunSync.
            List<MReportDay> ListAddReportDay = GetTodayReport(Key);
            foreach (var Item in ListReportDay)
            {
                MBidKeyword NewItem = new MBidKeyword();
                // Merges only when old rows are cleared, the range ends today and today's report
                // has rows; otherwise the row's own figures are copied.
                if (!NotClearOldRow && EndTime.Date == DateTime.Now.Date && ListAddReportDay.Count > 0)
                {
                    NewItem.SetKeywordID(Item.KeywordID);
                    NewItem.SetRCost(Item.RCost);
                    NewItem.SetRClick(Item.RClick);
                    NewItem.SetRImpression(Item.RImpression);
                    NewItem.SetRCpc(Item.RCpc);
                    NewItem.SetRCtr(Item.RCtr);
                    // Scans every row of today's report; each match replaces the copied figures
                    // with sums, so the last match wins. A keyword found only in today's report
                    // gets no update in this loop.
                    foreach (var Item2 in ListAddReportDay)
                    {
                        if (Item.KeywordID == Item2.KeywordID)
                        {
                            NewItem.SetKeywordID(Item.KeywordID);
                            NewItem.SetRCost(Item.RCost + Item2.RCost);
                            NewItem.SetRClick(Item.RClick + Item2.RClick);
                            NewItem.SetRImpression(Item.RImpression + Item2.RImpression);
                            // Example: range cost 20, 10 clicks, 500 impressions plus today cost
                            // 4, 2 clicks, 100 impressions gives cost 24, 12 clicks, CPC 24 / 12 =
                            // 2 (0 when summed clicks are 0) and CTR 12 / 600 * 100 = 2.
                            NewItem.SetRCpc((Item.RClick + Item2.RClick) == 0 ? 0 : (Item.RCost + Item2.RCost) / (Item.RClick + Item2.RClick).ToDoubleF2());
                            NewItem.SetRCtr((Item.RClick + Item2.RClick) / (Item.RImpression + Item2.RImpression).ToDoubleF2() * 100);
                        }
                    }
                }
                else
                {
                    NewItem.SetKeywordID(Item.KeywordID);
                    NewItem.SetRCost(Item.RCost);
                    NewItem.SetRClick(Item.RClick);
                    NewItem.SetRImpression(Item.RImpression);
                    NewItem.SetRCpc(Item.RCpc);
                    NewItem.SetRCtr(Item.RCtr);
                }
                NewItem.SetUpdateTime(DateTime.Now);
                NewItem.IsRCost = true;
                NewItem.IsRClick = true;
                NewItem.IsRImpression = true;
                NewItem.IsRCpc = true;
                NewItem.IsRCtr = true;
                NewItem.IsUpdateTime = true;
                tmpListBidKeyword.Add(NewItem);
                BidUpdateUIEvent _Event = new BidUpdateUIEvent(EBidUpdateUIType.EditBidKeyword);
                _Event.KeywordId = NewItem.KeywordID;
                _Event.RClick = NewItem.RClick;
                _Event.RCost = NewItem.RCost;
                _Event.RCpc = NewItem.RCpc;
                _Event.RCtr = NewItem.RCtr;
                _Event.RImpression = NewItem.RImpression;
                _Event.IsShowReport = true;
                OperatorUI.UpdateUI(NewItem, _Event);
                // One progress step per report row, reported through the shared static ReportTask.
                ReportTask.Report(IIndex++, Count, CString.CmdDeleteKeyword);
            }
            // Second batch: figures for every keyword that has a report row.
            BBidKeywordBase.Update(Key, tmpListBidKeyword);

            return true;
        }

        /// <summary>
        /// Downloads and parses today's report the same way as the forced branch, with today's date
        /// as both start and end. It returns an empty list instead of failing when no task id is
        /// obtained, polling fails, runs out of attempts or is cancelled.
        /// </summary>
        private List<MReportDay> GetTodayReport(DBKey Key)
        {
            List<MReportDay> ListReportDay = new List<MReportDay>();

            long TaskId = 0;
            string DownloadUrl = string.Empty;
            var ReportType = new ReportRequestType();
            ReportType.startDate = DateTime.Now.Date.ToString(CString.OptiPro);
            ReportType.endDate = DateTime.Now.Date.ToString(CString.OptiPro);
            ReportType.idOnly = true;
            ReportType.levelOfDetails = (int)EReportLevelOfDetails.关键词;
            ReportType.reportType = (int)EReportReportType.关键词实时数据;
            ReportType.unitOfTime = (int)EReportUnitOfTime.每小时统计数据;
            ReportType.statRange = (int)EReportStatRange.有展现;
            ReportType.performanceData = new string[] { CString.BidType990, CString.BidType991, CString.BidType992, CString.BidType993, CString.BidType994, CString.BidType995 };
            ApiResult<GetReportResponseType> Result_GetReport = new ApiResult<GetReportResponseType>();
            ApiResult<getTaskStateResponse> Task_GetReport = new ApiResult<getTaskStateResponse>();
            var Header = AppGlobal.GetAuthHeader(Key.Key.ToLong());
            var ReportService = new ReportingService(Header);
            for (int i = 0; (Result_GetReport == null || Result_GetReport.status != ResultStatus.SUCCEED || TaskId == 0) && i < 3; TaskId = (Result_GetReport != null && Result_GetReport.status == ResultStatus.SUCCEED && Result_GetReport.body != null) ? Result_GetReport.body.taskId : 0, i++) Result_GetReport = ReportService.getReport(ReportType);
            // Checks the same static ReportTask, so cancelling also stops this poll.
            for (int attempt = 0; TaskId != 0 && !(ReportTask != null && ReportTask.IsCancel) && attempt < 600; attempt++)
            {
                Task_GetReport = ReportService.getTaskState(TaskId);
                if (Task_GetReport == null || Task_GetReport.status != ResultStatus.SUCCEED || Task_GetReport.body.status == CString.BidType098) break;
                System.Threading.Thread.Sleep(1000);
            }

            // With any other result nothing is downloaded and the empty list is returned.
            if (Task_GetReport != null && Task_GetReport.status == ResultStatus.SUCCEED && Task_GetReport.body.status == CString.BidType098)
            {
                var fs = ReportService.getDownloadHeaderInfo(Task_GetReport.body.fileId, ref DownloadUrl);
                RequestParament request = new RequestParament(DownloadUrl, RequestMethod.GET);
                request.TimeOut = 360000;
                request.Headers.Set(CString.BidType117, CString.BidType135);
                request.KeepAlive = true;
                request.HttpwebVersion = HttpVersion.Version10;
                request.ContentType = CString.BidType1397;
                request.Expect100Continue = true;
                request.Data = fs;

                HttpWebRequest httpWebRequest = HttpRequestBase.GetHttpRequest(request);
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    long length = httpWebResponse.ContentLength;
                    // Uses the same name pattern; for a forced range from today to today this is
                    // the path already written and deleted by SyncKeywordReport.
                    string FileName = ManagerFile.CurrentUserDownAccountDataPath + CString.OptiPro126 + DateTime.Now.Date.ToString(CString.OptiPro120) + CString.BidType1196 + DateTime.Now.Date.ToString(CString.OptiPro120) + CString.BidType075;
                    using (Stream responseStream = httpWebResponse.GetResponseStream())
                    {
                        using (FileStream _FileStream = new FileStream(FileName, FileMode.Create))
                        {
                            byte[] bArr = new byte[1024];
                            long LLen = 0;
                            int size = responseStream.Read(bArr, 0, bArr.Length);
                            while (size > 0)
                            {
                                _FileStream.Write(bArr, 0, size);
                                size = responseStream.Read(bArr, 0, bArr.Length);
                                LLen = LLen + size;

                            }
                        }
                    }
                    httpWebResponse.Close();

                    var _MyCSVReader = new MyCSVReader();
                    using (StreamReader _StreamReader = new StreamReader(FileName, Encoding.GetEncoding(CString.OptiPro123)))
                    {
                        Dictionary<string, MReportDay> dic_MReportDay = new Dictionary<string, MReportDay>();

                        bool IsColumnName = true;
                        while (true)
                        {
                            var Line = _StreamReader.ReadLine();
                            if (string.IsNullOrEmpty(Line)) break;
                            var strs = _MyCSVReader.GetReadLine(Line);
                            if (strs == null || strs.Length == 0) continue;
                            if (IsColumnName)
                            {
                                IsColumnName = false;
                                continue;
                            }
                            if (dic_MReportDay != null && dic_MReportDay.Count > 0)
                            {
                                if (dic_MReportDay.ContainsKey(strs[4]))
                                {
                                    ListReportDay.Remove(dic_MReportDay[strs[4]]);
                                    dic_MReportDay[strs[4]].RClick = dic_MReportDay[strs[4]].RClick + strs[6].ToLong();
                                    dic_MReportDay[strs[4]].RImpression = dic_MReportDay[strs[4]].RImpression + strs[5].ToLong();
                                    dic_MReportDay[strs[4]].RCost = dic_MReportDay[strs[4]].RCost + strs[7].ToDouble();
                                    if (dic_MReportDay[strs[4]].RCost == 0 && dic_MReportDay[strs[4]].RClick == 0) dic_MReportDay[strs[4]].RCpc = 0;
                                    else dic_MReportDay[strs[4]].RCpc = dic_MReportDay[strs[4]].RCost / dic_MReportDay[strs[4]].RClick.ToDouble();
                                    dic_MReportDay[strs[4]].RCtr = dic_MReportDay[strs[4]].RClick / dic_MReportDay[strs[4]].RImpression.ToDouble() * 100;
                                    ListReportDay.Add(dic_MReportDay[strs[4]]);
                                }
                                else
                                {
                                    MReportDay _MReportDay = new MReportDay();
                                    // Both date parts of the id are today's date.
                                    _MReportDay.SetReportDayuuid(DateTime.Now.Date.ToString(CString.OptiPro120) + DateTime.Now.Date.ToString(CString.OptiPro120) + strs[4]);
                                    _MReportDay.SetAccountID(strs[1].ToLong());
                                    _MReportDay.SetPlanID(strs[2].ToLong());
                                    _MReportDay.SetGroupID(strs[3].ToLong());
                                    _MReportDay.SetKeywordID(strs[4].ToLong());
                                    _MReportDay.SetRImpression(strs[5].ToLong());
                                    _MReportDay.SetRClick(strs[6].ToLong());
                                    _MReportDay.SetRCost(strs[7].ToDouble());
                                    _MReportDay.SetRCtr(strs[8].Substring(0, strs[8].IndexOf('%')).ToDouble());
                                    _MReportDay.SetRCpc(strs[9].ToDouble());
                                    _MReportDay.SetRPosition(strs[10].ToDouble());
                                    _MReportDay.SetRType((int)EReportReportType.关键词实时数据);
                                    _MReportDay.SetRDateTime(DateTime.Now);
                                    ListReportDay.Add(_MReportDay);

                                    dic_MReportDay[_MReportDay.KeywordID.ToString()] = _MReportDay;
                                }
                            }
                            else
                            {
                                MReportDay _MReportDay = new MReportDay();
                                _MReportDay.SetReportDayuuid(DateTime.Now.Date.ToString(CString.OptiPro120) + DateTime.Now.Date.ToString(CString.OptiPro120) + strs[4]);
                                _MReportDay.SetAccountID(strs[1].ToLong());
                                _MReportDay.SetPlanID(strs[2].ToLong());
                                _MReportDay.SetGroupID(strs[3].ToLong());
                                _MReportDay.SetKeywordID(strs[4].ToLong());
                                _MReportDay.SetRImpression(strs[5].ToLong());
                                _MReportDay.SetRClick(strs[6].ToLong());
                                _MReportDay.SetRCost(strs[7].ToDouble());
                                _MReportDay.SetRCtr(strs[8].Substring(0, strs[8].IndexOf('%')).ToDouble());
                                _MReportDay.SetRCpc(strs[9].ToDouble());
                                _MReportDay.SetRPosition(strs[10].ToDouble());
                                _MReportDay.SetRType((int)EReportReportType.关键词实时数据);
                                _MReportDay.SetRDateTime(DateTime.Now);
                                ListReportDay.Add(_MReportDay);

                                dic_MReportDay[_MReportDay.KeywordID.ToString()] = _MReportDay;
                            }
                        }
                    }
                    //这里可以删除文件了
                    DirectoryHelper.DeleteFile(FileName);
                }
            }
            // Rows are in order of first appearance, except that merged keywords have moved to the
            // end.
            return ListReportDay;
        }
    }
}
