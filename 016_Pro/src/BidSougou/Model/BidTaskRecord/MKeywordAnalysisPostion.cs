using Pro.BidDBDaoSogou;
using Pro.BidSogouEnum.Model.BidTaskRecord;
using Pro.Common;
using System.ComponentModel;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    //关键词分析-命中-周期-时段的价格和排名
    public class MKeywordAnalysisPostion : MKeywordAnalysisPostionBase, INotifyPropertyChanged
    {
        //创建【实例】。
        [MethodImpl(MethodImplOptions.NoInlining)]

        public MKeywordAnalysisPostion()
        {
        }
    }
}
