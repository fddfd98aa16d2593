namespace Pro.Bidding.BidEnum
{
    /// <summary>
    /// 搜索数据类型
    /// </summary>
    public enum ESearchDataType
    {
        /// <summary>
        /// 搜索所有
        /// </summary>
        All=0,
        /// <summary>
        /// 只搜索指定列的数据
        /// </summary>
        QuckSearch=1,
        /// <summary>
        /// 对搜出来的数据进行文本搜索
        /// </summary>
        TextSearch=2,
        /// <summary>
        /// 列头标题文本搜索
        /// </summary>
        ColumnHeaderSearch=3,
        // Other names the parts use.
        Text,
        Template,
        FilterType,
        SearchType,
        BidKeywordData,
        AdvanceFilter,
        HeaderType
    }
    
}
