/*
 * Runs report downloads for one account: a CSV export, a monthly Excel report built from a
 * template, and the list of earlier report records. The constructor builds a DBKey from the
 * account ID once. The history query and the plan-name lookups both use it. Each public download
 * method first adds the expected extension and checks that an existing target can be opened,
 * returning false if not. It then calls a private worker, and any exception from that worker also
 * becomes false. The monthly worker downloads 30 extra days before the range, copies the Month
 * template to the path, and fills three worksheets inside an ExcelPackage callback.
 */
using Pro.API.QH360.MyEnum;
using Pro.Bll.QH360;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.QH360;
using Pro.ProjectInterfaces;
using Pro.ProReportCenterQH360.Enum;
using Pro.ProReportCenterQH360.Model;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using Pro.PromotePlatformQH360;
using Pro.API.QH360;
using Pro.API.QH360.Model;
using OfficeOpenXml;
using Pro.API;
using BReportCenter = Pro.Bll.Baidu.BReportCenter;
using ReportItemType = Pro.Model.Enum.QH360Enum.ReportItemType;

namespace Pro.ProReportCenterQH360.Common
{
    /// <summary>
    /// 下载报告
    /// </summary>
    public class DownLoadReport
    {

        public MainControl reportControl;

        /// <summary>
        /// 用户数据
        /// </summary>
        private ISettingItem _user;
        /// <summary>
        /// Built once from the account ID with type ProReportCenterQH360. Every database read in
        /// this class goes through this key.
        /// </summary>
        DBKey adbKey;
        public DownLoadReport(ISettingItem user)
        {
            _user = user;
            adbKey = new DBKey() { Key = _user.AccountID.ToString(), Type = DBType.ProReportCenterQH360 };
        }

        public MReportItem ReportItem
        {
            set; get;
        }

        /// <summary>
        /// 完整下载过程
        /// </summary>
        /// <param name="path"></param>
        /// <param name="type"></param>
        /// <param name="timeStart"></param>
        /// <param name="timeEnd"></param>
        /// <returns></returns>
        public bool DownLoadExportFile(string path, ReportItemType type, Level level, DateTime timeStart, DateTime timeEnd, bool isRegion, bool isDaily)
        {
            try
            {
                //处理csv扩展名
                if (!path.ToLower().EndsWith(".csv"))
                {
                    // The check ignores case, so "Report.CSV" is kept as is and "report" becomes
                    // "report.csv".
                    path += ".csv";
                }

                //文件是否已存在
                if (File.Exists(path))
                {
                    // File.OpenRead throws if another process holds the file without read sharing.
                    // The catch below then reports it as in use and the download is not started.
                    using (FileStream fs = File.OpenRead(path))
                    {
                        fs.Close();   //文件是否占用
                    }
                }

            }
            catch (Exception ex)
            {
                MyLog.ProReportCenterQH360.Print.Error("文件正在使用，请关闭后重试");
                return false;
            }
            try
            {
                // The private worker takes isDaily before isRegion, the reverse of this method's
                // parameter order.
                return DownLoadReportFile(_user, path, timeStart, timeEnd, type, level, isDaily, isRegion);
            }
            catch (Exception ex)
            {
                // Any exception from the download or write step reaches the caller only as false.
                return false;
            }
        }

        /// <summary>
        /// Returns this account's saved report records, matched on Accountuuid and ordered newest
        /// UpdateTime first. Each row is mapped to an MReportItem inside the reader callback, so
        /// the list is complete once GetDataReader returns.
        /// </summary>
        public List<MReportItem> GetHistoryRecord()
        {
            List<MReportItem> returnList = new List<MReportItem>();
            BReport.GetDataReader(adbKey, new List<SqlWhere> {
               new SqlWhere(){ColumnName=EReport.Accountuuid.ToString(),Connection=ConnectionSign.And,Search=SearchSign.Equal,Value=_user.AccountUuid}
            }, new List<SqlSort> {
                new SqlSort() {ColumnName=EReport.UpdateTime.ToString(),Order=Order.Desc}
            }, null, null, reader =>
            {
                while (reader.Read())
                {
                    string remark = reader[EReport.remark.ToString()].ToString();
                    MReportItem m = new MReportItem();
                    // An analysis report's record names its template in remark (see SaveRecord).
                    if (remark != string.Empty) m.TemplateType = (ReportTemplateType)System.Enum.Parse(typeof(ReportTemplateType), remark);
                    m.reportUuid = reader[EReport.Reportuuid.ToString()].ToString();
                    m.accountName = _user.AccountName;
                    m.startDate = (DateTime)reader[EReport.StartDate.ToString()];
                    m.endDate = (DateTime)reader[EReport.EndData.ToString()];
                    // The report type is stored as a number and cast back to ReportItemType.
                    m.SearchType = (ReportItemType)Convert.ToInt16(reader[EReport.ReportType.ToString()]);
                    m.name = reader[EReport.FileName.ToString()].ToString();
                    // IsDaily is stored as a number: 0 gives false and any other value gives true.
                    m.isDaily = Convert.ToBoolean(Convert.ToInt16(reader[EReport.IsDaily.ToString()]));
                    m.lastModify = reader[EReport.UpdateTime.ToString()].ToString();
                    // Built from ToShortDateString, so its format follows the current culture.
                    m.dateRange = m.startDate.ToShortDateString() + "至" + m.endDate.ToShortDateString();

                    // name and fileName both come from the FileName column.
                    m.fileName = reader[EReport.FileName.ToString()].ToString();
                    // Despite its name, isRegion holds a ReportEnum read from RegionOrNormal.
                    // rDataType is derived from that value.
                    m.isRegion = (ReportEnum)Convert.ToInt16(reader[EReport.RegionOrNormal.ToString()]);
                    m.rDataType = ((ReportEnum)m.isRegion).GetAttachBinderData();

                    returnList.Add(m);
                }
            });
            return returnList;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="user"></param>
        /// <param name="path"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="type"></param>
        /// <param name="isDaily"></param>
        private bool DownLoadReportFile(ISettingItem user, string path, DateTime startDate, DateTime endDate, ReportItemType type, Level level, bool isDaily, bool isRegion)
        {
            // Wraps a single BReportCenter: it downloads the range to path, then writes the
            // report.
            BReportCenter iReport = new BReportCenter(user);
            bool downResult = iReport.DownReport(startDate, endDate, path, level, type, isDaily, isRegion);
            // WriteReport is on the left of &&, so it runs even when DownReport failed. The result
            // is true only when both succeed.
            downResult = iReport.WriteReport(path, type, isDaily, isRegion) && downResult;
            return downResult;
        }
        /// <summary>
        /// 下载月计划报告
        /// </summary>
        /// <param name="path"></param>
        /// <param name="timeStart">报告开始时间</param>
        /// <param name="timeEnd">报告结束时间</param>
        /// <returns></returns>
        public bool DownLoadTemplateMonthFile(string path, DateTime timeStart, DateTime timeEnd)
        {
            try
            {
                //处理xlsx扩展名
                if (!path.ToLower().EndsWith(".xlsx"))
                {
                    // Same normalisation as the CSV path: "plan" becomes "plan.xlsx" and
                    // "plan.XLSX" stays unchanged.
                    path += ".xlsx";
                }
                //文件是否已存在
                if (File.Exists(path))
                {
                    using (FileStream fs = File.OpenRead(path))
                    {
                        fs.Close();   //文件是否占用
                    }
                }

            }
            catch (Exception ex)
            {
                MyLog.ProReportCenterQH360.Print.Error("文件正在使用，请关闭后重试");
                return false;
            }
            try
            {
                // Calls the private overload below, which takes the user explicitly.
                return DownLoadTemplateMonthFile(_user, path, timeStart, timeEnd);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 下载月模版文件
        /// </summary>
        /// <param name="user"></param>
        /// <param name="path"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private bool DownLoadTemplateMonthFile(ISettingItem user, string path, DateTime startDate, DateTime endDate)
        {
            //下载报表数据
            BReportCenter center = new BReportCenter(user);
            // Downloads from 30 days before startDate through endDate, at account level and split
            // by day. The extra 30 days supply the "previous period" totals written to the
            // comparison sheet.
            bool downResult = center.DownReport(startDate.AddDays(-30), endDate, path, Level.Account, ReportItemType.Create, true, false);


            //对应模版初始化
            if (!ExcelHelper.InitReportTemplate(path, ReportTemplateType.Month))
            {
                // InitReportTemplate replaces any file already at path with the Month template.
                // All figures written below are read from center.ReportIdeaList.
                return false;
            }

            // WReportTemplate opens the copied workbook, runs this lambda on the package, and then
            // saves it.
            ExcelHelper.WReportTemplate(path, (package =>
            {

                // Per-day totals keyed by the date part alone, so several records on one day
                // collapse into one entry.
                Dictionary<DateTime, MReportApiCreative> reportDate = new Dictionary<DateTime, MReportApiCreative>();
                // Per-campaign totals, with separate previous-period (Pre*) and current-period
                // fields in one object.
                Dictionary<long, MMonthPlan> reportPlan = new Dictionary<long, MMonthPlan>();

                // Campaign IDs whose name was not found locally. Each ID is added at most once,
                // when its campaign first enters reportPlan.
                List<long> planIDS=new List<long>();

                MMonthAccount reportAccount = new MMonthAccount();
                // Named plans collected from the comparison sheet and reused for the monthly
                // ranking.
                List<MMonthPlan> monPlansNew=new List<MMonthPlan>();

                foreach (var item in center.ReportIdeaList)
                {
                    //按日分析数据
                    MReportApiCreative reportItem;
                    // The first record for a day is stored itself, and later records that day are
                    // added into that same object. For example, clicks of 3 then 5 leave the
                    // entry, and that list element, at 8.
                    if (reportDate.TryGetValue(item.date.Date, out reportItem))
                    {
                        reportDate[item.date.Date].clicks += item.clicks;
                        reportDate[item.date.Date].totalCost += item.totalCost;
                        reportDate[item.date.Date].views += item.views;
                    }
                    else
                    {
                        reportDate.Add(item.date.Date, item);
                    }

                    //分计划分析数据
                    if (item.date.Date < startDate.Date)
                    {
                        reportAccount.PreClick += item.clicks;
                        reportAccount.PreCost += item.totalCost;
                        reportAccount.PreImpression += item.views;

                        MMonthPlan planItem;
                        if (reportPlan.TryGetValue(item.campaignId, out planItem))
                        {
                            reportPlan[item.campaignId].PreClick += item.clicks;
                            reportPlan[item.campaignId].PreCost += item.totalCost;
                            reportPlan[item.campaignId].PreImpression += item.views;
                        }
                        else
                        {
                            MMonthPlan monPlanNew = new MMonthPlan();
                            monPlanNew.Planid = item.campaignId;
                            monPlanNew.PreClick += item.clicks;
                            monPlanNew.PreCost += item.totalCost;
                            monPlanNew.PreImpression += item.views;
                            //标记需要获取名字的planid
                            MPlan plan = BPlan.GetViewModel(adbKey, item.campaignId);
                            if (plan == null || string.IsNullOrEmpty(plan.PlanName))
                            {
                                planIDS.Add(item.campaignId);
                            }
                            else
                            {
                                monPlanNew.Planname = plan.PlanName;
                            }
                            reportPlan.Add(item.campaignId, monPlanNew);
                        }
                    }
                    else
                    {
                        // Same accumulation as the previous-period branch, but into the
                        // current-period fields.
                        reportAccount.Click += item.clicks;
                        reportAccount.Cost += item.totalCost;
                        reportAccount.Impression += item.views;

                        MMonthPlan planItem;
                        if (reportPlan.TryGetValue(item.campaignId, out planItem))
                        {
                            reportPlan[item.campaignId].Click += item.clicks;
                            reportPlan[item.campaignId].Cost += item.totalCost;
                            reportPlan[item.campaignId].Impression += item.views;
                        }
                        else
                        {
                            MMonthPlan monPlanNew = new MMonthPlan();
                            monPlanNew.Planid = item.campaignId;
                            monPlanNew.Click += item.clicks;
                            monPlanNew.Cost += item.totalCost;
                            monPlanNew.Impression += item.views;
                            //标记需要获取名字的planid
                            MPlan plan = BPlan.GetViewModel(adbKey, item.campaignId);
                            if (plan == null || string.IsNullOrEmpty(plan.PlanName))
                            {
                                planIDS.Add(item.campaignId);
                            }
                            else
                            {
                                monPlanNew.Planname = plan.PlanName;
                            }
                            reportPlan.Add(item.campaignId, monPlanNew);
                        }
                    }
                }

                //前剩余的planNames
                if (planIDS.Count > 0)
                {
                    QH360AuthHeader auth = null;
                    APIAccount accountApi = new APIAccount(auth);
                    // The auth header is obtained by account ID and used for the campaign lookup.
                    auth = PromotePlatformQH360.QH360Logon.GetAuthHeaderByUserID(user.AccountID);
                    APICampaign planApi = new APICampaign(auth);
                    List<QH360MCampaign> plans = new List<QH360MCampaign>();
                    // Fills plans by ref with the queued IDs. Returned names are applied only to
                    // campaigns already in reportPlan.
                    planApi.getInfoByIdList(planIDS.ToArray(), ref plans);
                    if (plans != null && plans.Count > 0)
                    {
                        foreach (QH360MCampaign p in plans)
                        {
                            MMonthPlan monPlanOld;
                            if (reportPlan.TryGetValue(p.id, out monPlanOld))
                            {
                                reportPlan[p.id].Planname = p.name;
                            }
                        }
                    }
                }

                //执行数据写入到Excel
                //1、按日数据
                var workSheetDate = package.Workbook.Worksheets["每日数据"];
                // Each sheet is looked up by name. A template without that sheet simply skips that
                // section.
                if (workSheetDate != null)
                {
                    int startLine = 2;
                    // Writes one row per calendar day from startDate to endDate inclusive,
                    // starting at row 2. Thirty days fill rows 2 to 31, and a day with no records
                    // gets zeros. Dates are written without zero padding.
                    for (DateTime dt = startDate; dt <= endDate; dt = dt.AddDays(1))
                    {
                        //2017-3-14
                        MReportApiCreative reportItem;
                        if (reportDate.TryGetValue(dt.Date, out reportItem))
                        {
                            workSheetDate.Cells[startLine, 1].Value = string.Format("{0}-{1}-{2}", dt.Year, dt.Month, dt.Day);
                            workSheetDate.Cells[startLine, 2].Value = reportItem.views;
                            workSheetDate.Cells[startLine, 3].Value = reportItem.clicks;
                            workSheetDate.Cells[startLine, 4].Value = reportItem.totalCost;
                        }
                        else
                        {
                            workSheetDate.Cells[startLine, 1].Value = string.Format("{0}-{1}-{2}", dt.Year, dt.Month, dt.Day);
                            workSheetDate.Cells[startLine, 2].Value = 0;
                            workSheetDate.Cells[startLine, 3].Value = 0;
                            workSheetDate.Cells[startLine, 4].Value = 0;
                        }
                        startLine++;
                    }

                }


                //2、环比分析
                var workSheetHuanBi = package.Workbook.Worksheets["环比分析"];
                if (workSheetHuanBi != null)
                {
                    DateTime preStart = startDate.AddDays(-30);
                    // For start date D, the previous window is D-30 through D-1. This is exactly
                    // the extra range downloaded above, so row 29 compares like with like against
                    // row 30.
                    DateTime preEnd = startDate.AddDays(-1);
                    //上30天
                    workSheetHuanBi.Cells[29, 1].Value = string.Format("{0}-{1}-{2}至{3}-{4}-{5} (上30天)", preStart.Year, preStart.Month, preStart.Day, preEnd.Year, preEnd.Month, preEnd.Day);
                    workSheetHuanBi.Cells[29, 2].Value = reportAccount.PreImpression;
                    workSheetHuanBi.Cells[29, 3].Value = reportAccount.PreClick;
                    workSheetHuanBi.Cells[29, 4].Value = reportAccount.PreCost;

                    workSheetHuanBi.Cells[30, 1].Value = string.Format("{0}-{1}-{2}至{3}-{4}-{5} (近30天)", startDate.Year, startDate.Month, startDate.Day, endDate.Year, endDate.Month, endDate.Day);
                    workSheetHuanBi.Cells[30, 2].Value = reportAccount.Impression;
                    workSheetHuanBi.Cells[30, 3].Value = reportAccount.Click;
                    workSheetHuanBi.Cells[30, 4].Value = reportAccount.Cost;

                    //添加计划数据
                    int startLine = 36;
                    // Plans still without a name after the API lookup are left off this sheet and
                    // off monPlansNew. Each row pairs previous and current values in columns 2/3,
                    // 5/6 and 8/9. Rows start at 36, in dictionary order.
                    foreach (var item in reportPlan.Values)
                    {
                        // monPlansNew is filled only here, so the monthly ranking below stays
                        // empty when this sheet is absent.
                        if (!string.IsNullOrEmpty(item.Planname))
                        {
                            workSheetHuanBi.Cells[startLine, 1].Value = item.Planname;
                            workSheetHuanBi.Cells[startLine, 2].Value = item.PreImpression;
                            workSheetHuanBi.Cells[startLine, 3].Value = item.Impression;
                            workSheetHuanBi.Cells[startLine, 5].Value = item.PreClick;
                            workSheetHuanBi.Cells[startLine, 6].Value = item.Click;
                            workSheetHuanBi.Cells[startLine, 8].Value = item.PreCost;
                            workSheetHuanBi.Cells[startLine, 9].Value = item.Cost;
                            startLine++;

                            //存入集合，当月分析使用
                            monPlansNew.Add(item);
                        }
                    }

                }


                // Sorts ascending by current-period Cost. Costs 50, 10, 30 become 10, 30, 50, so
                // the first ten rows below list the lowest-cost plans.
                monPlansNew.Sort((x, y) => x.Cost.CompareTo(y.Cost));

                //3、当月分析
                var workSheetDaYu = package.Workbook.Worksheets["当月分析"];
                if (workSheetDaYu != null)
                {
           
                    int startLine = 88;
                    // Writes at most ten rows from row 88, and fewer when there are fewer named
                    // plans.
                    for (int i = 0; i < 10 && i < monPlansNew.Count; i++)
                    {
                        workSheetDaYu.Cells[startLine, 1].Value = monPlansNew[i].Planname;
                        workSheetDaYu.Cells[startLine, 2].Value = monPlansNew[i].Impression;
                        workSheetDaYu.Cells[startLine, 3].Value = monPlansNew[i].Click;
                        workSheetDaYu.Cells[startLine, 4].Value = monPlansNew[i].Cost;
                        startLine++;
                    }
                }

            }));
            // Returns the download result. A failed template copy returns false earlier, but the
            // outcome of WReportTemplate is not part of this value.
            return downResult;

        }

    }
}
