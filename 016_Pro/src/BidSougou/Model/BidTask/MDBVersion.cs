/*
 * Version balance model that adds only an empty public constructor to what it inherits from its
 * base.
 */
using System.ComponentModel;

namespace Pro.BidSogou.Model.BidTask
{
	/// <summary>
	///     版本余额表
	/// </summary>
	public class MDBVersion : MDBVersionBase, INotifyPropertyChanged
	{
		public MDBVersion()
		{
		}
	}
}
