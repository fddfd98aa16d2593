using System;
using System.Collections.Generic;

namespace Pro.Bll.ImportExport.Bidding
{
    /// <summary>
    /// Imports a file of keywords to bid: reads each row, finds the keyword, and puts it in a bidding folder with its rule.
    /// </summary>
    public class ImportBidOperat
    {
    }

    /// <summary>
    /// State of an import or export.
    /// </summary>
    public enum EImoprtExportState
    {
        Successfull,
        Error
    }
}
