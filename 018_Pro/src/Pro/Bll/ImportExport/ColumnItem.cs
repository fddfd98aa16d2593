using System;
using System.Collections.Generic;

namespace Pro.Bll.ImportExport
{
    /// <summary>
    /// A column of an export file: its caption (the header written), the property of the row it
    /// reads (ColumnName; "Plan.X" / "Group.X" read the row's plan or group) and its key in the
    /// table (AdopterColumn).
    /// </summary>
    public class ColumnItem
    {
        public ColumnItem(string adopterColumn, string caption, string columnName)
        {
            AdopterColumn = adopterColumn;
            Caption = caption;
            ColumnName = columnName;
        }

        public string AdopterColumn { get; set; }
        public string Caption { get; set; }
        public string ColumnName { get; set; }
    }
}
