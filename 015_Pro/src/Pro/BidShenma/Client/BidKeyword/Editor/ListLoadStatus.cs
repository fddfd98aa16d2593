/*
 * Holds one mutable load status, which starts as NotBackup.
 */
using Pro.BidShenma.BidManager.Enum;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    public class ListLoadStatus
    {
        public EBackupStatus LoadStatus = EBackupStatus.NotBackup;
    }
}
