using System;

namespace Pro.BidSogou.BidManager.Enum
{
    /// <summary>
    /// 推广账户主创意类型（与后台对应）
    /// </summary>
    public enum SEMAdType
    {
        /// <summary>
        /// 文字
        /// </summary>
        TEXT = 0,
        /// <summary>
        /// 视频
        /// </summary>
        VIDEO = 1,
        /// <summary>
        /// 图片
        /// </summary>
        PICTURE = 2
    }
}
