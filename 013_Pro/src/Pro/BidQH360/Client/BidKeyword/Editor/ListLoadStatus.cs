/*
 * Wraps one EBackupStatus in a class, so holders share and update it by reference.
 */
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
	public class ListLoadStatus
	{
		public EBackupStatus LoadStatus;
	}
}
