/*
 * Processes incoming task messages one at a time on a background thread and reports each outcome
 * to a remote notification endpoint. Enqueue feeds a BlockingCollection. Loop takes each item,
 * ProcessTask turns it into a status code (1 for handled, 0 otherwise), and Meth posts the message
 * id, type and status. Nothing is consumed until Start2 runs. SerializePendingTasks snapshots the
 * items still waiting.
 */
using Jwsem.MQSDK.CustomMsg;
using Jwsem.MQSDK.Model.Response;
using Pro.BidShenma.Common;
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

namespace TaskCallbacks
{
    class TaskCallbackQueue
    {
        private BlockingCollection<Res_Task_Info> Queue;
        private Thread th = null;
        /// <summary>
        /// Loop reads this flag only between items.
        /// </summary>
        private bool stopFlag = false;
        public TaskCallbackQueue()
        {
            this.Queue = new BlockingCollection<Res_Task_Info>();
        }
        /// <summary>
        /// Calling again after Stop clears the flag, and recreates the thread if it has already
        /// exited.
        /// </summary>
        internal void Start2()
        {
            try
            {
                this.stopFlag = false;
                // A thread that is still alive is kept, so repeated calls never start a second
                // consumer.
                if (th == null || !th.IsAlive)
                {
                    th = new Thread(new ThreadStart(Loop));
                    th.IsBackground = true;
                    th.Start();
                }

            }
            catch (Exception ex)
            {

                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("这里要加语言包 Start:", ex);
            }
        }
        internal void Stop()
        {
            // Takes effect only after Loop's current Take returns, that is, once another item
            // arrives or the running one finishes.
            stopFlag = true;
        }
        internal void Enqueue(Res_Task_Info nb)
        {
            try
            {
                // Null items are logged and dropped, so Loop never receives one.
                if (nb == null)
                {
                    Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("这里要加语言包 AddBidNotification  nb null"+"");
                    return;
                }
                this.Queue.Add(nb);
            }
            catch (Exception ex)
            {

                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("这里要加语言包 AddBidNotification:", ex);
            }

        }
        internal string SerializePendingTasks()
        {
            try
            {
                if (this.Queue != null && Queue.Count > 0)
                {
                    // ToArray copies the items without removing them, so the queue is left
                    // unchanged.
                    List<Res_Task_Info> lists = Queue.ToArray().ToList();
                    if (lists != null && lists.Count > 0)
                    {
                        return MyJson.SerializeObject(lists);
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
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("这里要加语言包 GetBidNotificationJson:", ex);
                return null;
            }
        }
        private void Loop()
        {
            while (!stopFlag)
            {
                try
                {
                    // Blocks until an item is available.
                    Res_Task_Info nb = Queue.Take();
                    int s = ProcessTask(nb);
                    // Every taken item gets a callback, including those that scored 0, because
                    // ProcessTask catches its own exceptions.
                    Meth(nb.id, (int)nb.type, s);
                }
                catch (Exception ex)
                {
                    Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("这里要加语言包 Loop:", ex);
                }
            }
        }
        internal int ProcessTask(Res_Task_Info nb)
        {
            int code = 0;
            try
            {
                // ProcessTask returns 0 for a missing extension, an unreadable message, a failed
                // permission refresh or any exception.
                if (nb.extension == null)
                {
                    return code;
                }
                Req_SendMsg msg = MyJson.Deserialize<Req_SendMsg>(nb.extension.ToString());
                if (msg == null)
                {
                    return code;
                }
                switch (msg.Type)
                {
                    case ESendMsgType.SsUpdatePermission:
                        // Permission updates refresh the user's rights only for productid 114 or
                        // 0. Other products count as handled without doing anything.
                        if (nb.productid == 114 || nb.productid == 0)
                        {
                            return AppGlobal.UpdateUserRight() ? 1 : 0;
                        }
                        return 1;
                }
                // Message types other than permission updates are acknowledged as handled.
                return 1;
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("这里要加语言包 HandleMqMessage:", ex);
            }
            return code;
        }
        static void Meth(string id,int type,int status)
        {
            try
            {
                // The body is the JSON of id, type and status, Base64-encoded and then sent as
                // UTF-8 bytes over TLS 1.2 with HTTP 1.0.
                RequestParament req = new RequestParament("https://callback.example/apiH5/Notification", RequestMethod.Post);
                req.KeepAlive = true;
                req.HttpwebVersion = new Version(1, 0);
                req.OpenSecurityProtocol = true;
                req.SecurityProtocol = SecurityProtocolType.Tls12;
                req.ContentType = "application/json";
                MsgTopicCallbackReq m = new MsgTopicCallbackReq { messageid = id, type = type, status = status };
                string myJosn = MyJson.SerializeObject(m);
                string js = MyTools.ToBase64String(myJosn);
                var result = Encoding.UTF8.GetBytes(js);
                req.Data = result;
                // The response is ignored and failures are only logged, so a callback is never
                // retried.
                HttpRequestBase.HttpWebRequestHtml(req);
            }
            catch (Exception ex)
            {
                Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("这里要加语言包 Meth:", ex);
            }
        }
    }
}
