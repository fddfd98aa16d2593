using Pro.BidSogou.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using Pro.BidSogou.CommonView;
using Pro.BidSogou.CommonView.PreviewView;
using Pro.BidSogou.HttpGetData;
using Pro.Bidding.SQLite;
using Pro.Extension;
using Pro.Extension.DbExtensions;
using Pro.Extension.SystemExtensions;
using Pro.Extension.ObserverExtensions;
using Pro.Extension.Properties;
using System.Windows;
using System.Windows.Forms;
using Pro.Bidding;
using Pro.BidSogou.CommonView.BottomRecordView;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// Adds no members of its own; state and behaviour come from MReportDayBase, and
    /// property-change notification is declared through INotifyPropertyChanged.
    /// </summary>
    public class MReportDay : MReportDayBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MReportDay()
        {
        }
    }

}
