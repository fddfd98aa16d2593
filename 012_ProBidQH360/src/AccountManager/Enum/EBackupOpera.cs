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
        Default         //等待处理
    };
}
