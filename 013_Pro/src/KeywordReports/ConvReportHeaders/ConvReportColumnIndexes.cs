namespace KeywordReports.ConvReportHeaders
{
    /// <summary>
    /// Column positions of the nine conversion-report headers; -1 marks a header not yet found.
    /// Column02, Column07 and Column08 are set from their headers but never read.
    /// </summary>
    internal class ConvReportColumnIndexes
    {
        /// <summary>
        /// Volatile makes each read and write visible across threads, but a read-then-write is
        /// still not atomic; use Interlocked for increments or compare-and-swap.
        /// </summary>
        internal volatile int ReportDateIndex = -1;
        internal volatile int Column02 = -1;
        internal volatile int PlanIdIndex = -1;
        internal volatile int GroupIdIndex = -1;
        internal volatile int KeywordIdIndex = -1;
        internal volatile int ConvIndex = -1;
        internal volatile int Column07 = -1;
        internal volatile int Column08 = -1;
        internal volatile int DeviceIndex = -1;
    }
}
