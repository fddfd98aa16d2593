using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Pro.ProShenma.Editor.Batch.View
{
    /// <summary>
    /// The paste step of the batch window for groups: a text box of one row per line.
    /// </summary>
    public class GroupBatchAdd : UserControl
    {
    }

    /// <summary>
    /// The paste step of the batch window for ideas: a text box of one row per line.
    /// </summary>
    public class IdeaBatchAdd : UserControl
    {
    }

    /// <summary>
    /// The paste step of the batch window for sublinks: a text box of one row per line.
    /// </summary>
    public class SublinkBatchAdd : UserControl
    {
    }

    /// <summary>
    /// The paste step of the batch window for phones: a text box of one row per line.
    /// </summary>
    public class PhoneBatchAdd : UserControl
    {
    }

    /// <summary>
    /// The paste step of the batch window for keywords: a text box of one row per line.
    /// </summary>
    public class KeywordBatchAdd : UserControl
    {
    }
}
