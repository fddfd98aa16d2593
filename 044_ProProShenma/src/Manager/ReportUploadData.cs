using System;
using System.Collections.Generic;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// The report rows of an account sent to the report service.
    /// </summary>
    public class ShenmaReportUploadData
    {
    }

    /// <summary>
    /// One report row sent to the report service.
    /// </summary>
    public class ReportUploadData
    {
    }
}
