using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MGroup（推广组）。字段、赋值标记与变更通知都来自 MGroupBase。
    /// </summary>
    public class MGroup : MGroupBase, INotifyPropertyChanged
    {
        public MGroup()
        {
        }
    }
}
