using System.ComponentModel;
using Pro.BidShenma.BLL.Bid.Managers;
using Pro.Bidding.MainEntities;

namespace Pro.BidShenma.Model.BidTask
{
    /// <summary>
    /// Adds no members of its own; all state comes from MDBVersionBase, and it only declares
    /// INotifyPropertyChanged.
    /// </summary>
    public class MDBVersion : MDBVersionBase, INotifyPropertyChanged
    {       
    }
}
