using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词出价备份明细
    /// </summary>
    public partial class MKPriceBackupDetail : MKPriceBackupDetailBase, INotifyPropertyChanged
    {
    }
}
