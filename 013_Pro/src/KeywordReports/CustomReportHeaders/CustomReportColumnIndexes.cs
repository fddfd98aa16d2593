using Jw;
using System.Collections.Concurrent;
using Pro.BidQH360;
using Pro.Common;
using System.Windows.Controls;
using System.Windows;
using Pro.BidQH360.AccountManager;
using Jw.Common;
using Pro.BidQH360.AccountManager.Report.Model;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;


namespace KeywordReports.CustomReportHeaders
{
    /// <summary>
    /// Fifteen column positions of the custom-report headers, all starting at -1, so code reading
    /// them must treat -1 as unset rather than as a real column index. Column02, Column12 and
    /// Column13 are set from their headers but never read; BufferLength is neither set nor read.
    /// </summary>
    internal class CustomReportColumnIndexes
    {
        /// <summary>
        /// Volatile guarantees only that single reads and writes are seen by other threads;
        /// updating two fields together (two column indexes, say) is not atomic, and another thread may
        /// observe one changed without the other.
        /// </summary>
        internal volatile int ReportDateIndex = -1;
        internal volatile int Column02 = -1;
        internal volatile int PlanIdIndex = -1;
        internal volatile int BufferLength = -1;
        internal volatile int KeywordIdIndex = -1;
        internal volatile int UsefulConversationIndex = -1;
        internal volatile int SumConversationIndex = -1;
        internal volatile int UsefulCustomerIndex = -1;
        internal volatile int SumCustomerIndex = -1;
        internal volatile int MessageIndex = -1;
        internal volatile int SumMessageIndex = -1;
        internal volatile int Column12 = -1;
        internal volatile int Column13 = -1;
        internal volatile int DeviceIndex = -1;
        internal volatile int GroupIdIndex = -1;
    }
}
