using System.Xml.Serialization;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model;
using Pro.Common;


namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// MConvReportDate 表示转换日期报告信息 的摘要说明(为数据表BidData.ConvReportDate提供数据支持)。
    /// </summary>
    public class MConvReportDate : MConvReportDateBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 类的构造函数，使用默认值初始化各属性。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MConvReportDate()
        {
            
        }
        
    }
}
