
/*
 * Provides an instantiable subclass of DKeywordDayLandingPageReportBase that adds no members of
 * its own.
 */
namespace Pro.BidQH360.Dal.BidReport
{
    public class DKeywordDayLandingPageReport : DKeywordDayLandingPageReportBase
    {
        public DKeywordDayLandingPageReport()
            : base()
        { }
    }
}
