/*
 * Sort choices: None 0, Length 1, Pinyin 2; an unset value means None.
 */
namespace Pro.BidSogou.Common
{
    public enum SortType
    {
        None,
        Length,
        Pinyin
    }
}
