/*
 * Backup tab record that adds an operation marker, preset to EBackupOpera.Default, plus the old
 * and new tab backup items and the selected keyword IDs, all of which start out null.
 */
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.AccountManager.Enum;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    public class MKTabBackup : MKTabBackupBase, INotifyPropertyChanged
    {
        public MKTabBackup() 
        {
            this.EOpera = EBackupOpera.Default;
        }

        public EBackupOpera EOpera { get; set; }
        public TabsBackupItem TabsBackupItem { get; set; }
        public NewTabsBackupItem NewTabsBackupItem { get; set; }
        /// <summary>
        /// 记录选择的关键词。
        /// </summary>
        public List<long> SelKeywordIds { get; set; }
    }
}
