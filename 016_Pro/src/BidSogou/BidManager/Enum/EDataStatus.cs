namespace Pro.BidSogou.BidManager.Enum {
    /// <summary>
    /// The values start at 0, so Default is what a new record holds until it is marked for insert,
    /// delete or update.
    /// </summary>
    public enum EDataStatus {
        Default,        //默认
        WaitInsert,     //待插入
        WaitDelete,     //待删除
        WaitUpdate,     //待更新
    }
}
