/*
 * Declares an internal two-member enum whose values start at 1.
 */
namespace Pro.BidQH360.Client.UI
{
    internal enum DataCategory
    {
        /// <summary>
        /// Zero, the default value, matches no member; Customer is 2.
        /// </summary>
        Conv = 1,
        Customer,
    }
}
