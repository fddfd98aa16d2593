
/*
 * Provides an instantiable subclass of DDBVersionBase that adds no members of its own.
 */
namespace Pro.BidQH360.Dal.BidReport
{
    public class DDBVersion : DDBVersionBase
    {
        public DDBVersion()
            : base()
        { }
    }
}
