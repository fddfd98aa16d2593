/*
 * Pairs one MLoginAccount with one MQueue. Both fields are set only by the constructor and exposed
 * through get-only properties, so the pairing cannot change after creation.
 */
using System.Collections.Generic;
using AccountQueueSessions;
using Pro.BidQH360.BidManager.Model;
namespace AccountQueueSessions
{
    internal class AccountQueueContext
    {
        private MLoginAccount loginAccount;
        private MQueue queue;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal AccountQueueContext(MLoginAccount loginAccount, MQueue queue)
        {
            // StartupState.Initialize runs on every construction, before either field is assigned.
            StartupState.Initialize();
            this.loginAccount = loginAccount;
            this.queue = queue;
        }

        /// <summary>
        /// Returns the account exactly as passed in, which may be null because the constructor does
        /// not check its arguments.
        /// </summary>
        internal MLoginAccount LoginAccount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return loginAccount;
            }
        }

        internal MQueue Queue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return queue;
            }
        }
    }
}
