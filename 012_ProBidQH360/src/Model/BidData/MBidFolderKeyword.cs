/*
 * Adds nothing to MBidFolderKeywordBase; the constructor only runs the base constructor.
 */
using System.ComponentModel;
using System.Windows;

namespace Pro.BidQH360.Model.BidData
{
    public class MBidFolderKeyword : MBidFolderKeywordBase, INotifyPropertyChanged
    {
        public MBidFolderKeyword()
            : base()
        {
        }
    }
}
