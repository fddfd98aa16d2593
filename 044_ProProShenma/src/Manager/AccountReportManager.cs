/*
 * Queues account keys and, on one background worker thread, fetches a Shenma account report for
 * each key and uploads it to the analytics service. AddReportTask starts the worker on first use
 * and enqueues the key, and TaskThread dequeues keys and calls SendReport. SendReport reads the
 * date range from the analytics service and gets an auth header. It then requests the report
 * (DownloadItemInfo), polls until the report is ready and saves it as a timestamped CSV file
 * (DownloadData), parses that file (GetAccountReports) and posts the rows as JSON. Each step
 * reports failure by returning false, and exceptions are logged rather than thrown to the caller.
 */
using Pro.Common;
using Pro.Model;
using Pro.API.Shenma.Model;
using Pro.Services;
using Pro.Services.Model;
using Pro.API.Shenma;
using Pro.Log;
using Pro.PromotePlatformShenma;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using MyEnum = Pro.API.Shenma.MyEnum;
using Pro.Services.Service;


namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// 报表管理接口
    /// </summary>
    public class AccountReportManager
    {
         #region private
        /// <summary>
        /// Keys waiting for the worker thread; AddReportTask writes to it and only TaskThread reads
        /// from it.
        /// </summary>
        private static SafedQueue<DBKey> TaskQueue = new SafedQueue<DBKey>();
        /// <summary>
        /// Stays null until the first AddReportTask call creates and starts the worker. It is never
        /// reset afterwards, so that one thread serves every later key.
        /// </summary>
        private static Thread threadWork = null;


        #endregion

        #region public
        /// <summary>
        /// 添加报表的任务
        /// </summary>
        /// <param name="aKey"></param>
        public static void AddReportTask(DBKey aKey)
        {

            //开启线程
            if (AccountReportManager.threadWork == null)
            {
                // A background thread does not keep the process alive. Start is called without an
                // argument, so TaskThread receives null as its unused state.
                threadWork = new Thread(new ParameterizedThreadStart(TaskThread))
                {
                    IsBackground = true
                };
                threadWork.Start();
            }

            // The key is enqueued after the worker exists, so the loop in TaskThread will pick it
            // up.
            TaskQueue.Enqueue(aKey);
        }

        #endregion

        #region private
        /// <summary>
        /// 任务处理函数
        /// </summary>
        /// <param name="state"></param>
        static private void TaskThread(object state)
        {
            // Runs for the life of the process; the loop has no exit condition.
            while (true)
            {
                try
                {
                    DBKey key = TaskQueue.Dequeue();

                    // A null key from the queue is skipped rather than sent.
                    if (key != null)
                    {
                        SendReport(key);
                    }
                }
                catch (Exception err)
                {
                    // SendReport catches its own errors, so this mainly catches failures from the
                    // queue. The error is logged and the loop continues instead of ending the
                    // thread.
                    MyLog.Bll.Print.Error(err);
                }
            }
        }

        /// <summary>
        /// 上报报表实体
        /// </summary>
        /// <returns></returns>
        public static Boolean SendReport(DBKey aKey)
        {
            try
            {
                // A null key makes the send return false without calling any service.
                if (aKey != null)
                {
                    AnalyticsService analyticsClient = new AnalyticsService();

                    //1.读本地时间
                    ResponseData responseData = analyticsClient.GetShenmaReportUpdateTime(MyConvert.ToLong(aKey.Key));

                    // The response body is JSON holding the StartTime and EndTime of the range to
                    // fetch.
                    ReportUploadDate reportTime = MyJson.Deserialize<ReportUploadDate>(responseData.Body);

                    //2.根据北京时间时间计算时间
                    DateTime start = reportTime.StartTime.Date;//2013-07-08 14:15:23
                    // Only the calendar day is kept from both ends, because the request fields are
                    // written in yyyy-MM-dd form.
                    DateTime end = reportTime.EndTime.Date;//2013-07-09 14:15:23  今天
                    
                    ReportingService reportingClient = null;

                    var authheader = ShenmaLogon.GetAuthHeaderByUserID(aKey.Key);
                    // Without an auth header for this user no report can be requested, so the send
                    // fails with false.
                    if (authheader == null)
                    {
                        return false;
                    }

                    reportingClient = new ReportingService(authheader);

                    //3、上报数据

                    List<ReportRequestType> reportRequestTypes = new List<ReportRequestType>();
                    // One request describes the whole date range, and its numeric option codes are
                    // passed to the report API as they stand.
                    ReportRequestType item = new ReportRequestType();
                    item.startDate = start.ToString("yyyy-MM-dd");
                    item.endDate = end.ToString("yyyy-MM-dd");
                    item.idOnly = false;
                    item.levelOfDetails = 2;
                    item.reportType = 2;
                    item.unitOfTime = 5;
                    item.statRange = 2;
                    reportRequestTypes.Add(item);

                    bool retureValue = false;
                    long reportId = -1;

                    // getReport fills reportId, and DownloadData needs it to poll for the report
                    // and fetch the file.
                    retureValue = DownloadItemInfo(reportingClient, item, ref reportId);
                    if (!retureValue)
                    {
                        return false;
                    }



                    string dirPath = ProSystemConfig.ProDownAccountReportPath;
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }


                    //获取报表数据，并转换为ReportUploadData格式中的报表数据格式

                    string customFileName = Path.Combine(dirPath, System.DateTime.Now.ToString("yyyyMMdd-HHmmss-fffff"));

                    // The file name is the current local time to a hundred-thousandth of a second,
                    // so each send writes a new file in the configured report folder.
                    retureValue = DownloadData(reportingClient, customFileName, item, reportId);
                    if (!retureValue)
                    {
                        return false;
                    }

                    // Parses the saved CSV into upload rows tagged with this account's id.
                    var rptDatas = GetAccountReports(aKey, customFileName);

                    //上报rptData

                    string content = MyJson.SerializeObject(rptDatas);
                    // The result of this call is not checked; if it returns without throwing, the
                    // send counts as a success.
                    analyticsClient.Save360ReportData(content);
                    return true;
                }
                return false;
            }
            catch (Exception err)
            {
                // Any exception, such as a failed JSON parse or file read, is logged and turned
                // into false.
                MyLog.Bll.Print.Error(err);
                return false;
            }
        }



        /// <summary>
        /// 获取账户报表
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static ShenmaReportUploadData GetAccountReports(DBKey aKey, string fileName)
        {

            ShenmaReportUploadData shenmaReportUploadData = new ShenmaReportUploadData();
            shenmaReportUploadData.I = MyConvert.ToLong(aKey.Key);
            shenmaReportUploadData.R = new List<ReportUploadData>();

            // A missing file name returns null, not the empty object built above.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            Encoding encoding = Encoding.GetEncoding("GB2312");


            // ReadCSV splits each line into fields. Lines that give null or no fields are skipped
            // and do not count as the header.
            ReadCSV read = new ReadCSV();

            using (StreamReader reader = new StreamReader(fileName, encoding))
            {
                //账户ID,搜索推广计划数,搜索推广创意数,商盟推广计划数,商盟推广创意数,点击率,展现量,点击量,平均点击价格,消费,转化数,转化率,账户转化成本,时间
                //每一行

                bool isFirstLine = true;
                // Column positions found from the header text. Slot 0 holds the time column, and
                // slots 3, 4 and 5 hold the columns copied into M, K and O.
                int[] indexs = new int[7];
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }



                    string[] loadLineData = read.GetReadLine(line);

                    if (loadLineData == null || loadLineData.Length == 0)
                    {
                        continue;
                    }
                    int lineLen = 0;
                    // The first line that yields fields is taken as the header, and every later
                    // line is treated as data.
                    if (isFirstLine)
                    {
                        lineLen = loadLineData.Length;

                        //根据列名来获取值
                        //先获取具体的那一列
                        for (int j = 0; j < lineLen; j++)
                        {
                            // Header cells are matched by exact text. For example, the header
                            // 时间,账户ID,展现量,点击量,消费 gives indexs[0]=0, indexs[1]=1, indexs[3]=2,
                            // indexs[4]=3 and indexs[5]=4.
                            switch (loadLineData[j])
                            {
                                case "时间":
                                    indexs[0] = j;
                                    break;
                                case "账户ID":
                                    indexs[1] = j;
                                    break;
                                case "账户":
                                    indexs[2] = j;
                                    break;
                                case "展现量":
                                    indexs[3] = j;
                                    break;
                                case "点击量":
                                    indexs[4] = j;
                                    break;
                                case "消费":
                                    indexs[5] = j;
                                    break;
                                case "平均点击价格":
                                    indexs[6] = j;
                                    break;
                                default:
                                    break;
                            }
                        }


                        isFirstLine = false;
                        continue;

                    }
                    else
                    {
                        //获取每一行记录
                        ReportUploadData rptData = new ReportUploadData();
                        // Each data row becomes one entry. The time cell is rewritten as yyyyMMdd,
                        // three numeric columns fill M, K and O, and T is always set to mobile.
                        rptData.D = MyConvert.ToDateTime(loadLineData[indexs[0]], "").ToString("yyyyMMdd");
                        rptData.M = MyConvert.ToInt(loadLineData[indexs[3]]);
                        rptData.K = MyConvert.ToInt(loadLineData[indexs[4]]);
                        rptData.O = MyConvert.ToDouble(loadLineData[indexs[5]]);
                        rptData.T = "mobile";
                        shenmaReportUploadData.R.Add(rptData);
                        continue;
                    }

                }

            }



            return shenmaReportUploadData;
        }



        /// <summary>
        /// 下载文件内容 实体
        /// </summary>
        /// <param name="apiReport"></param>
        /// <param name="item"></param>
        /// <param name="reportId"></param>
        /// <returns></returns>
        private static Boolean DownloadItemInfo(ReportingService apiReport, ReportRequestType item, ref long reportId)
        {
            bool retureValue = false;
            // Reset first, so a failed call leaves -1 rather than an id from an earlier report.
            reportId = -1;
            Result result = null;
            //下载账户报表
            try
            {

                result = apiReport.getReport(item, ref reportId);//获取报表

                // Any status other than SUCCESS counts as a failure.
                if (result.Status != MyEnum.ResultStatus.SUCCESS)
                {
                    retureValue = false;
                }
                else
                {
                    retureValue = true;
                }
                return retureValue;
            }
            catch (Exception err)
            {
                // Errors from the report call are logged and reported as false.
                MyLog.Bll.Print.Error(err);
                return false;
            }
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="apiReport"></param>
        /// <param name="customFilePath"></param>
        /// <param name="item"></param>
        /// <param name="reportId"></param>
        /// <returns></returns>
        private static Boolean DownloadData(ReportingService apiReport, string customFilePath, ReportRequestType item, long reportId)
        {
            try
            {
                bool retureValue = false;
                long fileId = 0;
                Result result = null;


                //保存文件地址
                FileInfo fi = new FileInfo(customFilePath);
                // Creates the folder only when the file does not exist yet and its folder is
                // missing. SendReport has already created its own folder, so this matters only for
                // other paths.
                if (!fi.Exists && !Directory.Exists(fi.DirectoryName))
                { Directory.CreateDirectory(fi.DirectoryName); }


                //获取据下载地址
                //先要判断是否已经生成完成
                //创建报表完成之后需要等待一段时间，才能获取报表准备情况
                MyEnum.ReportState retriveValue = 0;
                int attempts = 0;

                // Polls every three seconds until the task reports FINISHED, at most 600 times; a
                // task that has not finished by then fails the download.
                do
                {

                    // Waits three seconds before every status check, including the first one.
                    for (int i = 0; i < 3; i++)
                    {

                        Thread.Sleep(1000);//休息1秒

                    }

                    // getTaskState fills the report state and fileId, and download needs fileId.
                    result = apiReport.getTaskState(reportId, ref fileId, ref retriveValue);

                    // Because && binds tighter than ||, the poll fails on a status other than
                    // SUCCESS, or when failures is present with a non-null first entry.
                    if (result.Status != MyEnum.ResultStatus.SUCCESS || result.Res.failures != null && result.Res.failures[0] != null)
                    {
                        retureValue = false;
                        return false;
                    }
                }
                while (retriveValue != MyEnum.ReportState.FINISHED && ++attempts < 600);
                // This check is needed because the loop also ends when the attempt limit is
                // reached.
                if (retriveValue != MyEnum.ReportState.FINISHED) return false;


                //获取报表下载地址
                result = apiReport.download(fileId, customFilePath);
                if (result.Status != MyEnum.ResultStatus.SUCCESS)
                {
                    retureValue = false;
                    return false;
                }

                retureValue = true;
                return retureValue;


            }
            catch (Exception err)
            {
                // Any exception while polling or downloading is logged and reported as false.
                MyLog.Bll.Print.Error(err);
                return false;
            }
        }
        #endregion
    }
}
