namespace Pro.BidShenma.Model.BidData.ColumnName
{
    /// <summary>
    /// Column names of the tag table; one TabID can be linked to many items through the tag
    /// relation table.
    /// </summary>
    public enum ETabs
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        TabID,
        /// <summary>
        /// 标签名称
        /// </summary>
        TabName,

        IDType,
        /// <summary>
        /// 标记颜色
        /// </summary>
        TabColor
    }
}
