/*
 * Declares DGroup, which adds no members and takes everything from DGroupBase.
 */
namespace Pro.BidShenma.Dal.BidData
{
    public class DGroup : DGroupBase
    {
    }
}
