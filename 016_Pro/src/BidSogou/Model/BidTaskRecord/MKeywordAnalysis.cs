/*
 * Declares MKeywordAnalysis with no state of its own; its parameterless constructor just runs the
 * MKeywordAnalysisBase constructor, so all data lives in the base.
 */
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    using BidSogou.Model;
    using Pro.BidSogouEnum.Model.BidTaskRecord;
    using Pro.Common;

    public class MKeywordAnalysis : MKeywordAnalysisBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordAnalysis() : base() { }
    }
}
