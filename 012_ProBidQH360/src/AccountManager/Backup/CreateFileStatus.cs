using System.Collections.Concurrent;

namespace Pro.BidQH360.AccountManager.Backup
{
    //定义文件生成状态
    public enum CreateFileStatus
    {
        /// <summary>
        /// Values are fixed integers; a file moves from GetReady to Createing to Created.
        /// </summary>
        GetReady = 0,//准备中
        Createing = 1,//生成中
        Created = 2

    }

}
