using Pro.BidQH360.AccountManager.Enum;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// 引擎规则备份属性更改实验
    /// </summary>
    public class MKRulesBackup : MKRulesBackupBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public EBackupOpera EOpera { set; get; }
        /// <summary>
        /// 备份需要进行更新的引擎规则
        /// </summary>
        public List<MKRulesBackupDetail> TempRulesBackupDetails { set; get; }
        /// <summary>
        /// 移动关键词时
        /// </summary>
        public List<long> SelKeywordIds { set; get; }
        /// <summary>
        /// 扩展列 Ext1 (the table column that GetInsertCommandDetails, which nothing runs, writes)
        /// </summary>
        public string Ext1 { set; get; }

        /// <summary>
        /// Only EOpera is set here; TempRulesBackupDetails and SelKeywordIds stay null until
        /// assigned, so callers must check for null before reading them.
        /// </summary>
        public MKRulesBackup()
        {
            // A new backup begins with the default operation until a caller picks another.
            EOpera = EBackupOpera.Default;
        }
    }
}
