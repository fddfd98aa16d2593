using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// One row links one keyword to one folder.
    /// </summary>
    public enum EBidFolderKeyword
    {
        #region 注意:请不要减少以下枚举项

        /// <summary>
        /// folder id
        /// </summary>
        Folderuuid,

        /// <summary>
        /// 关键字Id
        /// </summary>
        KeywordID,

        #endregion
    };
}
