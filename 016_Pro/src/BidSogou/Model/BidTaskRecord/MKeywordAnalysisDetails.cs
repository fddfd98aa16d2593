/*
 * Declares MKeywordAnalysisDetails, which has no members besides a parameterless constructor
 * forwarding to MKeywordAnalysisDetailsBase, so every value and the change event come from that
 * base.
 */
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    using BidSogou.Model;
    using Pro.BidSogouEnum.Model.BidTaskRecord;
    using Pro.Common;

    public class MKeywordAnalysisDetails : MKeywordAnalysisDetailsBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordAnalysisDetails() : base() { }
        
    }
}
