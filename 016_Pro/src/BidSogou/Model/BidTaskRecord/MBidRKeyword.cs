/*
 * Declares MBidRKeyword as MBidRKeywordBase with no members added; its only code is a
 * parameterless constructor that calls the base constructor.
 */
using System.ComponentModel;
using System.Windows;

using Pro.Bidding;
using Pro.BidSogouEnum.Model;
using Pro.BidSogouEnum.Model.BidTaskRecord;

using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    public class MBidRKeyword : MBidRKeywordBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidRKeyword() : base() { }
    }

}
