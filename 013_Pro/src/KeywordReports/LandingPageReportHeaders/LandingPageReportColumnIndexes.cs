using Jw;
using Jw.Common;
using Pro.BidQH360;
using System.Collections.Concurrent;
using Pro.BidQH360.AccountManager.Report.Model;
using System.Windows;
using System.Windows.Controls;

namespace KeywordReports.LandingPageReportHeaders
{
    /// <summary>
    /// Column positions of the twenty-seven landing-page report headers, one per report property,
    /// each -1 until its header is found.
    /// </summary>
    internal class LandingPageReportColumnIndexes
    {
        /// <summary>
        /// Volatile orders individual reads and writes across threads but gives no atomic
        /// read-modify-write; concurrent updates such as AccountIdIndex++ can lose values, so use
        /// Interlocked.Increment or CompareExchange when several threads change one index.
        /// </summary>
        internal volatile int AccountIdIndex = -1;
        internal volatile int PlanIdIndex = -1;
        internal volatile int GroupIdIndex = -1;
        internal volatile int KeywordIdIndex = -1;
        internal volatile int IdeaIdIndex = -1;
        internal volatile int SearchwordIndex = -1;
        internal volatile int DeviceIndex = -1;
        internal volatile int ReportDateIndex = -1;
        internal volatile int ClickWxIndex = -1;
        internal volatile int ClickBtnWxIndex = -1;
        internal volatile int CopyWxIndex = -1;
        internal volatile int OpenWxIndex = -1;
        internal volatile int ScanWxIndex = -1;
        internal volatile int SubmitIndex = -1;
        internal volatile int PhoneIndex = -1;
        internal volatile int DownloadIndex = -1;
        internal volatile int RegisterIndex = -1;
        internal volatile int LoginIndex = -1;
        internal volatile int DialogueIndex = -1;
        internal volatile int CartIndex = -1;
        internal volatile int OrderIndex = -1;
        internal volatile int PaymentIndex = -1;
        internal volatile int SignupIndex = -1;
        internal volatile int ActivityIndex = -1;
        internal volatile int TConv1Index = -1;
        internal volatile int TConv2Index = -1;
        internal volatile int TConv3Index = -1;
    }
}
