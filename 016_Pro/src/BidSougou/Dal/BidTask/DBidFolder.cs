using Pro.BidSougou.Dal.BidData;

namespace Pro.BidSougou.Dal.BidTask
{
    /// <summary>
    /// Adds no members, so every data-access operation on bid folders comes unchanged from
    /// DBidFolderBase.
    /// </summary>
    public class DBidFolder : DBidFolderBase
    {
    }
}
