/*
 * Declares DDBVersion, which adds no members and takes everything from DDBVersionBase.
 */
using Pro.BidShenma.Dal.BidReport;
namespace Pro.BidShenma.Dal.BidData
{
    public class DDBVersion : DDBVersionBase
    {
    }
}
