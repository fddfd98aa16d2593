/*
 * Runs one background worker that takes task messages from a blocking queue in arrival order,
 * evaluates each one and posts its outcome as an HTTP callback. Producers call Enqueue from any
 * thread, but tasks are only processed once Start2 has created the worker. Stop only sets a flag
 * that the worker reads before its next Take. SerializePendingTasks turns the tasks still waiting
 * into JSON without removing them. Every path logs and swallows exceptions.
 */
using Pro.BidQH360.Client.Common;
using System;
using Jw.Common;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Jwsem.MainSDK.V2;
using Jwsem.MQSDK.CustomMsg;
using Jwsem.MQSDK.Model.Response;
using Pro.BidQH360.Client;
using Pro.BidQH360.Common;
using Pro.Common;
using Pro.Common.HttpRequest;
using Pro.Common.HttpRequest.Enum;

namespace TaskMessaging
{
    class TaskMessageQueue
    {

        /// <summary>
        /// Created in the constructor and never replaced, so Enqueue works before Start2; tasks
        /// added early simply wait for the worker.
        /// </summary>
        private BlockingCollection<Res_Task_Info> _taskQueue;

        private Thread _workerThread;

        /// <summary>
        /// Read by the worker only at the top of each loop, so a worker already blocked in Take
        /// keeps waiting after Stop until another task arrives.
        /// </summary>
        private bool _isStopped;

        internal void Start2()
        {
            try
            {
                _isStopped = false;
                // Only one worker at a time. If the earlier thread is still alive, for example
                // still waiting in Take after Stop, clearing the flag lets that thread carry on
                // and no second thread is started.
                if (_workerThread == null || !_workerThread.IsAlive)
                {
                    _workerThread = new Thread(new ThreadStart(ProcessQueue));
                    // A background thread does not keep the process alive at exit.
                    _workerThread.IsBackground = true;
                    _workerThread.Start();
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(21022), ex);
            }
        }

        internal void Stop()
        {
            _isStopped = true;
        }

        internal void Enqueue(Res_Task_Info resTaskInfo)
        {
            try
            {
                // Null tasks are logged and dropped rather than queued.
                if (resTaskInfo == null)
                {
                    BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(21060));
                    return;
                }
                this._taskQueue.Add(resTaskInfo);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(21106), ex);
            }
        }

        internal string SerializePendingTasks()
        {
            try
            {
                if (this._taskQueue != null && this._taskQueue.Count > 0)
                {
                    // ToArray takes a point-in-time copy, so the tasks stay queued and concurrent
                    // adds or takes do not change the result.
                    var pendingTasks = this._taskQueue.ToArray().ToList();
                    if (pendingTasks != null && pendingTasks.Count > 0)
                    {
                        return MyJson.SerializeObject(pendingTasks);
                    }

                    // Null, not an empty JSON array, means nothing is pending, so callers must
                    // handle null.
                    return null;
                }

                return null;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(21142), ex);
                return null;
            }
        }

        private void ProcessQueue()
        {
            while (!_isStopped)
            {
                try
                {
                    /*
                     *    1、处理任务
                     *   2、回调任务处理结果
                     */
                    Res_Task_Info taskInfo = _taskQueue.Take();

                    var status = EvaluateTask(taskInfo);

                    // The callback is sent for every task taken, whatever its status, including 0
                    // when the extension was missing or unreadable.
                    SendCallback(taskInfo.id, (int)taskInfo.type, status);
                }
                catch (Exception ex)
                {
                    BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(21178), ex);
                }
            }
        }

        /// <summary>
        /// Returns 1 for success and 0 for failure. A missing or undeserializable extension, or an
        /// exception, gives 0. An AdvertisingPlace message for product 0 or the fixed product
        /// returns whether UpdateUserRight succeeded. Any other message, including AdvertisingPlace
        /// for another product, gives 1.
        /// </summary>
        internal int EvaluateTask(Res_Task_Info taskInfo)
        {
            var result = 0;
            try
            {
                if (taskInfo.extension == null)
                {
                    return result;
                }

                // The extension object is turned into text and parsed as a send-message request.
                var sendMsg = MyJson.Deserialize<Req_SendMsg>(taskInfo.extension.ToString());

                if (sendMsg == null)
                {
                    return result;
                }

                switch (sendMsg.Type)
                {
                    case ESendMsgType.AdvertisingPlace:
                        {
                            if (taskInfo.productid == (int)EProduct.QH360Bid || taskInfo.productid == 0)
                            {
                                return AppGlobal.UpdateUserRight() ? 1 : 0;
                            }
                        }
                        // Reaching this break means an AdvertisingPlace message for another
                        // product, which counts as handled.
                        break;
                    default:
                        {
                            return 1;
                        }
                }

                return 1;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(21248), ex);
            }

            return result;
        }

        private static void SendCallback(string messageId, int taskType, int status)
        {
            try
            {
                var request = new RequestParament(
                         ResourceStrings.lSfghEuWTu(21290),
                          RequestMethod.POST);
                // Each callback is a single POST whose content type comes from the resource
                // strings.
                request.KeepAlive = true;
                request.HttpwebVersion = new System.Version(1, 0);
                request.OpenSecurityProtocol = true;
                request.SecurityProtocol = SecurityProtocolType.Tls | (SecurityProtocolType)768 | (SecurityProtocolType)3072;
                request.ContentType = ResourceStrings.lSfghEuWTu(21366);

                var callbackRequest = new MsgTopicCallbackReq()
                {
                    messageid = messageId,
                    type = taskType,
                    status = status
                };

                // The body is the callback object as JSON, then Base64 of that JSON, then the
                // UTF-8 bytes of the Base64 text, so the receiver must undo all three steps.
                var json = MyJson.SerializeObject(callbackRequest);
                var base64 = MyTools.ToBase64String(json);
                var data = Encoding.UTF8.GetBytes(base64);
                request.Data = data;
                // The response is not read; only exceptions are logged.
                HttpRequestBase.HttpWebRequestHtml(
                    request);

            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error(ResourceStrings.lSfghEuWTu(21436), ex);
            }
        }

        public TaskMessageQueue()
        {
            // The default BlockingCollection has no capacity limit and is backed by a
            // ConcurrentQueue, so Add never blocks and tasks leave in arrival order.
            _taskQueue = new BlockingCollection<Res_Task_Info>();
        }
    }
}
