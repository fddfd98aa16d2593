using System;

namespace Pro.BidShenma.AccountManager.Enum
{
    /// <summary>
    /// What a backup still needs to do; Default is the value for no pending action.
    /// </summary>
    public enum EBackupOpera
    {
        NeedUpdate = 0,
        NeedDownLoad = 1,
        NeedDelete = 2,
        Default = 3
    }
}
