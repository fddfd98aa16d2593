/*
 * Database version model; its constructor adds nothing beyond what MDBVersionBase supplies.
 */
namespace Pro.BidShenma.Model.BidData
{
	using Pro.BidShenma.Model.BidReport;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	public class MDBVersion : MDBVersionBase, INotifyPropertyChanged
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MDBVersion() { }
	}

}
