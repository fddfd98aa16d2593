/*
 * Extends the tab backup model with the backup operation to perform, the old- and new-format tab
 * backup items and the selected keyword IDs; a new instance starts at EBackupOpera.Default.
 */
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.AccountManager.Enum;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    public class MKTabBackup : MKTabBackupBase, INotifyPropertyChanged
    {        
        public EBackupOpera EOpera { get; set; }

        public TabsBackupItem TabsBackupItem { get; set; }

        public NewTabsBackupItem NewTabsBackupItem { get; set; }

        public List<long> SelKeywordIds { get; set; }

        public MKTabBackup()
        {
            this.EOpera = EBackupOpera.Default;
        }
    }
}
