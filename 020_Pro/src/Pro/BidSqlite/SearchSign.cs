/*
 * SearchSign has sixteen explicitly numbered members, 0 to 15; None is 0, the value an unset field
 * holds, and Custom is the highest.
 */
namespace Pro.BidSqlite
{
    public enum SearchSign
    {
        None = 0,
        Equal = 1,
        Contain = 2,
        NotContain = 3,
        Like = 4,
        NotLike = 5,
        Greater = 6,
        Lesser = 7,
        GreaterEqual = 8,
        LesserEqual = 9,
        BetweenAnd = 10,
        UnEqual = 11,
        IsNull = 12,
        NotNull = 13,
        NotExists = 14,
        Custom = 15
    }
}
