namespace Pro.BidQH360.Model.BidData
{
	/// <summary>
	/// Idea
	/// </summary>
	public class MIdea : MIdeaBase
	{
		/// <summary>
		/// Adds nothing to MIdeaBase.
		/// </summary>
		public MIdea()
		{}      
	}
}
