/*
 * Holds a three-level in-memory tree of account, plan and group records, each level keyed by a
 * long id, with a per-node LodingCompleted flag that starts false.
 */
using System.Collections.Concurrent;

namespace Pro.BidSogou.Common
{
    public class AccountCache
    {
        public long AccountId;
        public string AccountName;
        public int AccountState;
        public string AccountRegion;
        public bool LodingCompleted = false;
        /// <summary>
        /// Plans are keyed by long id and can be read and updated from several threads without
        /// outside locking.
        /// </summary>
        public ConcurrentDictionary<long, PlanCache> Plans = new ConcurrentDictionary<long, PlanCache>();
    }
    public class PlanCache
    {
        public long PlanId;
        public string PlanName;
        public int PlanState;
        public bool LodingCompleted = false;
        public string PlanRegion;
        public ConcurrentDictionary<long, GroupCache> Groups = new ConcurrentDictionary<long, GroupCache>();
    }
    public class GroupCache
    {
        public long GroupId;
        public string GroupName;
        public int GroupState;
        public bool LodingCompleted = false;
    }
}
