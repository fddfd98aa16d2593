/*
 * Holds the outcome of deleting one account: its ID, a success flag and a message.
 */
namespace Pro.BidQH360.Common
{
public class DeleteResult
{
	public long AccountID { get; set; }

	public bool Result { get; set; }

	public string Message { get; set; }
}
}
