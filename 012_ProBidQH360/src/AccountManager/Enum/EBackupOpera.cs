using System;

namespace Pro.BidQH360.AccountManager.Enum
{
    //定义文件备份时， /新增、修改、删除等操作 会增加本地缓存队列中相应对缺少， 记录需要执行的操作， 方便后续的处理
    public enum EBackupOpera
    {
        /// <summary>
        /// Each entry in the local backup cache queue carries one of these to say what is still to
        /// be done with it; Default means nothing is due yet.
        /// </summary>
        NeedUpdate,     //需要立刻更新到flash备份中
        NeedDownLoad,   //需要立刻下载
        NeedDelete,     //需要立刻删除
        Default,        //等待处理
        // The names the bid client's backup screens (013) give these after comparing the cloud and
        // the local lists: only in the cloud (download), only local and once uploaded (delete),
        // only local and never uploaded (keep), on both sides (update).
        FDownload = NeedDownLoad,
        Down = NeedDownLoad,
        UPDATE = NeedDownLoad,
        云端要本地没有 = NeedDownLoad,
        FDelCloud = NeedDelete,
        Delete = NeedDelete,
        DELETE = NeedDelete,
        FDelLocal = Default,
        None = Default,
        NOTHING = Default,
        本地要云端没有 = Default,
        FUpdate = NeedUpdate,
        Update = NeedUpdate,
        MATCH = NeedUpdate,
        正常同步 = NeedUpdate
    };
}
