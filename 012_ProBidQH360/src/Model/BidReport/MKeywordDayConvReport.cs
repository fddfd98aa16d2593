/*
 * Adds nothing to MKeywordDayConvReportBase; its only member is an empty constructor, so every
 * property and behaviour comes from that base.
 */
namespace Pro.BidQH360.Model.BidReport
{
    /// <summary>
    /// 继承自：Pro.BidQH360.Model.BidReport.MKeywordDayConvReportBase 类
    /// 作用：可以直接在这个继承类中修改代码，比如增加删除一些属性和方法
    /// </summary>
    public class MKeywordDayConvReport : MKeywordDayConvReportBase, System.ComponentModel.INotifyPropertyChanged
    {
        public MKeywordDayConvReport()
        {            
        }
    }
}
