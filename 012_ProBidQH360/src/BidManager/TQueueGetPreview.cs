/*
 * Serialises preview requests through one background worker and hands each to either an API
 * dispatcher or a browser-preview dispatcher. RunQueueTask lazily builds both dispatchers and the
 * worker thread under lockTQueue. It records each request in a device, region and KeywordID map
 * and enqueues only the first request per key; later callers with the same key block on that first
 * request's WaitEvent instead. ppsMethod takes requests one at a time, polls until a dispatcher
 * reports not busy, preferring the API one, and submits a task carrying the request. A woken
 * caller removes the map entry and returns the shared request object.
 */
using Pro.Bidding;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Common;
using System;
using System.Collections.Concurrent;
using System.Threading;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;


namespace Pro.BidQH360.BidManager
{

    public class TQueueGetPreview
    { 
        /// <summary>
        /// Both dispatchers are built once, on the first RunQueueTask call and before the worker
        /// thread starts, so ppsMethod can read their IsBusy without null checks.
        /// </summary>
        private static DataTaskDispatch taskRunAPI = null;
        private static DataTaskDispatch taskRunPW = null;

        /// <summary>
        /// 任务队列
        /// </summary>
        private static BlockingCollection<MQueue> blockingQueue = new BlockingCollection<MQueue>();

        private static Thread ppsThread = null;

        /// <summary>
        /// Pending requests keyed by device, then region, then KeywordID. An entry lives from
        /// enqueue until a woken caller removes it, and while it is present a later identical
        /// request waits instead of enqueueing.
        /// </summary>
        private static ConcurrentDictionary<EDeviceType, ConcurrentDictionary<int, ConcurrentDictionary<long, MQueue>>> deviceRegionQueueTask = new ConcurrentDictionary<EDeviceType, ConcurrentDictionary<int, ConcurrentDictionary<long, MQueue>>>();

        public static string lockTQueue = "vcsu8dcjddhhGHi";

        public static MQueue RunQueueTask(MQueue mq)
        {
            lock (lockTQueue)
            {
                if (taskRunAPI == null)
                {
                    var maxCount = 6;
                    //未授权 API 则为默认 空
                    if (!AppGlobal.Permission.IsAPI) maxCount = 0;
                    taskRunAPI = new DataTaskDispatch(maxCount);
                }

                if (taskRunPW == null)
                {
                    var maxCount = 2;
                    if (!AppGlobal.Permission.IsView) maxCount = 0;//未授权 浏览器预览 则为默认 空
                    taskRunPW = new DataTaskDispatch(maxCount);
                }

                if (ppsThread == null)
                {
                    // Single worker thread; IsBackground lets the process exit while the thread
                    // blocks in Take.
                    ppsThread = new Thread(new ParameterizedThreadStart(ppsMethod))
                    {
                        IsBackground = true
                    };
                    ppsThread.Start();
                }

                //判断是否存在 并且 存在则为重复的 只等待
                if (!deviceRegionQueueTask.ContainsKey(mq.Device)) deviceRegionQueueTask[mq.Device] = new ConcurrentDictionary<int, ConcurrentDictionary<long, MQueue>>();
                if (!deviceRegionQueueTask[mq.Device].ContainsKey(mq.Region)) deviceRegionQueueTask[mq.Device][mq.Region] = new ConcurrentDictionary<long, MQueue>();

                // The two lines above guarantee that the device and region levels exist, so this
                // comes down to whether KeywordID is already pending.
                bool isRepeat = deviceRegionQueueTask.ContainsKey(mq.Device)
                    && deviceRegionQueueTask[mq.Device].ContainsKey(mq.Region)
                    && deviceRegionQueueTask[mq.Device][mq.Region].ContainsKey(mq.KeywordID);

                if (isRepeat)
                {
                    // The caller switches to the pending object, so it waits on that request's
                    // WaitEvent and returns the same object as the first caller.
                    mq = deviceRegionQueueTask[mq.Device][mq.Region][mq.KeywordID];
                }
                else
                {
                    // The map write and the Add both happen inside the lock, so two identical
                    // requests cannot both be enqueued.
                    deviceRegionQueueTask[mq.Device][mq.Region][mq.KeywordID] = mq;
                    //添加至队列
                    blockingQueue.Add(mq);
                }
            }

            //挂起 
            mq.WaitEvent.WaitOne();
            // Waiting happens outside the lock so other callers can enqueue meanwhile. Every
            // caller sharing the object tries this removal; TryRemove simply returns false once
            // the entry is gone.
            MQueue temp = null;
            deviceRegionQueueTask[mq.Device][mq.Region].TryRemove(mq.KeywordID, out temp);
            return mq;
        }

        private static void ppsMethod(object c)
        {
            while (true)
            {
                MQueue mQueue = null;
                try
                {
                    //阻塞 直到添加对象到队列
                    mQueue = blockingQueue.Take();
                    bool isAPI = false;

                    //阻塞
                    while (true)
                    {
                        if (mQueue.MCancle.IsCancle)
                        {
                            //避免早于预览任务 这里会阻塞导止 其他任务发送 跳出阻塞，说明任务存在取消，直接下一个
                            break;
                        }

                        //判断是否API 繁忙
                        if (taskRunAPI.IsBusy == false)
                        {
                            // The API dispatcher is tried first; the browser dispatcher is used
                            // only while the API one is busy.
                            isAPI = true;
                            break;
                        }
                        else
                        {
                            //判断是否 浏览器繁忙
                            if (taskRunPW.IsBusy == false)
                                break;//执行预览
                        }

                        // Neither dispatcher is free, so the worker polls again after 200 ms while
                        // requests behind this one wait in the queue.
                        Thread.Sleep(200);
                    }

                    //判断是否取消来这里的任务
                    if (mQueue == null || mQueue.MCancle.IsCancle) continue;

                    if (isAPI)
                    {
                        // The request is wrapped with the account channel that matches the chosen
                        // dispatcher.
                        var reqParms = new PreviewReqParms(mQueue)
                        {
                            Account = { ChannelType = AccountChannelType.ApiAccount }
                        };

                        var task = new TaskPreviewQH360API(new MTaskControl { TaskBody = reqParms });

                        //增加计数
                        taskRunAPI.AddTask(task);

                    }
                    else
                    {
                        var reqParms = new PreviewReqParms(mQueue)
                        {
                            Account = { ChannelType = AccountChannelType.PreviewAccount }
                        };

                        var task = new TaskPreviewWebService(new MTaskControl { TaskBody = reqParms });

                        //增加计数
                        taskRunPW.AddTask(task);

                    }
                }
                catch (Exception ex)
                {
                    // Setting the event releases callers blocked in RunQueueTask on this request;
                    // the loop then takes the next request.
                    if (mQueue != null) mQueue.WaitEvent.Set();
                    Pro.BidQH360.Common.BidQH360Log.BidQH360.Print.Error("Pro.BidQH360.BidManager.TaskPreviewQH360API.ppsThread 线程异常", ex);

                }
            }

        }

    }
}
