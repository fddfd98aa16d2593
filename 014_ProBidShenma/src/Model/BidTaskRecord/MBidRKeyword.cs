/*
 * Adds no members to MBidRKeywordBase; it only restates the change-notification interface.
 */
namespace Pro.BidShenma.Model.BidTaskRecord
{
    public class MBidRKeyword : MBidRKeywordBase, System.ComponentModel.INotifyPropertyChanged
    {
    }
}
