
/*
 * A concrete subclass that adds no members, so all its behaviour comes from DDBVersionBase.
 */
namespace Pro.BidQH360.Dal.BidData
{
    public class DDBVersion : DDBVersionBase
    {
        public DDBVersion()
        {
        }
    }
}
