/*
 * Declares the account data class, which adds nothing to DAccountBase.
 */
namespace Pro.BidQH360.Dal.BidData
{
    public class DAccount : DAccountBase
    {
    }
}
