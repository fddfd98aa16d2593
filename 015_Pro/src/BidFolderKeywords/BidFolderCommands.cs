/*
 * Static commands that change bid folders for a DBKey, either through a dialog or by calling
 * BBidFolder directly. On success each one queues a folder-tree reload, refreshes the center
 * display and writes an operator log line. Tree reloads go through one shared static queue
 * manager. EnqueueTreeReload wraps ReloadTree in a task that carries the key. ReloadTree later
 * takes that key back out and runs the tree loading on the WPF dispatcher thread. The two
 * keyword-list dialog commands first require ServerTime.CheckServerTime to pass and return
 * silently otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.TextFormatting;

using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Common;
using FIFOTaskQueueManager = Pro.BidQH360.Common.FIFOTaskQueueManager;
using FIFOTaskItem = Pro.BidQH360.Common.FIFOTaskItem;

namespace BidFolderKeywords
{
    class BidFolderCommands
    {
        /// <summary>
        /// Single static manager shared by every command, so all tree reloads pass through this one
        /// instance.
        /// </summary>
        private static FIFOTaskQueueManager manager = new FIFOTaskQueueManager();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnqueueTreeReload(DBKey aKey)
        {
            try
            {
                // The key is the task's only argument and reaches ReloadTree as obj[0]; errors
                // while building or adding the task are logged, not thrown, so the caller's
                // already-completed edit still stands.
                FIFOTaskItem task = new FIFOTaskItem(new FIFOTaskItem.FIFOTaskFunDelegate(ReloadTree), aKey);
                manager.AddTask(task);
            }
            catch (Exception err)
            {
                BidShenmaClientLog.BidKeyword.Print.Error(err);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReloadTree(params object[] obj)
        {
            try
            {
                // The as cast gives null rather than throwing if the argument is not a DBKey, and
                // that null is passed on to the loader.
                DBKey aKey = obj[0] as DBKey;
                // Dispatcher.Invoke is synchronous, so the task's thread waits while the UI thread
                // loads the tree into the bidding-folder list view, which may only be touched on
                // that thread.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        FolderSearchManager.LoadingFolderTree(aKey, SetMainManager.mCenter.ListView_BiddingFolder);
                    }));
            }
            catch (Exception err)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("刷新投放文件夹错误：", err);
            }
        }

        /// <summary>
        /// 批量移动投放文件夹
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EditFolderForKeywords(DBKey aKey, List<long> keywordids)
        {
            if (!ServerTime.CheckServerTime(1168))
            {
                return;
            }
            BidFolderEditor editor = new BidFolderEditor(aKey, keywordids);
            editor.Owner = SetMainManager.MainForm;
            // Only a confirmed dialog (true) leads to the reload, refresh and log; a cancelled
            // dialog leaves everything here untouched.
            if (editor.ShowDialog().Value == true)
            {
                //刷新文件夹结构
                EnqueueTreeReload(aKey);
                //刷新界面显示
                BidKeywordHelper.ToDisplayCenter(aKey);

                //操作日志
                if ((keywordids.Count > 0))
                {
                    // The folder name is read from the closed editor's text box; with 3 ids the
                    // message includes the count 3, while an empty list falls to the generic
                    // message without a count.
                    OperatorLog.SetDisplayLog("批量更新" + keywordids.Count + "个关键词的投放文件夹为：" + editor.TextBox_BidFolder.Text + "");
                }
                else
                {
                    OperatorLog.SetDisplayLog("批量更新关键词投放文件夹为" + editor.TextBox_BidFolder.Text + "");
                }
            }
        }



        /// <summary>
        /// 批量修改关键词投放文件夹
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="named"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EditFolder(DBKey aKey, string named)
        {
            // This overload opens the editor on the folder given by named instead of on a list of
            // keyword ids.
            BidFolderEditor editor = new BidFolderEditor(aKey, named);
            editor.Owner = SetMainManager.MainForm;
            if (editor.ShowDialog().Value == true)
            {
                //刷新文件夹结构
                EnqueueTreeReload(aKey);
                //刷新界面显示
                BidKeywordHelper.ToDisplayCenter(aKey);

                //操作日志
                OperatorLog.SetDisplayLog("修改投放文件夹[" + editor.TextBox_BidFolder.Text + "]");
            }
        }


        /// <summary>
        /// 删除投放文件夹
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFolder(DBKey aKey, string named)
        {
            string folder = "";
            // DeleteFolder fills folder through ref, and that value is what the log line shows; on
            // false nothing is reloaded or logged.
            if (BBidFolder.DeleteFolder(aKey, named, ref folder))
            {
                //刷新文件夹结构
                EnqueueTreeReload(aKey);
                //刷新界面显示
                BidKeywordHelper.ToDisplayCenter(aKey);
                //操作日志
                OperatorLog.SetDisplayLog("-" + folder + "文件夹已删除");
            }
        }


        /// <summary>
        /// 批量选择关键词投放文件夹
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SelectFolderForKeywords(DBKey aKey, List<long> keywordids)
        {
            if (!ServerTime.CheckServerTime(1172))
            {
                return;
            }
            // The selecter exposes SelectedFolderName after closing, which the log message below
            // uses.
            BidFolderSelecter editor = new BidFolderSelecter(aKey, keywordids);
            editor.Owner = SetMainManager.MainForm;
            if (editor.ShowDialog().Value == true)
            {
                //刷新文件夹结构
                EnqueueTreeReload(aKey);
                //刷新界面显示
                BidKeywordHelper.ToDisplayCenter(aKey);

                //操作日志
                OperatorLog.SetDisplayLog("批量选择【" + keywordids.Count + "】个关键词的投放组为【" + editor.SelectedFolderName + "】");

            }
        }


        /// <summary>
        /// 批量清除关键词的投放组
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="keywordids"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveKeywordsToFolder(DBKey aKey, List<long> keywordids)
        {
            // Passing string.Empty as the folder name clears the folder of the listed keywords
            // rather than moving them to a named folder.
            if (BBidFolder.UpdateBidFolder(aKey, string.Empty, keywordids))
            {
                //刷新文件夹结构
                EnqueueTreeReload(aKey);
                //刷新界面显示
                BidKeywordHelper.ToDisplayCenter(aKey);
                //操作日志
                string OperatorLogStr = "批量清除" + keywordids.Count + "个关键词的投放组";
                OperatorLog.SetDisplayLog(OperatorLogStr);
            }
        }


    }
}
