/*
 * Holds a static queue of Hashtable tasks that a single BackgroundWorker drains. For each entry of
 * a task, TreeViewManager.SetPlanAndGroupFlag is called with the current Shenma database key.
 * AddTask can enqueue at any time, but tasks are only processed after InitTaskQueue starts the
 * worker, and Count reports 0 until then.
 */
using System;
using System.Collections;
using Pro.Common;
using Telerik.Windows.Controls;
using System.ComponentModel;
using Pro.Model.TreeModels;
using Pro.Bll;

namespace Pro.ProShenma.Manager
{
    public class TreeTaskFreshQueue
    {
        static SafedQueue<Hashtable> aQueue = new SafedQueue<Hashtable>();
        private static BackgroundWorker backgroundWorker = new BackgroundWorker();
        private static bool initstatus = false;
        public static int Count
        {
            get
            {
                // Before InitTaskQueue runs, Count returns 0 even if tasks are already queued.
                if (initstatus)
                {
                    return aQueue.Count;
                }
                else
                { return 0; }
            }
        }
        public static bool InitStatus
        {
            get
            {
                return initstatus;
            }
        }
        public static void AddTask(Hashtable task)
        {
            aQueue.Enqueue(task);
        }

        /// <summary>
        /// 开始任务队列；
        /// </summary>
        public static void InitTaskQueue()
        {
            // Cancellation is enabled because the worker loop runs until CancellationPending is
            // set.
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.RunWorkerAsync();
            initstatus = true;
        }
        private static void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The loop keeps calling Dequeue until cancellation, and a null result is simply
            // skipped.
            while (!backgroundWorker.CancellationPending)
            {
                Hashtable task = aQueue.Dequeue();
                if (task == null) { }
                else
                {
                    foreach (DictionaryEntry rowData in task)
                    {
                        try
                        {
                            // Each entry's value is passed as the second argument and its key as
                            // the third.
                            TreeViewManager.SetPlanAndGroupFlag(ShenmaGlobal.CurrentDBKey, rowData.Value.ToString(), rowData.Key.ToString());
                        }
                        catch (Exception)
                        {
                            // An entry that cannot be applied is skipped so the worker keeps running.
                        }
                    }
                }
            }
        }
    }
}
