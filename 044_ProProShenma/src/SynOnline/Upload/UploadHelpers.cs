using System;
using System.Collections.Generic;

namespace Pro.ProShenma.SynOnline.Upload
{
    /// <summary>
    /// One line of the upload check: the item, its type and the problem.
    /// </summary>
    public class ErrorMessageType
    {
    }

    /// <summary>
    /// The upload step of the upload window: runs the upload and shows its progress.
    /// </summary>
    public class Uploading
    {
    }

    /// <summary>
    /// Opens the upload window for a material type and keeps how the last upload ended.
    /// </summary>
    public class CommonUploadMain
    {
    }
}
