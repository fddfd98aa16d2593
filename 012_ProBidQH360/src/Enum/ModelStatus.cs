/*
 * Serializable model states, numbered from enable = 0 to ineffective = 5.
 */
using System;

namespace Pro.BidQH360.Enum
{
    /// <summary>
    /// 数据模型状态
    /// </summary>
    [Serializable]
    public enum ModelStatus
    {
        enable,
        pause,
        pending,
        reject,
        delete,
        ineffective
    }
}
