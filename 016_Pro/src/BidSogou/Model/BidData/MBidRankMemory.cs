using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MBidRankMemory（竞价排名记忆）。字段、赋值标记与变更通知都来自 MBidRankMemoryBase。
    /// </summary>
    public class MBidRankMemory : MBidRankMemoryBase, INotifyPropertyChanged
    {
        public MBidRankMemory()
        {
        }
    }
}
