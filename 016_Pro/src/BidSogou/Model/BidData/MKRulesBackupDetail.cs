using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MKRulesBackupDetail（出价规则备份明细）。
    /// </summary>
    public class MKRulesBackupDetail : MKRulesBackupDetailBase, INotifyPropertyChanged
    {
    }
}
