/*
 * Declares MDBVersion, which adds no members of its own to MDBVersionBase.
 */
using Pro.BidShenma.Model.BidReport;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidTask
{
    public class MDBVersion : MDBVersionBase, INotifyPropertyChanged
    {       
    }
}
