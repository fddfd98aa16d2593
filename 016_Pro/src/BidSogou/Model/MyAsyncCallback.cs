using System;
using Pro.BidSogou.Enum;
using Download = Pro.BidSogou.Enum.Download;

namespace Pro.BidSogou.Model
{
    /// <summary>
    /// 异步操作回调基类
    /// </summary>
    public class MyAsyncCallbackModel
    {
        /// <summary>
        /// 回调类型
        /// </summary>
        public Download.EnumProgressType type { get; set; }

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

    /// <summary>
    /// 异步插入回调参数
    /// </summary>
    public class InsertAsyncCallbackEventResult : MyAsyncCallbackModel
    {
        
    }

    /// <summary>
    /// 异步修改回调参数
    /// </summary>
    public class UpdateAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {

    }

    /// <summary>
    /// 异步删除回调参数
    /// </summary>
    public class DeleteAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {

    }
}
