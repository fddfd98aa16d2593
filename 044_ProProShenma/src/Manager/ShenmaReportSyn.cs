/*
 * Builds a Shenma account report for the configured account and date range and returns it as an
 * MRptSyn. ReportSyn runs the steps in a fixed order: it gets an auth header, asks for a report
 * with DownloadItemInfo to get a report id, and polls with DownloadData until the report is ready.
 * It then downloads the report to a new timestamped file and parses that CSV with
 * GetAccountReports. The id from the first step is the only link to the later steps. A failure at
 * any step gives null rather than a partial report.
 */
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Common;
using Pro.Log;
using Pro.ProjectInterfaces;
using Pro.PromotePlatformShenma;
using System;
using System.Collections.Generic;
using System.IO;

namespace Pro.ProShenma.Manager
{
    public class ShenmaReportSyn : AReportSyn
    {
        string _accountID;
        List<Pro.API.Baidu.Model.RealTimeResultType> realTimeRequestTypes;
        string csvFilePath = "";

        public ShenmaReportSyn(ISettingItem item, DateTime start, DateTime end)
            : base(item, start, end)
        {
        }

        /// <summary>
        /// Returns null in three cases: when the account has no auth header, when either download
        /// step reports failure, or when an exception is thrown, which is logged first.
        /// </summary>
        public override MRptSyn ReportSyn()
        {
            try
            {
                MRptSyn result = null;
                ReportingService apiReport = null;
                // The header is looked up by the setting's account ID; a null header ends the sync
                // before any report request is made.
                ShenmaAuthHeader authHeader = ShenmaLogon.GetAuthHeaderByUserID(this.Setting.AccountID);
                if (authHeader == null)
                { return null; }
                apiReport = new ReportingService(authHeader);
                //定义报告类型；
                List<ReportRequestType> itemList = new List<ReportRequestType>();
                ReportRequestType item = new ReportRequestType();
                // Both bounds use the yyyy-MM-dd format, and StartDate and EndDate come from the
                // base class constructor.
                item.startDate = StartDate.ToString("yyyy-MM-dd");
                item.endDate = EndDate.ToString("yyyy-MM-dd");

                item.idOnly = false;
                item.levelOfDetails = 2;
                item.reportType = 2;
                item.unitOfTime = 5;
                item.statRange = 2;
                itemList.Add(item);
                bool downloadStatus = false;
                long reportId = -1;
                // reportId starts at -1 and is filled through the ref parameter by getReport;
                // DownloadData needs it to poll for the task.
                downloadStatus = DownloadItemInfo(apiReport, item, ref reportId);
                if (downloadStatus == false)
                {
                    return null;
                }

                string ProDownDBRootPath = ProSystemConfig.ProDownAccountReportPath;
                if (!System.IO.Directory.Exists(ProDownDBRootPath))
                {
                    System.IO.Directory.CreateDirectory(ProDownDBRootPath);
                }
                // The file name is the local time in yyyyMMdd-HHmmss-fffff form, with five digits
                // of fractional seconds, so each run writes a new file.
                string customFilePath = Path.Combine(ProDownDBRootPath, DateTime.Now.ToString("yyyyMMdd-HHmmss-fffff"));

                downloadStatus = DownloadData(apiReport, customFilePath, item, reportId);
                if (downloadStatus == false)
                {
                    return null;
                }
                // The parsed result is returned as is, which may be null if the path is empty.
                result = GetAccountReports(customFilePath);

                return result;
            }
            catch (Exception E)
            {
                MyLog.Bll.Print.Error("神马报告获取失败", E);
                return null;
            }
        }
        /// <summary>
        /// 获取账户报告；
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        MRptSyn GetAccountReports(string fileName)
        {
            // The header fields are set before the path check, but an empty path still returns
            // null and not this empty report.
            MRptSyn _rptsyn = new MRptSyn();
            _rptsyn.SDT = StartDate;
            _rptsyn.EDT = EndDate;
            _rptsyn.ID = Setting.AccountID;
            _rptsyn.UID = Setting.AccountUuid;
            _rptsyn.T = 4;
            _rptsyn.List = new List<MRptData>();
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            // The file is read as GB2312 so that its Chinese header names compare equal to the
            // literals below.
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GB2312");
            Pro.Common.ReadCSV f = new ReadCSV();
            using (StreamReader sr = new StreamReader(fileName, encoding))
            {
                // The first non-empty line is treated as the header row; every later non-empty
                // line is treated as one data row.
                bool sourceStructureFlag = true;
                // Each slot holds the column index of one known header; a header that is missing
                // leaves its slot at 0, so that field reads column 0.
                int[] StructureFlag = new int[8];
                while (!sr.EndOfStream)
                {
                    string strLine = sr.ReadLine();
                    string[] aryLine = f.GetReadLine(strLine);
                    if (aryLine == null || aryLine.Length == 0)
                    {
                        continue;
                    }
                    int columnCount = 0;
                    if (sourceStructureFlag == true)
                    {
                        columnCount = aryLine.Length;
                        // Every column is checked against the known names; if a name repeats, the
                        // last matching column's index is kept.
                        for (int i = 0; i < columnCount; i++)
                        {
                            if (aryLine[i] == "时间")
                            { StructureFlag[0] = i; }
                            else if (aryLine[i] == "账户ID")
                            { StructureFlag[1] = i; }
                            else if (aryLine[i] == "账户")
                            { StructureFlag[2] = i; }
                            else if (aryLine[i] == "展现量")
                            { StructureFlag[3] = i; }
                            else if (aryLine[i] == "点击量")
                            { StructureFlag[4] = i; }
                            else if (aryLine[i] == "消费")
                            { StructureFlag[5] = i; }
                            else if (aryLine[i] == "点击率")
                            { StructureFlag[6] = i; }
                            else if (aryLine[i] == "平均点击价格")
                            { StructureFlag[7] = i; ;}
                        }
                        sourceStructureFlag = false;//构造完成
                    }
                    else
                    {
                        MRptData rpt = new MRptData();
                        rpt.Date = MyConvert.ToDateTime(aryLine[StructureFlag[0]]);
                        rpt.IMP = MyConvert.ToInt(aryLine[StructureFlag[3]]);
                        rpt.Click = MyConvert.ToInt(aryLine[StructureFlag[4]]);
                        rpt.Cost = MyConvert.ToDouble(aryLine[StructureFlag[5]]);
                        // The percent sign is trimmed and the value scaled to a fraction, so
                        // "2.5%" becomes 2.5 and then 0.025.
                        rpt.CTR = MyConvert.ToDouble(aryLine[StructureFlag[6]].TrimEnd('%')) / 100;
                        rpt.CPC = MyConvert.ToDouble(aryLine[StructureFlag[7]]);
                        _rptsyn.List.Add(rpt);
                    }
                }
                return _rptsyn;
            }
        }

        #region 神马下载

        /// <summary>
        /// Submits the report request and reports success only when the call's status is SUCCESS.
        /// reportId is reset to -1 first, so a thrown call leaves it at -1; the exception is logged
        /// and false is returned.
        /// </summary>
        bool DownloadItemInfo(ReportingService apiReport, ReportRequestType item, ref long reportId)
        {
            bool status = false;
            reportId = -1;
            Result result = null;

            try
            {
                result = apiReport.getReport<ReportRequestType>(item, ref reportId);
                if (result.Status != Pro.API.Shenma.MyEnum.ResultStatus.SUCCESS)
                {
                    status = false;
                }
                else
                {
                    status = true;
                }
                return status;
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Waits until the report task is FINISHED and then downloads it into customFilePath,
        /// creating the file's directory if needed. A non-success status, a failure entry, a
        /// timeout or an exception gives false.
        /// </summary>
        bool DownloadData(ReportingService apiReport, string customFilePath, ReportRequestType item, long reportId)
        {
            try
            {
                bool status = false;
                long taskId = 0;
                Result result = null;
                FileInfo fileInfo = new FileInfo(customFilePath);
                if (!fileInfo.Exists)
                {
                    if (!Directory.Exists(fileInfo.DirectoryName))
                    {
                        Directory.CreateDirectory(fileInfo.DirectoryName);
                    }
                }
                Pro.API.Shenma.MyEnum.ReportState reportState = Pro.API.Shenma.MyEnum.ReportState.WAITING;
                int attempts = 0;
                // Polls at most 600 times; a report not finished by then fails the download.
                do
                {
                    // Each poll waits three one-second sleeps, about 3 seconds in all, before
                    // asking for the task state.
                    for (int i = 0; i < 3; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                    result = apiReport.getTaskState(reportId, ref taskId, ref reportState);
                    // The poll stops at once if the call fails or if the response carries a
                    // non-null first failure entry.
                    if (result.Status != Pro.API.Shenma.MyEnum.ResultStatus.SUCCESS || (result.Res.failures != null && result.Res.failures[0] != null))
                    {
                        status = false;
                        return false;
                    }
                }
                while (reportState != Pro.API.Shenma.MyEnum.ReportState.FINISHED && ++attempts < 600);
                // The loop also ends when the attempt limit is reached, so the state is checked
                // again to tell a timeout from a finished report.
                if (reportState != Pro.API.Shenma.MyEnum.ReportState.FINISHED) return false;

                // taskId is the value filled by the last getTaskState call, not the report id.
                result = apiReport.download(taskId, customFilePath);
                if (result.Status != Pro.API.Shenma.MyEnum.ResultStatus.SUCCESS)
                {
                    status = false;
                    return false;
                }
                status = true;
                return status;
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error(ex);
                return false;
            }
        }
        #endregion
    }
}
