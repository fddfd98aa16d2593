/*
 * Folder keyword model adding no members; its data and INotifyPropertyChanged members come from
 * MBidFolderKeywordBase.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidData
{
    public class MBidFolderKeyword : MBidFolderKeywordBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidFolderKeyword()
        {
        }
    }
}
