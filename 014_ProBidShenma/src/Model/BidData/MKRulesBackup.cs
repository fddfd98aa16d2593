/*
 * Holds a rule backup with its operation kind, temporary detail list and selected keyword ids.
 */
using Pro.BidShenma.AccountManager.Enum;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 规则备份对象
    /// </summary>
    public class MKRulesBackup : MKRulesBackupBase, INotifyPropertyChanged
    {
        
        public MKRulesBackup()
        {
            
            this.EOpera = EBackupOpera.Default;//初始化
        }
        public EBackupOpera EOpera { get; set; }
        /// <summary>
        /// Both lists stay null until assigned, because the constructor sets only EOpera.
        /// </summary>
        public List<MKRulesBackupDetail> TempRulesBackupDetails { get; set; }

        public List<long> SelKeywordIds { get; set; }
    }
}
