using System.Collections.Generic;

namespace Pro.Model
{
    /// <summary>
    /// One condition of a query on the desktop program's databases: ColumnName, the Search sign and
    /// Value, joined to the condition before it by Connection. Wheres holds the conditions of a
    /// bracketed group; Tag holds SQL text for the signs that take it (Custom, Exists, NotExists).
    /// </summary>
    public class SqlWhere
    {
        public string TableName { get; set; }

        public string ColumnName { get; set; }

        public object Value { get; set; }

        public SearchSign Search { get; set; }

        public ConnectionSign Connection { get; set; }

        public List<SqlWhere> Wheres { get; set; }

        public string Tag { get; set; }
    }

    /// <summary>
    /// One column of an ORDER BY.
    /// </summary>
    public class SqlSort
    {
        public string ColumnName { get; set; }

        public Order Order { get; set; }
    }
}
