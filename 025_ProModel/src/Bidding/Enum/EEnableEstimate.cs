using System;
using System.Collections.Generic;

namespace Pro.Model.Bidding.Enum
{
    /// <summary>
    /// Whether a bid round only previews the price or changes it.
    /// </summary>
    public enum EEnableEstimate
    {
        /// <summary>Slower rounds: the price moves only after a second look.</summary>
        Slow = -1,
        /// <summary>Normal rounds: the price is changed.</summary>
        Normal = 0,
        /// <summary>Quick rounds that preview the rank first.</summary>
        Preview = 1,
        // The Sogou rule editors' choice: 排名优先 (是, 启用) previews the rank first, 出价优先 (否, 不启用) is a normal round.
        是 = Preview,
        启用 = Preview,
        否 = Normal,
        不启用 = Normal
    }
}
