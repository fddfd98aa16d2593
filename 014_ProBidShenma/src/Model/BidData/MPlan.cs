using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 推广计划
    /// </summary>
    public class MPlan : MPlanBase, INotifyPropertyChanged
    {

    }
}
