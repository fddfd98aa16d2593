/*
 * Keeps process-wide caches of plan and group state objects keyed by their ids, and each
 * dictionary is locked on itself so callers on different threads never touch it at the same time.
 * The setters add or replace the entry for an id. The getters return the stored object, or null
 * when there is no entry or when UpdateTime marks it as stale, and reloading is left to the
 * caller.
 */
using System;
using System.Collections.Generic;
using Pro.Model.Bidding;
using Pro.Common;
using Pro.Model.Bidding.Enum;
using Pro.Model.ProConfig;
using Pro.ProjectInterfaces;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Log;
using Pro.Exceptions;
using Pro.Model.Shenma;

namespace Pro.ProBiddingAd.Shenma.BiddingManager
{
    public class BidInstancePara
    {
        /// <summary>
        /// Staleness limit for cached entries, 60 * 1000 = 60000. Both getters compare it against
        /// the absolute value of MyTools.GetDateTimeTicks(UpdateTime).
        /// </summary>
        static int FreshSecond = 60 * 1000;
        /// <summary>
        /// Shared by every caller in the process; the dictionary object itself serves as the lock.
        /// </summary>
        static Dictionary<long, MPlanPara> dicMPlan = new Dictionary<long, MPlanPara>();
        static Dictionary<long, MGroupPara> dicMGroup = new Dictionary<long, MGroupPara>();
        #region 获取或设置MPlan
        public static MPlanPara GetMPlan(long planId)
        {
            lock (dicMPlan)
            {
                MPlanPara mPlanPara = null;
                if (dicMPlan.ContainsKey(planId))
                {
                    mPlanPara = dicMPlan[planId];
                    // A stale entry returns null but stays in the dictionary until a later
                    // SetMPlan for the same PlanID replaces it.
                    long TimeMs = Math.Abs(MyTools.GetDateTimeTicks(mPlanPara.UpdateTime));
                    if (TimeMs > FreshSecond) {
                        return null;
                    }
                }
                return mPlanPara;
            }
        }
        public static void SetMPlan(MPlanPara mPlanPara)
        {
            lock (dicMPlan)
            {
                // Indexer assignment adds or replaces, so setting the same PlanID twice keeps only
                // the latest object.
                dicMPlan[mPlanPara.PlanID] = mPlanPara;
            }
        }
        #endregion

        #region 获取或设置MGroup
        public static MGroupPara GetMGroup(long groupId)
        {
            lock (dicMGroup)
            {
                MGroupPara MGroupPara = null;
                if (dicMGroup.ContainsKey(groupId))
                {
                    MGroupPara = dicMGroup[groupId];
                    // Follows the same staleness rule as GetMPlan: past the limit the caller gets
                    // null, and the old entry stays until SetMGroup replaces it.
                    long TimeMs = Math.Abs(MyTools.GetDateTimeTicks(MGroupPara.UpdateTime));
                    if (TimeMs > FreshSecond) {
                        return null;
                    }
                }
                return MGroupPara;
            }
        }
        public static void SetMGroup(MGroupPara MGroupPara)
        {
            lock (dicMGroup)
            {
                dicMGroup[MGroupPara.GroupID] = MGroupPara;
            }
        }
        #endregion

    }
    /// <summary>
    /// 方案状态类定义
    /// </summary>
    public class MPlanPara
    {
        public long PlanID { get; set; }
        public double priceRatio { get; set; }
        public int PlanState { get; set; }
        public DateTime UpdateTime { get; set; }
    }
    /// <summary>
    /// 集团状态类定义
    /// </summary>
    public class MGroupPara
    {
        public long GroupID { get; set; }
        public int GroupState { get; set; }
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 广告覆盖平台, 1:pc, 2:mobile， 4:AdPlatformSearchAlance
        /// </summary>
        public int AdPlatformOS { get; set; }
    }
}
