/*
 * Routes incoming message-queue task notices by type. Only 已过期 notices are processed. Each goes to
 * a TaskWorker kept per task type in a static dictionary. That worker is created and started on
 * first use and reused afterwards, so its single consumer thread handles those notices one at a
 * time. Other types are ignored, and exceptions are logged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Jwsem.MQSDK.Model.Response;
using Jwsem.MQSDK.MyEnum;
using TaskQueue;

namespace Pro.BidSogou.Client.Common
{
    /// <summary>
    /// 初始化消息队列
    /// </summary>
    public class initMQManager
    {
        private static Dictionary<EMQTaskType, TaskWorker> DicTaskMsg = new Dictionary<EMQTaskType, TaskWorker>();

        internal static void DispatchTaskInfo(Res_Task_Info Res_Task_Info)
        {
            try
            {

                switch (Res_Task_Info.type)
                {
                    case EMQTaskType.创建:
                        break;
                    case EMQTaskType.上线激活:
                        break;

                    case EMQTaskType.已过期:
                        TaskWorker worker = null;
                        DicTaskMsg.TryGetValue(Res_Task_Info.type, out worker);
                        // The first notice of this type creates the worker and starts its consumer
                        // before storing it, so later notices only enqueue.
                        if (worker == null)
                        {
                            worker = new TaskWorker();
                            worker.Start2();
                            DicTaskMsg[Res_Task_Info.type] = worker;
                        }
                        worker.Enqueue(Res_Task_Info);
                        break;
                    case EMQTaskType.创建失败:
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            { 
                BidSogouClientLog.Client.Print.Error("消息队列消息处理方法异常",ex);
            }
        }
    }
}
