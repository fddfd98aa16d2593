/*
 * Fetches a daily ad-group query performance report from the Sogou report API for the configured
 * account and date range, and turns the downloaded CSV into an MRptSyn holding one MRptData per
 * data row. The credentials in Setting build the auth header. The report request then yields a
 * report id, the id yields a download path, and the file at that path is saved locally and parsed.
 * Failures along the way become a null result, except one path-lookup failure code, which yields
 * an empty report.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pro.ProjectInterfaces;

namespace Pro.ProSogou.Manager
{
    public class SogouReportSyn : AReportSyn
    {
        private string _accountID;
        private List<Pro.API.Baidu.Model.RealTimeResultType> realTimeRequestTypes;

        String csvFilePath = "";
        public SogouReportSyn(ISettingItem item, DateTime start, DateTime end)
            : base(item, start, end)
        {
        }

        public override MRptSyn ReportSyn()
        {
            try
            {
                MRptSyn report = null;
                Pro.API.Sogou.SogouAuthHeader header = new Pro.API.Sogou.SogouAuthHeader();
                header.Password = Setting.AccountPassword;
                header.Token = Setting.AccessToken;
                header.Username = Setting.AccountName;
                Pro.API.Sogou.Services.ServiceReport ser = new API.Sogou.Services.ServiceReport(header);
                String reportId = "";
                String reportPath = "";
                Pro.API.Sogou.ReportService.ReportRequestType reportTypes = new API.Sogou.ReportService.ReportRequestType();
                reportTypes.performanceData = new string[]  //搜索推广报告的下列统计数据域
                { "click", "cost", "impression", "cpc", "ctr" };
                reportTypes.startDate = StartDate;     //报告的开始日期
                reportTypes.endDate = EndDate;       //报告的结束日期
                reportTypes.unitOfTime = (int)Pro.API.Sogou.ReportService.UnitType.DAYILY;    //统计时间单位
                reportTypes.format = (int)Pro.API.Sogou.ReportService.FormatType.CSV;         //报告文件格式
                reportTypes.reportType = (int)Pro.API.Sogou.ReportService.ReportType.ADGROUPQUERY;        //报告类型
                reportTypes.platform = (int)Pro.API.Sogou.ReportService.SitePlatformType.ALL;//搜索平台
                // GetReportId fills reportId through the ref argument and reports success or
                // failure in the returned header; on failure report stays null, so the method
                // returns null.
                Pro.API.Sogou.Common.MyResHeader rhReportId = ser.GetReportId(reportTypes, ref reportId);
                //获取报告id
                if (!rhReportId.IsFail)
                {
                    Pro.API.Sogou.Common.MyResHeader rhReportPath = ser.GetReportPath(reportId, ref reportPath);
                    //获取报告路径
                    if (!rhReportPath.IsFail)
                    {
                        // GetFileFromUrl saves the file at reportPath under a "report" folder in
                        // the current working directory and returns the local path; if no file
                        // exists there, report stays null and null is returned.
                        string localFileFullPath =
                          Pro.Common.MyTools.GetFileFromUrl(Environment.CurrentDirectory + "\\report",
                          reportPath);
                        if (System.IO.File.Exists(localFileFullPath))
                        {
                            // The downloaded CSV is decoded as GB2312.
                            Encoding encoding = Encoding.GetEncoding("GB2312");
                            Pro.Common.ReadCSV read = new Pro.Common.ReadCSV();
                            report = new MRptSyn();
                            report.SDT = this.StartDate;
                            report.EDT = this.EndDate;
                            report.UID = Setting.AccountUuid;
                            report.ID = Setting.AccountID;
                            report.T = 2;
                            report.List = new List<MRptData>();
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(localFileFullPath, encoding))
                            {
                                // The first two lines are discarded without parsing; only the
                                // lines after them are read as data rows.
                                sr.ReadLine();
                                sr.ReadLine();
                                string strLine;
                                while ((strLine = sr.ReadLine()) != null)
                                {
                                    string[] list = read.GetReadLine(strLine);
                                    // Lines that ReadCSV splits into nothing are skipped rather
                                    // than stopping the loop.
                                    if (list == null || list.Length == 0)
                                    {
                                        continue;
                                    }
                                    MRptData data = new MRptData();

                                    // Columns are read by fixed position: 1 is the date, 3 cost, 4
                                    // CPC, 5 clicks, 6 impressions and 7 CTR. A value that fails
                                    // to parse throws, and the catch below then discards the whole
                                    // report instead of just that row.
                                    data.Date = DateTime.Parse(list[1]);
                                    data.Cost = Double.Parse(list[3]);
                                    data.CPC = Convert.ToDouble(list[4]);
                                    data.Click = int.Parse(list[5]);
                                    data.IMP = int.Parse(list[6]);
                                    // CTR arrives as a percentage, so "2.5%" is trimmed to "2.5"
                                    // and divided by 100 to give 0.025.
                                    data.CTR = Pro.Common.MyConvert.ToDouble(list[7].TrimEnd(new char[] { '%' })) / 100;
                                    report.List.Add(data);
                                }
                            }
                        }
                        return report;
                    }
                    else
                    {
                        // When the path lookup fails and its first failure code is 1025009, an
                        // empty report with the account and dates set is returned instead of null.
                        // Any other path failure leaves report null.
                        if (rhReportPath.failures != null && rhReportPath.failures.Count > 0 && rhReportPath.failures[0].code == 1025009)
                        {
                            report = new MRptSyn();
                            report.SDT = this.StartDate;
                            report.EDT = this.EndDate;
                            report.UID = Setting.AccountUuid;
                            report.ID = Setting.AccountID;
                            report.T = 2;
                            report.List = new List<MRptData>();
                        }
                    }
                }
                return report;
            }
            catch (Exception ex)
            {
                // Any exception is logged, and null is returned to the caller.
                Pro.Log.MyLog.Bll.Print.Error("Sogou报告获取失败", ex);
                return null;
            }
        }
    }
}
