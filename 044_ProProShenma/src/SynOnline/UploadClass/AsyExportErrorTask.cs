/*
 * Writes upload failure records to a tab-separated file on one background thread. Callers queue
 * UploadFailedArgs through AddWork, before or after Start. The worker polls the shared queue under
 * lockerOfQueue and writes a header line before the first record, then one line per record.
 * Setting IsWorkAbort lets the loop end once the queue is empty. The worker then flushes and
 * closes the writer and raises ProgressCompleted. The constructor creates the writer and the
 * thread, so each instance produces one file and its thread can be started only once.
 */
using Pro.Common;
using Pro.Model.Enum;
using Pro.Model.Event;
using System;
using System.IO;
using System.Text;
using System.Threading;
using Pro.Log;
using Pro.Bll.Shenma.Upload;

namespace Pro.ProShenma.SynOnline.UploadClass
{
    public class AsyExportErrorTask
    {
        #region - Members -

        /// <summary>
        /// Pending records. Every access in this class, from AddWork and from the worker, happens
        /// inside a lock on lockerOfQueue.
        /// </summary>
        private SafedQueue<UploadFailedArgs> queueOfWork = new SafedQueue<UploadFailedArgs>();
        private Thread thread;
        private object lockerOfQueue = new object();
        /// <summary>
        /// Pause between polls while the queue is empty, in milliseconds.
        /// </summary>
        private int idleSpanInMSecs = 10;
        /// <summary>
        /// Opened in the constructor and written by Process, WriteTitle and ExportToCSV. The worker
        /// closes it when its loop ends or when Process throws.
        /// </summary>
        private StreamWriter sw;

        #endregion

        #region - Events -

        /// <summary>
        /// Raised on the worker thread with the record that was being processed when Process threw.
        /// The writer has already been flushed and closed by then.
        /// </summary>
        public event Action<UploadFailedArgs, Exception> OnEngineExceptioned;

        public event EventHandler ProgressChanged;

        /// <summary>
        /// Raised on the worker thread after the file is closed, with null event args.
        /// </summary>
        public event EventHandler ProgressCompleted;

        #endregion

        #region - Properties -

        private string saveFilePath = string.Empty;
        /// <summary>
        /// 保存错误列表的文件路径
        /// </summary>
        public string SaveFilePath
        {
            get { return this.saveFilePath; }
            set { this.saveFilePath = value; }
        }

        /// <summary>
        /// The worker reads this only when the queue is empty, so records already queued are still
        /// written before the loop stops.
        /// </summary>
        private bool isWorkAbort;

        /// <summary>
        /// 工作过程中是否被停止
        /// </summary>
        public bool IsWorkAbort
        {
            get { return this.isWorkAbort; }
            set { this.isWorkAbort = value; }
        }

        /// <summary>
        /// Cleared after the first record is written, so the header appears at most once per file
        /// and only if at least one non-null record arrives.
        /// </summary>
        private bool isWriteTitle = true;

        /// <summary>
        /// 是否需要写标题
        /// </summary>
        public bool IsWriteTitle
        {
            get { return isWriteTitle; }
            set { isWriteTitle = value; }
        }

        #endregion

        #region - Constructors -

        /// <summary>
        /// 构造函数
        /// </summary>
        public AsyExportErrorTask()
        {
            // The file name carries a timestamp to the second, so instances created in different
            // seconds write to different files.
            string title = "上传错误_" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".CSV";
            string pathName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ImportTemplate");
            saveFilePath = Path.Combine(pathName, title);
            // The folder must exist before the FileStream is opened, otherwise opening the file
            // fails.
            if (!Directory.Exists(pathName))
            {
                Directory.CreateDirectory(pathName);
            }
            // Text is written as UTF-16. The stream stays open until the worker finishes.
            this.sw = new StreamWriter(new FileStream(saveFilePath, FileMode.OpenOrCreate), Encoding.Unicode);
            this.thread = new Thread(new ThreadStart(DoWork));
            // A background thread does not keep the process alive if the application exits before
            // the queue drains.
            this.thread.IsBackground = true;
            this.thread.Priority = ThreadPriority.Highest;
        }

        #endregion

        #region - Methods -

        /// <summary>
        /// 添加任务
        /// </summary>
        /// <param name="work"></param>
        public void AddWork(UploadFailedArgs work)
        {
            lock (this.lockerOfQueue)
            {
                this.queueOfWork.Enqueue(work);
            }
        }

        /// <summary>
        /// 启动
        /// </summary>
        public void Start()
        {
            this.thread.Start();
        }

        /// <summary>
        /// 工作过程
        /// </summary>
        private void DoWork()
        {
            while (true)
            {
                UploadFailedArgs ute = null;
                //是否出队列
                bool IsDequeue = false;
                // Only the dequeue runs under the lock. Writing happens outside it, so AddWork
                // does not wait on file I/O.
                lock (this.lockerOfQueue)
                {
                    if (this.queueOfWork.Count > 0)
                    {
                        ute = this.queueOfWork.Dequeue();
                        IsDequeue = true;
                    }
                }
                if (IsDequeue)
                {
                    try
                    {
                        this.Process(ute);
                    }
                    catch (Exception ex)
                    {
                        this.sw.Flush();
                        this.sw.Close();
                        if (this.OnEngineExceptioned != null)
                        {
                            this.OnEngineExceptioned(ute, ex);
                        }
                    }
                }
                else
                {
                    // The loop exits only when the queue is empty and the flag is set.
                    if (this.isWorkAbort == true)
                    {
                        break;
                    }
                    else
                    {
                        Thread.Sleep(this.idleSpanInMSecs);
                    }
                }
            }
            // Normal end of work: buffered lines are flushed to the file and the file is closed
            // before completion is signalled.
            this.sw.Flush();
            this.sw.Close();
            if (this.ProgressCompleted != null)
            {
                this.ProgressCompleted(this, null);
            }
        }

        /// <summary>
        /// 导出信息处理
        /// </summary>
        /// <param name="parsingItem"></param>
        private void Process(UploadFailedArgs parsingItem)
        {
            // A null record is skipped and writes nothing.
            if (parsingItem == null)
            {
                return;
            }
            // The first record writes the header and then its own line. Later records write only
            // their line.
            if (this.isWriteTitle)
            {
                string strTitle = this.GetTitle();
                this.WriteTitle(strTitle);
                this.ExportToCSV(parsingItem);
                this.isWriteTitle = false;
            }
            else
            {
                this.ExportToCSV(parsingItem);
            }
        }

        /// <summary>
        /// 写标题
        /// </summary>
        /// <param name="title"></param>
        private void WriteTitle(string title)
        {
            try
            {
                this.sw.WriteLine(title);
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, so processing continues with the record
                // line.
                MyLog.Shenma.Print.Error("导出错误标题异常：", ex);
            }
        }

        /// <summary>
        /// 导出错误信息
        /// </summary>
        /// <param name="item"></param>
        public void ExportToCSV(UploadFailedArgs item)
        {
            // Builds one tab-separated line, e.g. ErrCode 100, UNIT, name "abc", message "m",
            // extension "x" gives "100\t推广单元\tabc\tm\tx". Exceptions are logged and swallowed, so
            // one bad record does not stop the worker.
            try
            {
                StringBuilder sb = new StringBuilder();
                sb = new StringBuilder();
                string itemType = string.Empty;
                // Any ItemType not listed here leaves the second column empty.
                switch (item.ItemType)
                {
                    case BaseEnum.ItemType.ACCOUNT:
                        itemType = "推广账户";
                        break;
                    case BaseEnum.ItemType.SOLUTION:
                        itemType = "推广计划";
                        break;
                    case BaseEnum.ItemType.UNIT:
                        itemType = "推广单元";
                        break;
                    case BaseEnum.ItemType.KEYWORD:
                        itemType = "关键词";
                        break;
                    case BaseEnum.ItemType.CREATIVE:
                        itemType = "创意";
                        break;
                    case BaseEnum.ItemType.SUBLINK:
                        itemType = "子链";
                        break;
                    case BaseEnum.ItemType.PHONE:
                        itemType = "推广电话";
                        break;
                    case BaseEnum.ItemType.APP:
                        itemType = "推广APP";
                        break;
                    case BaseEnum.ItemType.GOLDSPACE:
                        itemType = "黄金地带";
                        break;
                    case BaseEnum.ItemType.GOLDSPACEIMAGETEXTSUBLINK:
                        itemType = "图文双子链";
                        break;
                }
                //错误代码
                sb.Append(item.ErrCode + "\t");
                //错误类型
                sb.Append(itemType + "\t");
                // 错误实体名称
                sb.Append(item.ItemName + "\t");
                // 错误详细信息
                sb.Append(item.Message + "\t");
                // 扩展错误信息
                sb.Append(item.ExtenMessage);
                this.sw.WriteLine(sb);
            }
            catch (Exception ex)
            {
                MyLog.Shenma.Print.Error("导出错误信息异常：", ex);
            }
        }


        private void GetProgressFresh(object obj)
        {
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(this, null);
            }
        }

        /// <summary>
        /// 终止线程
        /// </summary>
        public void Dispose()
        {
            this.thread.Abort();
        }

        /// <summary>
        /// 生成标题
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            // The column order must match the field order written by ExportToCSV.
            StringBuilder sb = new StringBuilder();
            sb.Append("错误代码\t");
            sb.Append("错误类型\t");
            sb.Append("错误名称\t");
            sb.Append("错误详细信息\t");
            sb.Append("扩展错误信息");
            return sb.ToString();
        }

        #endregion
    }
}
