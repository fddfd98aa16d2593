/*
 * Adds no members to MDBVersionBase; it only restates the change-notification interface.
 */
using Pro.BidShenma.Model.BidReport;
namespace Pro.BidShenma.Model.BidTaskRecord
{
    public class MDBVersion : MDBVersionBase, System.ComponentModel.INotifyPropertyChanged
    {
    }
}
