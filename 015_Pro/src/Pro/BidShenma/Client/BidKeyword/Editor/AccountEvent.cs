/*
 * Defines the handler signature that receives an AccountEventArgs payload.
 */
namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// The first argument is the object raising the event.
    /// </summary>
    public delegate void AccountEventHandler(object sernder, AccountEventArgs args);
}
