using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 自定义报告
    /// </summary>
    public class MCustomReport : MCustomReportBase, INotifyPropertyChanged
    {
    }
}
