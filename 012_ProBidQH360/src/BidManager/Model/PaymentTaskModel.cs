using Jwsem.MainSDK.V2.MyModels.User;

namespace Pro.BidQH360.BidManager.Model
{
    /// <summary>
    /// 付款任务数据
    /// </summary>
    public class PaymentTaskModel
    {
        /// <summary>
        /// 付款计划数据
        /// </summary>
        public Payment Payment { get; set; }

        /// <summary>
        /// 付款任务状态
        /// 0 开始 1 任务中 -1 出现异常
        /// </summary>
        public int TaskState { get; set; }
    }

    /// <summary>
    /// 付款结果状态数据
    /// </summary>
    public class PaymentStateModel
    {
        /// <summary>
        /// Carries the payment result rather than the payment plan held by PaymentTaskModel.
        /// </summary>
        public ResPayment Payment { get; set; }

        /// <summary>
        /// Uses the same values as PaymentTaskModel.TaskState: 0 start, 1 running, -1 error.
        /// </summary>
        public int TaskState { get; set; }
    }
}
