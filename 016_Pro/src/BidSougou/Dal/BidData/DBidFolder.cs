/*
 * Declares no members, so every member a caller uses is inherited from DBidFolderBase.
 */
using Pro.BidSogou.Model.BidData;
using Pro.Common;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// BidFolders表数据访问类
    /// </summary>
    public class DBidFolder : DBidFolderBase
    {
        #region 构造函数

        /// <summary>
        /// Nothing runs here beyond the implicit call to the base parameterless constructor.
        /// </summary>
        public DBidFolder()
        {
        }

        #endregion
    }
}
