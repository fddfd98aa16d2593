/*
 * Concrete report model that derives from MReportBase and declares INotifyPropertyChanged, adding
 * no members of its own.
 */
#region Using Directives

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Pro.Bidding;
using Pro.Bidding.Enum;

#endregion

namespace Pro.BidSogou.Model.BidData
{
    public class MReport : MReportBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MReport()
        {
        }
    }
}
