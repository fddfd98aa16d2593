namespace Pro.BidQH360.Client.Controls.ApplyForATrial
{
    /// <summary>
    /// 搜索引擎
    /// </summary>
    public enum TerrEnum
    {
        /// <summary>
        /// 百度搜索
        /// </summary>
        BaiDu= 0,

        /// <summary>
        /// 点睛传媒
        /// </summary>
        DianJing = 1,

        /// <summary>
        /// 神码搜索
        /// </summary>
        ShenMa = 2,

        /// <summary>
        /// 搜狗搜索
        /// </summary>
        SouGou = 3,

        /// <summary>
        /// 未知
        /// </summary>
        None = 4
    }
}
