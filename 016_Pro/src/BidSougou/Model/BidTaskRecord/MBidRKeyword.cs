using Pro.BidSogouEnum.Model.BidTaskRecord;
using Pro.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;


namespace Pro.BidSogou.Model.BidTaskRecord
{
    //出价关键词。
    public class MBidRKeyword : MBidRKeywordBase, INotifyPropertyChanged
    {
        //创建【实例】。
        [MethodImpl(MethodImplOptions.NoInlining)]

        public MBidRKeyword()
        {
        }
    }
}
