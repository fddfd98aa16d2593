using System;

namespace Pro.BidQH360.Enum.Download
{
    /// <summary>
    /// PCAndMobile is 2, not a combination of the other two values.
    /// </summary>
    public enum EQualityDeviceType
    {
        
        /// <summary>
        /// 获取PC端关键词质量度
        /// </summary>
        PC = 0,

        /// <summary>
        /// 获取移动端关键词质量度
        /// </summary>
        Mobile =1,

        /// <summary>
        /// 获取全部的关键词质量度
        /// </summary>
        PCAndMobile = 2
    }
}
