using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Pro.API.QH360.Model;
using Pro.API.QH360.Model.CommonModel;
using Pro.Log;
using Pro.Model.Enum;
using Pro.Model.QH360;
using Level = Pro.API.QH360.MyEnum.Level;
using QH360ReportItemType = Pro.Model.Enum.QH360Enum.ReportItemType;

namespace Pro.Bll.Baidu
{
    /// <summary>
    /// 360报告中心的下载与导出：DownReport 读取报告数据（数据报告按关键词与日的行，地域报告按省份与日的行），
    /// WriteReport 按所选层级（及是否分日）汇总后写成 CSV 文件。
    /// </summary>
    public partial class BReportCenter
    {
        /// <summary>
        /// 1 stops a running download (the report centre's cancel button); it is set back to 0 before each new one.
        /// </summary>
        public static int IsCancel = 0;

        /// <summary>
        /// 报告只能取最近90天的数据
        /// </summary>
        private const int MaxReportDays = 90;

        private List<MReportApiCreative> reportIdeaList = new List<MReportApiCreative>();

        /// <summary>
        /// The data rows of the last DownReport (one per day and keyword).
        /// </summary>
        public List<MReportApiCreative> ReportIdeaList
        {
            get { return reportIdeaList; }
        }

        /// <summary>
        /// 下载报告数据；日期超出可取范围、取消或接口失败时为假。
        /// </summary>
        public bool DownReport(DateTime startDate, DateTime endDate, string path, Level level, QH360ReportItemType type, bool isDaily, bool isRegion)
        {
            reportIdeaList.Clear();
            regionList.Clear();
            if (WebAuthHeader == null)
            {
                MyLog.QH360.Print.Error(LogMsg.QH360报告报表下载失败 + " 账户未登录:" + ReportUser.AccountName);
                return false;
            }
            if (ValidateDate(startDate) || ValidateDate2(endDate) || startDate.Date > endDate.Date)
            {
                MyLog.QH360.Print.Error(LogMsg.QH360报告报表下载失败 + " 日期超出范围:" + startDate.ToShortDateString() + "-" + endDate.ToShortDateString());
                return false;
            }
            _Init(startDate, endDate, level, DataType.HistoryReport);
            DownItem item = new DownItem() { Type = ReportItemType.Regions, StartDate = startDate, EndDate = endDate, Level = level };
            if (isRegion)
            {
                _downRegionDetail(item);
                return IsCancel == 0;
            }
            return Creatives(item) && IsCancel == 0;
        }

        private bool Creatives(DownItem item)
        {
            try
            {
                int total, totalPage;
                Result count = WebAPI.creativeCount(item.StartDate, item.EndDate, item.Level.ToString(), item.IdList, out total, out totalPage);
                if (count.Failures != null)
                {
                    MyLog.QH360.Print.Error(LogMsg.QH360报告报表下载失败 + count.Failures.FirstOrDefault());
                    return false;
                }
                for (int page = 1; page <= totalPage && IsCancel == 0; page++)
                {
                    List<MReportApiCreative> rows;
                    Result result = WebAPI.creative(item.StartDate, item.EndDate, item.Level.ToString(), item.IdList, page, out rows);
                    if (result.Failures != null)
                    {
                        MyLog.QH360.Print.Error(LogMsg.QH360报告报表下载失败 + result.Failures.FirstOrDefault());
                        return false;
                    }
                    if (rows != null)
                    {
                        reportIdeaList.AddRange(rows);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error(LogMsg.QH360报告报表下载失败, ex);
                return false;
            }
        }

        /// <summary>
        /// 把最近一次下载的数据写成 CSV：地域报告按省份，数据报告按所选层级（账户、计划、推广组，
        /// 其余层级按关键词）；分日时每行多一列日期。
        /// </summary>
        public bool WriteReport(string path, QH360ReportItemType type, bool isDaily, bool isRegion)
        {
            if (IsCancel != 0)
            {
                return false;
            }
            try
            {
                ReportColumn names = new ReportColumn();
                List<ReportColumn.ExportColumns> keys = new List<ReportColumn.ExportColumns>() { ReportColumn.ExportColumns.accountName };
                List<KeyValuePair<string[], MReportDay>> rows;
                if (isRegion)
                {
                    keys.Add(ReportColumn.ExportColumns.region);
                    rows = Sum(regionList.Select(r => new KeyValuePair<string[], MReportDay>(new[] { r.province },
                        new MRegionReport() { Date = r.date, RegionName = r.province, Impression = r.views, Click = r.clicks, Cost = r.totalCost })), isDaily);
                }
                else
                {
                    int depth = Depth(type);
                    if (depth >= 1) keys.Add(ReportColumn.ExportColumns.planName);
                    if (depth >= 2) keys.Add(ReportColumn.ExportColumns.groupName);
                    if (depth >= 3) keys.Add(ReportColumn.ExportColumns.keyword);
                    rows = Sum(reportIdeaList.Select(r => new KeyValuePair<string[], MReportDay>(
                        new[] { r.campaignName, r.groupName, r.keyword }.Take(depth).ToArray(),
                        new MReportDay() { Date = r.date, Impression = r.views, Click = r.clicks, Cost = r.totalCost })), isDaily);
                }

                StringBuilder csv = new StringBuilder();
                List<string> header = new List<string>();
                if (isDaily) header.Add("日期");
                header.AddRange(keys.Select(names.GetColumnName));
                header.AddRange(new[] { ReportColumn.ExportColumns.impression, ReportColumn.ExportColumns.click, ReportColumn.ExportColumns.rctr,
                    ReportColumn.ExportColumns.cost, ReportColumn.ExportColumns.rcpc }.Select(names.GetColumnName));
                csv.AppendLine(string.Join(",", header.Select(Csv)));
                foreach (KeyValuePair<string[], MReportDay> row in rows)
                {
                    List<string> cells = new List<string>();
                    if (isDaily) cells.Add(row.Value.Date.ToString("yyyy-MM-dd"));
                    cells.Add(ReportUser.AccountName);
                    cells.AddRange(row.Key);
                    cells.Add(row.Value.Impression.ToString());
                    cells.Add(row.Value.Click.ToString());
                    cells.Add((row.Value.Ctr * 100).ToString("0.00") + "%");
                    cells.Add(row.Value.Cost.ToString("0.00"));
                    cells.Add(row.Value.Cpc.ToString("0.00"));
                    csv.AppendLine(string.Join(",", cells.Select(Csv)));
                }
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.WriteAllText(path, csv.ToString(), Encoding.UTF8);
                return true;
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error(LogMsg.QH360报告报表下载失败, ex);
                return false;
            }
        }

        /// <summary>
        /// How many name columns a report of this level has: 0 account, 1 plan, 2 group, 3 keyword
        /// (ideas, sublinks and search words are reported at the keyword rows the API gives).
        /// </summary>
        private static int Depth(QH360ReportItemType type)
        {
            switch (type)
            {
                case QH360ReportItemType.Account:
                case QH360ReportItemType.Create:
                    return 0;
                case QH360ReportItemType.Plan:
                case QH360ReportItemType.APlan:
                    return 1;
                case QH360ReportItemType.Group:
                case QH360ReportItemType.AGroup:
                    return 2;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Sums the rows per name (and per day when daily), ordered by day and name (by name alone when not daily).
        /// </summary>
        private static List<KeyValuePair<string[], MReportDay>> Sum(IEnumerable<KeyValuePair<string[], MReportDay>> rows, bool isDaily)
        {
            return rows.GroupBy(r => (isDaily ? r.Value.Date.Date.ToString("yyyyMMdd") : string.Empty) + "\u0001" + string.Join("\u0001", r.Key))
                .Select(g =>
                {
                    MReportDay sum = new MReportDay()
                    {
                        Date = g.First().Value.Date.Date,
                        Impression = g.Sum(r => r.Value.Impression),
                        Click = g.Sum(r => r.Value.Click),
                        Cost = g.Sum(r => r.Value.Cost)
                    };
                    sum.Ctr = sum.Impression == 0 ? 0 : (double)sum.Click / sum.Impression;
                    sum.Cpc = sum.Click == 0 ? 0 : sum.Cost / sum.Click;
                    return new KeyValuePair<string[], MReportDay>(g.First().Key, sum);
                })
                .OrderBy(r => isDaily ? r.Value.Date : DateTime.MinValue).ThenBy(r => string.Join("\u0001", r.Key), StringComparer.Ordinal)
                .ToList();
        }

        private static string Csv(string value)
        {
            value = value ?? string.Empty;
            return value.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }

    /// <summary>
    /// 报告中心写入日志的消息
    /// </summary>
    internal static class LogMsg
    {
        public const string QH360报告报表下载失败 = "QH360报告报表下载失败";
        public const string 下载QH360地域失败失败 = "下载QH360地域失败:";
        public const string 下载地域记录错误 = "下载地域记录错误";
    }
}
