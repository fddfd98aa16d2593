using Pro.Common;

namespace Pro.BidQH360.Model.BidTask.ColumnName
{
    /// <summary>
    /// Task table columns; Count holds how many times the task was run.
    /// </summary>
    public enum ETask
    {
        #region 注意:请不要减少以下枚举项

        /// <summary>
        /// 任务uuid
        /// </summary>
        Taskuuid,

        /// <summary>
        /// 关键字Id
        /// </summary>
        KeywordId,

        /// <summary>
        /// 关键字
        /// </summary>
        Keyword,

        /// <summary>
        /// 账户ID
        /// </summary>
        AccountId,

        /// <summary>
        /// 优先级
        /// </summary>
        Priority,

        /// <summary>
        /// 开始时间
        /// </summary>
        BeginTime,

        /// <summary>
        /// 结束时间
        /// </summary>
        EndTime,

        /// <summary>
        /// 状态
        /// </summary>
        Status,

        /// <summary>
        /// 次数
        /// </summary>
        Count

        #endregion
    }
}
