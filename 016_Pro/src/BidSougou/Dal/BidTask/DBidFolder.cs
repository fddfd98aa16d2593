/*
 * Exposes DBidFolderBase from BidData in the BidTask namespace, adding no members.
 */
using Pro.BidSogou.Dal.BidData;

namespace Pro.BidSogou.Dal.BidTask
{
    public class DBidFolder : DBidFolderBase
    {
    }
}
