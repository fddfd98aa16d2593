using Pro.BidSogou.Enum;
using System;
using Download = Pro.BidSogou.Enum.Download;

namespace Pro.BidSogou.Model
{
    /// <summary>
    /// 多线程下载回调类
    /// </summary>
    public class AsyncDownEventArgs : EventArgs
    {
        /// <summary>
        /// 状态
        /// </summary>
        public Download.EnumState State { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public long ErrorCode { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 进度类型
        /// </summary>
        public Download.EnumProgressType ProgressType { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public object Data { get; set; }
        /// <summary>
        /// 异常信息
        /// </summary>
        public Exception MyException { get; set; }
    }
}
