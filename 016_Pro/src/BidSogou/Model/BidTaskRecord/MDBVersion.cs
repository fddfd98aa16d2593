/*
 * Declares MDBVersion, adding nothing to MDBVersionBase beyond a parameterless constructor that
 * calls the base one.
 */
using Pro.BidSogouEnum.Model.BidTaskRecord;
using System.ComponentModel;

using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    public class MDBVersion : MDBVersionBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MDBVersion() : base() { }

    }
}
