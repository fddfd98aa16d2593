/*
 * Declares MReportDay as a subclass of MReportDayBase that also implements INotifyPropertyChanged,
 * adding only an empty constructor.
 */
using Pro.BidSogou.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using Pro.Bidding.SQLite;
using System.Windows;
using System.Windows.Forms;
using Pro.Bidding;

namespace Pro.BidSogou.Model.BidData
{
    public class MReportDay : MReportDayBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MReportDay()
        {
        }
    }

}
