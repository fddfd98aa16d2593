/*
 * Pairs an MQueue request with a login account; the queue is fixed when the object is built, while
 * the account is assigned afterwards.
 */
using Pro.BidQH360.BidManager.Model;
using System.Collections.Generic;

namespace Pro.BidQH360.BidManager.Model
{
    internal class QueueAccountContext
    {
        // Fields
        private MQueue queue;
        /// <summary>
        /// This stays null until the LoginAccount setter assigns it.
        /// </summary>
        private MLoginAccount loginAccount;

        // Methods
        internal QueueAccountContext(MQueue c)
        {
            this.queue = c;
        }

        internal MLoginAccount LoginAccount
        {
            get => this.loginAccount;
            set => this.loginAccount = value;
        }

        internal MQueue Queue => this.queue;
    }
}
