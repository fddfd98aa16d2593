using System;

namespace Pro.GallaLor.Common
{
    /// <summary>
    /// This holds progress and outcome for a background job: CurrentNumber items done out of
    /// Totality, plus any Exception.
    /// </summary>
    public class MyAsyncCallbackModel
    {
        /// <summary>
        /// 异常
        /// </summary>
        public Exception Exception { get; set; }
        /// <summary>
        /// 总数
        /// </summary>
        public int Totality { get; set; }
        /// <summary>
        /// 当前数
        /// </summary>
        public int CurrentNumber { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public StateType State { get; set; }
        /// <summary>
        /// The values are set explicitly. Succeed is 0, so a StateType that was never assigned
        /// reads as Succeed.
        /// </summary>
        public enum StateType
        {
            /// <summary>
            /// 成功
            /// </summary>
            Succeed = 0,
            /// <summary>
            /// 失败
            /// </summary>
            Failure = 1,
            /// <summary>
            /// 进行中
            /// </summary>
            Active = 2,
            /// <summary>
            /// 已开始 
            /// </summary>
            Ready = 3,
            /// <summary>
            /// 被忽略
            /// </summary>
            Ignore = 4
        }
        /// <summary>
        /// 临时tag
        /// </summary>
        public object Tag { get; set; }
    }

    /// <summary>
    /// 插入异步回调参数
    /// </summary>
    public class InsertAsyncCallbackEventResult : MyAsyncCallbackModel
    {

    }

    /// <summary>
    /// 修改异步回调事件参数
    /// </summary>
    public class UpdateAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {

    }

    /// <summary>
    /// 删除异步回调事件参数
    /// </summary>
    public class DeleteAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {

    }
}
