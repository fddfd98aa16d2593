using System;

namespace Pro.Model.QH360
{
    /// <summary>
    /// A downloaded 360 report of an account: its period, kind and file.
    /// </summary>
    public class MReport
    {
        public string Reportuuid { get; set; }
        public string Accountuuid { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndData { get; set; }
        public DateTime UpdateTime { get; set; }
        public long ReportType { get; set; }
        public string ReportName { get; set; }
        public bool IsDaily { get; set; }
        public string FileName { get; set; }
        public int RegionOrNormal { get; set; }
        public string remark { get; set; }
    }

    /// <summary>
    /// The columns of the report table: MReport's properties.
    /// </summary>
    public enum EReport
    {
        Reportuuid, Accountuuid, StartDate, EndData, UpdateTime, ReportType, ReportName, IsDaily, FileName, RegionOrNormal, remark
    }

    /// <summary>
    /// One day of a report: impressions, clicks, cost and their rates.
    /// </summary>
    public class MReportDay
    {
        public DateTime Date { get; set; }
        public long Impression { get; set; }
        public long Click { get; set; }
        public double Cost { get; set; }
        public double Ctr { get; set; }
        public double Cpc { get; set; }
    }
}
