using System;
using System.Collections.Generic;

namespace Pro.ProShenma.SynOnline.UploadClass
{
    /// <summary>
    /// One line of the upload progress: the material type, how many were sent and how many failed.
    /// </summary>
    public class ShowViewMessage
    {
    }
}
