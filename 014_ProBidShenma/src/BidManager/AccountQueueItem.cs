/*
 * Pairs one login account with one queue; both are set only by the constructor and read through
 * getters, so the pairing cannot change afterwards.
 */
namespace Pro.BidShenma.BidManager
{
  internal class AccountQueueItem
  {
    private Pro.BidShenma.BidManager.Model.MLoginAccount account;
    private Pro.BidShenma.BidManager.Model.MQueue queue;

    /// <summary>
    /// Arguments are stored without null checks, so either property may return null.
    /// </summary>
    internal AccountQueueItem(
      Pro.BidShenma.BidManager.Model.MLoginAccount account,
      Pro.BidShenma.BidManager.Model.MQueue queue)
    {
      this.account = account;
      this.queue = queue;
    }

    internal Pro.BidShenma.BidManager.Model.MLoginAccount Account
    {
      get
      {
        return this.account;
      }
    }

    internal Pro.BidShenma.BidManager.Model.MQueue Queue => this.queue;
  }
}
