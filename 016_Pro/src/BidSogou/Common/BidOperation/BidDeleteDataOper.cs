/*
 * Runs background cleanup for the current user's data on separate threads. AsyDeleteAccount hands
 * an account id to a background thread. That thread reads the account's keyword ids from the
 * temporary file store and pauses bidding on them; nothing is removed from disk on that path.
 * AsyDeleteCache starts a thread that clears subdirectories from the download and temp areas. It
 * also creates one shared timer that trims the two HTML cache folders and old database files, and
 * the timer re-arms itself an hour after each run ends. Every worker catches, logs and swallows
 * its own exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using DirectoryHelper = Pro.Common.Helper.FileHelper.DirectoryHelper;

namespace Pro.BidSogou.Common.BidOperation
{
	public class BidDeleteDataOper
	{
        /// <summary>
        /// 删除账户数据
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns> 
        public static void AsyDeleteAccount(long accountId)
        {
            Thread t = new Thread(DeleteAccount2);
            // Background threads don't keep the process alive, so a pass still running when the
            // application exits is dropped.
            t.IsBackground = true;
            // The boxed long is unboxed as long in DeleteAccount2, so the argument must stay a
            // long; any other boxed type would throw InvalidCastException there, which is only
            // logged.
            t.Start(accountId);
        }
        /// <summary>
        /// 删除账户
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns> 
        private static void DeleteAccount2(object accountid)
        {
            try
            {
                long accountId = (long)accountid;
                // Zero or negative ids end the thread before either store is touched.
                if (accountId <= 0)
                {
                    return;
                }
               //获取关键词ids
                List<long> keywordIds = Bll.BidTask.BTask.GetKeywordIds(new DBKey() { Type = DBType.FileTemp }, accountId);
                // Bidding is paused only when at least one keyword id came back; a null or empty
                // list leaves the account store alone.
                if (keywordIds != null && keywordIds.Count > 0)
                {
                    //暂停关键词
                    Bll.BidTask.BTask.PasueBidding(new DBKey() { Type = DBType.Account, Key = accountId.ToString() }, keywordIds);
                }
                return;
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("", ex);
            }
        }
        //文件夹缓存数据删除 
        private static Timer cacheTimer = null;
        /// <summary>
        /// This is the timer callback. Its state is the boxed 1L given in AsyDeleteCache, read here
        /// as the size limit in gigabytes for each HTML folder.
        /// </summary>
        private static void DeleteDirectory_Cache(object calltime_GBstatus_Gb)
        {
            try
            {
                long maxGb = (long)calltime_GBstatus_Gb;
                //删除文本数据
                DeleteSubFiles(ManagerFile.CurrentUserHtmlBidPathBase, maxGb);

                //删除rank页的文本数据
                DeleteSubFiles(ManagerFile.CurrentUserHtmlRankPathBase, maxGb);

                //删除数据库log日志
                DeleteLog(ManagerFile.CurrentUserDBPath, "*.db", 3);
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("", ex);
            }
            finally
            {
                // A period of -1 makes each run one-shot, and the next run is scheduled only after
                // this one ends, so runs can't overlap. Because this sits in finally, it also
                // happens after a logged failure.
                cacheTimer.Change(1000 * 60 * 60, -1); //再执行间隔一个小时
            }

        }

        private static void DeleteSubFiles(string pathDirectory, long calltime_GBstatus_Gb)
        {
            try
            {
                // One gigabyte is 1024*1024*1024 = 1073741824 bytes. With the limit of 1 passed by
                // the timer, maxSize equals this value.
                long _Gb = 1024 * 1024 * 1024;
                long maxSize = calltime_GBstatus_Gb * _Gb;
                long validSize = DirectoryHelper.GetDirectorySize(pathDirectory);
                // Below the limit nothing is deleted; at or above it the folder is trimmed.
                if (validSize < maxSize)
                {
                    return;
                }
                DirectoryInfo pDir = new DirectoryInfo(pathDirectory);
                // GetFiles() lists only files directly in the folder, so files in subfolders are
                // neither sorted nor deleted here.
                FileInfo[] files = pDir.GetFiles();
                //倒序排列
                for (int i = 0; i < files.Length - 1; i++)
                {
                    for (int j = 0; j < files.Length - 1 - i; j++)
                    {
                        if (files[j].CreationTime < files[j + 1].CreationTime)
                        {
                            FileInfo temp = files[j];
                            files[j] = files[j + 1];
                            files[j + 1] = temp;
                        }
                    }
                }
                //从后面删除
                long usesize = 0;
                // Sizes are summed starting from the newest file. Files are kept while the running
                // total stays under one gigabyte, whatever limit was passed in. The file that
                // reaches that total, and every older file after it, is deleted. Example:
                // newest-first sizes of 600, 300, 200 and 100 MB give totals of 600, 900, 1100 and
                // 1200, so the first two stay and the last two go.
                for (int i = 0; i < files.Length; i++)
                {
                    usesize += files[i].Length;
                    if (usesize < _Gb)
                    {
                        continue;
                    }
                    DirectoryHelper.DeleteFile(files[i].FullName);
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="pathDirectory"></param>
        /// <param name="searchPattern">搜索的文件匹配模式 "*.file"  *.*全部 *.imgs 过滤搜索所有.imgs后缀的文件</param>
        /// <param name="month">保存的文件时间 ：3 =保存近三个月的log日志</param>
        /// <returns></returns>
        /// 
        private static void DeleteLog(string pathDirectory, string searchPattern, int month)
        {
            try
            {
                DirectoryInfo pDir = new DirectoryInfo(pathDirectory);
                // Only files that match the pattern and sit directly in the folder are checked;
                // with none, the method returns.
                FileInfo[] childFile = pDir.GetFiles(searchPattern);
                if (childFile == null || childFile.Length == 0)
                {
                    return;
                }
                // The cutoff is the current local time minus the given number of months. A file
                // created at or before the cutoff is deleted, so with 3 only files from the last
                // three months remain.
                DateTime dt = DateTime.Now.AddMonths(-month);
                foreach (FileInfo fi in childFile)
                {
                    if (fi.CreationTime <= dt)
                        DirectoryHelper.DeleteFile(fi.FullName);
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.Common.Print.Error("", ex);
            }
        }
        /// <summary>
        /// 文件夹缓存数据删除
        /// </summary>
        /// <returns></returns>
        public static void AsyDeleteCache()
        {
            Thread t = new Thread(DeleteTempAndDown);
            t.IsBackground = true;
            // The boxed int 7 is unboxed as int in DeleteTempAndDown, so changing it to another
            // numeric type would make that cast throw.
            t.Start(7);

            // Only the first call creates the timer; every later call still starts a new cleanup
            // thread.
            if (cacheTimer == null)
            {
                // The timer is created with a due time of -1 so it can't fire before the field is
                // assigned, because the callback's finally calls cacheTimer. Change(0, -1) then
                // fires it once right away.
                cacheTimer = new Timer(DeleteDirectory_Cache, 1L, -1, -1);
                cacheTimer.Change(0, -1);
            }
        }
        /// <summary>
        /// 删除临时文件夹 与 下载文件夹
        /// </summary>
        /// <returns></returns> 
        private static void DeleteTempAndDown(object time)
        {
            try
            {
                int i = (int)time;
                // The thread argument (7 from AsyDeleteCache) and 100 are passed to the helper,
                // and each directory it returns is deleted. The same steps then run for the temp
                // area.
                List<string> subPaths = DirectoryHelper.FindSubDirectories(ManagerFile.CurrentUserDownAccountDataPathBase, 100, i);
                if (subPaths != null && subPaths.Count > 0)
                {
                    foreach (string childPath in subPaths)
                        DirectoryHelper.DeleteDirectory(childPath);
                }

                List<string> subPaths2 = DirectoryHelper.FindSubDirectories(ManagerFile.CurrentUserTempPathBase, 100, i);
                if (subPaths2 != null && subPaths2.Count > 0)
                {
                    foreach (string childPath in subPaths2)
                        DirectoryHelper.DeleteDirectory(childPath);
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("", ex);
            }
        }

    }
}
