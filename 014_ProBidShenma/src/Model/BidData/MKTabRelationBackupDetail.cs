using Pro.BidShenma.AccountManager.Backup;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词与标签管理关联Model
    /// </summary>
    public class MKTabRelationBackupDetail : MKTabRelationBackupDetailBase, INotifyPropertyChanged
    {
    }
}
