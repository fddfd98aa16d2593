namespace Pro.BidShenma.Model.BidData
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	public class MDBVersion : MDBVersionBase, INotifyPropertyChanged
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MDBVersion() { }
	}

}
