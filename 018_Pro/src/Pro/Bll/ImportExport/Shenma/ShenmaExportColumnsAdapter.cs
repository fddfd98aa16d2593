using System;
using System.Collections.Generic;

namespace Pro.Bll.ImportExport.Shenma
{
    /// <summary>
    /// The columns of the Shenma export files, per material type.
    /// </summary>
    public class ShenmaExportColumnsAdapter
    {
    }
}
