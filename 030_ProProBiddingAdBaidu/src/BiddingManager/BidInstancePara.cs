using Pro.Common;
using System;
using System.Collections.Generic;

namespace Pro.ProBiddingAd.Baidu.BiddingManager
{
    /// <summary>
    /// 竞价实例运行参数
    /// 存储或更新竞价计划和竞价单元在当前竞价参数
    /// 当竞价参数离上次更新参数超过1分钟则丢弃，否则使用以提高竞价效率
    /// </summary>
    public class BidInstancePara
    {
        /// <summary>
        /// 数据新鲜时间阈值(1分钟)
        /// </summary>
        private static int FreshSecond = 60 * 1000;
        /// <summary>
        /// 缓存竞价计划的最新参数
        /// </summary>
        private static Dictionary<long, MPlanPara> dicMPlan = new Dictionary<long, MPlanPara>();
        /// <summary>
        /// 缓存竞价单元的最新参数
        /// </summary>
        private static Dictionary<long, MGroupPara> dicMGroup = new Dictionary<long, MGroupPara>();
        /// <summary>
        /// 获取竞价计划的竞价参数
        /// </summary>
        /// <param name="planId"></param>
        /// <returns></returns>
        public static MPlanPara GetMPlan(long planId)
        {
            // The cache is shared by all bidding threads, so every read and write of this
            // dictionary holds its lock.
            lock (dicMPlan)
            {
                MPlanPara mPlan = null;
                // A missing plan and a stale plan both give null, so callers reload the parameters
                // either way.
                if (dicMPlan.ContainsKey(planId))
                {
                    mPlan = dicMPlan[planId];
                    long tickDiff = Math.Abs(mPlan.UpdateTime.GetDateTimeTicks());
                    // Entries older than the FreshSecond threshold, as measured by
                    // GetDateTimeTicks, are treated as absent. They stay in the dictionary until
                    // SetMPlan overwrites them.
                    if (tickDiff > FreshSecond)
                        return null;
                }
                return mPlan;
            }
        }
        /// <summary>
        /// 存储或更新竞价计划的竞价参数
        /// </summary>
        /// <param name="mPlanPara"></param>
        public static void SetMPlan(MPlanPara mPlanPara)
        {
            lock (dicMPlan)
            {
                // This always replaces the cached entry for the plan. The caller must set
                // UpdateTime, because freshness is judged only from that field.
                dicMPlan[mPlanPara.PlanID] = mPlanPara;
            }
        }

        /// <summary>
        /// 获取竞价单元的竞价参数
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static MGroupPara GetMGroup(long groupId)
        {
            lock (dicMGroup)
            {
                MGroupPara mGroup = null;
                // This follows the same freshness rule as GetMPlan: a stale entry returns null but
                // is not removed.
                if (dicMGroup.ContainsKey(groupId))
                {
                    mGroup = dicMGroup[groupId];
                    long tickDiff = Math.Abs(mGroup.UpdateTime.GetDateTimeTicks());
                    if (tickDiff > FreshSecond)
                        return null;
                }
                return mGroup;
            }
        }
        /// <summary>
        /// 存储或更新竞价单元的竞价参数
        /// </summary>
        /// <param name="MGroupPara"></param>
        public static void SetMGroup(MGroupPara MGroupPara)
        {
            lock (dicMGroup)
            {
                // This replaces any earlier entry for the group. UpdateTime must be set by the
                // caller for the freshness check to work.
                dicMGroup[MGroupPara.GroupID] = MGroupPara;
            }
        }
    }
    /// <summary>
    /// 竞价计划运行参数
    /// </summary>
    public class MPlanPara
    {
        /// <summary>
        /// 推广计划ID
        /// </summary>
        public long PlanID { get; set; }
        /// <summary>
        /// 制定了比率调整
        /// </summary>
        public double priceRatio
        {
            get;
            set;
        }
        /// <summary>
        /// 计划状态
        /// </summary>
        public int PlanState { get; set; }
        /// <summary>
        /// 平台
        /// </summary>
        public int Plantform { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
    }
    /// <summary>
    /// 竞价单元运行参数
    /// </summary>
    public class MGroupPara
    {
        /// <summary>
        /// 推广单元ID
        /// </summary>
        public long GroupID { get; set; }
        /// <summary>
        /// 制定了比率调整
        /// </summary>
        public double priceRatio { get; set; }
        /// <summary>
        /// 平台
        /// </summary>
        public int Plantform { get; set; }
        /// <summary>
        /// 单元状态
        /// </summary>
        public int GroupState { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 移动计划单元定价
        /// </summary>
        public double GroupPrice { get; set; }
    }
}
