/*
 * Fetches Baidu account performance reports and turns them into an MRptSyn record covering the
 * configured start and end dates. ReportSyn first builds one auth header per token in
 * TokenLibrary. It then builds a real-time request and hands both to GetRealTimeReportData, which
 * tries the headers in order until one returns data. DownloadReport follows a different path: it
 * requests a report id, polls its state, and saves the report file through GetFileFromUrl. The
 * header list and account id are instance state, so CreateAutherHeader must run before either path
 * uses them.
 */
using Pro.Common;
using Pro.Log;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.IO;
using Pro.API;
using Pro.API.Baidu.Model;
using Pro.API.Baidu;
using Pro.Bll.Baidu;
using Pro.API.Baidu.V4API;
using Device = Pro.GallaLor.Bll.Device;

namespace Pro.ProBaidu.Manager
{
    public class BaiduReportSyn : AReportSyn
    {
        /// <summary>
        /// Holds a professional-report request for DownloadReport; ReportSyn does not assign it.
        /// </summary>
        private ReportRequestType _reportRequest;
        private RealTimeAndPairRequestType _realTimeRequest;
        private string _accountID;
        /// <summary>
        /// One header per token, rebuilt on each ReportSyn call; every header shares the same
        /// account name and password.
        /// </summary>
        private List<BaiduAuthHeader> _headerList;

       
        /// <summary>
        /// Only passes the settings and date range to the base class; headers and requests are
        /// built later, in ReportSyn.
        /// </summary>
        public BaiduReportSyn(ISettingItem item, DateTime start, DateTime end) :
            base(item,start,end)
        {

        }
        /// <summary>
        /// Any exception from building headers or requests is logged and turned into a null result,
        /// so callers must treat null as failure. A null also comes back when no header yields
        /// data.
        /// </summary>
        public override MRptSyn ReportSyn()
        {
            try
            {
                CreateAutherHeader();

                // The device argument is the default value of Device, and it reaches the request
                // as (int)device.
                _realTimeRequest = GetRealTimeReportRequest(StartDate, EndDate, default(Device));
                return GetRealTimeReportData(_headerList, _realTimeRequest);
            }
            catch (Exception e)
            {
                MyLog.Windows.Print.Error("Baidu报告获取失败", e);
                return null;
            }
        }
        /// <summary>
        /// Leaves _headerList empty if TokenLibrary.Tokens is empty, and then GetRealTimeReportData
        /// returns null without calling the service.
        /// </summary>
        private void CreateAutherHeader()
        {
            _headerList = new List<BaiduAuthHeader>();
            BaiduAuthHeader authHeader;
            foreach (var token in TokenLibrary.Tokens)
            {
                authHeader = new BaiduAuthHeader()
                {
                    AccessToken = "",
                    Password = Setting.AccountPassword,
                    Target = "",
                    Token = token,
                    Username = Setting.AccountName
                };
                _headerList.Add(authHeader);
            }

            _accountID = Setting.AccountID;
        }
        /// <summary>
        /// Returns true only when a report file was saved; outFilePath is then its path, and on
        /// every failure it is an empty string.
        /// </summary>
        private bool DownloadReport(List<BaiduAuthHeader> list, ReportRequestType item, ref string outFilePath)
        {
            outFilePath = "";
            string reportId = string.Empty;
            Result result = null;
            V4_ReportService reportService = null;


            try
            {
                // Stops at the first header whose id request succeeds, so reportService afterwards
                // is bound to that header for all the state and URL calls below.
                foreach (var header in list)
                {
                    reportService = new V4_ReportService(header);

                    result = reportService.getProfessionalReportId(item, ref reportId);

                    if (result.Successed)
                    {
                        break;
                    }
                }



                // A missing report id after trying every header ends the download as a failure.
                if (string.IsNullOrEmpty(reportId)) return false;

                int state = 0;
                string reportUrl = string.Empty;
                int retryCount = 0;

                do
                {
                    // retryCount runs from 0 to 600 before this break fires, which allows 601
                    // state polls. Each poll waits about 3.1 seconds, so the whole wait is capped
                    // at roughly 31 minutes.
                    if (retryCount > 600)
                    {
                        break;
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        Thread.Sleep(1000);
                    }

                   
                    // A failed state query aborts at once rather than retrying. The loop ends only
                    // when the state reaches 3 or the retry cap is hit.
                    result = reportService.getReportState(reportId, ref state);
                    if (!result.Successed)
                    {
                        return false;
                    }
                    Thread.Sleep(100);

                    retryCount ++;
                 
                } while (state != 3);
               

                // This catches the case where the loop ended on the retry cap, not on state 3.
                if (state != 3)
                {
                    return false;
                }

                result = reportService.getReportFileUrl(reportId, ref reportUrl);
                if (!result.Successed)
                {
                    return false;
                }


                // The file is saved under ProSynaReportPath, then the account id, then
                // accountReport, with the report id in its file name.
                string zipPath = Pro.Common.ProSystemConfig.ProSynaReportPath;
                zipPath = Path.Combine(zipPath, _accountID);
                zipPath = Path.Combine(zipPath, "accountReport");
                if (!Directory.Exists(zipPath))
                {
                    Directory.CreateDirectory(zipPath);
                }
                string zipFile = Path.Combine(zipPath, "account_report_" + reportId);

                // With needCompression false, nothing is unpacked. A non-empty return just means
                // the download itself completed.
                string existStr = GetFileFromUrl(zipFile, reportUrl, false);
                if (string.IsNullOrEmpty(existStr))
                {
                    MyLog.Windows.Print.Info("报告文件下载失败");
                    return false;
                }

                outFilePath = zipFile;

                return true;
            }
            catch (Exception e)
            {
                // A WebException rethrown by GetFileFromUrl also lands here and is turned into
                // false.
                MyLog.Windows.Print.Error("DownloadReport:", e);
                outFilePath = "";
                return false;
            }
        }
        /// <summary>
        /// Filled by getRealTimeData through a ref argument. It lives as a field, so the value
        /// outlives each call.
        /// </summary>
        private List<RealTimeResultType> realTimeRequestTypes;
        private MRptSyn GetRealTimeReportData(List<BaiduAuthHeader> list, RealTimeAndPairRequestType realTimeRequest)
        {
            string realTimeReportInStr = string.Empty;
            Result result = null;
            V4_ReportService reportService = null;
            MRptSyn syn = null;
          
            try
            {

                // Headers are tried in order. A header with reported failures, no rows, or an
                // exception passes control to the next one.
                foreach (var header in list)
                {
                    try
                    {
                        
                        reportService = new V4_ReportService(header);

                        result = reportService.getRealTimeData(realTimeRequest, ref realTimeRequestTypes);
                        // The logged message comes from the first failure entry only.
                        if (result.Res.failures != null && result.Res.failures.Count() > 0)
                        {
                            MyLog.Baidu.Print.Error("获取百度报告数据getRealTimeData失败"+result.Failures[0].message, null);
                            continue;
                        }

                        if (realTimeRequestTypes == null) continue;
                        syn = new MRptSyn();
                        syn.SDT = StartDate;
                        syn.EDT = EndDate;
                        syn.UID = Setting.AccountUuid;
                        syn.ID = Setting.AccountID;
                        // T is fixed at 1 for every record this method builds.
                        syn.T = 1;
                        syn.List = new List<MRptData>();
                        foreach (var item in realTimeRequestTypes)
                        {
                            MRptData data = new MRptData();
                            // kpis is read by position, matching the order of performanceData in
                            // GetRealTimeReportRequest: indices 0 to 8 are cost, click,
                            // impression, cpc, cpm, ctr, conversion, phoneConversion and
                            // bridgeConversion. Changing that array means changing these indices
                            // too.
                            data.Cost = Convert.ToDouble(item.kpis[0]);
                            data.Click = MyConvert.ToInt(item.kpis[1]);
                            data.IMP = MyConvert.ToInt(item.kpis[2]);
                            data.CPC = Convert.ToDouble(item.kpis[3]);
                            data.CPM = Convert.ToDouble(item.kpis[4]);
                            data.CTR = Convert.ToDouble(item.kpis[5]);
                            data.CNS = Convert.ToInt32(item.kpis[6]);
                            data.PhCNS = Convert.ToInt32(item.kpis[7]);
                            data.BrCNS = Convert.ToInt32(item.kpis[8]);
                            data.Date = Convert.ToDateTime(item.date);
                            syn.List.Add(data);
                        }
                        // The first header that produces data wins, and the remaining headers are
                        // not tried.
                        break;
                      
                    }
                    catch (Exception e)
                    {
                        MyLog.Baidu.Print.Error("获取BaiduReportSyn失败GetRealTimeReportData", e);
                        // Clearing syn keeps a half-built record from being returned if mapping
                        // fails partway through.
                        syn = null;
                    }
                }
               
            }
            catch (Exception e)
            {
                MyLog.Windows.Print.Error("DownloadReport:", e);
                return null;
            }
            // Returns null when every header failed or the list was empty.
            return syn;
        }
        /// <summary>
        /// Returns "" when the URL is empty, a non-web error occurs, or decompression fails. A
        /// WebException is not caught here; it goes back to the caller after the request is
        /// aborted.
        /// </summary>
        private string GetFileFromUrl(string saveFilePath, string url, bool needCompression)
        {
            if (string.IsNullOrEmpty(url))
            {
                return "";
            }

            HttpWebRequest request = null;
            try
            {


                request = (HttpWebRequest)HttpWebRequest.Create(url);
                // Setting Proxy to null sends the request directly instead of through the system
                // proxy.
                request.Proxy = null; //代理屏蔽

                request.Headers.Set("Accept-Encoding", "gzip");
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        // FileMode.Create overwrites any existing file at the same path.
                        using (FileStream localFileStream = new FileStream(saveFilePath,
                                                                           FileMode.Create))
                        {
                            // The body is copied in 512-byte chunks until Read returns 0, which
                            // marks the end of the stream.
                            byte[] byteBuffer = new byte[512];
                            int bytesRead = 0;
                            bytesRead =
                                responseStream.Read(byteBuffer, 0, 512);
                            while (bytesRead > 0)
                            {
                                localFileStream.Write(byteBuffer, 0, bytesRead);
                                bytesRead =
                                    responseStream.Read(byteBuffer,
                                                        0, 512);
                            }
                        }
                    }

                    response.Close();
                }
            }
            catch (Exception e)
            {
                if (request != null)
                {
                    request.Abort();
                    request = null;
                }

                if (e is WebException)
                {
                    throw e;
                }

                MyLog.Windows.Print.Error("下载文件失败:", e);
                return "";
            }

            // The result path swaps ".zip" for ".csv", so "x/r.zip" becomes "x/r.csv". A path
            // without ".zip" comes back unchanged.
            string fileStr = saveFilePath.Replace(".zip", ".csv");

            if (needCompression)
            {
                try
                {
                    // Unpacks the saved gzip file into the .csv path, and returns "" if that step
                    // reports failure.
                    bool tmpBool = MyCompression.UnMakeGZipFile(saveFilePath, fileStr);
                    if (!tmpBool)
                    {
                        return "";
                    }
                }
                catch (Exception e)
                {
                    MyLog.Windows.Print.Info("解压失败" + e);
                    return "";
                }
            }

            return fileStr;
        }
        private string csvFilePath = "";
        
        /// <summary>
        /// Builds the request sent to getProfessionalReportId. It uses the same nine metrics,
        /// detail level 2 and report type 2 as the real-time request.
        /// </summary>
        private ReportRequestType GetReportRequest(DateTime start, DateTime end, Device device)
        {
            try
            {
                return new ReportRequestType()
                {
                    startDate = start.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    endDate = end.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    levelOfDetails = 2,
                    performanceData = new string[] { "cost","click","impression","cpc","cpm","ctr","conversion","phoneConversion","bridgeConversion"},  
                    reportType = 2,
                    device = (int)device,
                };
            }
            catch (Exception e)
            {
                MyLog.Baidu.Print.Error("设置BaiduReport的Authheader失败", e);
                return null;
            }
        }

        /// <summary>
        /// Unlike GetReportRequest, this request also sets unitOfTime to 5. Both dates are
        /// formatted down to milliseconds.
        /// </summary>
        private RealTimeAndPairRequestType GetRealTimeReportRequest(DateTime start, DateTime end, Device device)
        {
            try
            {
                //构造实时数据请求
                return new RealTimeAndPairRequestType()
                {
                    startDate = start.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    endDate = end.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    levelOfDetails = 2,
                    performanceData = new string[] { "cost", "click", "impression", "cpc", "cpm", "ctr", "conversion", "phoneConversion", "bridgeConversion" },
                    reportType = 2,
                    unitOfTime=5,
                    device = (int)device,
                };
            }
            catch (Exception e)
            {
                MyLog.Baidu.Print.Error("设置BaiduReport的GetRealTimeReportRequest失败", e);
                return null;
            }
        }

    }
}
