
/*
 * Provides an instantiable subclass of DKeywordDayReportBase that adds no members of its own.
 */
namespace Pro.BidQH360.Dal.BidReport
{
    public class DKeywordDayReport : DKeywordDayReportBase
    {
        public DKeywordDayReport()
            : base()
        { }
    }
}
