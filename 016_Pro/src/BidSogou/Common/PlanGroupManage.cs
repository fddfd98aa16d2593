using System.Collections.Concurrent;
using Pro.Bidding.SQLite;

namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 表格索引共用的计划/推广组缓存：每个库里每个计划一项、计划下每个推广组一项（parent 指向计划）。
    /// </summary>
    public static class PlanGroupManage
    {
        private static readonly ConcurrentDictionary<string, DataCache> caches = new ConcurrentDictionary<string, DataCache>();

        /// <summary>
        /// 推广组的缓存项（groupId 小于 0 时为计划的缓存项），没有时新建。
        /// </summary>
        public static DataCache AddORGetCache(DBKey key, long planId, long groupId)
        {
            string db = key == null ? string.Empty : key.ToString();
            DataCache plan = caches.GetOrAdd(db + "|p|" + planId, k => new DataCache { id = planId });
            if (groupId < 0) return plan;
            return caches.GetOrAdd(db + "|g|" + planId + "|" + groupId, k => new DataCache { id = groupId, parent = plan });
        }
    }
}
