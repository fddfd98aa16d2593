/*
 * Lists four backup operations whose implicit values run from NeedUpdate 0 to Default 3.
 */
using System;

namespace Pro.BidSogou.AccountManager.Enum
{
    public enum EBackupOpera
    {
        NeedUpdate,
        NeedDownLoad,
        NeedDelete,
        Default
    }
}
