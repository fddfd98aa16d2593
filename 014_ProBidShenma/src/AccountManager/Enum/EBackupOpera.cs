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
        Default = 3,
        // What the bid client's backup screens do with a backup after comparing the local and the cloud lists.
        None = 10,
        Delete = 11,
        Download = 12,
        Backup = 13,
        DataBaseDelete = 14,
        Upload = 15,
        Keep = 16,
        云备份标记删除 = 17,
        本地备份不存在 = 18,
        本地备份标记删除 = 19,
        本地云端备份都存在 = 20,
        Added = 21,
        Cover = 22,
        NotHave = 23
    }
}
