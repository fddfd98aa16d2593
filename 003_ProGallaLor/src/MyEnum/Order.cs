using Pro.Common.Attributes;

namespace Pro.BidSqlite
{
    /// <summary>
    /// Sort direction for SqlSort.
    /// </summary>
    public enum Order
    {
        Asc, Desc,

        // Other names the callers give the same directions.
        ASC = Asc, asc = Asc, Ascending = Asc, 升序 = Asc, Zoom = Asc,
        DESC = Desc, Descending = Desc
    }
}
