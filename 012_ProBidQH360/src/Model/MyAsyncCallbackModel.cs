using System;
using Pro.BidQH360.Enum;

namespace Pro.BidQH360.Model
{
    /// <summary>
    /// 异步操作回调基类
    /// </summary>
    public class MyAsyncCallbackModel
    {
        /// <summary>
        /// 回调类型
        /// </summary>
        public Pro.BidQH360.Enum.Download.EnumProgressType type { get; set; }

        /// <summary>
        /// 状态码
        /// </summary>
        public StateType State { get; set; }

        /// <summary>
        /// 附加数据
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 异常
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// 状态码
        /// </summary>
        public enum StateType
        {
            /// <summary>
            /// 成功
            /// </summary>
            Succeed=0,
            /// <summary>
            /// 失败
            /// </summary>
            Failure,
            /// <summary>
            /// 正在进行
            /// </summary>
            Active,
            /// <summary>
            /// 等待组件执行
            /// </summary>
            Ready,
            /// <summary>
            /// 忽略
            /// </summary>
            Ignore
        }  


        /// <summary>
        /// 总数
        /// </summary>
        public int Totality { get; set; }

        /// <summary>
        /// 当前处理数量
        /// </summary>
        public int CurrentNumber { get; set; }
    }
}
