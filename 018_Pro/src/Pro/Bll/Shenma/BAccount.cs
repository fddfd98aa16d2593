using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Local account rows of the Shenma account database: grid index, reads and the edits the
    /// screens make.
    /// </summary>
    public partial class BAccount : BShenmaGrid<VAccount, EAccount>
    {
    }
}
