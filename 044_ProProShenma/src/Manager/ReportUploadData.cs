using System;
using System.Collections.Generic;
using Pro.Services.Model;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// The account report of a Shenma account sent to the report service: the account id (I)
    /// and its days (R). The short names are the service's field names.
    /// </summary>
    public class ShenmaReportUploadData
    {
        public long I { get; set; }
        public List<ReportUploadData> R { get; set; }
    }
}
