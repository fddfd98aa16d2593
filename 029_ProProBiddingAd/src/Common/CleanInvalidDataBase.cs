/*
 * Runs background housekeeping for one bidding database on a worker thread. It first deletes task
 * rows whose run date is more than a month old, then task-log rows created more than a month ago,
 * then stale snapshot files under the application's _temphtml folder. The database steps use the
 * type of the bid key passed to the constructor. Nothing happens until Start is called, and the
 * snapshot sweep runs at most once per process, however many instances are created.
 */
using Pro.Bll;
using Pro.Bll.Bidding;
using Pro.Common;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace Pro.ProBiddingAd.Common
{
    /// <summary>
    /// 清理无效数据，无效Task,无效TaskLog
    /// </summary>
    public class CleanInvalidDataBase
    {
        List<DBKey> dbKeyList;
        DBKey bidDbKey;
        Thread cleanThread;
        /// <summary>
        /// Static, so every instance shares it: the first CleanSnapHtmlFile call sets it, and every
        /// later call in the process returns at once.
        /// </summary>
        static bool isDeleteSnapHtml=false;//用于控制在本次运行过程中只清理一次快照文件

        public CleanInvalidDataBase(List<DBKey> _dbKeyList, DBKey _bidDbKey)
        {
            dbKeyList = _dbKeyList;
            bidDbKey = _bidDbKey;
            cleanThread = new Thread(new ThreadStart(RunThread));
            cleanThread.IsBackground = true;
        }


        public void Start()
        {
            if (cleanThread == null)
            {
                cleanThread = new Thread(new ThreadStart(RunThread));
                cleanThread.IsBackground = true;
            }
            // A Thread can be started only once, so calling Start a second time on the same
            // instance throws, because cleanThread is never set back to null.
            cleanThread.Start();
        }

        private void RunThread()
        {
            // Each step catches and logs its own exceptions, so a failure in one step still lets
            // the later steps run.
            CleanTask();
            CleanTaskLog();
            CleanSnapHtmlFile();
        }

        /// <summary>
        /// 清除多余的task
        /// </summary>
        private void CleanTask()
        {
            try
            {
                List<SqlWhere> lsWhere;
                //清除运行时间超过一个月的出价词
                lsWhere = new List<SqlWhere>{
                    new SqlWhere{
                        Connection= ConnectionSign.Null,
                        ColumnName= ETask.RunDate.ToString(),
                        Search=SearchSign.LessThan,
                        Value=DateTime.Now.AddMonths(-1)
                    },
                    new SqlWhere{
                        Connection= ConnectionSign.Null,
                        ColumnName= ETask.IsEnable.ToString(),
                        Search=SearchSign.In,
                        Value=new object[]{0,1}
                    }
                };
                // Deletes rows in the table selected by bidDbKey.Type, using the RunDate cutoff
                // and the IsEnable values 0 or 1 above. The one-month cutoff is taken from local
                // time at the moment of the call.
                BManager.ICommand_TaskDelete(bidDbKey.Type, lsWhere);
            }
            catch (Exception error)
            {
                MyLog.Bidding.Print.Error("清除Task异常 CleanTask：", error);
            }
        }
       
        /// <summary>
        /// 清除多余的TaskLog
        /// </summary>
        private void CleanTaskLog()
        {
            try
            {
                List<SqlWhere> lsWhere = new List<SqlWhere>() { 
                    new SqlWhere{ Connection=ConnectionSign.Null, 
                        ColumnName= ETaskLog.CreateDate.ToString(),
                        Search=SearchSign.LessThan,
                        Value=DateTime.Now.AddMonths(-1)
                    }
                };

                BManager.ICommand_TaskLogDelete(bidDbKey.Type, lsWhere);
            }
            catch (Exception error)
            {
                MyLog.Bidding.Print.Error("清除TaskLog异常 CleanTaskLog：", error);
            }
        }

        /// <summary>
        /// 清除快照文件
        /// </summary>
        private void CleanSnapHtmlFile()
        {
            if (CleanInvalidDataBase.isDeleteSnapHtml) return;
            // The flag is set before the directory check, so a missing _temphtml folder also uses
            // up this process's one attempt.
            CleanInvalidDataBase.isDeleteSnapHtml = true;
            string tempHtmlSnapDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_temphtml");
            if (!Directory.Exists(tempHtmlSnapDir)) return;
            try
            {
                //30天内
                int limitDay = 30;
                // Only files directly inside each subfolder are examined; files in _temphtml
                // itself or in deeper folders are never touched. One exception ends the whole
                // sweep and leaves the remaining files for a later process run.
                string[] tuanDirs = Directory.GetDirectories(tempHtmlSnapDir);
                if (tuanDirs != null && tuanDirs.Length > 0)
                {
                    foreach (string dir in tuanDirs)
                    {
                        string[] fileNames = Directory.GetFiles(dir);

                        foreach (string file in fileNames)
                        {
                            FileInfo fiWSite = new FileInfo(file);
                            TimeSpan ts_Creation = new TimeSpan(fiWSite.CreationTime.Ticks);
                            TimeSpan ts_LastWrite = new TimeSpan(fiWSite.LastWriteTime.Ticks);
                            TimeSpan ts_CompareTime = new TimeSpan(DateTime.Now.Ticks);
                            // A file is deleted only when both its creation time and its
                            // last-write time are more than 30 days away, and Duration makes each
                            // gap absolute. Example: a file created 40 days ago but rewritten 5
                            // days ago is kept.
                            if (ts_CompareTime.Subtract(ts_Creation).Duration().TotalDays > limitDay)
                            {
                                if (ts_CompareTime.Subtract(ts_LastWrite).Duration().TotalDays > limitDay)
                                {
                                    File.Delete(file);
                                }
                            }
                        }//end foreach

                    }//end foreach

                }//end if

            }
            catch (System.Exception error)
            {
                MyLog.Bidding.Print.Error("清除快照文件异常 CleanSnapHtmlFile：", error);
            }

        }
    }

}
