/*
 * Runs one queued preview batch. It takes the batch's first entry and asks TQueueGetPreview for
 * preview results. Each returned result is then copied onto the queue entry whose trimmed keyword
 * matches it. If the account state is not Normal, or no results come back, every entry's
 * ResultHtml and ResultBean are cleared instead. Once the try block is entered, FinishQueue is
 * called on the whole list in the finally block, whether the lookup succeeded, was cleared or
 * threw.
 */
using Pro.Bidding;
using System;
using System.Collections.Concurrent;
using System.Linq;
using Jwsem.sogouapi.Common;
using Pro.PlatformSogou;
using Jwsem.sogouapi.Api;
using Pro.Common;
using log4net;
using Pro.BidSogou.Common;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.BidManager;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.Platform;
namespace Pro.BidSogou.BidManager
{
    public class SogouPreviewAPITask : IDataTask
    {
        private MTaskControl _taskControl;
        /// <summary>
        /// 创建一个任务
        /// </summary>
        /// <param name="taskControl"></param>
        public SogouPreviewAPITask(MTaskControl taskControl)
        {
            _taskControl = new MTaskControl();
            _taskControl = taskControl;
        }
        /// <summary>
        /// 任务控制器
        /// </summary>
        public MTaskControl TaskControl
        {
            get
            {
                return _taskControl;
            }
        }
        /// <summary>
        /// 任务实现
        /// </summary>
        public void DoWork()
        {
            // With no control object, no batch body or an empty list, these early returns happen
            // before the try block, so FinishQueue is not called.
            if (null == _taskControl) return;
            MQueueBatch queue = _taskControl.TaskBody as MQueueBatch;
            if (queue == null) { Pro.BidSogou.Common.BidSogouLog.BidSogou.Print.Error("无可执行任务！"); return; }
            if (queue.GetQueueList() == null || queue.GetQueueList().Count<=0) { Pro.BidSogou.Common.BidSogouLog.BidSogou.Print.Error("无可执行任务，请重新加入任务！"); return; }
            try
            {
                // Only the first entry is passed to the preview call; its results are then matched
                // against every entry in the batch.
                MQueue task = queue.GetQueueList()[0];
                SearchResultBean[] searchresultbeans = null;
                AccountState accountstate = TQueueGetPreview.GetPreviewResult(task, out searchresultbeans);
                if (accountstate == AccountState.Normal)
                {
                    if (searchresultbeans != null)
                    {
                        // Each result goes to the first entry with an equal trimmed keyword. A
                        // later entry with the same keyword, or an entry nothing matches, keeps
                        // its previous ResultBean.
                        foreach (var searchresult in searchresultbeans)
                        {
                            foreach (var item in queue.GetQueueList())
                            {
                                if (searchresult.Keyword.Trim() == item.Keyword.Trim())
                                {
                                    item.ResultBean = searchresult;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in queue.GetQueueList())
                        {
                            item.ResultHtml = string.Empty;
                            item.ResultBean = null;
                        }
                    }
                }
                else
                {
                    foreach (var item in queue.GetQueueList())
                    {
                        item.ResultHtml = string.Empty;
                        item.ResultBean = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Pro.BidSogou.Common.BidSogouLog.BidSogou.Print.Error("预览请求失败" + ex.Message, ex);
            }
            finally
            {
                // Runs after success, after clearing or after a logged exception, so the batch is
                // handed back in every case that got past the checks.
                TQueueGetPreview.FinishQueue(queue.GetQueueList());
            }
        }
    }
}
