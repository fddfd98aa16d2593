/*
 * Runs a single-consumer queue for message-queue task notices. Enqueue adds non-null items to a
 * blocking collection. Start2 launches a background thread that repeatedly takes an item, converts
 * it to a status with HandleTask, and posts the message ID, type and status to a callback
 * endpoint. HandleTask reads the item's extension as a JSON send-message request. It returns 1
 * when the item is handled, and 0 when it is skipped, fails, or a rights refresh does not succeed.
 * Stop sets the flag the loop checks, and SerializePendingTasks snapshots the waiting items as
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jwsem.MQSDK.Model.Response;
using Jwsem.MQSDK.MyEnum;
using System.Threading;
using System.Timers;
using System.Collections.Concurrent;
using System.Net;

using Jwsem.MQSDK.CustomMsg;
using Pro.BidSogou.Common;
using Pro.Common;
using Pro.BidSogou.Client.Common;

namespace TaskQueue
{
    internal class TaskWorker
    {
        /// <summary>
        /// 消息队列
        /// 支出所使用
        /// </summary>
        BlockingCollection<Res_Task_Info> CRes_Task_Info = new BlockingCollection<Res_Task_Info>();

        /// <summary>
        /// The single consumer thread, kept so Start2 can check whether it is still alive.
        /// </summary>
        private Thread _consumerTask = null;

        /// <summary>
        /// 初始化服务
        /// </summary>
        internal void Start2()
        {
            try
            {
                IsEndSyncConsumer = false;
                // Calling this again clears the stop flag and creates a thread only when none is running.
                if (_consumerTask == null || !_consumerTask.IsAlive)
                {
                    _consumerTask = new Thread(SyncConsumerTask);
                    // Background, so a waiting consumer does not keep the process alive at exit.
                    _consumerTask.IsBackground = true;
                    _consumerTask.Start();
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("Main Form OnInit(启动程状消费者对消息队列此运行初始化方法异常)", ex);
            }
        }

        internal void Stop()
        {
            // The loop reads this flag only before each Take, so an item already being handled is
            // still finished and reported.
            IsEndSyncConsumer = true;
        }

        /// <summary>
        /// 同步消费消息 
        /// </summary>
        private void SyncConsumerTask()
        {
            while (!IsEndSyncConsumer)
            {
                try
                {
                    Res_Task_Info info = CRes_Task_Info.Take();
                    // Every taken item is reported with its status, 0 included. An exception is
                    // logged and the loop goes on to the next item.
                    int status = HandleTask(info);

                    SendMsgTopicCallback(info.id, (int)info.type, status);
                }
                catch (Exception ex)
                {
                    BidSogouClientLog.Client.Print.Error("同步消费消息队列", ex);
                }
            }
        }



        /// <summary>
        /// 添加至消息队列
        /// </summary>
        /// <param name="item"></param>
        internal void Enqueue(Res_Task_Info item)
        {
            try
            {
                // Null items are logged and dropped, so the consumer never takes a null.
                if (item == null)
                {
                    BidSogouClientLog.Client.Print.Error("消息队列的消息为空了");
                    return;

                }
                CRes_Task_Info.Add(item);
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("添加到消息队列异常", ex);
            }
        }



        /// <summary>
        /// 获取队列消息到字符串
        /// </summary>
        /// <returns></returns>
        internal string SerializePendingTasks()
        {
            try
            {
                // Returns null for an empty queue. Otherwise it returns a JSON array built from a
                // snapshot, which leaves the items queued.
                if (CRes_Task_Info != null && CRes_Task_Info.Count > 0)
                {
                    List<Res_Task_Info> list = CRes_Task_Info.ToArray().ToList<Res_Task_Info>();
                    if (list != null && list.Count > 0)
                    {
                        return MyJson.SerializeObject(list);
                    }
                    return null;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("获取队列消息到字符串异常", ex);
                return null;
            }
        }


        /// <summary>
        /// 是否停止
        /// 如果不停，循环消费pak队列中的数据
        /// </summary>
        private bool IsEndSyncConsumer = false;

        /// <summary>
        /// 默认处理消息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        internal int HandleTask(Res_Task_Info info)
        {
            int res = 0;
            try
            {

                // A missing extension, or one that deserializes to null, gives status 0 without
                // any action.
                if (info.extension == null)
                {
                    return res;
                }

                Req_SendMsg rsm = MyJson.Deserialize<Req_SendMsg>(info.extension.ToString());
                if (rsm == null)
                {
                    return res;
                }

                switch (rsm.Type)
                {
                    case ESendMsgType.Refresh:

                        // Only Refresh requests with productid 112 or 0 update user rights, and
                        // their status follows that update's success. Other products and types are
                        // acknowledged with 1.
                        if (info.productid == 112 || info.productid == 0)
                        {
                            res = AppGlobal.UpdateUserRight() ? 1 : 0;
                        }
                        else
                        {
                            res = 1;
                        }
                        break;

                    default:

                        res = 1;
                        break;
                }

            }
            catch (Exception ex)
            {

                // An exception leaves the status at 0.
                BidSogouClientLog.Client.Print.Error("获取队列消息到字符串异常foreach", ex);
            }
            return res;
        }


        /// <summary>
        /// 消息处理完毕回调
        /// </summary>
        /// <param name="messageid">消息ID</param>
        /// <param name="type">消息推送类型</param>
        /// <param name="status">响应状态</param>
        /// <returns></returns>
        private static void SendMsgTopicCallback(string messageid, int type, int status)
        {
            try
            {
                // The callback is posted as a keep-alive HTTP/1.0 request over TLS 1.2.
                Pro.Common.HttpRequest.RequestParament request = new Pro.Common.HttpRequest.RequestParament("https://mq.example/MsgTopicCallback", Pro.Common.HttpRequest.Enum.RequestMethod.POST);
                request.KeepAlive = true;
                request.HttpwebVersion = new Version("1.0");
                request.OpenSecurityProtocol = true;
                request.SecurityProtocol = SecurityProtocolType.Tls12;
                request.ContentType = "text/plain";


                string json = MyJson.SerializeObject(new Jwsem.MQSDK.Model.Response.MsgTopicCallbackReq()
                {
                    messageid = messageid,
                    type = type,
                    status = status,
                });

                //Base64加密
                string strBase64 = MyTools.ToBase64String(json);

                // The Base64 text, not the raw JSON, is sent as UTF-8 bytes under the text/plain
                // content type.
                byte[] _Data = Encoding.UTF8.GetBytes(strBase64);

                request.Data = _Data;
                // Any exception while building or sending is logged here, so a failed report does
                // not stop the consumer loop.
                Pro.Common.HttpRequest.HttpRequestBase.HttpWebRequestHtml(request);
            }
            catch (Exception ex)
            {
                BidSogouClientLog.Client.Print.Error("消息处理完毕回调抛出异常", ex);
            }
        }
    }
}
