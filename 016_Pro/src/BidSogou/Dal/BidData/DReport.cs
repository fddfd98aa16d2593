/*
 * A concrete data-access type for reports that inherits everything from DReportBase and adds only
 * a parameterless constructor.
 */
using Pro.BidSogou.Model.BidData;
namespace Pro.BidSogou.Dal.BidData
{
public class DReport : DReportBase
{
public DReport() { }
}
}
