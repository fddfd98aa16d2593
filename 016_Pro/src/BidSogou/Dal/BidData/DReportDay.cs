/*
 * A concrete data-access type for daily reports that inherits everything from DReportDayBase and
 * adds only a parameterless constructor.
 */
using Pro.BidSogou.Model.BidData;
namespace Pro.BidSogou.Dal.BidData
{
public class DReportDay : DReportDayBase
{
public DReportDay() { }
}
}
