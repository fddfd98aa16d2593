using System;
using System.Collections.Generic;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Downloads an account from the Shenma platform into the local database.
    /// </summary>
    public class BAccountDown
    {
    }

    /// <summary>
    /// Progress of a download step.
    /// </summary>
    public class AsyncDownEventArgs
    {
    }

    /// <summary>
    /// State of a download step.
    /// </summary>
    public enum EnumState
    {
    }

    /// <summary>
    /// Step of an account download.
    /// </summary>
    public enum EnumProgressType
    {
    }

    /// <summary>
    /// What the signed-in user may use of the Shenma editor.
    /// </summary>
    public class ShenmaValidate
    {
    }
}
