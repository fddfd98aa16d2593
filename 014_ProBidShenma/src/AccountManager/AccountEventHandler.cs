namespace Pro.BidShenma.AccountManager
{
    // delegate for event
    public delegate void AccountEventHandler(object sernder, AccountEventArgs args);
}
