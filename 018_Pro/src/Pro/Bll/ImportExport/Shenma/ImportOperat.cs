using System;
using System.Collections.Generic;

namespace Pro.Bll.ImportExport
{
    /// <summary>
    /// Imports a material file (CSV) into an account: reads each row, checks it, adds or edits the plan, group and item it names, and keeps the rows that failed with their reason.
    /// </summary>
    public class ImportOperat
    {
    }

    /// <summary>
    /// Writes the rows an import refused to a CSV file.
    /// </summary>
    public class ImportAdapter
    {
    }

    /// <summary>
    /// How the import describes a row in its result file.
    /// </summary>
    public enum Describe2Enum
    {
    }

    /// <summary>
    /// The region names an import accepts.
    /// </summary>
    public class RegionList
    {
    }
}
