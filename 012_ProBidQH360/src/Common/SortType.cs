namespace Pro.BidQH360.Common
{
    /// <summary>
    /// 排序类型：1 长度从短到长，2 按拼音
    /// </summary>
    public enum SortType
    {
        /// <summary>
        /// None leaves the order as it is.
        /// </summary>
        None = 0,
        Length = 1,
        Pinyin = 2,
        // The names the bid client's backup helpers (013) use.
        GENERAL = None,
        Null = None,
        ByWords = Pinyin
    }
}
