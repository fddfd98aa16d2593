using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MKPriceBackup（关键词出价备份）。字段、赋值标记与变更通知都来自 MKPriceBackupBase。
    /// </summary>
    public class MKPriceBackup : MKPriceBackupBase, INotifyPropertyChanged
    {
        public MKPriceBackup()
        {
        }
    }
}
