/*
 * Adds no members of its own, so all behavior comes from DAccountBase.
 */
using Pro.BidSogou.Model.BidData;
using Pro.Common;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 数据访问类
    /// </summary>
    public class DAccount : DAccountBase
    {
        #region 构造函数

        /// <summary>
        /// Empty body; only the implicit base parameterless constructor runs.
        /// </summary>
        public DAccount()
        {
        }

        #endregion
    }
}
