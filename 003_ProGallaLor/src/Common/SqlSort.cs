
/*
 * Describes one ORDER BY term: an optional table, a column, a direction and a collation, which
 * MySQLTools.SortToString writes into SQL. ToString, and the hash and equality built on it, use
 * only ColumnName and Order, so two sorts that differ only in table or collation count as equal.
 */
namespace Pro.BidSqlite
{
    /// <summary>
    /// 排序对象
    /// </summary>
    public class SqlSort
    {
        /// <summary>
        /// 数据表名称
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// 顺序方式
        /// </summary>
        public Order Order { get; set; }
        
        /// <summary>
        /// 排序规则
        /// </summary>
        public Collate Collate { get; set; }


        public override string ToString()
        {
            return ColumnName + " " + Order.ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (typeof(SqlSort) != obj.GetType())
                return false;
            if (GetHashCode() == obj.GetHashCode())
                return true;
            return false;
        }

    }
}
