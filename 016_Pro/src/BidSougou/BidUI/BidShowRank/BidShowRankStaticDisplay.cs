/*
 * Holds the counters behind the automatic rank-grab statistics display: Create resets them,
 * FinishBidShowRankTask derives finished tasks from success and failure counts, and DisplayState
 * turns the active count into a status text.
 */
using System;

namespace Pro.BidSogou.BidUI.BidShowRank
{
    /// <summary>  
    /// 自动抢位统计数据操作  
    /// </summary>  
    public partial class BidShowRankStaticDisplay
    {
        /// <summary>
        /// 初始化自动竞价统计数据
        /// </summary>
        internal void Create()
        {
            // new DateTime() is DateTime.MinValue, not the current time.
            this.StartTime=new DateTime();
            this.AllBidShowRankTask = 0;
            this.SuccessBidShowRankTask = 0;
            this.FailBidShowRankTask = 0;
            this.ActiveBidShowRankTask = 0;
        }


        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// 全部任务
        /// </summary>
        public int AllBidShowRankTask { get; set; }

        /// <summary>
        /// 成功任务
        /// </summary>
        public int SuccessBidShowRankTask { get; set; }


        /// <summary>
        /// 失败任务
        /// </summary>
        public int FailBidShowRankTask { get; set; }

        /// <summary>
        /// 正在运行的任务
        /// </summary>
        public int ActiveBidShowRankTask { get; set; }

        /// <summary>
        /// 已经完成的任务
        /// </summary>
        public int FinishBidShowRankTask
        {
            get
            {
                // For example, 7 succeeded and 2 failed gives 9, computed independently of
                // AllBidShowRankTask.
                return this.SuccessBidShowRankTask + this.FailBidShowRankTask;
            }
        }
        /// <summary>
        /// 正在运行
        /// </summary>
        public string DisplayState
        {
            get
            {
                string state = "";
                // Only an active count of exactly zero shows as finished; any other value,
                // negative included, shows as running.
                if (this.ActiveBidShowRankTask == 0)
                    state = "完成";
                else
                    state = "运行中";
                return state;
            }
        }
    }
}
