using System.Collections.Concurrent;
using Pro.Bidding.SQLite;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// One shared cache entry per plan and per group of a database, so grid rows of the same group point at
    /// the same entry (its parent being the plan's).
    /// </summary>
    public static class PlanGroupManage
    {
        private static readonly ConcurrentDictionary<string, DataCache> caches = new ConcurrentDictionary<string, DataCache>();

        public static DataCache AddORGetCache(DBKey key, long planId, long groupId)
        {
            string db = key == null ? string.Empty : key.ToString();
            DataCache plan = caches.GetOrAdd(db + "|p|" + planId, k => new DataCache { id = planId });
            if (groupId < 0) return plan;
            return caches.GetOrAdd(db + "|g|" + planId + "|" + groupId, k => new DataCache { id = groupId, parent = plan });
        }
    }
}
