using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 未出价出词价格
    /// </summary>
    public class MNotBidKeywordPrice : MNotBidKeywordPriceBase, INotifyPropertyChanged
    {

    }
}
