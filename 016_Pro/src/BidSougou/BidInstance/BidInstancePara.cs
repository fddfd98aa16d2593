/*
 * Keeps process-wide caches of plan, group and idea parameters, keyed by their IDs. The setters
 * overwrite any earlier entry for the same ID. The getters return null when nothing is cached or
 * the cached entry has gone stale. Staleness compares the absolute result of
 * MyTools.GetDateTimeTicks, taken between an entry's UpdateTime and now, with
 * m_MaxWaitTimeMinutes; a stale entry stays in its dictionary until a setter replaces it. Two
 * public queues of waiting IDs are also held here for callers to share.
 */
using Pro.Bidding.Model.Parameter;
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Pro.Common;

namespace Pro.BidSogou.BidInstance
{
  public class BidInstancePara
    {
        private static ConcurrentDictionary<long, ParaPlan> m_PlanInstances = new ConcurrentDictionary<long, ParaPlan>();
        private static ConcurrentDictionary<long, ParaGroup> m_GroupInstances = new ConcurrentDictionary<long, ParaGroup>();
        private static ConcurrentDictionary<long, ParaIdea> m_URLsInstance = new ConcurrentDictionary<long, ParaIdea>();
        /// <summary>
        /// 等待处理的计划ID队列
        /// </summary>
        public static ConcurrentQueue<long> PlanQueueWaits = new ConcurrentQueue<long>();
        public static ConcurrentQueue<long> GroupQueueWaits = new ConcurrentQueue<long>();

        /// <summary>
        /// The threshold is 60 * 1000 = 60000 and is compared directly with the GetDateTimeTicks
        /// result, so its unit is whatever that helper returns.
        /// </summary>
        private static int m_MaxWaitTimeMinutes=60*1000;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ParaPlan GetMPlan(long planId)
        {
            // Plan reads and writes lock the dictionary instance itself, so the check-then-read
            // here cannot interleave with SetMPlan.
            lock (m_PlanInstances)
            {
                ParaPlan mParaPlan = null;
                if (m_PlanInstances.ContainsKey(planId))
                {
                    mParaPlan = m_PlanInstances[planId];
                    long Res_MinTime = Math.Abs(MyTools.GetDateTimeTicks(mParaPlan.UpdateTime,DateTime.Now));

                    // A stale entry yields null just like a missing one, so callers cannot tell
                    // the two cases apart.
                    if (Res_MinTime > m_MaxWaitTimeMinutes)
                        return null;
                }
                return mParaPlan;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMPlan(ParaPlan mParaPlan)
        {
             lock (m_PlanInstances)
             {
                 m_PlanInstances[mParaPlan.PlanId] = mParaPlan;
             }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ParaGroup GetMGroup(long groupId)
        {
            lock (m_GroupInstances)
            {
                ParaGroup mParaGroup = null;
                if (m_GroupInstances.ContainsKey(groupId))
                {
                    mParaGroup = m_GroupInstances[groupId];

                    long Res_MinTime = Math.Abs(MyTools.GetDateTimeTicks(mParaGroup.UpdateTime, DateTime.Now));

                    if (Res_MinTime > m_MaxWaitTimeMinutes)
                        return null;
                }
                return mParaGroup;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMGroup(ParaGroup mParaGroup)
        {
            lock (m_GroupInstances)
            {
                m_GroupInstances[mParaGroup.GroupId] = mParaGroup;
            } 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ParaIdea GetMGroupURLs(long groupId)
        {
            ParaIdea mParaIdea = null;
            // Unlike the plan and group accessors, the idea cache reads with TryGetValue and takes
            // no lock, relying on ConcurrentDictionary alone.
            if (m_URLsInstance.TryGetValue(groupId, out mParaIdea))
            {
                long Res_MinTime = Math.Abs(MyTools.GetDateTimeTicks(mParaIdea.UpdateTime, DateTime.Now));

                if (Res_MinTime > m_MaxWaitTimeMinutes)
                    return null;
            }
            return mParaIdea;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMGroupURLs(ParaIdea mParaIdea)
        {
            m_URLsInstance[mParaIdea.GroupId] = mParaIdea;
        }
    }
}
