using System;
using System.Collections.Generic;
using Pro.Model;
using Pro.Model.ProConfig;

namespace Pro.Bll.ProConfig
{
    /// <summary>
    /// The configuration rows (MConfig) of the bidders: company urls, excluded urls, second urls ...
    /// </summary>
    public class BConfig
    {
    }

    /// <summary>
    /// The detail rows of the configuration: the accounts added for bidding.
    /// </summary>
    public class BConfigDetails
    {
    }
}
