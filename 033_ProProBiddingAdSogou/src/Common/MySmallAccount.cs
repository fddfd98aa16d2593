using System.Collections.Generic;

namespace Pro.ProBiddingAd.Sogou
{
    /// <summary>
    /// The Sogou small-traffic accounts (account names), as the keyword-bidding page loads them line by line.
    /// </summary>
    public static class MySmallAccount
    {
        /// <summary>The accounts loaded so far, by name.</summary>
        public static Dictionary<string, string> DicSmallAccounts = new Dictionary<string, string>();

        /// <summary>Adds one line of the list (trimmed; a blank or known name is skipped).</summary>
        public static void Append(string line)
        {
            string name = (line ?? string.Empty).Trim();
            if (name.Length == 0) return;
            lock (DicSmallAccounts)
            {
                if (!DicSmallAccounts.ContainsKey(name)) DicSmallAccounts.Add(name, name);
            }
        }
    }
}
