using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Local plan rows of the Shenma account database: grid index, reads and the edits the
    /// screens make.
    /// </summary>
    public partial class BPlan : BShenmaGrid<VPlan, EPlan>
    {
    }
}
