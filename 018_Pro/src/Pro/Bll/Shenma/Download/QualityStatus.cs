using System;
using System.Collections.Generic;

namespace Pro.Bll.Shenma.DownQualityStatus
{
    /// <summary>
    /// Downloads the quality and state of an account's keywords into the local database.
    /// </summary>
    public class KeywordQualityStatus
    {
    }

    /// <summary>
    /// Downloads the state of an account's ideas into the local database.
    /// </summary>
    public class IdeaStatus
    {
    }
}
