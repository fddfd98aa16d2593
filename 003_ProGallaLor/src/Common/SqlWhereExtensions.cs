using System.Collections.Generic;

namespace Pro.BidSqlite
{
    /// <summary>
    /// A single condition as the condition list the query layer takes.
    /// </summary>
    public static class SqlWhereExtensions
    {
        public static List<SqlWhere> ToSList(this SqlWhere where)
        {
            return new List<SqlWhere> { where };
        }
    }
}
