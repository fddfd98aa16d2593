using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 竞价关键词
    /// </summary>
    public class MBidKeyword : MBidKeywordBase, INotifyPropertyChanged
    {
    }
}
