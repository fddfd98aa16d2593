using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MIdea（创意）。字段、赋值标记与变更通知都来自 MIdeaBase。
    /// </summary>
    public class MIdea : MIdeaBase, INotifyPropertyChanged
    {
        public MIdea()
        {
        }
    }
}
