/*
 * Extends MBidRKeywordRulesBase with two price values, MbPrice and PcPrice, each kept in a private
 * double and announced through the inherited NotifyPropertyChanged under the name produced by its
 * Properties member.
 */
using Pro.BidSogouEnum.Model.BidTaskRecord;
using System.ComponentModel;

using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    public class MBidRKeywordRules : MBidRKeywordRulesBase, INotifyPropertyChanged
    {
        private double mbPrice;
        public double MbPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return mbPrice; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { mbPrice = value; NotifyPropertyChanged(MBidRKeywordRules.Properties.MbPrice.ToString()); }
        }

        private double pcPrice;
        public double PcPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return pcPrice; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { pcPrice = value; NotifyPropertyChanged(MBidRKeywordRules.Properties.PcPrice.ToString()); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidRKeywordRules() : base() { }
    }

}
