/*
 * Pairs one MQueue ranking request with the MLoginAccountTokenItem used for it. The queue item is
 * fixed at construction, while the login account can be set later.
 */
using System.Collections.Generic;
using Pro.BidSogou.BidManager.Model;

namespace Pro.BidSogou.Queue.ExportQueue
{
    internal class QueueAccountItem
    {
        private MQueue queueItem;
        private Pro.BidSogou.BidManager.Model.MLoginAccountTokenItem loginAccount;
        internal QueueAccountItem(MQueue queue)
        {
            this.queueItem = queue;
        }

        internal Pro.BidSogou.BidManager.Model.MLoginAccountTokenItem LoginAccount
        {
            get { return loginAccount; }
            set { loginAccount = value; }
        }

        internal MQueue QueueItem
        {
            get { return queueItem; }
        }
    }
}
