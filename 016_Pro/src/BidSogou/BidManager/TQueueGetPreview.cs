/*
 * Funnels keyword preview requests through one background worker, which routes each request to one
 * of three dispatchers: the Sogou API, a logged-in web session, or the Pro service. RunQueueTask
 * creates the dispatchers and the worker lazily under lockTQueue. It merges concurrent requests
 * for the same device, region and keyword id into one shared MQueue, then blocks on evBackToQueue.
 * The worker polls the dispatchers in a fixed priority order and, for the web path, borrows a
 * login token from TQueueAccount.
 */
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.Bidding;
using Pro.Bidding.Enum;
using Pro.BidSogou.Common;
using Pro.BidSogouTask.BidManager;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Pro.BidSogou.BidManager
{
    public class TQueueGetPreview
    {
        private static DataTaskDispatch ApiValidMobile = null;
        private static DataTaskDispatch ApiProValidMobile = null;
        private static DataTaskDispatch WebValidMobile = null;
        private static BlockingCollection<MQueue> queueTask = new BlockingCollection<MQueue>();
        private static Thread tgPreview = null;
        /// <summary>
        /// Maps device to region to keyword id, holding the MQueue currently in flight so that
        /// duplicates reuse it. Each entry is removed once a waiter wakes.
        /// </summary>
        private static ConcurrentDictionary<Pro.Bidding.Enum.BidEnum.EDeviceType, ConcurrentDictionary<int, ConcurrentDictionary<long, MQueue>>> keywordTaskInfo = new ConcurrentDictionary<Pro.Bidding.Enum.BidEnum.EDeviceType, ConcurrentDictionary<int, ConcurrentDictionary<long, MQueue>>>();
        public static string lockTQueue = "lockTQueue";
        // 队列查询词
        private static List<string> listKeyqord = new List<string>() { };
        /// <summary>
        /// 运行队列任务
        /// </summary>
        public static MQueue RunQueueTask(MQueue mq)
        {
            lock (lockTQueue)
            {
                // Dispatcher sizes come from permissions: 2 for the API dispatcher when IsAPI is
                // set and 2 for the web dispatcher when IsView is set, otherwise 0; the Pro
                // dispatcher uses ApichanelCount.
                if (ApiValidMobile == null)
                {
                    int count = 0;
                    if (AppGlobal.Permission.IsAPI)
                    {
                        count = 2;
                    }
                    ApiValidMobile = new DataTaskDispatch(count);
                }
                if (WebValidMobile == null)
                {
                    int count = 0;
                    if (AppGlobal.Permission.IsView)
                        count = 2;
                    WebValidMobile = new DataTaskDispatch(count);
                }
                if (ApiProValidMobile == null)
                {
                    int count = AppGlobal.Permission.ApichanelCount;
                    ApiProValidMobile = new DataTaskDispatch(count);
                }
                // Only one worker thread is ever started. It is a background thread, so it does
                // not keep the process alive.
                if (tgPreview == null)
                {
                    tgPreview = new Thread(new ParameterizedThreadStart(tgPreview_WorkProc));
                    tgPreview.IsBackground = true;
                    tgPreview.Start();
                }
                if (!keywordTaskInfo.ContainsKey(mq.Device)) keywordTaskInfo[mq.Device] = new ConcurrentDictionary<int, ConcurrentDictionary<long, MQueue>>();
                if (!keywordTaskInfo[mq.Device].ContainsKey(mq.Region)) keywordTaskInfo[mq.Device][mq.Region] = new ConcurrentDictionary<long, MQueue>();

                // The two lines above always create the device and region levels, so this check
                // only tests whether the keyword id is already in flight. If it is, the caller
                // adopts the existing MQueue and nothing is enqueued twice.
                bool isCurrentTokenTask = keywordTaskInfo.ContainsKey(mq.Device) && keywordTaskInfo[mq.Device].ContainsKey(mq.Region) && keywordTaskInfo[mq.Device][mq.Region].ContainsKey(mq.KeywordID);
                if (isCurrentTokenTask)
                {
                    mq = keywordTaskInfo[mq.Device][mq.Region][mq.KeywordID];
                }
                else
                {
                    keywordTaskInfo[mq.Device][mq.Region][mq.KeywordID] = mq;
                    queueTask.Add(mq);
                }
            }
            // The wait happens outside the lock, so other callers can enqueue meanwhile. The
            // worker sets the event itself on cancellation and on error.
            mq.evBackToQueue.WaitOne();

            MQueue m = null;
            // Every caller sharing this MQueue wakes on the same event. The first one to run
            // removes the entry, later TryRemove calls simply find nothing, and all of them return
            // the same object.
            keywordTaskInfo[mq.Device][mq.Region].TryRemove(mq.KeywordID, out m);

            return mq;
        }




        /// <summary>
        /// 执行队列任务
        /// </summary>
        private static void tgPreview_WorkProc(object obj)
        {
            while (true)
            {
                MLoginAccountTokenItem item = null;
                MQueue q = null;
                try
                {
                    q = queueTask.Take();
                    // Requests already marked IsSearched are dropped here without being
                    // dispatched.
                    if (q.IsSearched == true)
                    {
                        continue;
                    }
                    int state = 0;
                    // Priority order is API, then web (only if a token can be borrowed), then Pro,
                    // polled every 200 ms. The loop leaves state at 0 only when the request is
                    // cancelled.
                    while (true)
                    {
                        if (q.MCancle.IsCancle == true)
                        {
                            break;
                        }
                        if (ApiValidMobile.IsBusy == false)
                        {
                            state = 1;
                            break;
                        }
                        if (WebValidMobile.IsBusy == false)
                        {
                            item = TQueueAccount.GetAccountLoginToken();
                            if (item != null)
                            {
                                state = 2;
                                break;
                            }
                        }
                        if (ApiProValidMobile.IsBusy == false)
                        {
                            state = 3;
                            break;
                        }
                        Thread.Sleep(200);
                    }
                    listKeyqord.Add(q.Keyword);
                    if (q.MCancle.IsCancle == true || state == 0)
                    {
                        // Any borrowed token goes back to the pool (a null item is ignored), and
                        // the waiting caller is released without a dispatch.
                        TQueueAccount.SetAccountLoginToken(item);
                        q.evBackToQueue.Set();
                        continue;
                    }
                    else if (state == 2)
                    {
                        MQueueMessage message = new MQueueMessage(q);
                        // The borrowed token travels with the message. It is no longer in
                        // TQueueAccount's pool until something calls SetAccountLoginToken.
                        message.LoginToken(item);
                        TaskPreviewWebService task = new TaskPreviewWebService(new MTaskControl()
                        {
                            TaskBody = message
                        });
                        WebValidMobile.AddTask(task);
                    }
                    else if (state == 3)
                    {
                        MQueueMessage message = new MQueueMessage(q);
                        TaskPreviewProService task = new TaskPreviewProService(new MTaskControl()
                        {
                            TaskBody = message
                        });
                        ApiProValidMobile.AddTask(task);
                    }
                    else
                    {
                        MQueueMessage message = new MQueueMessage(q);
                        TaskPreviewSogouAPI task = new TaskPreviewSogouAPI(new MTaskControl()
                        {
                            TaskBody = message
                        });
                        ApiValidMobile.AddTask(task);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the waiting caller is released and any borrowed token is
                    // returned, so neither is left stranded.
                    if (q != null) q.evBackToQueue.Set();
                    TQueueAccount.SetAccountLoginToken(item);
                    BidSogouLog.BidSogou.Print.Error("PROGRAM ERROR 》》 TQueueGetPreview.GetMaPreviewList", ex);
                }
            }
        }
    }
}
