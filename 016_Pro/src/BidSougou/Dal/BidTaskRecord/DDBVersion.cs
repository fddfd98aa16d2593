/*
 * Adds only an empty public constructor, inheriting everything else from DDBVersionBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DDBVersion
    /// </summary>	
    public class DDBVersion : DDBVersionBase
    {
        public DDBVersion()
        { }
    }
}
