/*
 * Declares a model type that adds nothing to MKeywordDayConvReportBase beyond a parameterless
 * constructor chaining to the base constructor.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidReport
{
    public class MKeywordDayConvReport : MKeywordDayConvReportBase, INotifyPropertyChanged
    {
        #region  构造函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayConvReport()
            : base()
        {
        }
        #endregion
    }
}
