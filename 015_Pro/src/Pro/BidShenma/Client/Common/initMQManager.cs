/*
 * Routes incoming MQ task messages by their type. Only ReportTask messages are acted on: each is
 * handed to a TaskCallbackQueue kept per task type in a static dictionary, and that queue is
 * created and started the first time the type is seen. The other listed types are accepted but
 * ignored, and any exception is logged rather than rethrown.
 */
using System;
using System.Collections.Generic;

namespace Pro.BidShenma.Client.Common
{
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using Jwsem.MQSDK;
    using Jwsem.MQSDK.Model.Response;
    using Pro.Common;
    using TaskCallbacks;

    public class initMQManager
    {
        /// <summary>
        /// One queue per task type, filled lazily by HandleTaskInfo and kept for the life of the
        /// process.
        /// </summary>
        private static Dictionary<Jwsem.MQSDK.MyEnum.EMQTaskType, TaskCallbackQueue> dic = new Dictionary<Jwsem.MQSDK.MyEnum.EMQTaskType, TaskCallbackQueue>();

        internal static void HandleTaskInfo(Res_Task_Info data)
        {
            try
            {
                // Type values that match no case fall through the switch and do nothing.
                switch ((Jwsem.MQSDK.MyEnum.EMQTaskType)data.type)
                {
                    case Jwsem.MQSDK.MyEnum.EMQTaskType.Switch:
                        break;
                    case Jwsem.MQSDK.MyEnum.EMQTaskType.userDisable:
                        break;
                    case Jwsem.MQSDK.MyEnum.EMQTaskType.ReportTask:
                        TaskCallbackQueue mqMsgTip2 = null;
                        // TryGetValue leaves mqMsgTip2 null when no queue exists yet for this
                        // type, which sends control into the creation branch below.
                        dic.TryGetValue(data.type, out mqMsgTip2);
                        //没有注册该类型的业务处理时初始化
                        if (mqMsgTip2 == null)
                        {
                            mqMsgTip2 = new TaskCallbackQueue();
                            // The new queue is started before it is stored and before the first
                            // message is enqueued, so every later message of this type reuses the
                            // same running queue.
                            mqMsgTip2.Start2();
                            dic[data.type] = mqMsgTip2;
                        }
                        mqMsgTip2.Enqueue(data);
                        break;
                    case Jwsem.MQSDK.MyEnum.EMQTaskType.UclickIndicatorType:
                        break;
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("MQ响应出现问题MqMethod", ex);
            }

        }
    }
}
