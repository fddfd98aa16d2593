
/*
 * A concrete subclass that adds no members, so all its behaviour comes from DGroupBase.
 */
namespace Pro.BidQH360.Dal.BidData
{
    public class DGroup : DGroupBase
    {
        public DGroup()
        {
        }
    }
}
