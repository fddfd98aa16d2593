using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 转化报告
    /// </summary>
    public class MConvReport : MConvReportBase, INotifyPropertyChanged
    {
    }
}
