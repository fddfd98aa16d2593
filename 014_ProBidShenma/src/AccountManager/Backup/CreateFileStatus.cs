namespace Pro.BidShenma.AccountManager.Backup
{
    /// <summary>
    /// The stages of building a backup file, in the order they are reached.
    /// </summary>
    public enum CreateFileStatus
    {
        GetReady = 0,
        Createing = 1,
        Created = 2,
        // The names the bid client's backup helpers use for the same stages.
        FPreparped = GetReady,
        Start = Createing,
        Creating = Createing,
        Building = Createing,
        CreateStart = Createing,
        CreateFile = Createing,
        正在创建 = Createing,
        正在生成文件 = Createing,
        End = Created,
        CreateEnd = Created,
        CreateSucess = Created,
        CreateSuccess = Created,
        FOk = Created,
        已有文件 = Created,
        创建成功 = Created
    }
}
