using System;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Bll
{
    /// <summary>
    /// One report to fetch or query: its kind, device and date range (both ends by date).
    /// </summary>
    public class CreateReportType
    {
        public DateTime start { get; set; }
        public DateTime end { get; set; }
        public Device device { get; set; }
        public BaiduEnum.ReportItemType type { get; set; }

        /// <summary>
        /// 报告日期范围的文字，如 2016-03-01至2016-03-07
        /// </summary>
        public string DataDesc
        {
            get { return start.ToString("yyyy-MM-dd") + "至" + end.ToString("yyyy-MM-dd"); }
        }
    }
}
