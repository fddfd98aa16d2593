using System.Threading;
using Pro.BidSogou.BidManager.Enum;

namespace Pro.BidSogou.BidManager.Model
{
    public partial class MQueue
    {
        /// <summary>
        /// 查询做完（或放弃）时置位：等结果的调用方在这上面等。
        /// </summary>
        internal ManualResetEvent evBackToQueue
        {
            get { return ManResetEvent; }
        }

        /// <summary>
        /// 同 evBackToQueue（API 查询任务的叫法）。
        /// </summary>
        internal ManualResetEvent MreSet
        {
            get { return ManResetEvent; }
        }

        /// <summary>
        /// 同 evBackToQueue（增值接口查询任务的叫法）。
        /// </summary>
        internal ManualResetEvent IsFinishEvent
        {
            get { return ManResetEvent; }
        }
    }

    /// <summary>
    /// 交给一个查询任务的参数：要查的那一项（关键词、地域、设备）。
    /// </summary>
    public class MPreviewTaskArgument
    {
        public MQueue mQueue { get; set; }
    }

    /// <summary>
    /// 交给增值接口查询任务的参数：PreviewBean 即要查的那一项。
    /// </summary>
    public class TaskPreviewCollect : MPreviewTaskArgument
    {
        public MQueue PreviewBean
        {
            get { return mQueue; }
            set { mQueue = value; }
        }
    }

    /// <summary>
    /// 查询队列交出的一次查询：要查的那一项，以及走网页通道时借来的登录会话（用完要还给账户队列）。
    /// </summary>
    public class MQueueMessage : TaskPreviewCollect
    {
        public MQueueMessage(MQueue queue)
        {
            mQueue = queue;
        }

        /// <summary>
        /// 借来的登录会话；不走网页通道时为 null。
        /// </summary>
        public MLoginAccountTokenItem Token { get; private set; }

        public void LoginToken(MLoginAccountTokenItem token)
        {
            Token = token;
            if (mQueue != null && token != null) mQueue.ChannelType = AccountChannelType.PlatformAccount;
        }
    }
}
