using System;

namespace Pro.BidSogou.Enum
{
    /// <summary>
    /// 定义元素状态，由服务器端返回
    /// </summary>
    [Serializable]
    public enum ModelStatus
    {
        /// <summary>
        /// 有效
        /// </summary>
        enable = 21,
        /// <summary>
        /// 暂停
        /// </summary>
        pause = 22,
        /// <summary>
        /// 计划暂停
        /// </summary>
        planpause = 23,
        /// <summary>
        /// 待审核
        /// </summary>
        pending = 2,
        /// <summary>
        /// 拒审
        /// </summary>
        reject = 3,
        /// <summary>
        /// 已删除
        /// </summary>
        delete = 4,
        /// <summary>
        /// 无效属性
        /// </summary>
        ineffective = 5

     
    }
}
