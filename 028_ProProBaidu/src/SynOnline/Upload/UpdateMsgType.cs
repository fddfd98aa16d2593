namespace Pro.ProBaidu.SynOnline.Upload
{
    /// <summary>
    /// None (0) is the default value of this enum, so an unset field reads as None rather than as
    /// any sync kind.
    /// </summary>
    public enum UpdateMsgType
    {
        /// <summary>
        /// 空
        /// </summary>
        None = 0,

        /// <summary>
        /// 账户同步
        /// </summary>
        Account=1,
        /// <summary>
        /// 计划同步
        /// </summary>
        Plan=2,
        /// <summary>
        /// 组同步
        /// </summary>
        Group=3,
        /// <summary>
        /// 关键词同步
        /// </summary>
        Keyword=4,
        /// <summary>
        /// 创意同步
        /// </summary>
        Idea=5,
        /// <summary>
        /// 子链同步
        /// </summary>
        Sublink=6,
        /// <summary>
        /// 移动子链同步
        /// </summary>
        MobileSublink=7
    }
}
