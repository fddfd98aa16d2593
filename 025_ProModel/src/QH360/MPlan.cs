using System;
using Pro.Model.Enum;

namespace Pro.Model.QH360
{
    /// <summary>
    /// A 360 plan: its id and name, its run dates, the start date it had when loaded, and how it
    /// differs from the platform's (Tag).
    /// </summary>
    public class MPlan
    {
        public long CampaignId { get; set; }
        public string PlanName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime StartDateBackup { get; set; }
        public DateTime EndDate { get; set; }
        public QH360Enum.OnlineType Tag { get; set; }
    }
}
