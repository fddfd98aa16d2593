using System.Collections.Generic;
using Pro.Common.Attributes;

namespace Pro.Model.Common
{
    /// <summary>
    /// One condition of a saved search: the column, how it compares (Sign) and the chosen values
    /// with their shown texts, index for index.
    /// </summary>
    public class MSearchItem
    {
        public string ColumnName { get; set; }
        public SearchColumnType ColumnType { get; set; }
        public SearchColumnValueType ValueType { get; set; }
        public SearchSign Sign { get; set; }
        public List<string> ValueList { get; set; } = new List<string>();
        public List<string> TextList { get; set; } = new List<string>();
    }

    /// <summary>
    /// A saved search: its name and id, its kind (a number of the caller's search kinds) and its
    /// conditions.
    /// </summary>
    public class MSearchs
    {
        public string Name { get; set; }
        public string Uuid { get; set; }
        public int SearchType { get; set; }
        public List<MSearchItem> SearchItems { get; set; } = new List<MSearchItem>();
    }
}
