/*
 * Declares no members of its own, so everything comes from DAccountBase.
 */
namespace Pro.BidShenma.Dal.BidData
{
    public class DAccount : DAccountBase
    {
    }
}
