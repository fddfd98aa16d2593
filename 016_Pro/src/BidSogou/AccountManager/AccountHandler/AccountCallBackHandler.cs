/*
 * Gives the account callback its shape: it takes an AccountCallbackHandlerEvent and returns a
 * LoginResult.
 */
namespace Pro.BidSogou.AccountManager.AccountHandler
{
    public delegate LoginResult AccountCallBackHandler(AccountCallbackHandlerEvent callevent);
}
