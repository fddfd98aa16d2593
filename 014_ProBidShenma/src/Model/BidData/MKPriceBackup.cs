using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词出价备份
    /// </summary>
    public class MKPriceBackup : MKPriceBackupBase, INotifyPropertyChanged
    {
    }
}
