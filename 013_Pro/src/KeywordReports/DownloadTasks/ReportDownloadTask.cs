using Pro.BidQH360;
using Pro.BidQH360.AccountManager;
using System.Collections.Concurrent;
using Pro.Common;
using Pro.BidQH360.AccountManager.Report.Model;
using KeywordReports.ReportKinds;

namespace KeywordReports.DownloadTasks
{
    /// <summary>
    /// Plain mutable holder with no validation or locking; each getter returns exactly what the
    /// matching setter last stored, and unset fields keep their defaults (0, null). One task
    /// downloads one kind of report for one account, time slot, device and level.
    /// </summary>
    internal class ReportDownloadTask
    {
        long accountId;

        public long GetAccountId() => accountId;

        public void SetAccountId(long value) => accountId = value;

        TimeSlot slot;

        public TimeSlot GetSlot() => slot;

        public void SetSlot(TimeSlot value) => slot = value;

        /// <summary>
        /// Only member exposed as an auto-property; it is read and written directly rather than
        /// through Get/Set methods.
        /// </summary>
        public int device { get; set; }

        int level;

        public int GetLevel() => level;

        public void SetLevel(int value) => level = value;

        ReportKind reportKind;

        public ReportKind GetReportKind() => reportKind;

        public void SetReportKind(ReportKind value) => reportKind = value;
    }
}
