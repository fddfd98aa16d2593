namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>
    /// 排名数据内存表...
    /// </summary>
    public class DBidRankMemory :DBidRankMemoryBase
    {
        /// <summary>
        /// 构造函数...
        /// </summary>
        public DBidRankMemory()
        {
        }

       
    }
}
