using Pro.Common;

namespace Pro.BidQH360.Model.BidReport.ColumnName
{
    /// <summary>
    /// Report database version columns.
    /// </summary>
    public enum EDBVersion
    {
        #region 注意:请不要减少以下枚举项
        /// <summary>
        /// 数据库ID
        /// </summary>
        DatabaseID,

        /// <summary>
        /// 数据库版本
        /// </summary>
        DataBaseVer,

        /// <summary>
        /// 程序版本
        /// </summary>
        ProgramVer,

        /// <summary>
        /// |更新时间|YYYY-MM-DD HH:mm:ss|
        /// </summary>
        UpdateTime

        #endregion
    }
}
