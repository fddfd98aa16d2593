namespace Pro.BidQH360.Bll.Download
{
	/// <summary>
	/// Mutable holder pairing a 64-bit id with a name.
	/// </summary>
	public class TabMiddle
	{
		public long id
		{
			get;
			set;
		}

		/// <summary>
		/// Null until assigned, just as id starts at zero.
		/// </summary>
		public string name
		{
			get;
			set;
		}
	}
}
