namespace Pro.BidSogou.BidManager.Enum
{
    /// <summary>
    /// none is -1, so a zeroed field reads as Start, not none. Keep the explicit numbers, since
    /// stored rows depend on them.
    /// </summary>
    public enum AdTaskState
    {
        /// <summary>
        /// 初始状态，还未开始,
        /// 在worker.db须注意数量
        /// </summary>
        none = -1,
        /// <summary>
        /// 开始状态
        /// </summary>
        Start = 0,
        /// <summary>
        /// 失败状态
        /// </summary>
        Fail = 1,
        /// <summary>
        /// 成功完成状态
        /// </summary>
        Finish = 2,
        /// <summary>
        /// 暂停状态	
        /// </summary>
        Pause = 3
    }
   
}
