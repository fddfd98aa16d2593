using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MKeywordDayReportDownloadedDate（已下载关键词日报的一天）。
    /// </summary>
    public class MKeywordDayReportDownloadedDate : MKeywordDayReportDownloadedDateBase, INotifyPropertyChanged
    {
    }
}
