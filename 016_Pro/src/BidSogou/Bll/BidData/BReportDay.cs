/*
 * Empty subclass, so its static helpers all come from BReportDayBase.
 */
namespace Pro.BidSogou.Bll.BidData
{
    public class BReportDay : BReportDayBase
    {
    }
}
