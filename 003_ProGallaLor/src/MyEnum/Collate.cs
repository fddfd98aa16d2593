using Pro.Common.Attributes;

namespace Pro.BidSqlite
{
    /// <summary>
    /// Collation names used when sorting; None adds no collation.
    /// </summary>
    public enum Collate
    {
        None, NoCase, RTrim, Binary, Number, PinYin, Length,

        // Other names the callers give the same collations.
        Default = None, UNSPECIFIED = None, NOCASE = NoCase, Nocase = NoCase, CollateNocase = NoCase,
        PINYIN = PinYin, Pinyin = PinYin, Chinese = PinYin, 数字 = Number, LENGTH = Length, NoCaseLen = Length
    }
}
