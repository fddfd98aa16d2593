/*
 * Gives account-event handlers their shape: a sender plus AccountEventArgs, returning nothing.
 */
namespace Pro.BidSogou.AccountManager
{
    public delegate void AccountEventHandler(object sernder, AccountEventArgs args);
}
