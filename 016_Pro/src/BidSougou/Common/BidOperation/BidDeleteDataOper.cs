/*
 * Cleans up after the bidding client in the background. One entry point clears an account's
 * keywords from the bid queue on a worker thread. AsyDeleteCache starts a one-off thread that
 * removes old subfolders, and on its first call it also creates the static timer. That timer's
 * callback trims oversized HTML cache folders and old logs, then rearms itself for an hour later.
 * Each worker catches its own exceptions and logs them, so a failed cleanup just leaves files in
 * place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Pro.Common.Helper.FileHelper;
using Pro.Bidding;
using Pro.BidSogou.Bll.BidTask;
using Pro.Bidding.SQLite;

namespace Pro.BidSogou.Common.BidOperation
{
    /// <summary>
    /// 数据删除操作
    /// </summary>
    public class BidDeleteDataOper
    {
        /// <summary>
        /// 异步账户队列清空
        /// </summary>
        /// <param name="accountId"></param>
        public static void AsyDeleteAccount(long accountId)
        {
            // A background thread does not keep the process alive; the id is boxed as a long,
            // which the worker's cast needs.
            System.Threading.Thread objThread = new Thread(DoThreadDeleteAccount);
            objThread.IsBackground = true;
            objThread.Start(accountId);
        }
        /// <summary>
        /// 异步账户队列清空
        /// </summary>
        /// <param name="obj"></param>
        private static void DoThreadDeleteAccount(object obj)
        {
            try
            {
                long accountId = (long)obj;
                if (accountId <= 0) return;
                DBKey key = new DBKey();
                key.Type = DBType.Keyword;
                // Non-positive ids were already dropped; a null or empty keyword list skips the
                // pause call, which gets an account-typed key holding the id as text and the
                // ClearQueue type.
                List<long> ids = BTask.GetKeywordIds(key, accountId);
                if (ids!=null&&ids.Count>0)
                    //清除出价账户队列的关键词信息
                    BTask.PasueBidding(new DBKey() { Type =  DBType.Account, Key = accountId.ToString() }, ids, Pro.Bidding.Enum.BidEnum.EPasueType.ClearQueue);
            }
            catch (System.Exception err)
            {
                BidSogouLog.BidSogou.Print.Error("清空队列错误",err);
            }
          
        }

        /// <summary>
        /// 目录超过指定容量(GB)时删除较早的文件，保留最新的1GB
        /// </summary>
        /// <param name="pathbase"></param>
        /// <param name="capacity"></param>
        private static void DeleteDirectoryFile(string pathbase,long capacity)
        {
            try
            {
                // 1024 * 1024 * 1024 = 1,073,741,824 bytes per GB, kept in long; with capacity 3
                // the threshold is 3,221,225,472 bytes.
                long GBcapacity = 1024L * 1024;
                GBcapacity = GBcapacity * 1024;
                long totalSize = capacity * GBcapacity;
                long directorySize = DirectoryHelper.GetDirectorySize(pathbase);
                if (directorySize < totalSize) return;
                DirectoryInfo dir = new DirectoryInfo(pathbase);
                FileInfo[] files = dir.GetFiles();
                // Bubble sort by CreationTime, newest first, so the newest files count toward the
                // kept amount.
                for (int s = 0; s < files.Length - 1; s++)
                {
                    for (int i = 0; i < files.Length - 1 - s; i++)
                    {
                        if (files[i].CreationTime < files[i + 1].CreationTime)
                        {
                            FileInfo temp = files[i];
                            files[i] = files[i + 1];
                            files[i + 1] = temp;
                        }
                    }
                }
                // Sizes are summed newest first; files stay while the running total is under 1 GB,
                // and the file that reaches it plus all older ones are deleted, e.g. 600 MB, 500
                // MB, 400 MB keeps only the 600 MB file.
                long directoryTotalSize = 0;
                foreach (FileInfo i in files)
                {
                    directoryTotalSize += i.Length;
                    //保留一个GB文件
                    if (directoryTotalSize < GBcapacity) continue;
                    DirectoryHelper.DeleteFile(i.FullName);

                }
            }
            catch (System.Exception err)
            {
                BidSogouLog.Common.Print.Error("文件删除错误",err);
            }
        }
        /// <summary>
        /// 删除超过指定月数的文件
        /// </summary>
        /// <param name="pathbase"></param>
        /// <param name="postfix"></param>
        /// <param name="monthNum"></param>
        private static void DirectoryCacheFileByDay(string pathbase,string postfix,int monthNum)
        {
            try
            {
                DirectoryInfo theFolder = new DirectoryInfo(pathbase);
                FileInfo[] fileInfo = theFolder.GetFiles(postfix);
                if (fileInfo != null && fileInfo.Length > 0)
                {
                    foreach (FileInfo item in fileInfo)
                    {
                        // postfix is a search pattern such as "*.log"; a file goes when created at
                        // or before now minus monthNum months.
                        if (item.CreationTime <= (System.DateTime.Now.AddMonths(-monthNum)))
                             DirectoryHelper.DeleteFile(item.FullName);
                    }
                }
            }
            catch (System.Exception err)
            {
                BidSogouLog.Common.Print.Error("缓存文件删除错误",err);
            }
        }
        static Timer watch = null;
        /// <summary>
        /// 定时删除缓存
        /// </summary>
        /// <param name="obj"></param>
        private static void DoDeleteCache(object obj)
        {
            try
            {
                try
                {
                    // The state is the boxed long 3L given to the timer, used as the GB limit for
                    // both HTML cache folders.
                    long capacity = (long)obj;
                    //删除超过容量的缓存数据
                    DeleteDirectoryFile(ManagerFile.CurrentUserHtmlBidPathBase, capacity);
                    DeleteDirectoryFile(ManagerFile.CurrentUserHtmlRankPathBase, capacity);
                    //删除3个月以上的所有日志
                    DirectoryCacheFileByDay(ManagerFile.CurrentUserDBPath, "*.log", 3);
                }
                catch (System.Exception err)
                {
                    BidSogouLog.Common.Print.Error("出价文件删除错误",err);
                }
            }
            finally
            {
                // Due time 3,600,000 ms with period -1 fires once; rearming in finally after the
                // work keeps runs from overlapping and schedules the next even when cleanup
                // throws.
                watch.Change(3600000, -1); // 开启定时器
            }
        }
        /// <summary>
        /// 异步删除缓存
        /// </summary>
        public static void AsyDeleteCache()
        {
            System.Threading.Thread objThread = new Thread(DeleteCache_Do);
            objThread.IsBackground = true;
            // The boxed int 7 becomes DeleteCache_Do's month value.
            objThread.Start(7);
            //每小时执行一次
            if (watch == null)
            {
                // Created with an infinite due time, then started with due time 0 so the first
                // cleanup runs at once; later calls only start the folder thread.
                watch = new Timer(DoDeleteCache, 3L, Timeout.Infinite, -1);
                watch.Change(0, -1);
            }
        }
        /// <summary>
        /// 删除过期的缓存目录
        /// </summary>
        /// <param name="obj"></param>
        private static void DeleteCache_Do(object obj)
        {
            try
            {
                int month =(int) obj;
                //创意快照文件
                List<String> dirs = DirectoryHelper.FindSubDirectories(ManagerFile.CurrentUserDownAccountDataPathBase, 100, month);
                if (dirs != null && dirs.Count > 0)
                {
                    foreach (String s in dirs)
                        DirectoryHelper.DeleteDirectory(s);
                }
                //内部使用
                List<String> ddirs = DirectoryHelper.FindSubDirectories(ManagerFile.CurrentUserTempPathBase, 100, month);
                if (ddirs != null && ddirs.Count > 0)
                {
                    foreach (String s in ddirs)
                        DirectoryHelper.DeleteDirectory(s);
                }

            }
            catch (System.Exception err)
            {
                BidSogouLog.BidSogou.Print.Error("出价文件夹删除错误",err);
            }

        }
    }
}
