namespace Pro.BidShenma.Common
{
    /// <summary>
    /// 自定义排序方式
    /// </summary>
    public enum SortType
    {
        None,
        Length,
        Pinyin,
        Default = None,
        正序 = None
    }
}
