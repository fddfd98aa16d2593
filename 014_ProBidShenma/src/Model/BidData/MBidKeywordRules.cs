using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词竞价规则
    /// </summary>
    public class MBidKeywordRules : MBidKeywordRulesBase, INotifyPropertyChanged
    {
    }
}
