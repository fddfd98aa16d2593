using System;
using System.Collections.Generic;

namespace Pro.Bll.ImportExport
{
    /// <summary>
    /// A column of an export file: its caption, the column it reads and the value adapter.
    /// </summary>
    public class ColumnItem
    {
    }
}
