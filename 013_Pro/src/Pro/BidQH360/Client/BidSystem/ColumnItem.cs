using System.Windows.Controls;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 列设置中的一列：是否显示、字段名（Key 为它在列设置中的键）、标题、宽度、显示顺序与它对应的列表列。
    /// </summary>
    public class ColumnItem
    {
        public bool IsShow { get; set; }

        public string Key { get; set; }

        public string ColumnName { get; set; }

        public string DisplayName { get; set; }

        public double ColumnWidth { get; set; }

        public DataGridColumn Column { get; set; }

        public int Index { get; set; }
    }
}
