/*
 * Defines two enums: NetWork tags search networks with a key and display label through
 * AttachBinderDataAttribute, and TaskResult numbers task outcomes.
 */
using Pro.Common;
using Pro.Common.Attributes;

namespace Pro.ProPreventMaliciousClick.Common
{
    public enum NetWork
    {
        [AttachBinderDataAttribute("NONE", "无")]
        NONE = 0,
        /// <summary>
        /// NOT shares value 0 with NONE, so both names compare equal and ToString on 0 may give
        /// either name.
        /// </summary>
        NOT = NONE,
        [AttachBinderDataAttribute("BAIDU", "百度")]
        BAIDU = 1,
        [AttachBinderDataAttribute("SOGOU", "搜狗")]
        SOGOU = 2,
        [AttachBinderDataAttribute("QH360", "奇虎360")]
        QH360 = 3,
    }
    /// <summary>
    /// Numbering starts at 1, so default(TaskResult), which is 0, matches no named member.
    /// </summary>
    public enum TaskResult : int
    {
        /// <summary>
        /// 执行成功
        /// </summary>
        Succeed = 1,
        /// <summary>
        /// 执行失败
        /// </summary>
        Failure = 2,
        /// <summary>
        /// 网络错误
        /// </summary>
        NetworkError = 3,
        /// <summary>
        /// 网络超时
        /// </summary>
        Timeout = 4,
        /// <summary>
        /// 认证错误
        /// </summary>
        InvalidAuth = 5,
    }
}
