using System;
using System.Collections.Generic;

namespace Pro.ProjectInterfaces
{
    /// <summary>
    /// The report sync of one account of a platform module: fetches the account's report for
    /// StartDate..EndDate (ReportSyn).
    /// </summary>
    public abstract class AReportSyn
    {
        protected AReportSyn(ISettingItem item, DateTime start, DateTime end)
        {
            Setting = item;
            StartDate = start;
            EndDate = end;
        }

        public ISettingItem Setting { get; private set; }
        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }

        /// <summary>
        /// The account's report, or null when it could not be fetched.
        /// </summary>
        public abstract MRptSyn ReportSyn();
    }

    /// <summary>
    /// One account's report of a period: its dates, the account (UID, ID), the platform kind (T)
    /// and the rows.
    /// </summary>
    public class MRptSyn
    {
        public DateTime SDT { get; set; }
        public DateTime EDT { get; set; }
        public string UID { get; set; }
        public string ID { get; set; }
        public int T { get; set; }
        public List<MRptData> List { get; set; } = new List<MRptData>();
    }

    /// <summary>
    /// One day of a report: cost, clicks, impressions, their rates and the conversions.
    /// </summary>
    public class MRptData
    {
        public DateTime Date { get; set; }
        public double Cost { get; set; }
        public int Click { get; set; }
        public int IMP { get; set; }
        public double CPC { get; set; }
        public double CPM { get; set; }
        public double CTR { get; set; }
        public int CNS { get; set; }
        public int PhCNS { get; set; }
        public int BrCNS { get; set; }
    }
}
