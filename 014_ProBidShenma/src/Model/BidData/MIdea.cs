/*
 * Idea model; its empty constructor leaves all state to MIdeaBase.
 */
namespace Pro.BidShenma.Model.BidData
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	public class MIdea : MIdeaBase, INotifyPropertyChanged
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MIdea() { }
	}
}
