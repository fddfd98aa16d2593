/*
 * Declares the delegate signature for handlers receiving a sender and AccountEventArgs.
 */
using Pro.BidQH360.AccountManager;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    public delegate void AccountEventHandler(object sernder,AccountEventArgs args);
     
}
