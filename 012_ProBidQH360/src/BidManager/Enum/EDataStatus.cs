using System;

namespace Pro.BidQH360.BidManager.Enum
{
    /// <summary>
    /// 数据库操作状态
    /// </summary>
    public enum EDataStatus
    {
        /// <summary>
        /// Marks a row's pending database action; Default means the row needs no write.
        /// </summary>
        Default = 0,
        WaitInsert = 1,//将要插入的数据
        WaitDelete = 2,//将要删除的数据
        WaitUpdate = 3,//将要更新的数据
    }
}
