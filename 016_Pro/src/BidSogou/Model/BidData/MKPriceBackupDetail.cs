using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MKPriceBackupDetail（关键词出价备份明细）。字段、赋值标记与变更通知都来自 MKPriceBackupDetailBase。
    /// </summary>
    public class MKPriceBackupDetail : MKPriceBackupDetailBase, INotifyPropertyChanged
    {
        public MKPriceBackupDetail()
        {
        }
    }
}
