
/*
 * Provides an instantiable subclass of DKeywordDayCustomReportBase that adds no members of its
 * own.
 */
namespace Pro.BidQH360.Dal.BidReport
{
    public class DKeywordDayCustomReport : DKeywordDayCustomReportBase
    {
        public DKeywordDayCustomReport()
            : base()
        { }
    }
}
