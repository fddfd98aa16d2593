/*
 * Collate's members are numbered 0 to 6; None is 0, the value an unset field holds.
 */
namespace Pro.BidSqlite
{
    public enum Collate
    {
        None = 0,
        NoCase = 1,
        RTrim = 2,
        Binary = 3,
        Number = 4,
        PinYin = 5,
        Length = 6
    }
}
