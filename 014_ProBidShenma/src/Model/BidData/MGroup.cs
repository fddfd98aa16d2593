/*
 * Group model; its empty constructor leaves all state to MGroupBase.
 */
namespace Pro.BidShenma.Model.BidData
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	public class MGroup : MGroupBase, INotifyPropertyChanged
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MGroup() { }
	}
}
