
/*
 * Provides an instantiable subclass of DKeywordDayConvReportBase that adds no members of its own.
 */
namespace Pro.BidQH360.Dal.BidReport
{
    public class DKeywordDayConvReport : DKeywordDayConvReportBase
    {
        public DKeywordDayConvReport()
            : base()
        { }
    }
}
