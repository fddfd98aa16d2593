namespace Pro.BidSogou.AccountManager.Backup
{
    /// <summary>
    /// The values run from 0 in order, GetReady then Createing then Created. Reordering them
    /// changes any stored value.
    /// </summary>
    public enum CreateFileStatus
    {
        /// <summary>
        /// 准备生成
        /// </summary>
        GetReady,
        /// <summary>
        /// 生成中
        /// </summary>
        Createing,
        /// <summary>
        /// 已经生成
        /// </summary>
        Created
    }
}
