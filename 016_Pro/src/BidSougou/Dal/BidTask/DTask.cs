using Pro.BidSougou.Dal.BidData;

namespace Pro.BidSougou.Dal.BidTask
{
    /// <summary>
    /// Declares nothing itself, so task data access behaves exactly as DTaskBase defines it.
    /// </summary>
    public   class DTask : DTaskBase
    {
    }
}
