using System.Collections.Generic;

namespace Pro.BidQH360.ImportExport
{
    /// <summary>
    /// Field names of the exported rule texts, in the order the text lists them.
    /// </summary>
    public static class BidColumnAdapter
    {
        /// <summary>
        /// The fields of MBidTimeIntervalRules.VIntervalRules, in its order.
        /// </summary>
        public static readonly List<string> TimeIntervalMapping = new List<string>
        {
            "设备", "排名", "最低出价", "最高出价", "出价方式", "区域", "区域加价", "加价幅度", "出价优先级", "是否预估到达区域", "启动时调价幅度"
        };
    }
}
