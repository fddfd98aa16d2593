/*
 * Queues task messages and handles them one at a time on a background thread. AddMsg puts messages
 * into a shared blocking queue and Start2 starts the consumer thread. That thread takes each
 * message, runs ProcessTask to get a 1 or 0 status, and posts the message id, type and status back
 * over HTTP through MqCallback. Stop sets a flag that the consumer loop checks only between
 * messages. SerializePendingTasks returns a JSON snapshot of whatever is still queued without
 * removing it.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Jwsem.MQSDK.CustomMsg;
using Jwsem.MQSDK.Model.Response;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.Common;
using Pro.Common.HttpRequest;
using Pro.Common.HttpRequest.Enum;

namespace App.Callbacks
{
    class TaskReporter
    {
        /// <summary>
        /// Unbounded queue shared by AddMsg callers and the consumer thread; the constructor
        /// creates it, so every constructed instance has one.
        /// </summary>
        private BlockingCollection<Res_Task_Info> _mqTstojMsg = null;

        private Thread _mqReceivedThread { get; set; }
        /// <summary>
        /// Set by Stop, cleared by Start2, and read by the consumer loop before each Take.
        /// </summary>
        private bool _mqThreadOrderExit { get; set; }

        /// <summary>
        /// 启动
        /// </summary>
        internal void Start2()
        {
            try
            {
                // Cleared on every call; a new consumer thread is created when none is running,
                // otherwise the running one just keeps going.
                this._mqThreadOrderExit = false;
                if (this._mqReceivedThread == null || !this._mqReceivedThread.IsAlive)
                {
                    this._mqReceivedThread = new Thread(new ThreadStart(this._MqReceivedThreadRun));
                    this._mqReceivedThread.IsBackground = true;
                    this._mqReceivedThread.Start();
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("启动消息消费线程异常", ex);
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        internal void Stop()
        {
            // Takes effect only after the consumer finishes its current message; a thread waiting
            // in Take on an empty queue keeps waiting until another message is added.
            this._mqThreadOrderExit = true;
        }

        /// <summary>
        /// 添加消息
        /// </summary>
        /// <param name="mqTaskInfo"></param>
        internal void AddMsg(Res_Task_Info mqTaskInfo)
        {
            try
            {
                // Null messages are logged and dropped, so the consumer never takes one.
                if (mqTaskInfo == null)
                {
                    BidShenmaClientLog.Client.Print.Error("AddMsg:mqTaskInfo为空");
                    return;
                }
                this._mqTstojMsg.Add(mqTaskInfo);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("MQ异常", ex);
            }
        }

        /// <summary>
        /// 获取消息
        /// </summary>
        internal string SerializePendingTasks()
        {
            try
            {
                if (this._mqTstojMsg != null && this._mqTstojMsg.Count > 0)
                {
                    // ToArray copies the items without taking them, so the consumer still
                    // processes each one; the count can change after the check above, hence the
                    // second emptiness test.
                    var list = this._mqTstojMsg.ToArray().ToList();
                    if (list != null && list.Count > 0)
                    {
                        return MyJson.SerializeObject(list);
                    }
                    return null;
                }
                return null;
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("MQ获取业务消息异常", ex);
                return null;
            }
        }

        public TaskReporter()
        {
            this._mqTstojMsg = new BlockingCollection<Res_Task_Info>();
        }

        /// <summary>
        /// 线程运行体
        /// </summary>
        private void _MqReceivedThreadRun()
        {
            while (!this._mqThreadOrderExit)
            {
                try
                {
                    // Take blocks until a message is available and removes it from the queue.
                    var toTask = this._mqTstojMsg.Take();
                    var status = this.ProcessTask(toTask);// 1成功 0失败
                    // The status is reported even when it is 0; an exception in either step is
                    // logged and the loop goes on to the next message.
                    MqCallback(toTask.id, (int)toTask.type, status);
                }
                catch (Exception ex)
                {
                    BidShenmaClientLog.Client.Print.Error("线程消费MQ异常", ex);
                }
            }
        }

        /// <summary>
        /// 根据mq的类型进行不同的操作
        /// </summary>
        /// <param name="res_Task">任务消息结构</param>
        internal int ProcessTask(Res_Task_Info res_Task)
        {
            // Stays 0 for an empty extension, a null deserialization result or an exception.
            int r = 0;
            try
            {
                if (res_Task.extension == null)
                {
                    return r;
                }

                var data = MyJson.Deserialize<Req_SendMsg>(res_Task.extension.ToString());
                if (data == null)
                {
                    return r;
                }
                switch (data.Type)
                {
                    case ESendMsgType.VipChanged:// VIP变动
                        // For example, a VipChanged message with productid 114 or 0 yields 1 only
                        // if UpdateUserRight returns true, while productid 7 yields 1 with no
                        // refresh at all.
                        if (res_Task.productid == 114 || res_Task.productid == 0)
                        {
                            r = AppGlobal.UpdateUserRight() ? 1 : 0;
                        }
                        else
                        {
                            r = 1;
                        }
                        break;
                    default:
                        r = 1;
                        break;
                }
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("MQ获取异常", ex);
            }
            return r;
        }

        /// <summary>
        /// MQ结果回调
        /// </summary>
        /// <param name="mid">MQ消息Id</param>
        /// <param name="type">MQ消息类型</param>
        /// <param name="status">MQ消息状态</param>
        private static void MqCallback(string mid, int type, int status)
        {
            try
            {
                var pramet = new RequestParament("http://localhost:23457/mqCallback", RequestMethod.POST);
                pramet.KeepAlive = true;
                pramet.HttpwebVersion = new Version(1, 0);
                pramet.OpenSecurityProtocol = true;
                pramet.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls;
                pramet.ContentType = "application/json";
                var bodyJObject = new Jwsem.MQSDK.Model.Response.MsgTopicCallbackReq()
                {
                    messageid = mid,
                    type = type,
                    status = status,
                };
                var bodyStr = MyJson.SerializeObject(bodyJObject);
                // The JSON is Base64-encoded, and the UTF-8 bytes of that Base64 text are sent,
                // not raw JSON, despite the JSON content type.
                var base64BodyStr = MyTools.ToBase64String(bodyStr);
                var Data = System.Text.Encoding.UTF8.GetBytes(base64BodyStr);
                pramet.Data = Data;
                // The response is not read; errors are logged here and never reach the consumer
                // loop.
                HttpRequestBase.HttpWebRequestHtml(pramet);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("MQ回调异常", ex);
            }
        }

    }
}
