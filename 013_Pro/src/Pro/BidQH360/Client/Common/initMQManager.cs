/*
 * Routes incoming task messages by type, and only CustomMsg messages are acted on. Each such
 * message goes to a TaskQueueWorker that is created and started on first use and kept in a static
 * dictionary keyed by type. The worker's background thread takes one message at a time from a
 * blocking queue and runs HandleTask, which reads the message extension and may refresh the user's
 * rights. It then posts the resulting status back to the server: 1 for handled, 0 for not.
 * Messages of other types are dropped, and no reply is sent for them.
 */
using Jw.Common;
using Jwsem.MQSDK;
using Jwsem.MQSDK.CustomMsg;
using Jwsem.MQSDK.Model.Response;
using Jwsem.MQSDK.MyEnum;
using MessageQueue;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.Common;
using Pro.Common.HttpRequest;
using Pro.Common.HttpRequest.Enum;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace Pro.BidQH360.Client.Common
{
    public class initMQManager
    {
        /// <summary>
        /// 类型，接收对象
        /// </summary>
        static Dictionary<EMQTaskType, TaskQueueWorker> dicDeal = new Dictionary<EMQTaskType, TaskQueueWorker>();

        internal static void DispatchTaskInfo(Res_Task_Info mqInfo)
        {
            try
            {
                // SystemUpgrade, PropagandaMessage and GlobalTask are accepted but do nothing, and
                // any other type passes through the switch with no effect.
                switch (mqInfo.type)
                {
                    case EMQTaskType.SystemUpgrade://系统升级
                        {
                            break;
                        }
                    case EMQTaskType.PropagandaMessage://宣传消息
                        {
                            break;
                        }
                    case EMQTaskType.CustomMsg:
                        {
                            TaskQueueWorker helper = null;
                            dicDeal.TryGetValue(mqInfo.type, out helper);
                            // The worker is started before it is stored, so every later CustomMsg
                            // message reuses the same queue and is processed in arrival order.
                            if (helper == null)
                            {
                                helper = new TaskQueueWorker();
                                helper.Start2();
                                dicDeal[mqInfo.type] = helper;
                            }

                            // This only adds the message to the queue, so dispatch returns at once
                            // and the handling happens on the worker thread.
                            helper.Enqueue(mqInfo);
                            break;
                        }
                    case EMQTaskType.GlobalTask:
                        {
                            break;
                        }
                }

            }
            catch (Exception ex)
            {
                // A null mqInfo throws at the switch and ends up here, where it is only logged.
                BidQH360ClientLog.Client.Print.Error("initMQManager处理消息出错", ex);
            }
        }
    }
}

namespace MessageQueue
{
    class TaskQueueWorker
    {
        /// <summary>
        /// The collection is unbounded, so Add does not block the dispatcher.
        /// </summary>
        BlockingCollection<Res_Task_Info> list = new BlockingCollection<Res_Task_Info>();

        Thread thread = null;
        /// <summary>
        /// The flag is read only at the top of each loop pass.
        /// </summary>
        bool isOverThread;

        /// <summary>
        /// 开始
        /// </summary>
        internal void Start2()
        {
            try
            {
                isOverThread = false;

                // Calling Start2 again clears the stop flag, and starts a new thread only if the
                // old one has exited.
                if (thread == null || !thread.IsAlive)
                {
                    thread = new Thread(BeginThread);
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("TaskMsgHelper-开始", ex);
            }
        }

        /// <summary>
        /// 结束
        /// </summary>
        internal void Stop()
        {
            // Setting the flag does not wake the thread. If it is blocked in Take, it handles the
            // next added item before it sees the flag and exits.
            isOverThread = true;
        }

        internal void Enqueue(Res_Task_Info info)
        {
            try
            {
                // A null message is logged and dropped, so the worker thread never takes a null
                // item.
                if (info == null)
                {
                    BidQH360ClientLog.Client.Print.Error("AddTask-TaskMsgHelper添加消息失败，消息为空");
                    return;
                }
                list.Add(info);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("AddTask-TaskMsgHelper添加消息", ex);
            }
        }

        internal string GetPendingJson()
        {
            try
            {
                // The result covers only items that are still queued. The item currently being
                // handled is not included, because Take has already removed it.
                if (list != null && list.Count > 0)
                {
                    // ToArray takes a snapshot. The queue may have been emptied by the worker
                    // after the Count check, and the second check covers that case.
                    var arr = list.ToArray();
                    var lst = arr.ToList();
                    if (lst != null && lst.Count > 0)
                    {
                        return MyJson.SerializeObject(lst);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("GetCurrentTaskCount-TaskMsgHelper读取消息", ex);
                return null;
            }
        }


        private void BeginThread()
        {
            while (!isOverThread)
            {
                try
                {
                    // Take blocks until an item is available.
                    var item = list.Take();
                    int sucess = HandleTask(item);

                    // A reply is sent for every item taken, whatever HandleTask returned, because
                    // HandleTask catches its own exceptions.
                    CallBackMsgToServer(item.id, (int)item.type, sucess);
                }
                catch (Exception ex)
                {
                    BidQH360ClientLog.Client.Print.Error("JJJClient-BeginThread", ex);
                }
            }
        }

        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        internal int HandleTask(Res_Task_Info item)
        {
            // 0 means not handled. It is returned when the extension is missing or cannot be
            // deserialized, and when any exception occurs.
            int status = 0;

            try
            {
                //更新权益
                if (item.@extension == null)
                {
                    return status;
                }
                else
                {
                    var extension = MyJson.Deserialize<Req_SendMsg>(item.@extension.ToString());
                    if (extension == null)
                    {
                        return status;
                    }
                    ESendMsgType eSendMsgType = extension.Type;
                    switch (eSendMsgType)
                    {
                        case ESendMsgType.ExpiredReminde://权益过期
                            {
                                // For example, a productid of 0 returns 1 or 0 depending on
                                // UpdateUserRight, while any other product returns 1 without
                                // refreshing anything.
                                if (item.productid == (int)EProduct.招标余额包 || item.productid == 0)
                                {
                                    return AppGlobal.UpdateUserRight() ? 1 : 0;
                                }
                                else
                                {
                                    return 1;
                                }
                            }
                        default:
                            // Message kinds other than ExpiredReminde are reported as handled with
                            // no further action.
                            return 1;
                    }
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("OnCloudMessageChanged-TaskMsgHelper处理消息出错", ex);
                return status;
            }
        }

        /// <summary>
        /// 回复服务器消息处理结果
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="status"></param>
        private static void CallBackMsgToServer(string id, int type, int status)
        {
            //通知服务器处理结果
            try
            {
                // The result is POSTed to the message-result endpoint using HTTP/1.0 and TLS 1.2.
                RequestParament para = new RequestParament(ApiDefinitionV2.MsgTopicPostRes, RequestMethod.POST);
                para.KeepAlive = true;
                para.HttpwebVersion = new Version(1, 0);
                para.OpenSecurityProtocol = true;
                para.SecurityProtocol = SecurityProtocolType.Tls12;
                para.ContentType = "application/json; charset=utf-8";

                var res_track = new MsgTopicCallbackReq
                {
                    messageid = id,
                    type = type,
                    status = status
                };
                string json = MyJson.SerializeObject(res_track);

                // The body is the base64 text of the JSON, encoded as UTF-8, even though the
                // content type is declared as JSON.
                string newTrack = MyTools.ToBase64String(json);
                var context = Encoding.UTF8.GetBytes(newTrack);
                para.Data = context;
                // The response is not checked, and a failed request is only logged, with no retry.
                HttpRequestBase.HttpWebRequestHtml(para);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error("回复云端消息处理失败", ex);
            }
        }
    }
}
