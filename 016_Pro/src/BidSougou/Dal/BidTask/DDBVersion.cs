using Pro.BidSougou.Dal.BidData;

namespace Pro.BidSougou.Dal.BidTask
{
    /// <summary>
    /// Empty subclass; all local database version handling is inherited from DDBVersionBase.
    /// </summary>
    public class DDBVersion : DDBVersionBase
    {
    }
}
