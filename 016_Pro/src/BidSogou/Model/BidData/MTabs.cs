using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MTabs（关键词标签）。字段、赋值标记与变更通知都来自 MTabsBase。
    /// </summary>
    public class MTabs : MTabsBase, INotifyPropertyChanged
    {
        public MTabs()
        {
        }
    }
}
