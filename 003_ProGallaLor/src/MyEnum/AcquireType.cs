/*
 * Access kinds; None comes first, so it is zero and the default.
 */
using Pro.Common.Attributes;

namespace Pro.BidSqlite
{
    public enum AcquireType
    {
        None, Read, Write
    }
}
