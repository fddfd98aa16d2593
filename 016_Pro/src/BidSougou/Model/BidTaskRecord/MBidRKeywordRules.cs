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
    //出价关键词规则。
    public class MBidRKeywordRules : MBidRKeywordRulesBase, INotifyPropertyChanged
    {
        //创建【实例】。
        [MethodImpl(MethodImplOptions.NoInlining)]

        public MBidRKeywordRules()
        {
        }
    }
}
