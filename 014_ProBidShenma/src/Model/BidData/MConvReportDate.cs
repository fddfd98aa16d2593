using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 转化报告已下载的日期
    /// </summary>
    public class MConvReportDate : MConvReportDateBase, INotifyPropertyChanged
    {
    }
}
