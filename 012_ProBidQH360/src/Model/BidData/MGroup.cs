namespace Pro.BidQH360.Model.BidData
{
	/// <summary>
	/// Group
	/// </summary>
	public class MGroup : MGroupBase
	{
		/// <summary>
		/// Adds nothing to MGroupBase.
		/// </summary>
		public MGroup()
		{ }
	}
}
