namespace Pro.BidSogou.BidManager
{
    public static partial class BidShowRankManager
    {
        /// <summary>
        /// 用户停止了排名查询：排名窗口置位后，队列里还没查的关键词不再查。
        /// </summary>
        public static bool IsCancel { get; set; }
    }
}

namespace Pro.BidSogou.BidUI.BidShowRank
{
    public partial class BidShowRankStaticDisplay
    {
        /// <summary>
        /// 查到排在第一位的关键词数。
        /// </summary>
        public int FirstCount { get; set; }

        /// <summary>
        /// 查到排在第二位的关键词数。
        /// </summary>
        public int SecondCount { get; set; }

        /// <summary>
        /// 新一批查询开始前清零统计（开始时间、各项计数）。
        /// </summary>
        public void ClearStaticInfo()
        {
            Create();
            FirstCount = 0;
            SecondCount = 0;
        }
    }
}
