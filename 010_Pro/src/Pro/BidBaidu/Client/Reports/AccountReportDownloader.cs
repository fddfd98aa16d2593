/*
 * Downloads a keyword-level performance report for one account over a date range, or reloads rows
 * stored earlier, then writes the figures into the account's local keyword table and refreshes the
 * keyword UI. StartUpdate creates a progress-tracked task and shows a modal progress window; the
 * task runs DownloadTaskHandler, which unpacks five parameters and calls UpdateReports. On the
 * remote path UpdateReports chains four steps, and any one returning false stops the chain:
 * request a report id, poll until the report is generated, fetch the file URL, then download and
 * parse the CSV into MReportDay rows. It then zeroes every keyword's report fields, applies the
 * parsed rows and pushes each keyword to the UI. The static ReportTask set by StartUpdate is
 * shared state that ShowKeywordReports also reads to report progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pro.BidBaidu.Client.ExControls.Windows;
using System.Windows;
using Pro.BidSqlite;
using Pro.Common;
using Pro.BidBaidu.Client.Controls.ProgressBar;
using Pro.BidBaidu.Bll.BidData;
using Pro.BidBaidu.Model.BidData;
using Pro.BidBaidu.Model.BidData.ColumnName;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Common;
using Pro.BidBaidu.Common;
using Pro.BidBaiduClient.Common;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.Common.Helper.FileHelper;
using Pro.Common.HttpRequest;
using Pro.Common.HttpRequest.Enum;
using Jwsem.baiduapi;
using Jwsem.baiduapi.Model;
namespace Pro.BidBaidu.Client.Reports
{
    /// <summary>
    /// 账户报告下载类
    /// </summary>
    class AccountReportDownloader
    {
        /// <summary>
        /// Static, so it is shared by every instance; StartUpdate assigns it and ShowKeywordReports
        /// reports progress through it, so ShowKeywordReports depends on StartUpdate having run
        /// first in the same flow.
        /// </summary>
        private static Pro.Bidding.Common.TaskCommand ReportTask;
        /// <summary>
        /// 向百度接口发送获Id的请求
        /// </summary>
        /// <param name="Bidaccount"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        bool RequestReportId(DBKey Bidaccount, DateTime StartDate, DateTime EndDate, ref string reportId)
        {
            // Any exception from building the request or calling the service is logged and turned
            // into false, so the caller sees one failure signal whatever went wrong.
            try
            {
                //首先生成网络请求数据
                //1.组合请求参数model
                ReportRequestType request = new ReportRequestType();
                // Both dates use the same format string, so the report covers the whole StartDate
                // to EndDate span in the service's expected date text.
                request.startDate = StartDate.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(10924));
                request.endDate = EndDate.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(10924));
                request.idOnly = true; //反馈ID  三种反馈形式 true表示ReportId false表示ReportFilePath   performanceData为空时候  ID  && ReportFilePath 都不取 只反馈 reportState
                request.levelOfDetails = 11; //主题字段 
                request.reportType = 14; //报告类型 对应百度推广上的种类
                request.unitOfTime = 5; //用时方式    1：汇总     5实时   
                request.statRange = 2; // 统计范围 1：账户粒度          2：推广计划粒度 3：推广单元粒度,4：关键词粒度, 5：创意粒度
                // These five entries name the metric columns the report must carry;
                // DownloadReportFile later reads impressions, clicks, cost, CTR and CPC from fixed
                // column positions, so the list and that parser must stay in step.
                request.performanceData = new List<string>(new string[] { Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57760), Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57772), Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57782), Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57796), Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57820) }); //要获取的指定数据
                //获取请求头
                ApiHeader apiheader = AppGlobal.GetAuthHeader(Bidaccount.Key.ToLong());

                //实例化网络调用的类 传入请求头
                ReportService reportservice = new ReportService(apiheader);


                // The freshly constructed result is replaced by the service call on the next line;
                // only the returned object is inspected.
                ApiResult<getReportFileInfo> result = new ApiResult<getReportFileInfo>();
                result = reportservice.getProfessionalReportId(request);

                // A non-OK status logs the account key and, when present, only the first failure's
                // code and message; later failures in the list are not logged.
                if (result.status != ResultStatus.OK)
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(Bidaccount.Key.ToLong() + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57830));

                    if (result.header.failures != null && result.header.failures.Count > 0)
                    {
                        BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57704) + result.header.failures[0].code + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57850) + result.header.failures[0].message + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(43240));
                    }                   
                    return false;
                }
                //取值
                reportId = result.body.data[0].reportId;
                // reportId is written through the ref parameter before this check, so on an empty
                // id the caller's variable is also left empty while false is returned.
                if (string.IsNullOrEmpty(reportId))
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(Bidaccount.Key.ToLong() + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57856));
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57872), ex);
                return false;
            }
        }
        /// <summary>
        /// 发送判断ID状态的请求
        /// </summary>
        /// <param name="Bidaccount">账户信息</param>
        /// <param name="ReportId">报告ID</param>
        /// <returns></returns>
        bool WaitReportGenerated(DBKey Bidaccount, string ReportId)
        {
            try
            {
                // Counts polls. It starts at 0 and rises after each poll, and the loop continues
                // only while the count is at most 3, so there are at most four polls (0→1, 1→2,
                // 2→3, 3→4), each preceded by a 2-second sleep, about 8 seconds in total.
                int IgetcondB = 0;
                ApiHeader apiheader = AppGlobal.GetAuthHeader(Bidaccount.Key.ToLong());
                ReportService reportservice = new ReportService(apiheader);
                ApiResult<getFileStateResponseInfo> result = new ApiResult<getFileStateResponseInfo>();
                //循环探测 每次探测等待两秒钟  当返回状态 成功 进行下一步操作 反之退出
                do
                {
                    // The sleep comes before every poll, including the first, so even an instantly
                    // ready report costs at least 2 seconds.
                    System.Threading.Thread.Sleep(2000);
                    result = reportservice.getReportState(ReportId);
                    IgetcondB += 1;
                } while ((result.status != ResultStatus.OK || result.body.data[0].isGenerated != 3) && IgetcondB <= 3);

                // The same ready test is repeated after the loop because the loop also ends when
                // the poll limit is reached; reaching the limit without readiness is reported as
                // false.
                if (result.status != ResultStatus.OK || result.body.data[0].isGenerated != 3)
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57910) + result.status + result.body.data[0].isGenerated);
                    if (result.header.failures != null && result.header.failures.Count > 0)
                    {
                        BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57704) + result.header.failures[0].code + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57850) + result.header.failures[0].message + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(43240));
                    }
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57926), ex);
                return false;
            }
        }
        /// <summary>
        /// 发送获取报告连接URL地址的请求
        /// </summary>
        /// <param name="Bidaccount">账户信息</param>
        /// <param name="ReportId">报告ID</param>
        /// <param name="ReportFilePath">报告连接地址</param>
        /// <returns></returns>
        bool RequestReportFileUrl(DBKey Bidaccount, string ReportId, ref string ReportFilePath)
        {
            // Mirrors RequestReportId: a failed status or an empty URL returns false after
            // logging, and any exception is logged and returns false.
            try
            {
                ApiHeader apiheader = AppGlobal.GetAuthHeader(Bidaccount.Key.ToLong());
                ReportService reportservice = new ReportService(apiheader);
                ApiResult<getReportFileUrlResponseInfo> result = new ApiResult<getReportFileUrlResponseInfo>();
                result = reportservice.getReportFileUrl(ReportId);
                if (result.status != ResultStatus.OK)
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57970));
                    if (result.header.failures != null && result.header.failures.Count > 0)
                    {
                        BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57704) + result.header.failures[0].code + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57850) + result.header.failures[0].message + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(43240));
                    }
                    return false;
                }
                // Only the first data item's URL is used, and it is written to the caller's ref
                // variable before the empty check.
                ReportFilePath = result.body.data[0].reportFilePath;
                if (string.IsNullOrEmpty(ReportFilePath))
                {
                    BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57996));
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58018), ex);
                return false;
            }

        }
        /// <summary>
        /// 通过连接下载 数据 并插入本地数据库当前列表中返回
        /// </summary>
        /// <param name="ReportFilePath"></param>
        /// <returns></returns>
        bool DownloadReportFile(DateTime StartDate, DateTime EndDate, string ReportFilePath, string SavePath, ref List<MReportDay> ReportDayList)
        {
            // The report file is fetched with a plain GET on the URL that RequestReportFileUrl
            // returned.
            RequestParament request = new RequestParament(ReportFilePath, RequestMethod.Get);
            // Timeout value is 360 × 1000 = 360000 in the units RequestParament uses.
            request.TimeOut = 360 * 1000;
            request.Headers.Set(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58062), Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58096));
            // Requests HTTP/1.0 for the download.
            request.HttpwebVersion = System.Net.HttpVersion.Version10;
            request.ContentType = Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58132);
            request.Expect100Continue = true;
            try
            {
                // Two nested try blocks separate failures: the outer one covers the HTTP transfer,
                // the inner one covers parsing the saved file, and each logs its own message and
                // returns false.
                HttpWebRequest httpWebRequest = HttpRequestBase.GetHttpRequest(request);
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    // totalBytes and totalDownloadedByte are computed but never read for progress
                    // or validation here.
                    long totalBytes = httpWebResponse.ContentLength;
                    using (Stream st = httpWebResponse.GetResponseStream())
                    {
                        // FileMode.Create overwrites any file already at SavePath, so a leftover
                        // file from an earlier failed run is replaced.
                        using (FileStream so = new FileStream(SavePath, FileMode.Create))
                        {
                            long totalDownloadedByte = 0;
                            byte[] by = new byte[1024];
                            // Copies the response in 1024-byte chunks until Read returns 0, which
                            // signals end of stream.
                            int osize = st.Read(by, 0, (int)by.Length);
                            while (osize > 0)
                            {
                                so.Write(by, 0, osize);
                                osize = st.Read(by, 0, (int)by.Length);
                                totalDownloadedByte = osize + totalDownloadedByte;
                            }
                        }
                    }
                    // The response body is fully written to disk and the file stream closed before
                    // parsing starts, so the reader below sees the complete file.
                    httpWebResponse.Close();
                    try
                    {
                        MyCSVReader Read = new MyCSVReader();
                        // The file is decoded with a named code page rather than the default, so
                        // the text must match that encoding for the numeric columns to parse.
                        using (StreamReader sr = new StreamReader(SavePath, Encoding.GetEncoding(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(48008))))
                        {
                            // Maps a keyword id to the MReportDay already built for it, so several
                            // CSV rows for one keyword merge into a single record.
                            Dictionary<string, MReportDay> ExitsDic = new Dictionary<string, MReportDay>();
                            bool IsFirst = true;//判断是否是第一行 第一行字段 不作为数据插入
                            while (true)
                            {
                                string CurrentLine = sr.ReadLine();
                                // Reading stops at the first empty line or at end of file, so any
                                // rows after a blank line are ignored.
                                if (string.IsNullOrEmpty(CurrentLine))
                                {
                                    break;
                                }
                                string[] SplitLine = Read.GetReadLine(CurrentLine);
                                if (SplitLine == null && SplitLine.Length == 0) continue;
                                // The first non-empty line is treated as the header and skipped.
                                if (IsFirst) { IsFirst = false; continue; }
                                // A lookup is made only once the map holds at least one record;
                                // the first data row always creates a new record.
                                if (ExitsDic != null && ExitsDic.Count > 0)
                                {
                                    //这个分组是以 关键词Id的分类
                                    if (ExitsDic.ContainsKey(SplitLine[4]))
                                    {
                                        // The existing record is removed and re-added after its
                                        // totals change, so a merged keyword moves to the end of
                                        // ReportDayList instead of appearing twice.
                                        ReportDayList.Remove(ExitsDic[SplitLine[4]]);
                                        ExitsDic[SplitLine[4]].RImpression += SplitLine[6].ToLong();
                                        ExitsDic[SplitLine[4]].RClick += SplitLine[7].ToLong();
                                        ExitsDic[SplitLine[4]].RCost += SplitLine[8].ToDouble();
                                        // CTR is rebuilt from the summed totals as clicks × 100 /
                                        // impressions, rounded to 2 places, and is 0 when there
                                        // are no impressions. Example: 200 impressions, 4 clicks,
                                        // cost 6.0 plus 300 impressions, 6 clicks, cost 9.0 give
                                        // 500, 10, 15.0, so CTR = 10 × 100 / 500 = 2.00.
                                        ExitsDic[SplitLine[4]].RCtr = ExitsDic[SplitLine[4]].RImpression > 0 ? Math.Round(ExitsDic[SplitLine[4]].RClick.ToDouble() * 100 / ExitsDic[SplitLine[4]].RImpression, 2) : 0;
                                        // CPC is cost per click, 0 when there are no clicks; with
                                        // the totals above, 15.0 / 10 = 1.5.
                                        ExitsDic[SplitLine[4]].RCpc = ExitsDic[SplitLine[4]].RClick > 0 ? ExitsDic[SplitLine[4]].RCost / ExitsDic[SplitLine[4]].RClick : 0;
                                        ReportDayList.Add(ExitsDic[SplitLine[4]]);
                                        continue;
                                    }
                                }
                                MReportDay ReportDay = new MReportDay();
                                // The record id joins the formatted start date, the formatted end
                                // date and the keyword id text; GetLocalReportDays later searches
                                // with the same date prefix.
                                ReportDay.SetReportDayuuid(StartDate.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(39880)) + EndDate.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(39880)) + SplitLine[4]);
                                // Columns used: 1 account, 2 plan, 3 group, 4 keyword, 6
                                // impressions, 7 clicks, 8 cost, 9 CTR, 10 CPC; columns 0 and 5
                                // are not read.
                                ReportDay.SetAccountID(SplitLine[1].ToLong());
                                ReportDay.SetPlanID(SplitLine[2].ToLong());
                                ReportDay.SetGroupID(SplitLine[3].ToLong());
                                ReportDay.SetKeywordID(SplitLine[4].ToLong());
                                ReportDay.SetRImpression(SplitLine[6].ToLong());
                                ReportDay.SetRClick(SplitLine[7].ToLong());
                                ReportDay.SetRCost(SplitLine[8].ToDouble());
                                // The CTR column carries a percent sign, so only the text before
                                // '%' is parsed; a value without '%' makes IndexOf return -1,
                                // Substring throws, and the whole parse returns false.
                                ReportDay.SetRCtr(Math.Round(SplitLine[9].Substring(0, SplitLine[9].IndexOf('%')).ToDouble(), 2));
                                ReportDay.SetRCpc(SplitLine[10].ToDouble());
                                // Matches the reportType 14 requested in RequestReportId.
                                ReportDay.SetRType(14);//最大类型报表
                                ReportDay.SetRDateTime(DateTime.Now);
                                ReportDayList.Add(ReportDay);
                                // Keyed by the parsed keyword id so that later rows for the same
                                // keyword take the merge branch above.
                                ExitsDic[ReportDay.KeywordID.ToString()] = ReportDay;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58196), ex);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58218), ex);
                return false;
            }
            // The temporary CSV is deleted only on the success path; every return false above
            // leaves it on disk.
            if (File.Exists(SavePath))
                DirectoryHelper.DeleteFile(SavePath);
            return true;
        }
        /// <summary>
        /// 获取当前账户开始计算的时间到结束计算的时间的  下载关键词 统计数据
        /// </summary>
        /// <param name="Bidaccount"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        List<MReportDay> GetLocalReportDays(DBKey Bidaccount, DateTime StartDate, DateTime EndDate)
        {
            // Finds stored rows with a LIKE filter whose pattern starts with the same start-date
            // plus end-date text that DownloadReportFile and UpdateKeywordReports use to build
            // ids.
            SqlWhere where = new SqlWhere();
            where.Connection = ConnectionSign.And;
            where.Search = SearchSign.Like;
            where.ColumnName = Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58238);
            where.Value = StartDate.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(39880)) + EndDate.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(39880)) + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(6266);
            // An empty EReportDay array is passed as the last argument; the other optional
            // arguments are null.
            return BReportDayBase.GetList(Bidaccount, new List<SqlWhere>() { where }, null, null, null, new EReportDay[0]);
        }
        /// <summary>
        /// 查找当前账户的所有关键词
        /// </summary>
        /// <param name="Bidaccount"></param>
        /// <returns></returns>
        List<MBidKeyword> GetAccountKeywords(DBKey Bidaccount)
        {
            // Selects keywords with an equality filter on one column against the account key
            // parsed as a long.
            SqlWhere where = new SqlWhere();
            where.Connection = ConnectionSign.And;
            where.Search = SearchSign.Eq;
            where.ColumnName = Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58268);
            where.Value = Bidaccount.Key.ToLong();
            return BBidKeywordBase.GetList(Bidaccount, new List<SqlWhere>() { where }, null, null, null, null);
        }
        /// <summary>
        /// 将待更新的关键词置为 0 
        /// </summary>
        /// <param name="Bidaccount"></param>
        /// <param name="SetKeyWord"></param>
        void ResetKeywordReports(DBKey Bidaccount, List<MBidKeyword> SetKeyWord)
        {
            // Each model carries only the keyword id, the zeroed report fields and the update
            // time, with the matching Is… flags set, so the update writes just those fields for
            // every keyword of the account in one batch.
            List<MBidKeyword> keyvals = new List<MBidKeyword>();
            foreach (MBidKeyword item in SetKeyWord)
            {
                MBidKeyword model = new MBidKeyword();
                model.SetKeywordID(item.KeywordID);
                model.SetRCost(0);
                model.SetRClick(0);
                model.SetRImpression(0);
                model.SetRCpc(0);
                model.SetRCtr(0);
                model.SetUpdateTime(DateTime.Now);
                model.IsRCost = true;
                model.IsRClick = true;
                model.IsRImpression = true;
                model.IsRCpc = true;
                model.IsRCtr = true;
                model.IsUpdateTime = true;
                keyvals.Add(model);
            }
            // Runs before UpdateKeywordReports so that keywords missing from the new report end up
            // showing zeros instead of stale figures.
            BBidKeywordBase.Update(Bidaccount, keyvals, null, null);
        }
        /// <summary>
        /// 将获得的数据更新至关键词列表
        /// </summary>
        /// <param name="Bidaccount"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="TaskReportdayList"></param>
        void UpdateKeywordReports(DBKey Bidaccount, DateTime StartDate, DateTime EndDate, List<MReportDay> TaskReportdayList, bool IsInReport, bool IsCover)
        {
            //将数据更新至关键词列表 这些数据需要更新至显示

            List<MBidKeyword> keyvals = new List<MBidKeyword>();
            // Each report row becomes a keyword model carrying only its id, the five report
            // figures and the update time, with the matching Is… flags set so those fields are
            // written.
            foreach (MReportDay item in TaskReportdayList)
            {
                MBidKeyword model = new MBidKeyword();
                model.SetKeywordID(item.KeywordID);
                model.SetRCost(item.RCost);
                model.SetRClick(item.RClick);
                model.SetRImpression(item.RImpression);
                model.SetRCpc(item.RCpc);
                model.SetRCtr(item.RCtr);
                model.SetUpdateTime(DateTime.Now);
                model.IsRCost = true;
                model.IsRClick = true;
                model.IsRImpression = true;
                model.IsRCpc = true;
                model.IsRCtr = true;
                model.IsUpdateTime = true;
                keyvals.Add(model);
            }
            // Keyword figures are always written here, even when the report rows are not stored
            // below.
            BBidKeywordBase.Update(Bidaccount, keyvals, null, null);

            //将数据导入至本地数据库
            //当结束时间 不等于当前时间 才更新数据
            if (IsInReport && EndDate.Date != DateTime.Now.Date)
            {
                BReportDayBase.Insert(Bidaccount, TaskReportdayList, null, null);
                MReport Report = new MReport();
                // The report header id is the same start-plus-end date text that prefixes each row
                // id, tying the header to its rows.
                Report.SetReportuuid(StartDate.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(39880)) + EndDate.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(39880)));
                Report.SetAccountID(Bidaccount.Key.ToLong());
                Report.SetStartDate(StartDate);
                Report.SetEndData(EndDate);
                Report.SetCreateTime(DateTime.Now);
                Report.SetUpdateTime(DateTime.Now);
                Report.SetReportType(14);
                BReportBase.Insert(Bidaccount, Report);
            }
        }
        /// <summary>
        /// 更新关键词列表的进度条
        /// </summary>
        /// <param name="Bidaccount"></param>
        void ShowKeywordReports(DBKey Bidaccount)
        {

            // Progress counter that runs from 1 up to the keyword count, one step per keyword.
            int IgetCondiShow = 1;
            List<MBidKeyword> keyvals = new List<MBidKeyword>();
            //这个方法是加载当前账户中的关键词
            keyvals = GetAccountKeywords(Bidaccount);
            foreach (var item in keyvals)
            {
                // One UI event per keyword carries all five report figures and turns the report
                // display on.
                BidUpdateUIEvent evet = new BidUpdateUIEvent(EBidUpdateUIType.UpdateKeywordReportOrgin);
                evet.KeywordId = item.KeywordID;
                evet.RClick = item.RClick;
                evet.RCost = item.RCost;
                evet.RCpc = item.RCpc;
                evet.RCtr = item.RCtr;
                evet.RImpression = item.RImpression;
                evet.IsShowReport = true;
                //更新关键词的UI界面
                OperatorUI.UpdateUI(item, evet);
                //更新进度条
                ReportTask.Report(IgetCondiShow++, keyvals.Count, Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58290), null);
            }
            System.Threading.Thread.Sleep(200);
        }
        /// <summary>
        /// 开始更新下载操作
        /// </summary>
        /// <returns></returns>
        internal bool StartUpdate(DBKey Bidaccount, DateTime StartDate, DateTime EndDate, bool IsInReport, bool IsCover)
        {
            //当前账户的报告管理  

            try
            {
                // DownloadTaskHandler becomes the task body; the five values passed to Excute
                // below arrive in its Params array in the same order.
                ReportTask = CmdManager.CreateTaskCommand(Bidaccount, Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58290), DownloadTaskHandler);
                //如果该账户下 处于数据下载中或更新中 创建这个事件返回为空 反之则阻止在做操作
                if (ReportTask == null)
                {
                    // A null task means no task could be created for this account, so the user is
                    // told and nothing runs.
                    MessageDialog.Show(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(47050), Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(3150), MessageBoxButton.OK);
                    return false;
                }
                //该账户下 没有数据操作 没有操作 
                EditorProgressBar commandWindow = new EditorProgressBar(ReportTask, 500, false);
                // Sets the bar to 0 of 1 before the work starts, so the window opens with a
                // defined state.
                ReportTask.Report(0, 1, Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58312), null);
                ReportTask.Excute(Bidaccount, StartDate, EndDate, IsInReport, IsCover);
                // ShowDialog blocks this call until the progress window closes, so the method
                // returns after the window is dismissed.
                commandWindow.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // The error message is shown through the application dispatcher so the dialog is
                // created on the UI thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58290), Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(3150), MessageBoxButton.OK);
                }));
                BidBaiduClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// 开始下载
        /// 需要进度条用到的
        /// 需要 账户 开始计算的时间 结束计算的时间 
        /// </summary>
        /// <param name="SenderTask"></param>
        /// <param name="Params"></param>
        void DownloadTaskHandler(TaskCommand SenderTask, params object[] Params)
        {
            //是否完成当前操作
            bool IsComplate = false;
            try
            {
                // On cancel, Complate is called with null and the method returns, but because the
                // return sits inside the try block the finally block still runs and calls Complate
                // again with false.
                if (SenderTask.IsCancel)
                {
                    SenderTask.Complate(null, null, Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(47168));
                    return;
                }
                // The parameters are read by position in the order StartUpdate passed them:
                // account, start date, end date, IsInReport, IsCover; a different order or type
                // makes the casts throw into the catch below.
                DBKey Bidaccount = Params[0] as DBKey;
                DateTime StartDate = (DateTime)Params[1];
                DateTime EndDate = (DateTime)Params[2];
                bool IsInReport = (bool)Params[3];
                bool IsCover = (bool)Params[4];
                IsComplate = UpdateReports(Bidaccount, StartDate, EndDate, IsInReport, IsCover);
            }
            catch (Exception ex)
            {
                BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58340), ex);
                // Shown through the application dispatcher so the dialog is created on the UI
                // thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(60140), Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(3150), MessageBoxButton.OK);
                }));
            }
            finally
            {
                // Exactly one of these two completion calls runs after the try or catch, reporting
                // success only when UpdateReports returned true.
                if (IsComplate) SenderTask.Complate(true, null, Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(3558)); 
                else SenderTask.Complate(false, null, Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(3692)); 
            }
        }
        /// <summary>
        /// 开始更新
        /// </summary>
        /// <param name="Bidaccount">账户</param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="IsInReport">是否从接口下载报告并插入本地数据库中</param>
        /// <param name="IsCover"></param>
        /// <returns></returns>
        bool UpdateReports(DBKey Bidaccount, DateTime StartDate, DateTime EndDate, bool IsInReport, bool IsCover)
        {
            try
            {
                // ReportDayList starts empty and is filled either from local storage or by
                // DownloadReportFile through its ref parameter.
                List<MReportDay> ReportDayList = new List<MReportDay>();
                List<MBidKeyword> KeywordList = new List<MBidKeyword>();
                //1.观察账户是否有数据
                if (!IsInReport)
                {
                    //不更新返回目前已有的数据
                    ReportDayList = GetLocalReportDays(Bidaccount, StartDate, EndDate);
                }
                else
                {
                    //这里才连上API
                    string ReportId = string.Empty, reportFilePath = string.Empty;
                    // The save path is built before the report id is requested, so the id segment
                    // uses ReportId's value at this point, not the id returned below.
                    string SavePath = ManagerFile.CurrentUserDownAccountDataPath + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(47448) + Bidaccount.Key.ToLong() + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57850) + StartDate.Date.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(39880)) + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57850) + EndDate.Date.ToString(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(39880)) + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(57850) + ReportId + Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(48722);
                    ///b生成Id 涵盖自己制定的时间
                    if (!RequestReportId(Bidaccount, StartDate, EndDate, ref ReportId)) return false;
                    ///c.发送判断状态判断ID是否生成完毕
                    if (!WaitReportGenerated(Bidaccount, ReportId)) return false;
                    ///d.发送下载请求下载账户信息
                    if (!RequestReportFileUrl(Bidaccount, ReportId, ref reportFilePath)) return false;
                    if (!DownloadReportFile(StartDate, EndDate, reportFilePath, SavePath, ref ReportDayList)) return false;
                }
                //2.将当前账户关键词列表中的报告数据置为 0
                KeywordList = GetAccountKeywords(Bidaccount);
                ResetKeywordReports(Bidaccount, KeywordList);
                //3.更新数据至账户当前关键词列表
                if (ReportDayList != null && ReportDayList.Count > 0)
                    UpdateKeywordReports(Bidaccount, StartDate, EndDate, ReportDayList, IsInReport, IsCover);
                //4.更新界面与进度条
                ShowKeywordReports(Bidaccount);
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from the local read, reset, update or UI steps are logged here and
                // reported as false, which DownloadTaskHandler turns into a failed completion.
                BidBaiduClientLog.BidKeyword.Print.Error(Otm1kdUf42ONAfQUV6.vDj7mDwcowVSEqJ26g.lEsRC52AZY(58370), ex);
                return false;
            }
        }
    }
}
