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
        Created = 2,
        // The names the bid client's backup helpers (013) use for the same stages.
        FPreparped = GetReady,
        CreateStart = Createing,
        CreateFile = Createing,
        Creating = Createing,
        正在生成文件 = Createing,
        CreateSuccess = Created,
        FOk = Created,
        创建成功 = Created

    }

}
